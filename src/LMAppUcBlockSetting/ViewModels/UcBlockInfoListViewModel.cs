/*
 * Shows the slots of the currently selected block and keeps the shared selection objects and the
 * app-wide clear and auto-fill actions in step with them. Dependencies arrive by property
 * injection. Initialize then resolves the name and slot readers, loads the list and decides which
 * of the two actions are enabled. Picking a row copies its block, order and team into
 * BlockInfoSelectSync and flags it as SelectChange, which other views watch. A later Update status on
 * that object, or a SelectChange status on BlockSelectSync, makes this model reload. Dispose, run by
 * WindowClose, detaches the two event handlers.
 */
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcBlockSetting.Methods;
using LMAppUcBlockSetting.Methods.IF;
using log4net;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;

namespace LMAppUcBlockSetting.ViewModels
{
    /// <summary>
    /// KeepAlive false lets Prism drop the view and this model from the region when it is navigated
    /// away, so each visit builds a fresh instance.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcBlockInfoListViewModel : BindableBase, IDisposable
    {
        [Unity.Dependency]
        public IContainerProvider Container { get; set; }
        [Unity.Dependency]
        public log4net.ILog Log { get; set; }
        [Unity.Dependency]
        public IAppStatus AppStatus { get; set; }
        [Unity.Dependency]
        public IBaseInfo BaseInfo { get; set; }
        [Unity.Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Unity.Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }
        [Unity.Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Unity.Dependency]
        public IBlockSelectSync BlockSelectSync { get; set; }
        [Unity.Dependency]
        public IBlockInfoSelectSync BlockInfoSelectSync { get; set; }
        [Unity.Dependency]
        public IPlayerSelectSync PlayerSelectSync { get; set; }

        /// <summary>
        /// Reader for the block's display name; it is resolved in Initialize, not injected.
        /// </summary>
        private IGetBlockName getBlockName;
        private IGetBlockInfo getBlockInfo;
        /// <summary>
        /// Slots of the block in BlockSelectSync.BlockID; every reload replaces the whole
        /// collection instead of editing it in place.
        /// </summary>
        private ObservableCollection<IBlockInfo> blockInfoList;
        private int selectIdx;
        private IBlockInfo selectedItem;
        private string headerText;
        private string blockName;

        /// <summary>
        /// Unity runs this after filling the Dependency properties, which is why setup lives here
        /// and the constructor is empty. SetAction is handed to the slot reader as its
        /// PropertyChangeAction callback. It is then run once so the action buttons match the
        /// freshly loaded list.
        /// </summary>
        [Unity.InjectionMethod]
        public void Initialize()
        {
            Log.Debug($"Method Call Injection : {nameof(Initialize)} Called.");
            getBlockName = Container.Resolve<IGetBlockName>();
            getBlockInfo = Container.Resolve<IGetBlockInfo>();
            getBlockInfo.PropertyChangeAction = SetAction;

            Init();

            SetAction();
        }
        public UcBlockInfoListViewModel()
        {
        }
        private void Init()
        {
            GetBlockInfo();
            // Selects the first row of the loaded list.
            SelectIdx = 0;
            HeaderText = BaseInfo.GameType.HeaderText();
            // The home column is shown only for Individual games; every other game type hides it.
            HomeVisibility = BaseInfo.GameType == GameType.Individual;

            // Detaching before attaching keeps a single subscription if Init runs more than once.
            BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
            BlockSelectSync.PropertyChanged += BlockSelectSyncPropertyChanged;

            BlockInfoSelectSync.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;
            BlockInfoSelectSync.PropertyChanged += BlockInfoSelectSyncPropertyChanged;
        }
        /// <summary>
        /// Reloads the name and slots for the block held in BlockSelectSync and clears the slot
        /// selection. OrderNum 0 and TeamNotSet mean no slot is picked, which keeps the set and
        /// unset commands of the individual setting model disabled.
        /// </summary>
        private void GetBlockInfo()
        {
            BlockName = getBlockName.GetValue(BlockSelectSync.BlockID);
            BlockInfoList = getBlockInfo.GetValue(BlockSelectSync.BlockID);

            BlockInfoSelectSync.OrderNum = 0;
            BlockInfoSelectSync.TeamID = Consts.TeamNotSet;
        }
        /// <summary>
        /// Another view changed the selected block (status SelectChange), so this list follows it.
        /// </summary>
        private void BlockSelectSyncPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BlockSelectSync.Status == SyncStatus.SelectChange)
            {
                GetBlockInfo();
            }
        }
        /// <summary>
        /// Update is set after any slot is saved, cleared or auto-filled, including by this model
        /// itself, so the list is reloaded from storage and the clear and auto-fill actions follow it.
        /// </summary>
        private void BlockInfoSelectSyncPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BlockInfoSelectSync.Status == SyncStatus.Update)
            {
                GetBlockInfo();
                SetAction();
            }
        }
        public ObservableCollection<IBlockInfo> BlockInfoList
        {
            get => blockInfoList;
            private set => SetProperty(ref blockInfoList, value);
        }
        public int SelectIdx
        {
            get => selectIdx;
            set => SetProperty(ref selectIdx, value);
        }
        public IBlockInfo SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);

                // A null value, as when the list is replaced, leaves the shared selection
                // untouched.
                if (value is not null)
                {
                    BlockInfoSelectSync.BlockID = value.BlockID;
                    BlockInfoSelectSync.OrderNum = value.OrderNum;
                    BlockInfoSelectSync.TeamID = value.TeamID;

                    // Stepping through Invalid makes the assignment of SelectChange a change from a
                    // different value every time, even when the previous pick also left it at
                    // SelectChange. The set and unset commands re-check on this change.
                    BlockInfoSelectSync.Status = SyncStatus.Invalid;
                    BlockInfoSelectSync.Status = SyncStatus.SelectChange;
                }
            }
        }
        public string HeaderText
        {
            get => headerText;
            set
            {
                SetProperty(ref headerText, value);
            }
        }
        public string BlockName
        {
            get => blockName;
            set
            {
                SetProperty(ref blockName, value);
            }
        }
        private bool homeVisibility = true;
        public bool HomeVisibility
        {
            get => homeVisibility;
            set
            {
                SetProperty(ref homeVisibility, value);
            }
        }
        private DelegateCommand? windowClose;
        /// <summary>
        /// Lets the view run Dispose on close through a binding; the command is created once and
        /// then reused.
        /// </summary>
        public DelegateCommand WindowClose =>
            windowClose ?? (windowClose = new DelegateCommand(Dispose));


        public void Dispose()
        {
            // Dispose パターンの標準的な実装
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the managed path does work: it detaches the two sync handlers so the shared sync
        /// objects stop calling into this closed view.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // マネージドリソースの解放処理
                BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
                BlockInfoSelectSync.PropertyChanged -= BlockInfoSelectSyncPropertyChanged;

                Log.Info("UcBlockInfoList Dispose Called!");
            }
        }
        /// <summary>
        /// Decides which app-wide buttons work by setting or nulling their ActionProc. Both are
        /// null while a game is running. Before a game, clearing is offered only when at least one
        /// slot holds a team. Auto-fill is offered when some slot is still empty and the team check
        /// below passes, or when all slots are empty and at least one team exists. It is turned off
        /// once every slot is filled.
        /// </summary>
        private void SetAction()
        {
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                // ゲーム開始
                AppStatus.PlayerPositionAllClearAction.ActionProc = null;
                AppStatus.PlayerAutoPositionAction.ActionProc = null;
            }
            else
            {
                // 配置中
                if (BlockInfoList.Any(x => x?.TeamID != Consts.TeamNotSet))
                {
                    // すべてのブロック情報を空欄にする
                    AppStatus.PlayerPositionAllClearAction.ActionProc = AllClearProc;

                    if (BlockInfoList.Any(x => x.TeamInfo is null || x.TeamInfo.TeamID == Consts.TeamNotSet))
                    {
                        // ランダムに決めるが、未設定がある
                        List<ITeamInfo> teams = TeamInfoMethod.GetTeamInfos();
                        // Enables auto-fill while some listed team holds no slot; otherwise it is
                        // disabled.
                        if (teams.Any(y => BlockInfoList.All(x => x.TeamID != y.TeamID)))
                        {
                            // 自動配置を実行する
                            AppStatus.PlayerAutoPositionAction.ActionProc = AutoPositionProc;
                        }
                        else
                        {
                            AppStatus.PlayerAutoPositionAction.ActionProc = null;
                        }
                    }
                    else
                    {
                        // ランダムに決定済み
                        AppStatus.PlayerAutoPositionAction.ActionProc = null;
                    }
                }
                else
                {
                    // ボタンを押下不可にする
                    AppStatus.PlayerPositionAllClearAction.ActionProc = null;

                    // With no teams at all, auto-fill is disabled.
                    if (TeamInfoMethod.GetTeamInfos().Count > 0)
                    {
                        AppStatus.PlayerAutoPositionAction.ActionProc = AutoPositionProc;
                    }
                    else
                    {
                        AppStatus.PlayerAutoPositionAction.ActionProc = null;
                    }
                }
            }
        }
        /// <summary>
        /// Resets every slot from the stored block settings, reloads this list, re-evaluates the
        /// buttons, clears the selection and raises Update so the other views reload.
        /// </summary>
        private void AllClearProc()
        {
            BlockInfoMethod.Init(BlockSettingMethod.GetBlockSettings());

            BlockInfoList = getBlockInfo.GetValue(BlockSelectSync.BlockID);

            SetAction();

            BlockInfoSelectSync.OrderNum = 0;
            BlockInfoSelectSync.TeamID = Consts.TeamNotSet;

            // Update also fires this model's own handler, which reloads the list again and resets
            // the selection.
            BlockInfoSelectSync.Status = SyncStatus.Update;
        }
        /// <summary>
        /// Resolves a fresh auto-position helper on each run. Individual games place single players,
        /// and every other type places teams. Afterwards it follows the same reload, button and
        /// selection reset sequence as AllClearProc.
        /// </summary>
        private void AutoPositionProc()
        {
            ISetAutoPosition autoPosition = Container.Resolve<ISetAutoPosition>();
            if (BaseInfo.GameType == GameType.Individual)
            {
                autoPosition.AutoPositionPlayer();
            }
            else
            {
                autoPosition.AutoPositionTeam();
            }

            BlockInfoList = getBlockInfo.GetValue(BlockSelectSync.BlockID);

            SetAction();

            BlockInfoSelectSync.OrderNum = 0;
            BlockInfoSelectSync.TeamID = Consts.TeamNotSet;

            BlockInfoSelectSync.Status = SyncStatus.Update;
        }
    }
}
