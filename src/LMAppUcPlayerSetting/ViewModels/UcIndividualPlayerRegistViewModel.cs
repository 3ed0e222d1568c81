/*
 * Manages the individual player registration screen, using the Unity injection method to load the
 * players and the home list once all dependencies are set. Adding a player assigns the next ID
 * above the highest one in the list. Adding, editing and deleting a player each act on three
 * records that share one ID: the player, a one-person team whose team ID equals the player ID, and
 * a team member row with order 1. Deleting a player also clears any block slot that holds that
 * team ID. The all-delete action on the shared AppStatus is kept in step with the game state and
 * the list size. The list is reloaded whenever PlayerDataSync raises PropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using log4net;
using Unity;
using Prism.Mvvm;
using Prism.Commands;
using Prism.Ioc;
using Prism.Dialogs;
using Prism.Navigation.Regions;
using LMAppDialog.Extentions;
using LMAppModels.Models;
using LMAppModels.Methods;
using LMAppModels.Syncs;
using LMAppModels.Extentions;

namespace LMAppUcPlayerSetting.ViewModels
{
    /// <summary>
    /// 個人選手登録画面ビューモデル
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcIndividualPlayerRegistViewModel : BindableBase, INavigationAware, IRegionAware, IDisposable
    {
        private IPlayerInfo? newPlayerInfo;

        /// <summary>
        /// Unity fills these properties after construction, so they are still null in the
        /// constructor; all setup therefore waits for Initialize.
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }
        [Dependency]
        public IContainerProvider Container { get; set; }
        [Dependency]
        public IDialogService DialogService { get; set; }
        [Dependency]
        public IAppStatus AppStatus { get; set; }
        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }
        [Dependency]
        public IHomeInfoMethod HomeInfoMethod { get; set; }
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }
        [Dependency]
        public IPlayerDataSync PlayerDataSync { get; set; }

        /// <summary>
        /// Starts as an empty collection so PlayerInfos is never null before Init; the all-delete
        /// command clears this field directly.
        /// </summary>
        private ObservableCollection<IPlayerInfo> playerInfos = new ObservableCollection<IPlayerInfo>();

        /// <summary>
        /// Unity calls this after property injection, which is why Init can use every dependency
        /// property.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");
            Init();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UcIndividualPlayerRegistViewModel()
        {

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // PlayerInfos must be assigned before CanExecutePlayerAllDeleteCommand, because that
            // method reads its Count.
            PlayerInfos = GetPlayerInfos();

            // The first count comes from TeamMemberInfoMethod.RegistPlayerCount; later updates use
            // the player count or the list count instead.
            RegisteredNumber = TeamMemberInfoMethod.RegistPlayerCount();
            CanExecutePlayerAllDeleteCommand();

            TeamMemberInfoMethod.GetTeamMemberInfos();
            RequiredNumber = PlayerInfoMethod.GetRequiredNumber();
            // A blank container-resolved player serves as the input target of the add form;
            // PlayerAddCommand watches its FirstNameJ.
            NewPlayerInfo = Container.Resolve<IPlayerInfo>();

            HomeInfos = GetHomeInfos();

            // Removing the handler before adding it stops it from being registered twice if Init
            // runs again on the same instance.
            PlayerDataSync.PropertyChanged -= PlayerDataSyncPropertyChanged;
            PlayerDataSync.PropertyChanged += PlayerDataSyncPropertyChanged;
        }
        /// <summary>
        ///選手データ初期化
        /// </summary>
        private ObservableCollection<IPlayerInfo> GetPlayerInfos()
        {
            // Rows are sorted by ascending PlayerID. The CollectionChanged handler belongs only to
            // this new collection, so every reload must go through this method to keep the
            // all-delete action updated on adds and removes.
            var ret = new ObservableCollection<IPlayerInfo>(PlayerInfoMethod.GetPlayerInfos().OrderBy(x => x.PlayerID).ToList());

            ret.CollectionChanged += (sender, e) =>
            {
                CanExecutePlayerAllDeleteCommand();
            };

            return ret;
        }
        /// <summary>
        /// 所属データ初期化
        /// </summary>
        private ObservableCollection<IHomeInfo> GetHomeInfos()
        {
            // Homes are sorted by DispOrder, and homes with the same DispOrder are sorted by
            // HomeName.
            return new ObservableCollection<IHomeInfo>(HomeInfoMethod.GetHomeInfo().OrderBy(x => x.DispOrder).ThenBy(x => x.HomeName).ToList());
        }
        /// <summary>
        /// 選手データ同期プロパティ変更時イベント
        /// </summary>
        private void PlayerDataSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any property change on the sync object triggers a full reload, whatever the property
            // name, and the registered count then equals the reloaded list size.
            PlayerInfos = GetPlayerInfos();
            RegisteredNumber = PlayerInfos.Count;

            CanExecutePlayerAllDeleteCommand();
        }

        #region プロパティ設定
        /// <summary>
        /// 入力制御
        /// </summary>
        public bool IsReadOnly => AppStatus.GameStart == GameStartType.Yes;
        /// <summary>
        /// 選手データ
        /// </summary>
        public ObservableCollection<IPlayerInfo> PlayerInfos { get => playerInfos; private set => SetProperty(ref playerInfos, value); }
        /// <summary>
        /// 新規登録選手
        /// </summary>
        public IPlayerInfo? NewPlayerInfo { get => newPlayerInfo; set => SetProperty(ref newPlayerInfo, value); }
        /// <summary>
        /// 新規登録選手フリガナ
        /// </summary>
        public string? NewPlayerHomeKana
        {
            get => newPlayerHomeKana;
            set
            {
                SetProperty(ref newPlayerHomeKana, value!);
            }
        }
        /// <summary>
        /// 選択行インデックス
        /// </summary>
        public int SelectIdx { get => selectIdx; set => SetProperty(ref selectIdx, value); }
        private int selectIdx = 0;
        private string? newPlayerHomeKana;
        /// <summary>
        /// 選択行
        /// </summary>
        public IPlayerInfo? SelectedItem { get => selectedItem; set => SetProperty(ref selectedItem, value); }
        private IPlayerInfo? selectedItem;
        /// <summary>
        /// 所属データ
        /// </summary>
        public ObservableCollection<IHomeInfo> HomeInfos { get => homeInfos; private set => SetProperty(ref homeInfos, value); }
        private ObservableCollection<IHomeInfo> homeInfos;
        /// <summary>
        /// 所属選択インデックス
        /// </summary>
        public int HomeSelectIdx { get => homeSelectIdx; set => SetProperty(ref homeSelectIdx, value); }
        private int homeSelectIdx;
        /// <summary>
        /// 選手必要数
        /// </summary>
        public int RequiredNumber { get; set; }
        /// <summary>
        /// 選手登録済み数
        /// </summary>
        public int RegisteredNumber { get => registeredNumber; set => SetProperty(ref registeredNumber, value); }
        private int registeredNumber;
        #endregion

        #region コマンド

        #region 選手新規登録コマンド
        /// <summary>
        /// 選手新規登録コマンド
        /// </summary>
        public DelegateCommand PlayerAddCommand => playerAddCommand ?? (playerAddCommand = new DelegateCommand(ExecutePlayerAddCommand, CanExecutePlayerAddCommand)
                                                                            .ObservesProperty(() => NewPlayerInfo.FirstNameJ));
        /// <summary>
        /// Created on first access. ObservesProperty re-evaluates CanExecute when
        /// NewPlayerInfo.FirstNameJ changes, so the add button becomes enabled once a first name is
        /// typed.
        /// </summary>
        private DelegateCommand playerAddCommand;
        /// <summary>
        /// 選手新規登録コマンド実行
        /// </summary>
        private void ExecutePlayerAddCommand()
        {
            try
            {
                if (NewPlayerInfo == null) return;
                // Invalid input is ignored silently here, because CanExecute already blocks the
                // usual path.
                if (NewPlayerInfo.HasErrors) return;

                //　選手ＩＤ
                var maxPlayerID = 1;
                // The new ID is one above the highest ID in the in-memory list, or 1 if the list
                // is empty; for example, IDs 1, 2 and 5 give 6.
                if (PlayerInfos.Count > 0)
                {
                    maxPlayerID = PlayerInfos.Max(x => x.PlayerID) + 1;
                }
                NewPlayerInfo.PlayerID = maxPlayerID;
                // The player is saved before the copy is made, so the copy carries the assigned
                // ID.
                PlayerInfoMethod.SaveValue(NewPlayerInfo);

                // The grid receives a copy, so later typing in the input form does not change the
                // row that was just added.
                PlayerInfos.Add(NewPlayerInfo.CopyData(Container));

                // This count is read back from the database, not from the list.
                RegisteredNumber = PlayerInfoMethod.GetPlayerInfos().Count;

                // 追加チーム
                var teamInfo = Container.Resolve<ITeamInfo>();
                // The team ID is the player ID and the team name is NameJ; the delete path relies
                // on this one-to-one match when it looks up block slots by PlayerID.
                teamInfo.TeamID = NewPlayerInfo.PlayerID;
                teamInfo.TeamName = NewPlayerInfo.NameJ;
                TeamInfoMethod.SaveValue(teamInfo);

                // チームメンバ登録
                var teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                teamMemberInfo.TeamID = NewPlayerInfo.PlayerID;
                // An individual player is the only member of their team, at order 1.
                teamMemberInfo.OrderNum = 1;
                teamMemberInfo.PlayerID = NewPlayerInfo.PlayerID;
                TeamMemberInfoMethod.SaveValue(teamMemberInfo);

                Log.Info(Properties.Resources.I004.StrFormat(NewPlayerInfo.PlayerID));
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                // Only SQLite errors are caught and shown. Records written before the failure stay
                // written.
                var msg = $"{Properties.Resources.E007}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        /// <summary>
        /// 選手新規登録コマンド実行可否
        /// </summary>
        private bool CanExecutePlayerAddCommand()
        {
            // Adding is refused after the game starts, while the input has validation errors, or
            // while the first name is empty.
            if (AppStatus.GameStart == GameStartType.Yes)
                return false;
            if (NewPlayerInfo.HasErrors)
                return false;
            if (NewPlayerInfo.FirstNameJ.IsNullOrEmpty())
                return false;

            return true;
        }
        #endregion
        #region 全データ削除コマンド
        /// <summary>
        /// 全データ削除コマンド実行
        /// </summary>
        private void ExecutePlayerAllDeleteCommand()
        {
            Log.Info("PlayerAllDeleteCommand Start.");

            // The dialog result is awaited synchronously; any answer other than OK leaves all data
            // untouched.
            if (DialogService.ShowMessageQuestion(Properties.Resources.PlayerDataAllClearConfrim).Result != ButtonResult.OK)
            {
                return;
            }

            // プレイヤー戦績初期化
            playerInfos.Clear();
            // The list is cleared first; its CollectionChanged handler then sees a count of 0 and
            // withdraws this action before the tables are reset.
            PlayerInfoMethod.Init();
            // チームデータ戦績初期化
            TeamInfoMethod.TruncateTable();
            // チームメンバーデータ初期化
            TeamMemberInfoMethod.TruncateTable();
            // ブロック情報戦績初期化
            var blockSettings = BlockSettingMethod.GetBlockSettings();
            // Block info is rebuilt from the block settings that were just read, not removed.
            BlockInfoMethod.Init(blockSettings);
            RegisteredNumber = PlayerInfos.Count;
        }
        /// <summary>
        /// 全データ削除コマンド実行可否
        /// </summary>
        private void CanExecutePlayerAllDeleteCommand()
        {
            // The action is exposed only when the game has not started and at least one player
            // exists; setting it to null withdraws it.
            if (IsReadOnly)
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
                return;
            }

            if (PlayerInfos.Count > 0)
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = ExecutePlayerAllDeleteCommand;
            }
            else
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
            }
        }
        #endregion
        #region 行編集コンテンツ終了コマンド
        /// <summary>
        /// 行編集コンテンツ終了コマンド
        /// </summary>
        public DelegateCommand RowEditEndingCommand => rowEditEndingCommand ?? (rowEditEndingCommand = new DelegateCommand(ExecuteRowEditEndingCommand));
        private DelegateCommand rowEditEndingCommand;
        /// <summary>
        /// 行編集コンテンツ終了コマンド実行
        /// </summary>
        private void ExecuteRowEditEndingCommand()
        {
            try
            {
                // The grid edits the row object in place, so saving the selected item writes the
                // edited values.
                if (selectedItem == null) return;
                if (selectedItem.HasErrors) return;

                // The team and member rows are saved again with the same IDs, so the team name
                // follows any change to NameJ.
                PlayerInfoMethod.SaveValue(selectedItem);

                // チーム更新
                var teamInfo = Container.Resolve<ITeamInfo>();
                teamInfo.TeamID = selectedItem.PlayerID;
                teamInfo.TeamName = selectedItem.NameJ;
                TeamInfoMethod.SaveValue(teamInfo);

                // チームメンバ登録
                var teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                teamMemberInfo.TeamID = selectedItem.PlayerID;
                teamMemberInfo.OrderNum = 1;
                teamMemberInfo.PlayerID = selectedItem.PlayerID;
                TeamMemberInfoMethod.SaveValue(teamMemberInfo);

                Log.Info(Properties.Resources.I005.StrFormat(selectedItem.PlayerID));
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E003}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        #endregion
        #region Deleteキー押下コマンド
        /// <summary>
        /// Deleteキー押下コマンド
        /// </summary>
        public DelegateCommand DeleteKeyEvent => deleteKeyEvent ?? (deleteKeyEvent = new DelegateCommand(ExecuteDeleteKeyEvent));
        private DelegateCommand deleteKeyEvent;
        /// <summary>
        /// Deleteキー押下コマンド実行
        /// </summary>
        private void ExecuteDeleteKeyEvent()
        {
            try
            {
                if (SelectedItem == null) return;

                // 選手が登録済みかチェック
                if (AppStatus.GameStart == GameStartType.Yes)
                {
                    // After the game starts, a player whose ID appears as a TeamID in block info
                    // cannot be deleted. Before the start, this check is skipped.
                    if (BlockInfoMethod.GetBlockInfo().Any(x => x.TeamID == SelectedItem.PlayerID))
                    {
                        DialogService.ShowMessageExclamation(Properties.Resources.E005);
                        return;
                    }
                }

                // The ID is stored before anything is deleted, and every later step uses this
                // stored value.
                var playerID = SelectedItem.PlayerID;

                PlayerInfoMethod.DeleteValue(SelectedItem);

                var teamInfo = Container.Resolve<ITeamInfo>();
                teamInfo.TeamID = playerID;
                // Only the team ID is set, because the team and member deletes are keyed on it.
                TeamInfoMethod.DeleteValue(teamInfo);

                var teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                teamMemberInfo.TeamID = playerID;
                TeamMemberInfoMethod.DeleteValue(teamMemberInfo);

                // Removing the row raises CollectionChanged, which re-evaluates the all-delete
                // action; removing the last player withdraws it.
                PlayerInfos.Remove(SelectedItem);

                RegisteredNumber = PlayerInfoMethod.GetPlayerInfos().Count;

                // ブロック情報メソッドクラスインスタンス
                var blockInfo = BlockInfoMethod.GetBlockInfo().FirstOrDefault(x => x.TeamID == playerID);
                if (blockInfo != null)
                {
                    blockInfo.TeamID = Consts.TeamNotSet;
                    BlockInfoMethod.SaveValue(blockInfo);
                }

                Log.Info(Properties.Resources.I006.StrFormat(playerID));
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E003}{Environment.NewLine} [ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        #endregion
        #region 終了Windowsイベントコマンド
        /// <summary>
        /// 終了Windowsイベントコマンド
        /// </summary>
        public DelegateCommand WindowClose => windowClose ?? (windowClose = new DelegateCommand(Dispose));
        private DelegateCommand windowClose;
        #endregion
        #endregion

        #region IDispose実装
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">falseの場合、finalizerから呼ばれる</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The action is withdrawn so it no longer points to a method of this disposed
                // instance.
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
                PlayerDataSync.PropertyChanged -= PlayerDataSyncPropertyChanged;

                Log.Info("UcIndividualPlayerRegistViewModel Dispose Called!");
            }
        }
        #endregion

        #region 停止イベント
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// Returning false makes Prism create a new view model on each navigation instead of
        /// reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
