/*
 * A bindable row model for one match in a batch match-card print list. It carries the match's
 * block, round, referee, table, status and side-result fields, and turns button presses into Prism
 * commands. Each command's Execute only calls an Action delegate assigned from outside, so the
 * work happens elsewhere. The class itself decides only when the End and auto-speak buttons are
 * enabled, from the two side results and the table number.
 */
using LMAppModels.Extentions;
using Prism.Commands;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace LMAppModels.Models
{
    public class VsCardBatchPrint : BindableBase, IVsCardBatchPrint, IVsList
    {
        private bool select;
        public bool Select { get => select; set => SetProperty(ref select, value); }
        private int blockID;
        public int BlockID { get => blockID; set => SetProperty(ref blockID, value); }
        private int gameNo;
        public int GameNo { get => gameNo; set => SetProperty(ref gameNo, value); }
        private int setsuNo;
        public int SetsuNo { get => setsuNo; set => SetProperty(ref setsuNo, value); }
        private int orderInSetsu;
        public int OrderInSetsu { get => orderInSetsu; set => SetProperty(ref orderInSetsu, value); }
        /// <summary>
        /// Built on each read, e.g. SetsuNo 2 and OrderInSetsu 3 give "第 2 節 - 3"; setting either
        /// number raises no change for this text.
        /// </summary>
        public string SetsuDisp { get =>  $"第 {SetsuNo} 節 - {OrderInSetsu}"; }
        private int orderInTeam;
        public int OrderInTeam { get => orderInTeam; set => SetProperty(ref orderInTeam, value); }
        private int refreeTeamID;
        public int RefreeTeamID { get => refreeTeamID; set => SetProperty(ref refreeTeamID, value); }
        private int refreePlayerID;
        public int RefreePlayerID { get => refreePlayerID; set => SetProperty(ref refreePlayerID, value); }
        private StatusType status;
        public StatusType Status { get => status; set => SetProperty(ref status, value); }
        private string gameStartDateTime;
        public string GameStartDateTime { get => gameStartDateTime; set => SetProperty(ref gameStartDateTime, value); }
        private string gameEndDateTime;
        public string GameEndDateTime { get => gameEndDateTime; set => SetProperty(ref gameEndDateTime, value); }
        private string tableNo;
        public string TableNo { get => tableNo; set => SetProperty(ref tableNo, value); }
        private bool standbyCall;
        public bool StandbyCall { get => standbyCall; set => SetProperty(ref standbyCall, value); }
        private string memo;
        public string Memo { get => memo; set => SetProperty(ref memo, value); }
        /// <summary>
        /// MatchLeft, MatchRight and the two team IDs are plain properties that raise no change
        /// notification, unlike the fields above.
        /// </summary>
        public int MatchLeft { get; set; }
        public int MatchRight { get; set; }
        public int LeftTeamID { get; set; }
        public int RightTeamID { get; set; }
        private string refreeTeamName;
        public string RefreeTeamName { get => refreeTeamName; set => SetProperty(ref refreeTeamName, value); }
        private string refreePlayerName;
        public string RefreePlayerName { get => refreePlayerName; set => SetProperty(ref refreePlayerName, value); }
        /// <summary>
        /// Adds the team in 【】 only when RefreeTeamName is not null, e.g. player "P" with team "T"
        /// gives "P【T】". A null team gives just "P", an empty but non-null team still gets the
        /// brackets, and a null player name concatenates as empty text.
        /// </summary>
        public string RefreeText { get => RefreePlayerName + (RefreeTeamName != null ? "【" + RefreeTeamName + "】" : ""); }
        public IBlockNameInfo BlockNameInfo { get; set; }
        public string MatchString { get => $"{MatchLeft} - {MatchRight}"; }
        /// <summary>
        /// The End command's check reads Point and HasErrors on both of these, so both must be
        /// assigned before a bound button asks whether it can execute.
        /// </summary>
        public IVsResult LeftResult { get; set; }
        public IVsResult RightResult { get; set; }
        public System.Action PrintAction { get; set; }
        public System.Action GameStartAction { get; set; }
        public System.Action GameStopAction { get; set; }
        public System.Action GameEndAction { get; set; }
        public System.Action GameTorikeshiAction { get; set; }
        public System.Action AutoSpeakAction { get; set; }
        public System.Action RefreeSelectAction { get; set; }
        private DelegateCommand printBtnCommand;
        /// <summary>
        /// Each command is created on first read with ??= and then reused, so bindings share one
        /// instance. Print, start, stop and Torikeshi are always enabled, and each calls its Action
        /// directly.
        /// </summary>
        public DelegateCommand PrintBtnCommand => printBtnCommand ??= new DelegateCommand(ExecutePrintBtnCommand, CanPrintBtnCommand);
        private void ExecutePrintBtnCommand()
        {
            PrintAction();
        }
        private bool CanPrintBtnCommand()
        {
            return true;
        }
        
        private DelegateCommand gameStartBtnCommand;
        public DelegateCommand GameStartBtnCommand => gameStartBtnCommand ??= new DelegateCommand(ExecuteGameStartBtnCommand, CanGameStartBtnCommand);
        private void ExecuteGameStartBtnCommand()
        {
            GameStartAction();
        }
        private bool CanGameStartBtnCommand()
        {
            return true;
        }

        private DelegateCommand gameEndBtnCommand;
        /// <summary>
        /// ObservesProperty makes Prism re-run the can-execute check whenever either side's Point
        /// raises a change, so the End button follows score entry without a manual refresh.
        /// </summary>
        public DelegateCommand GameEndBtnCommand => 
            gameEndBtnCommand ??= new DelegateCommand(ExecuteGameEndBtnCommand, CanExecuteGameEndBtnCommand)
                                            .ObservesProperty(() => LeftResult.Point)
                                            .ObservesProperty(() => RightResult.Point);
        private void ExecuteGameEndBtnCommand()
        {
            GameEndAction();
        }
        /// <summary>
        /// Enabled only when both scores are entered and neither side reports validation errors,
        /// e.g. 11 and 7 with no errors enables it, while a blank right score disables it; equal
        /// scores are accepted here.
        /// </summary>
        private bool CanExecuteGameEndBtnCommand()
        {
            return LeftResult.Point != null
                && RightResult.Point != null
                && LeftResult.HasErrors == false
                && RightResult.HasErrors == false
                ;
        }
    
        private DelegateCommand gameStopBtnCommand;
        public DelegateCommand GameStopBtnCommand => gameStopBtnCommand ??= new DelegateCommand(ExecuteGameStopBtnCommand, CanExecuteGameStopBtnCommand);
        private void ExecuteGameStopBtnCommand()
        {
            GameStopAction();
        }
        private bool CanExecuteGameStopBtnCommand()
        {
            return true;
        }

        private DelegateCommand gameTorikeshiBtnCommand;
        public DelegateCommand GameTorikeshiBtnCommand => gameTorikeshiBtnCommand ??= new DelegateCommand(ExecuteGameTorikeshiBtnCommand, CanExecuteGameTorikeshiBtnCommand);
        private void ExecuteGameTorikeshiBtnCommand()
        {
            GameTorikeshiAction();
        }
        private bool CanExecuteGameTorikeshiBtnCommand()
        {
            return true;
        }

        private DelegateCommand autoSpeakCommand;
        public DelegateCommand AutoSpeakCommand => 
            autoSpeakCommand ??= new DelegateCommand(ExecuteAutoSpeakCommand, CanExecuteAutoSpeakCommand)
                                    .ObservesProperty(() => TableNo);
        private void ExecuteAutoSpeakCommand()
        {
            AutoSpeakAction();
        }
        /// <summary>
        /// Enabled only while TableNo.IsNullOrEmpty() is not true; because the command observes
        /// TableNo, assigning a table number re-runs this check at once.
        /// </summary>
        private bool CanExecuteAutoSpeakCommand()
        {
            return TableNo.IsNullOrEmpty() != true
                ;
        }
    }
}
