/*
 * Builds the team list for the block setting screen and publishes the selected team, with its
 * current block and slot, through the shared TeamInfoSync. UcTeamBlockSettingViewModel reads that
 * selection when assigning a slot. GetTeamInfos joins the teams with the stored block entries and
 * sorts them by TeamID. When a slot change is saved and BlockInfoSelectSync.Status becomes Update,
 * the list is reloaded and the team selection cleared. Initialize runs after the container has
 * filled the dependency properties.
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
    /// チーム情報リストのViewModel
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcTeamInfoListViewModel : BindableBase, IDisposable
    {
        //　プロパティ変数 ================ S
        private ObservableCollection<ITeamInfoExt>? _TeamInfoList;
        private int _SelectIdx;
        private ITeamInfoExt? _SelectedItem;

        private DelegateCommand? _WindowClose;
        // プロパティ変数 ================ E

        [Dependency]
        public ILog? Log { get; set; }
        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }
        [Dependency]
        public ITeamInfoMethod? TeamInfoMethod { get; set; }
        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }
        [Dependency]
        public ITeamInfoSync? TeamInfoSync { get; set; }
        [Dependency]
        public IBlockSelectSync? BlockSelectSync { get; set; }
        [Dependency]
        public IBlockInfoSelectSync? BlockInfoSelectSync { get; set; }
        [Dependency]
        public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }
        public UcTeamInfoListViewModel()
        {
        }

        [InjectionMethod]
        public void Initialize()
        {
            Log!.Debug("Method Call Injection : Initialize Called.");
            Init();
            SelectIdx = 0;
            // Removing the handler before adding it keeps a single subscription on the shared
            // sync.
            BlockInfoSelectSync!.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;
            BlockInfoSelectSync!.PropertyChanged += BlockInfoSelectSyncPropertyChanged;
        }

        //　プロパティ ================ S
        public ObservableCollection<ITeamInfoExt>? TeamInfoList
        {
            get { return _TeamInfoList; }
            set { SetProperty(ref _TeamInfoList, value); }
        }

        public int SelectIdx
        {
            get { return _SelectIdx; }
            set { SetProperty(ref _SelectIdx, value); }
        }

        public ITeamInfoExt? SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                SetProperty(ref _SelectedItem, value);
                // Only a non-null selection is published; deselecting leaves the last team in
                // TeamInfoSync.
                if (value != null)
                {
                    TeamInfoSync!.TeamID = value.TeamID;
                    // A team with no block entry is published as block 0, slot 0, and
                    // BlockInfoUpdate then uses these values as the swap target.
                    TeamInfoSync!.BlockId = value.BlockId == null ? 0 : value.BlockId.Value;
                    TeamInfoSync!.BlockOrderNum = value.BlockOrderNum == null ? 0 : value.BlockOrderNum.Value;
                    // A change of Status is what TeamSetCommand observes in order to re-check
                    // whether it can run.
                    TeamInfoSync!.Status = SyncStatus.SelectChange;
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
            TeamInfoList = GetTeamInfos();
        }

        private ObservableCollection<ITeamInfoExt> GetTeamInfos()
        {
            // All block entries are read once and then searched for each team.
            List<IBlockInfo> blockInfos = BlockInfoMethod!.GetBlockInfo();
            List<ITeamInfoExt> retList = TeamInfoMethod!.GetTeamInfos<ITeamInfoExt>();
            retList.ForEach((teamInfo) =>
            {
                // The first block entry with a matching TeamID places the team; with none, BlockId
                // and BlockOrderNum are null and the position stays empty.
                IBlockInfo? blockInfo = blockInfos.FirstOrDefault(x => x.TeamID == teamInfo.TeamID, null);
                teamInfo.BlockId = blockInfo?.BlockID;
                teamInfo.BlockOrderNum = blockInfo?.OrderNum;
                if (!teamInfo.BlockId.HasValue)
                {
                    teamInfo.BlockPosition = "";
                    return;
                }
                IBlockNameInfo blockNameInfo = BlockNameInfoMethod!.GetBlockName(teamInfo.BlockId.Value);
                // The position reads as block name, dash, slot; for example, numeric name 2 and
                // slot 5 give "2 - 5". BaseInfo.BlockNameType picks the text or the numeric name.
                if (BaseInfo!.BlockNameType == BlockNameType.Alphabet)
                {
                    teamInfo.BlockPosition = $"{blockNameInfo.BlockNameText} - {teamInfo.BlockOrderNum}";
                }
                else
                {
                    teamInfo.BlockPosition = $"{blockNameInfo.BlockNameNumeric} - {teamInfo.BlockOrderNum}";
                }
            });
            // Sorting by TeamID keeps the rows in the same order across reloads.
            return new ObservableCollection<ITeamInfoExt>(retList.OrderBy(x => x.TeamID).ToList());
        }

        private void BlockInfoSelectSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Acts only on Update, which UcTeamBlockSettingViewModel sets after saving; other changes
            // on the sync are ignored.
            if (BlockInfoSelectSync!.Status == SyncStatus.Update)
            {
                TeamInfoList = GetTeamInfos();
                // Setting TeamID back to TeamNotSet makes TeamSetCommand's check fail until
                // another team is picked, and the Status change prompts the command to re-check.
                TeamInfoSync!.TeamID = Consts.TeamNotSet;
                TeamInfoSync!.Status = SyncStatus.Invalid;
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
            // Detaching from the shared BlockInfoSelectSync removes its reference to this view
            // model, so it no longer calls in after the screen closes.
            if (disposing)
            {
                //後片付け
                BlockInfoSelectSync!.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;
                Log!.Info("UcTeamInfoListViewModel Dispose Called!");
            }
        }
        #endregion IDisposable
        #endregion メソッド
    }
}
