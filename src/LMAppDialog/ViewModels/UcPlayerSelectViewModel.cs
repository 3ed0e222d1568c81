/*
 * Backs a dialog that lists roster players with tick flags, lets the user tick some and returns
 * their IDs. On open, the dialog parameters set the title and select mode. Init then loads the
 * roster, removes players who may not be chosen in that mode and sets the limit SelectMax. The
 * filter command calls Init again to rebuild the eligible list, then removes players whose chosen
 * name or prefecture field fails the text test in StringJudg. OK checks the ticked count against
 * SelectMax before closing with the IDs.
 */
using LMAppDialog.Extentions;
using LMAppDialog.Properties;
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace LMAppDialog.ViewModels
{
    /// <summary>
    /// Prism drops this view model when its region view is deactivated instead of keeping the
    /// instance alive.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcPlayerSelectViewModel : BindableBase, IDialogAware
    {
        private string title;
        /// <summary>
        /// Unity fills these [Dependency] properties after construction, so they can be used from
        /// OnDialogOpened on but not in a constructor.
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; }
        [Dependency]
        public ILog Log { get; set; }
        [Dependency]
        public IAppStatus AppStatus { get; set; }
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Dependency]
        public IVsListMethod VsListMethod { get; set; }
        [Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        public bool CanCloseDialog()
        {
            return true;
        }
        public void OnDialogClosed()
        {
        }
        public void OnDialogOpened(IDialogParameters parameters)
        {
            Log.Info("UcPlayerSelect Open.");

            // Title and SelectMode must be read before Init, because Init branches on SelectMode;
            // a missing key leaves the mode at Normal.
            if (parameters is not null && parameters.ContainsKey(nameof(Title)))
            {
                Title = parameters.GetValue<string>(nameof(Title));
            }
            if (parameters is not null && parameters.ContainsKey(nameof(SelectMode)))
            {
                SelectMode = parameters.GetValue<PlayerSelectType>(nameof(SelectMode));
            }
            Init();
            // The select-all buttons are hidden only in One, where Init limits the
            // choice to one player.
            IsAllSelectVisible = SelectMode != PlayerSelectType.One;
        }
        /// <summary>
        /// In NoType mode Init only loads the roster and removes nobody.
        /// </summary>
        PlayerSelectType SelectMode { get; set; } = PlayerSelectType.NoType;
        #region Internal Methods
        private void Init()
        {
            try
            {
                // A new collection replaces the old one on every call, so a repeated Init from the
                // filter command discards earlier removals.
                PlayerDatas = new ObservableCollection<IPlayerInfo>(PlayerInfoMethod.GetPlayerInfos());
                // Any number of the listed players may be taken unless the mode below sets a limit.
                SelectMax = PlayerDatas.Count;
                if (SelectMode == PlayerSelectType.One)
                {
                    FillterVisibility = true;
                    SelectMax = 1;
                    // GetResult blocks this thread until the started matches are read; the awaited
                    // query resumes with ConfigureAwait(false), so it does not need this thread to
                    // finish.
                    Task<ObservableCollection<IVsList>> task = GetVsListGameStart();
                    task.GetAwaiter().GetResult();
                    // Both sides of each started match lose all their team members, so nobody
                    // already playing can be picked.
                    foreach (IVsList vsList in task.Result)
                    {
                        PlayerDataRemove(vsList.LeftTeamID);
                        PlayerDataRemove(vsList.RightTeamID);
                    }
                }
                else if (SelectMode == PlayerSelectType.AutoSet)
                {
                    ObservableCollection<ITeamInfo> teamInfos = new(TeamInfoMethod.GetTeamInfos());

                    List<IBlockInfo> blockInfos = BlockInfoMethod.GetBlockInfo().ToList();
                    // Block entries whose TeamID is not TeamNotSet are already placed; the
                    // matching player is found by comparing PlayerID with that TeamID; an ID that
                    // the roster lacks removes nothing.
                    foreach (IBlockInfo blockInfo in blockInfos.Where(x => x.TeamID != Consts.TeamNotSet))
                    {
                        PlayerDatas.Remove(PlayerDatas.FirstOrDefault(x => x.PlayerID == blockInfo.TeamID));
                    }
                    // With playoffs, players whose team is not a playoff target are removed as
                    // well; ToArray walks a snapshot of the team list.
                    if (BaseInfo.Playoff == PlayoffType.Yes)
                    {
                        foreach (ITeamInfo teamInfo in teamInfos.ToArray())
                        {
                            if (teamInfo.Playoff != PlayoffTarget.Target)
                            {
                                PlayerDatas.Remove(PlayerDatas.FirstOrDefault(x => x.PlayerID == teamInfo.TeamID));
                            }
                        }
                    }
                    // The limit is the number of open block entries, e.g. 8 entries with 5
                    // assigned gives SelectMax 3.
                    SelectMax = blockInfos.Count(x => x.TeamID == Consts.TeamNotSet);
                }
            }
            catch (SQLiteException)
            {
                // On a database error the user sees a message and the dialog closes with Abort.
                DialogService.ShowMessage(Resources.DataError, AppStatus.AppName, MsgIconType.Error, MsgButtonType.OK);
                RequestClose.Invoke(new DialogResult(ButtonResult.Abort));
            }
        }
        /// <summary>
        /// Removes every member of the given team from PlayerDatas; a member not in the list is
        /// skipped.
        /// </summary>
        private void PlayerDataRemove(int teamID)
        {
            foreach (ITeamMemberInfo memberInfo in TeamMemberInfoMethod.GetTeamMemberInfos(teamID))
            {
                PlayerDatas.Remove(PlayerDatas.FirstOrDefault(x => x.PlayerID == memberInfo.PlayerID));
            }
        }
        private async Task<ObservableCollection<IVsList>> GetVsListGameStart()
        {
            try
            {
                // Runs the query on the thread pool and keeps only Started matches;
                // ConfigureAwait(false) lets it finish while Init blocks in GetResult.
                return new ObservableCollection<IVsList>(await Task.Run(() => VsListMethod.GetVsList().Where(x => x.Status == StatusType.GameStart).ToList())
                                                              .ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown to the caller.
                Log.Error(ex);
                throw;
            }
        }
        #endregion
        #region Property
        /// <summary>
        /// SelectMax is the upper bound that ExecuteOkCommand enforces. SelectCounts is the
        /// displayed tick count, refreshed by PlayerSelectChangeCommand and by the select-all
        /// command.
        /// </summary>
        public int SelectMax { get => selectMax; set => SetProperty(ref selectMax, value); }
        private int selectMax;
        public int SelectCounts { get => selectCounts; set => SetProperty(ref selectCounts, value); }
        private int selectCounts;
        public ObservableCollection<IPlayerInfo> PlayerDatas { get => playerData; private set => SetProperty(ref playerData, value); }
        private ObservableCollection<IPlayerInfo> playerData;
        public IPlayerInfo SelectPlayerData { get => selectPlayerData; set => SetProperty(ref selectPlayerData, value); }
        private IPlayerInfo selectPlayerData;
        public int SelectIdx { get => selectidx; set => SetProperty(ref selectidx, value); }
        private int selectidx;
        public bool IsAllSelectVisible { get => isAllSelectVisible; set => SetProperty(ref isAllSelectVisible, value); }
        private bool isAllSelectVisible;
        public bool FillterVisibility { get => fillterVisibility; set => SetProperty(ref fillterVisibility, value); }
        private bool fillterVisibility;
        /// <summary>
        /// The order must match the switch in ExecuteFillterCommand: index 0 shows everyone, and
        /// indexes 1 to 5 pick the field to test.
        /// </summary>
        public List<string> FillterItemList { get; } =
        [
            "（全て）", "姓（漢字）", "名（漢字）", "姓（かな）", "名（かな）", "都道府県"
        ];
        public int FillterItemSelectedIndex
        {
            get => fillterItemSelectedIndex;
            set
            {
                // Changing the field clears the filter text; index 0 also resets the match mode to
                // prefix and disables the text box.
                SetProperty(ref fillterItemSelectedIndex, value);
                FillterValue = "";
                if (value == 0)
                {
                    // 全て
                    FillterType1 = true;
                    FillterType2 = false;
                    FillterValueEnabled = false;
                }
                else
                {
                    FillterValueEnabled = true;
                }
            }
        }
        private int fillterItemSelectedIndex;
        public string FillterValue { get => fillterValue; set => SetProperty(ref fillterValue, value); }
        private string fillterValue;
        public bool FillterValueEnabled { get => fillterValueEnabled; set => SetProperty(ref fillterValueEnabled, value); }
        private bool fillterValueEnabled;
        /// <summary>
        /// StringJudg treats 1 as a prefix match and any other value as a substring match. The two
        /// bools set this value only when they become true, so clearing one leaves it unchanged.
        /// </summary>
        public int FillterType { get; set; }
        public bool FillterType1
        {
            get => fillterType1; 
            set {
                SetProperty(ref fillterType1, value);
                if (value)
                {
                    FillterType = 1;
                }
            }
        }
        private bool fillterType1;
        public bool FillterType2
        {
            get => fillterType2;
            set {
                SetProperty(ref fillterType2, value);
                if (value)
                {
                    FillterType = 2;
                }
            }
        }
        private bool fillterType2;
        #endregion
        #region Method
        private DelegateCommand cancelCommand;
        public DelegateCommand CancelCommand =>
            cancelCommand ?? (cancelCommand = new DelegateCommand(ExecuteCancelCommand));

        void ExecuteCancelCommand()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        private DelegateCommand okCommand;
        public DelegateCommand OkCommand =>
            okCommand ?? (okCommand = new DelegateCommand(ExecuteOkCommand, CanExecuteOkCommand));

        void ExecuteOkCommand()
        {
            // Ticks are counted from the list itself rather than from SelectCounts.
            int selCounts = PlayerDatas.Count(x => x.PlayerSelect);
            if (selCounts == 0)
            {
                DialogService.ShowMessage("選択されていません。", AppStatus.AppName, MsgIconType.Exclamation, MsgButtonType.OK);
                return;
            }
            // For example, with SelectMax 1 and two players ticked, the dialog stays open with a
            // warning.
            if (selCounts > SelectMax)
            {
                DialogService.ShowMessage("選択可能人数を超えています。", AppStatus.AppName, MsgIconType.Exclamation, MsgButtonType.OK);
                return;
            }
            DialogResult dialogResult = new(ButtonResult.OK);
            List<int> selectPlayers = [];
            foreach (IPlayerInfo playerInfo in PlayerDatas)
            {
                if (playerInfo.PlayerSelect)
                {
                    selectPlayers.Add(playerInfo.PlayerID);
                }
            }
            // The IDs go back in list order under the key "selectPlayers".
            dialogResult.Parameters.Add("selectPlayers", selectPlayers);
            RequestClose.Invoke(dialogResult);
        }
        bool CanExecuteOkCommand()
        {
            return true;
        }
        DelegateCommand<string> allSelectCommand;
        public DelegateCommand<string> AllSelectCommand =>
            allSelectCommand ?? (allSelectCommand = new DelegateCommand<string>(ExecuteAllSelectCommand));

        void ExecuteAllSelectCommand(string param)
        {
            foreach (IPlayerInfo playerInfo in PlayerDatas)
            {
                // The parameter "Select" ticks every listed player and any other value clears them
                // all; the count is then recomputed.
                playerInfo.PlayerSelect = param == "Select";
            }
            ExecutePlayerSelectChangeCommand();
        }
        private DelegateCommand mouseLeftButtonDown;
        public DelegateCommand MouseLeftButtonDown =>
            mouseLeftButtonDown ?? (mouseLeftButtonDown = new DelegateCommand(ExecuteMouseLeftButtonDown));

        /// <summary>
        /// Flips the tick on the highlighted row and does nothing when no row is highlighted;
        /// SelectCounts is not recomputed here.
        /// </summary>
        void ExecuteMouseLeftButtonDown()
        {
            if (SelectPlayerData is null)
            {
                return;
            }
            SelectPlayerData.PlayerSelect = !SelectPlayerData.PlayerSelect;
        }
        private DelegateCommand spaceKeyEvents;
        public DelegateCommand SpaceKeyEvents =>
            spaceKeyEvents ?? (spaceKeyEvents = new DelegateCommand(ExecuteSpaceKeyInputEvent));
        void ExecuteSpaceKeyInputEvent()
        {
            if (SelectPlayerData is null)
            {
                return;
            }
            SelectPlayerData.PlayerSelect = !SelectPlayerData.PlayerSelect;
        }
        private DelegateCommand playerSelectChangeCommand;
        public DelegateCommand PlayerSelectChangeCommand =>
            playerSelectChangeCommand ?? (playerSelectChangeCommand = new DelegateCommand(ExecutePlayerSelectChangeCommand));

        void ExecutePlayerSelectChangeCommand()
        {
            SelectCounts = PlayerDatas.Count(x => x.PlayerSelect);
        }
        DelegateCommand fillterCommand;
        public DelegateCommand FillterCommand =>
            fillterCommand ?? (fillterCommand = new DelegateCommand(ExecuteFillterCommand));
        public DialogCloseListener RequestClose { get; }

        void ExecuteFillterCommand()
        {
            // Init rebuilds the eligible list first, so each filter starts from the full list
            // instead of narrowing the last result. Index 0 leaves fillterData null, which simply
            // restores the list.
            Init();
            IEnumerable<IPlayerInfo> fillterData = null;
            switch (FillterItemSelectedIndex)
            {
                case 1:
                    // 姓（漢字）
                    fillterData = PlayerDatas.Where(x => StringJudg(FillterType, x.LastNameJ) == false);
                    break;
                case 2:
                    // 名（漢字）
                    fillterData = PlayerDatas.Where(x => StringJudg(FillterType, x.FirstNameJ) == false);
                    break;
                case 3:
                    // 姓（かな）
                    fillterData = PlayerDatas.Where(x => StringJudg(FillterType, x.LastNameK) == false);
                    break;
                case 4:
                    // 名（かな）
                    fillterData = PlayerDatas.Where(x => StringJudg(FillterType, x.FirstNameK) == false);
                    break;
                case 5:
                    // 都道府県
                    fillterData = PlayerDatas.Where(x => StringJudg(FillterType, x.HomeName) == false);
                    break;
            }
            if (fillterData is null)
            {
                return;
            }
            // Players that fail the test are removed. ToArray materialises the lazy Where, so
            // removing items does not disturb the enumeration.
            foreach (IPlayerInfo playerInfo in fillterData.ToArray())
            {
                PlayerDatas.Remove(playerInfo);
            }
        }
        /// <summary>
        /// Returns true when a player passes the filter. With FillterValue "山" and FillterType 1,
        /// "山田" passes and a null field fails. With an empty FillterValue, only players whose field
        /// is also empty pass.
        /// </summary>
        bool StringJudg(int fillterCase, string val)
        {
            if (!string.IsNullOrEmpty(FillterValue))
            {
                return fillterCase == 1
                    ? val?.StartsWith(FillterValue, StringComparison.Ordinal) ?? false
                    : val?.Contains(FillterValue, StringComparison.Ordinal) ?? false;
            }
            else
            {
                return string.IsNullOrEmpty(val);
            }
        }
        #endregion
    }
}
