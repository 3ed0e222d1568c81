/*
 * Places a chosen player into the selected slot of the block, or empties that slot, before a game
 * starts. It reads the slot choice from BlockInfoSelectSync and the player choice from
 * PlayerSelectSync, both shared with the list views, and writes through BlockInfoMethod. Each
 * command re-checks its availability when either sync object's Status changes. After every save it
 * sets Status to Update so the list views reload. Placing a player also writes the slot's former
 * occupant into the slot the player came from, exchanging the two.
 */
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcBlockSetting.Methods;
using log4net;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Prism.Dialogs;
using System;
using Unity;

namespace LMAppUcBlockSetting.ViewModels
{
    // MEMO: 画面を閉じる際は必ずDisposeを実行する
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcIndividualBlockSettingViewModel : BindableBase, IDisposable, INavigationAware
    {
        [Unity.Dependency]
        public log4net.ILog Log { get; set; }
        [Unity.Dependency]
        public IContainerProvider Container { get; set; }
        [Unity.Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Unity.Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }
        [Unity.Dependency]
        public IAppStatus AppStatus { get; set; }
        [Unity.Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }
        [Unity.Dependency]
        public IBlockSelectSync BlockSelectSync { get; set; }
        [Unity.Dependency]
        public IBlockInfoSelectSync BlockInfoSelectSync { get; set; }
        [Unity.Dependency]
        public IPlayerSelectSync PlayerSelectSync { get; set; }

        /// <summary>
        /// Runs after property injection; the constructor is empty because the sync objects are not
        /// available until then.
        /// </summary>
        [Unity.InjectionMethod]
        public void Initialize()
        {
            Log.Debug($"Method Call Injection : {nameof(Initialize)} Called.");
            Init();
        }
        public UcIndividualBlockSettingViewModel()
        {

        }
        /// <summary>
        /// Clears the slot and player choice and both statuses, so neither command is enabled until
        /// a slot and a player are picked again.
        /// </summary>
        private void Init()
        {
            BlockInfoSelectSync.OrderNum = 0;
            BlockInfoSelectSync.Status = SyncStatus.Invalid;

            PlayerSelectSync.PlayerID = Consts.PlayerNotSet;
            PlayerSelectSync.Status = SyncStatus.Invalid;
        }
        /// <summary>
        /// Builds one IBlockInfo and saves it twice. First it saves the target slot with playerId.
        /// Then, when placing rather than clearing, it saves the source slot named by
        /// PlayerSelectSync with the team ID the target slot held before. For example, moving
        /// player 7 from slot 3 into slot 5, which held player 2, saves slot 5 as 7 and slot 3 as
        /// 2.
        /// </summary>
        private void BlockInfoUpdate(int playerId)
        {
            IBlockInfo blockInfo = Container.Resolve<IBlockInfo>();
            blockInfo.BlockID = BlockInfoSelectSync.BlockID;
            blockInfo.OrderNum = BlockInfoSelectSync.OrderNum;
            blockInfo.TeamID = playerId;

            BlockInfoMethod.SaveValue(blockInfo);

            if (playerId != Consts.TeamNotSet)
            {
                // The same object is reused, so all three fields are rewritten before the second
                // save.
                blockInfo.BlockID = PlayerSelectSync.BlockId;
                blockInfo.OrderNum = PlayerSelectSync.BlockOrderNum;
                blockInfo.TeamID = BlockInfoSelectSync.TeamID;

                BlockInfoMethod.SaveValue(blockInfo);
            }

            BlockInfoSelectSync.Status = SyncStatus.Update;
        }
        private DelegateCommand? playerSetCommand;
        /// <summary>
        /// ObservesProperty re-queries CanExecute whenever either Status changes, so the button
        /// follows selections made in the other views.
        /// </summary>
        public DelegateCommand PlayerSetCommand =>
            playerSetCommand ?? (playerSetCommand = new DelegateCommand(ExecutePlayerSetCommand, CanExecutePlayerSetCommand)
                .ObservesProperty(() => BlockInfoSelectSync.Status)
                .ObservesProperty(() => PlayerSelectSync.Status));
        private void ExecutePlayerSetCommand()
        {
            BlockInfoUpdate(PlayerSelectSync.PlayerID);
            BlockInfoSelectSync.Status = SyncStatus.Update;
        }
        /// <summary>
        /// Needs a picked slot (OrderNum above 0, since 0 means none) and a picked player, and is
        /// always false while a game is running.
        /// </summary>
        private bool CanExecutePlayerSetCommand()
        {
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                return false;
            }

            return BlockInfoSelectSync.OrderNum > 0 && PlayerSelectSync.PlayerID != Consts.PlayerNotSet ;
        }
        private DelegateCommand? playerUnsetCommand;
        public DelegateCommand PlayerUnsetCommand =>
            playerUnsetCommand ?? (playerUnsetCommand = new DelegateCommand(ExecutePlayerUnsetCommand, CanExecutePlayerUnsetCommand)
                .ObservesProperty(() => BlockInfoSelectSync.Status));
        private void ExecutePlayerUnsetCommand()
        {
            BlockInfoUpdate(Consts.TeamNotSet);
            BlockInfoSelectSync.Status = SyncStatus.Update;
        }
        /// <summary>
        /// Besides the running check, Status must be SelectChange, which the block list sets when a slot
        /// is picked. After any save sets Update, unsetting stays disabled until a slot is picked
        /// again. An empty slot (TeamNotSet) has nothing to remove.
        /// </summary>
        private bool CanExecutePlayerUnsetCommand()
        {
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                return false;
            }

            // 情報が戻ってきてから
            if (BlockInfoSelectSync.Status != SyncStatus.SelectChange)
            {
                return false;
            }

            // データ選択済み
            if (BlockInfoSelectSync.OrderNum == 0)
            {
                return false;
            }

            return BlockInfoSelectSync.TeamID != Consts.TeamNotSet;
        }
        private DelegateCommand? windowClose;
        public DelegateCommand WindowClose =>
            windowClose ?? (windowClose = new DelegateCommand(Dispose));

        public void Dispose()
        {
            // Dispose パターンの標準的な実装
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeのメイン処理
        /// Dispose(true)より呼ばれてくる
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Nothing is subscribed by this model, so disposing only logs.
            if (disposing)
            {
                // マネージドリソースの解放処理
                Log.Info("UcHomeRegist Dispose Called!");
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
