/*
 * A bindable model for one match row in the match list, built by Unity. After the logger and
 * container are property-injected, Initialize resolves the block-name info and one result object
 * for each side. Its Prism commands only call Action delegates assigned from outside. The
 * can-execute checks gate starting on both players being chosen, ending on an unequal, valid
 * score, and auto-speak on player names and, for game start, a table number.
 */
using log4net;
using LMAppModels.Extentions;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;
using Unity;

namespace LMAppModels.Models
{
    public class VsList : BindableBase, IVsList
    {
        [Dependency]
        public ILog Log { get; set; }
        [Dependency]
        public IContainerProvider Container { get; set; }
        /// <summary>
        /// Unity runs this injection method after it has set the [Dependency] properties, so Log
        /// and Container are usable here; each side's result is resolved from the container with
        /// its own Resolve call.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug($"Method Call Injection : Initialize Called.");
            this.BlockNameInfo = Container.Resolve<IBlockNameInfo>();
            LeftResult = Container.Resolve<IVsResult>();
            RightResult = Container.Resolve<IVsResult>();
        }


        private int blockID;
        public int BlockID { get => blockID; set => SetProperty(ref blockID, value); }
        private int gameNo;
        public int GameNo { get => gameNo; set => SetProperty(ref gameNo, value); }
        private int setsuNo;
        public int SetsuNo { get => setsuNo; set => SetProperty(ref setsuNo, value); }
        private int orderInSetsu;
        public int OrderInSetsu { get => orderInSetsu; set => SetProperty(ref orderInSetsu, value); }
        /// <summary>
        /// Built on each read, e.g. SetsuNo 2 and OrderInSetsu 3 give "第2節 - 3".
        /// </summary>
        public string SetsuDisp { get => $"第{SetsuNo}節 - {OrderInSetsu}"; }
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
        public int MatchLeft { get; set; }
        public int MatchRight { get; set; }
        public int LeftTeamID { get; set; }
        public int RightTeamID { get; set; }
        private string refreeTeamName;
        /// <summary>
        /// The getter turns an empty stored name into null, so RefreeText treats an empty team name
        /// the same as a missing one.
        /// </summary>
        public string RefreeTeamName 
        { 
            get 
            { 
                return refreeTeamName.IsNullOrEmpty() ? null : refreeTeamName; 
            } 
            set 
            { 
                SetProperty(ref refreeTeamName, value); 
            } 
        }
        private string refreePlayerName;
        public string RefreePlayerName 
        { 
            get 
            { 
                return refreePlayerName.IsNullOrEmpty() ? null : refreePlayerName; 
            } 
            set 
            { 
                SetProperty(ref refreePlayerName, value); 
            } 
        }
        /// <summary>
        /// E.g. player "P" with team "T" gives "P【T】", and player "P" with team "" gives "P"; if
        /// both are empty the result is empty text, because null concatenates as nothing.
        /// </summary>
        public string RefreeText { get => RefreePlayerName + (RefreeTeamName != null ? "【" + RefreeTeamName + "】" : ""); }
        public IBlockNameInfo BlockNameInfo { get; set; }
        public string MatchString { get => $"{MatchLeft} - {MatchRight}"; }
        public IVsResult LeftResult { get; set; }
        public IVsResult RightResult { get; set; }
        public System.Action PrintAction { get; set; }
        public System.Action GameStartAction { get; set; }
        public System.Action GameStopAction { get; set; }
        public System.Action GameEndAction { get; set; }
        public System.Action GameTorikeshiAction { get; set; }
        public System.Action AutoSpeakAction { get; set; }
        public System.Action RefreeSelectAction { get; set; }
        /// <summary>
        /// Commands are created lazily on first read and then reused; print, stop and Torikeshi
        /// have checks that always return true.
        /// </summary>
        private DelegateCommand printBtnCommand;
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
        /// <summary>
        /// Disabled while either side's PlayerID still equals Consts.PlayerNotSet. No property is
        /// observed for this command, so its enabled state changes only when CanExecuteChanged is
        /// raised by other code.
        /// </summary>
        private bool CanGameStartBtnCommand()
        {
            // プレイヤー選択チェック
            if (LeftResult.PlayerID == Consts.PlayerNotSet || RightResult.PlayerID == Consts.PlayerNotSet) return false;
            return true;
        }

        private DelegateCommand gameEndBtnCommand;
        /// <summary>
        /// Re-checked whenever either side's Point raises a change.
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
        /// Needs two entered, unequal scores and no validation errors on either side, so a draw
        /// cannot be ended: 11-7 enables the button, while 11-11 or a blank score disables it.
        /// </summary>
        private bool CanExecuteGameEndBtnCommand()
        {
            return LeftResult.Point != null
                && RightResult.Point != null
                && LeftResult.Point != RightResult.Point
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

        /// <summary>
        /// Takes a nullable StatusType parameter because Prism's DelegateCommand&lt;T&gt; rejects
        /// non-nullable value types for T; the parameter tells the check which status it is being
        /// asked about.
        /// </summary>
        private DelegateCommand<StatusType?> autoSpeakCommand;
        public DelegateCommand<StatusType?> AutoSpeakCommand =>
            autoSpeakCommand ??= new DelegateCommand<StatusType?>(ExecuteAutoSpeakCommand, CanExecuteAutoSpeakCommand)
                                .ObservesProperty(() => TableNo);
        private void ExecuteAutoSpeakCommand(StatusType? para)
        {
            AutoSpeakAction();
        }
        /// <summary>
        /// Both sides' PlayerInfo.NameJ must be non-blank after Trim, so a name of only spaces
        /// disables the button. TableNo is required only when the parameter is
        /// StatusType.GameStart. Only TableNo is observed, so a name change is picked up only when
        /// CanExecuteChanged is raised elsewhere.
        /// </summary>
        private bool CanExecuteAutoSpeakCommand(StatusType? para)
        {
            if (LeftResult.PlayerInfo.NameJ.Trim().IsNullOrEmpty()) return false;
            if (RightResult.PlayerInfo.NameJ.Trim().IsNullOrEmpty()) return false;
            if ( para == StatusType.GameStart && TableNo.IsNullOrEmpty()) return false;
            return true;
        }

        private DelegateCommand refreeSelectCommand;
        /// <summary>
        /// Created without a can-execute delegate, so Prism treats it as always enabled.
        /// </summary>
        public DelegateCommand RefreeSelectCommand => refreeSelectCommand ??= new DelegateCommand(ExecuteRefreeSelectCommand);
        private void ExecuteRefreeSelectCommand()
        {
            RefreeSelectAction();
        }
    }
}
