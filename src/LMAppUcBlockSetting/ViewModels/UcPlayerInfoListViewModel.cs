/*
 * Builds the player list shown on the block setting screen and reports the selected player to
 * other parts of the screen through the shared PlayerSelectSync. GetPlayerInfos joins every player
 * with the stored block entries to fill in block ID, slot number and display text. The view model
 * listens to the shared BlockInfoSelectSync. When a slot change is saved and its Status becomes
 * Update, it reloads the list and clears the selection. Initialize runs after the container has set
 * the dependency properties, so none of them may be used from the constructor.
 */
using log4net;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcBlockSetting.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Unity;

namespace LMAppUcBlockSetting.ViewModels
{
    /// <summary>
    /// プレイヤー情報リストのViewModel
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcPlayerInfoListViewModel : BindableBase, IDisposable
    {
        //　プロパティ変数 ================ S
        private ObservableCollection<IPlayerInfoExt>? _PlayerInfoList;
        private int _SelectIdx;
        private IPlayerInfoExt? _SelectedItem;

        private DelegateCommand? _WindowClose;
        // プロパティ変数 ================ E

        [Dependency]
        public ILog? Log { get; set; }
        [Dependency]
        public IPlayerInfoMethod? PlayerInfoMethod { get; set; }
        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }
        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }
        [Dependency]
        public IAppStatus? AppStatus { get; set; }
        [Dependency]
        public IPlayerSelectSync? PlayerSelectSync { get; set; }
        [Dependency]
        public IBlockInfoSelectSync? BlockInfoSelectSync { get; set; }
        [Dependency]
        public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }

        // コンストラクター ================ S
        public UcPlayerInfoListViewModel()
        {
        } 
        // コンストラクター ================ E

        [InjectionMethod]
        public void Initialize()
        {
            Log!.Debug("Method Call Injection : Initialize Called.");
            Init();
        }

        //　プロパティ ================ S
        public ObservableCollection<IPlayerInfoExt>? PlayerInfoList
        {
            get { return _PlayerInfoList; }
            private set { SetProperty(ref _PlayerInfoList, value); }
        }

        public int SelectIdx
        {
            get { return _SelectIdx; }
            set { SetProperty(ref _SelectIdx, value); }
        }

        public IPlayerInfoExt? SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                SetProperty(ref _SelectedItem, value);
                // Only a non-null selection is published; clearing the selection leaves the last
                // values in PlayerSelectSync.
                if (value != null)
                {
                    PlayerSelectSync!.PlayerID = value.PlayerID;
                    // A player with no block entry is published as block 0, slot 0.
                    PlayerSelectSync!.BlockId = value.BlockId == null ? 0 : value.BlockId.Value;
                    PlayerSelectSync!.BlockOrderNum = value.BlockOrderNum == null ? 0 : value.BlockOrderNum.Value;
                    // Status is set to Invalid first so that picking again always moves it from Invalid
                    // to SelectChange, instead of assigning the value it already holds.
                    PlayerSelectSync!.Status = SyncStatus.Invalid;
                    PlayerSelectSync!.Status = SyncStatus.SelectChange;
                }
            }
        }
        //　プロパティ ================ E

        #region コマンド
        public DelegateCommand WindowClose => _WindowClose ?? (_WindowClose = new DelegateCommand(Dispose));
        #endregion コマンド

        #region メソッド

        #region コマンド実行メソッド
        #endregion コマンド実行メソッド

        #region コマンド実行可否メソッド
        #endregion コマンド実行可否メソッド

        #region 初期化
        private void Init()
        {
            PlayerInfoList = GetPlayerInfos();
            SelectIdx = 0;
            // Removing the handler before adding it keeps a single subscription even if Init runs
            // again on the same instance.
            BlockInfoSelectSync!.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;
            BlockInfoSelectSync!.PropertyChanged += BlockInfoSelectSyncPropertyChanged;
        }

        private ObservableCollection<IPlayerInfoExt> GetPlayerInfos()
        {
            // All block entries are read once and then searched for each player, rather than
            // queried player by player.
            List<IBlockInfo> blockInfos = BlockInfoMethod!.GetBlockInfo();
            List<IPlayerInfoExt> retList = PlayerInfoMethod!.GetPlayerInfos<IPlayerInfoExt>();
            retList.ForEach((playerInfo) =>
            {
                // A player is placed by the first block entry whose TeamID equals its PlayerID;
                // with no match, BlockId and BlockOrderNum become null.
                IBlockInfo? blockInfo = blockInfos.FirstOrDefault(x => x.TeamID == playerInfo.PlayerID, null);
                playerInfo.BlockId = blockInfo?.BlockID;
                playerInfo.BlockOrderNum = blockInfo?.OrderNum;
                if (!playerInfo.BlockId.HasValue)
                {
                    // Unplaced players show an empty position and need no block name lookup.
                    playerInfo.BlockPosition = "";
                    return;
                }
                IBlockNameInfo blockNameInfo = BlockNameInfoMethod!.GetBlockName(playerInfo.BlockId.Value);
                // The position is the block name followed by the slot; for example, name text A
                // and OrderNum 3 give "A - 3". BaseInfo.BlockNameType picks the text or the
                // numeric name.
                if (BaseInfo!.BlockNameType == BlockNameType.Alphabet)
                {
                    playerInfo.BlockPosition = $"{blockNameInfo.BlockNameText} - {playerInfo.BlockOrderNum}";
                }
                else
                {
                    playerInfo.BlockPosition = $"{blockNameInfo.BlockNameNumeric} - {playerInfo.BlockOrderNum}";
                }
            });
            // Keeps the order returned by PlayerInfoMethod; the team list, by contrast, is sorted
            // by TeamID.
            return new ObservableCollection<IPlayerInfoExt>(retList);
        }

        private void BlockInfoSelectSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The handler fires on any property of the sync but acts only when Status is Update, the
            // value the setting view models and the block list set after saving slots.
            if (BlockInfoSelectSync!.Status == SyncStatus.Update)
            {
                PlayerInfoList = GetPlayerInfos();
                // Clearing PlayerID and setting SelectIdx to -1 drop the old selection, whose
                // block position may no longer match the reloaded list.
                PlayerSelectSync!.PlayerID = Consts.PlayerNotSet;
                SelectIdx = -1;
            }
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
            // Unsubscribing from the shared BlockInfoSelectSync removes the reference it holds to
            // this view model through the handler, so it no longer calls in after the screen
            // closes.
            if (disposing)
            {
                //後片付け
                BlockInfoSelectSync!.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;
                Log!.Info("UcPlayerInfoListViewModel Dispose Called!");
            }
        }
        #endregion IDisposable
        #endregion メソッド
    }
}
