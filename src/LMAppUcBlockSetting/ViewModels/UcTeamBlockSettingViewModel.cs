/*
 * Assigns the team selected in the team list to the slot selected in the block view, or empties
 * that slot, and writes the result through BlockInfoMethod. The team comes from the shared
 * TeamInfoSync and the slot from BlockInfoSelectSync. After saving, setting
 * BlockInfoSelectSync.Status to Update makes the block, team and player lists reload. Both commands are
 * disabled while AppStatus.GameStart is Yes.
 */
using log4net;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using Unity;

namespace LMAppUcBlockSetting.ViewModels
{
    /// <summary>
    /// ブロック情報リストのViewModel
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcTeamBlockSettingViewModel : BindableBase, INavigationAware, IDisposable
    {
        //　プロパティ変数 ================ S

        private DelegateCommand? _TeamSetCommand;
        private DelegateCommand? _TeamUnSetCommand;

        private DelegateCommand? _WindowClose;
        // プロパティ変数 ================ E

        [Dependency]
        public ILog? Log { get; set; }
        [Dependency]
        public IContainerProvider? Container { get; set; }
        [Dependency]
        public IAppStatus? AppStatus { get; set; }
        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }
        [Dependency]
        public IBlockSettingMethod? BlockSettingMethod { get; set; }
        [Dependency]
        public IBlockSelectSync? BlockSelectSync { get; set; }
        [Dependency]
        public IBlockInfoSelectSync? BlockInfoSelectSync { get; set; }
        [Dependency]
        public ITeamInfoSync? TeamInfoSync { get; set; }

        // コンストラクター ================ S
        public UcTeamBlockSettingViewModel()
        {
        } 
        // コンストラクター ================ E

        [InjectionMethod]
        public void Initialize()
        {
            Log!.Debug("Method Call Injection : Initialize Called.");
            Init();
        }

        #region コマンド
        /// <summary>
        /// The can-execute check is re-run whenever BlockInfoSelectSync.Status or
        /// TeamInfoSync.Status raises a change, so picking a team or a slot can enable the command.
        /// </summary>
        public DelegateCommand TeamSetCommand =>
            _TeamSetCommand ?? (_TeamSetCommand = new DelegateCommand(ExecuteTeamSetCommand, CanExecuteTeamSetCommand)
                .ObservesProperty(() => BlockInfoSelectSync!.Status)
                .ObservesProperty(() => TeamInfoSync!.Status)
            );

        /// <summary>
        /// Observes only BlockInfoSelectSync.Status, since its condition reads nothing from
        /// TeamInfoSync.
        /// </summary>
        public DelegateCommand TeamUnSetCommand =>
            _TeamUnSetCommand ?? (_TeamUnSetCommand = new DelegateCommand(ExecuteTeamUnSetCommand, CanExecuteTeamUnSetCommand)
                .ObservesProperty(() => BlockInfoSelectSync!.Status)
            );
        public DelegateCommand WindowClose => _WindowClose ?? (_WindowClose = new DelegateCommand(Dispose));
        #endregion コマンド

        #region メソッド

        #region コマンド実行メソッド
        private void ExecuteTeamSetCommand()
        {
            BlockInfoUpdate(TeamInfoSync!.TeamID);
        }
        private void ExecuteTeamUnSetCommand()
        {
            BlockInfoUpdate(Consts.TeamNotSet);
        }
        #endregion コマンド実行メソッド

        #region コマンド実行可否メソッド
        /// <summary>
        /// Needs a selected slot (OrderNum above 0) and a selected team; Init sets OrderNum to 0
        /// and TeamID to TeamNotSet, so the command starts disabled.
        /// </summary>
        private bool CanExecuteTeamSetCommand()
        {
            return AppStatus!.GameStart != GameStartType.Yes &&
                BlockInfoSelectSync!.OrderNum > 0 && 
                TeamInfoSync!.TeamID != Consts.TeamNotSet;
        }
        private bool CanExecuteTeamUnSetCommand()
        {
            // Unsetting needs the selected slot to hold a team.
            return AppStatus!.GameStart != GameStartType.Yes &&
                BlockInfoSelectSync!.TeamID != Consts.TeamNotSet;
        }
        #endregion コマンド実行可否メソッド

        #region 初期化
        private void Init()
        {
            // Resets the shared selection so that a slot or team picked on an earlier screen does
            // not carry over.
            BlockInfoSelectSync!.OrderNum = 0;
            BlockInfoSelectSync!.TeamID = Consts.TeamNotSet;
            BlockInfoSelectSync!.Status = SyncStatus.Invalid;
            TeamInfoSync!.TeamID = Consts.TeamNotSet;
            TeamInfoSync!.Status = SyncStatus.Invalid;
        }
        /// <summary>
        /// The selected slot is written first with the given team ID, which is TeamNotSet when
        /// clearing.
        /// </summary>
        private void BlockInfoUpdate(int teamId)
        {
            // A new IBlockInfo is resolved from the container for each update and reused for both
            // saves, with new values for the second.
            IBlockInfo blockInfo = Container!.Resolve<IBlockInfo>();
            blockInfo.BlockID = BlockInfoSelectSync!.BlockID;
            blockInfo.OrderNum = BlockInfoSelectSync!.OrderNum;
            blockInfo.TeamID = teamId;
            BlockInfoMethod!.SaveValue(blockInfo);
            // When a team is assigned, its previous slot receives the team that held the selected
            // slot, so the two swap. For example, team 7 is in block 1 slot 2 and the selected
            // slot, block 2 slot 5, holds team 4: the saves write team 7 to block 2 slot 5, then
            // team 4 to block 1 slot 2. A team with no block was published with block 0 and slot
            // 0, so the second save uses those values.
            if (teamId != Consts.TeamNotSet)
            {
                blockInfo.BlockID = TeamInfoSync!.BlockId;
                blockInfo.OrderNum = TeamInfoSync!.BlockOrderNum;
                blockInfo.TeamID = BlockInfoSelectSync!.TeamID;
                BlockInfoMethod!.SaveValue(blockInfo);
            }
            // Update is the signal the block, team and player list view models wait for; each of
            // them reloads.
            BlockInfoSelectSync!.Status = SyncStatus.Update;
        }
        #endregion 初期化

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //後片付け
                Log!.Info("UcTeamBlockSettingViewModel Dispose Called!");
            }
        }
        #endregion IDisposable

        #region INavigationAware実装
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// Returning false makes Prism create a new view model for each navigation instead of
        /// reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion  INavigationAware実装
        #endregion メソッド
    }
}
