/*
 * Manages the member grid of the team currently selected in TeamInfoSync. It loads that team's
 * member rows and attaches each member's player record. A grid edit saves the player; if the
 * player has no ID yet, it receives the next free ID and a new member row in the team.
 * TeamInfoSync status changes drive the screen: SelectChange and Insert (a team added) reload the members
 * for the current team ID, and Delete deletes the listed members' players and empties the grid. While the game has not
 * started, the screen also publishes an all-delete action on the shared AppStatus that resets
 * player data only.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using LMAppDialog.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using Unity;
using LMAppModels.Extentions;

namespace LMAppUcPlayerSetting.ViewModels
{
    /// <summary>
    /// チーム選手登録画面ビューモデル
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcTeamPlayerRegistViewModel : BindableBase, INavigationAware, IRegionAware, IDisposable
    {
        /// <summary>
        /// Unity fills these properties after construction; here Container is Prism's
        /// IContainerProvider.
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
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        [Dependency]
        public ITeamInfoSync TeamInfoSync { get; set; }

        /// <summary>
        /// Unity calls this after property injection, so Init can use every dependency.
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
        public UcTeamPlayerRegistViewModel()
        {

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            try
            {
                // The team ID is read once here; later team switches arrive through the
                // PropertyChanged handler.
                MemberInfos = GetMemberInfos(TeamInfoSync.TeamID);

                SetAction();

                // Removing the handler before adding it stops it from being registered twice if
                // Init runs again.
                TeamInfoSync.PropertyChanged -= TeamInfoSyncPropertyChanged;
                TeamInfoSync.PropertyChanged += TeamInfoSyncPropertyChanged;
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E007}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        /// <summary>
        /// メンバ情報取得
        /// </summary>
        /// <param name="teamID">チームID</param>
        private ObservableCollection<ITeamMemberInfo> GetMemberInfos(int teamID)
        {
            try
            {
                // Each member row gets its PlayerInfo looked up by PlayerID. If SQLite fails, an
                // empty collection is returned so the grid still binds.
                var teamMemberInfos = TeamMemberInfoMethod.GetTeamMemberInfos(teamID);
                foreach (var member in teamMemberInfos)
                {
                    member.PlayerInfo = PlayerInfoMethod.GetPlayerInfo(member.PlayerID);
                }
                return new ObservableCollection<ITeamMemberInfo>(teamMemberInfos);
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E006}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
                return new ObservableCollection<ITeamMemberInfo>();
            }
        }
        /// <summary>
        /// 選手情報更新
        /// </summary>
        private void UpdatePlayerInfo()
        {
            try
            {
                var selectPlayerInfo = SelectedItem.PlayerInfo;
                // Consts.PlayerNotSet marks a row whose player has not been saved yet. The new ID
                // is one above the highest player ID in the database, or 1 if there are none; for
                // example, players 1 to 8 give 9.
                if (selectPlayerInfo.PlayerID == Consts.PlayerNotSet)
                {
                    var playerInfos = PlayerInfoMethod.GetPlayerInfos();
                    var maxPlayerID = playerInfos.Count == 0 ? 1 : playerInfos.Max(x => x.PlayerID) + 1;
                    selectPlayerInfo.PlayerID = maxPlayerID;

                    var newTeamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                    newTeamMemberInfo.TeamID = TeamInfoSync.TeamID;
                    // The new member row keeps the selected row's order number and links the
                    // current team to the new player ID.
                    newTeamMemberInfo.OrderNum = SelectedItem.OrderNum;
                    newTeamMemberInfo.PlayerID = maxPlayerID;
                    TeamMemberInfoMethod.SaveValue(newTeamMemberInfo);
                }
                // The player record is saved for new and existing rows alike.
                PlayerInfoMethod.SaveValue(selectPlayerInfo);
                Log.Info(Properties.Resources.I005.StrFormat(selectPlayerInfo.PlayerID));
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E003}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        /// <summary>
        /// 選手情報削除
        /// </summary>
        private void DeletePlayerInfo()
        {
            try
            {
                var selectPlayerInfo = SelectedItem.PlayerInfo;

                // The player record is deleted; the member row stays in the grid as an empty slot.
                PlayerInfoMethod.DeleteValue(selectPlayerInfo);
                SelectedItem.PlayerID = Consts.PlayerNotSet;
                TeamMemberInfoMethod.SaveValue(SelectedItem);
                SelectedItem.PlayerInfo = Container.Resolve<IPlayerInfo>();

                Log.Info(Properties.Resources.I006.StrFormat(selectPlayerInfo.PlayerID));
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E003}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        private void DeletePlayerInfos()
        {
            try
            {
                // Deletes the player of every listed member. The first SQLite error ends the loop,
                // so players after the failing one are not deleted.
                foreach (var item in this.MemberInfos)
                {
                    var selectPlayerInfo = item.PlayerInfo;

                    PlayerInfoMethod.DeleteValue(selectPlayerInfo);

                    Log.Info(Properties.Resources.I006.StrFormat(item.PlayerID));

                    item.PlayerID = Consts.PlayerNotSet;
                    TeamMemberInfoMethod.SaveValue(item);
                }
            }
            catch (System.Data.SQLite.SQLiteException err)
            {
                var msg = $"{Properties.Resources.E003}{Environment.NewLine}[ {err.Message} ]";
                DialogService.ShowMessageErr(msg);
            }
        }
        /// <summary>
        /// チーム情報同期プロパティ変更時イベント
        /// </summary>
        private void TeamInfoSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only Status is checked, so every property change with the same status repeats that
            // status's action.
            switch (TeamInfoSync.Status)
            {
                case SyncStatus.SelectChange:
                case SyncStatus.Insert:
                    MemberInfos.Clear();
                    // The existing collection is cleared and refilled instead of being replaced,
                    // so the grid's binding to the same instance is kept.
                    MemberInfos.AddRange(GetMemberInfos(TeamInfoSync.TeamID));
                    break;
                case SyncStatus.Delete:
                    // Players must be deleted before Clear, because DeletePlayerInfos walks
                    // MemberInfos.
                    DeletePlayerInfos();
                    MemberInfos.Clear();
                    break;
                default:
                    break;
            }
        }

        #region プロパティ設定
        /// <summary>
        /// 選手データ
        /// </summary>
        public ObservableCollection<ITeamMemberInfo> MemberInfos { get => memberInfos; set => SetProperty(ref memberInfos, value); }
        private ObservableCollection<ITeamMemberInfo> memberInfos;
        /// <summary>
        /// 選択行インデックス
        /// </summary>
        public int SelectIdx { get => selectIdx; set => SetProperty(ref selectIdx, value); }
        private int selectIdx = 0;
        /// <summary>
        /// 選択行
        /// </summary>
        public ITeamMemberInfo? SelectedItem { get => selectedItem; set => SetProperty(ref selectedItem, value); }
        private ITeamMemberInfo? selectedItem;
        #endregion

        #region コマンド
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
            if (SelectedItem == null) return;
            // A row whose player has validation errors is not saved.
            if (SelectedItem.PlayerInfo.HasErrors) return;

            try
            {
                UpdatePlayerInfo();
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
            // With no row selected, the Delete key does nothing.
            if (SelectedItem == null) return;

            DeletePlayerInfo();
        }
        #endregion
        #region 閉じるコマンド
        /// <summary>
        /// 閉じるコマンド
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
                TeamInfoSync.PropertyChanged -= TeamInfoSyncPropertyChanged;

                Log.Info("UcTeamPlayerRegistViewModel Dispose Called!");
            }
        }
        #endregion

        #region 補
        private void SetAction()
        {
            Log.Debug("");

            // After the game starts the action is withdrawn; before that it points to
            // PlayerAllDelete on this instance.
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
            }
            else
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = PlayerAllDelete;
            }
        }
        private void PlayerAllDelete()
        {
            // Resets only the player data, with no confirmation dialog and without touching the
            // team or member tables.
            PlayerInfoMethod.Init();
        }
        #endregion

        #region 停止イベント
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view model on each navigation instead of
            // reusing this one.
            return false;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
