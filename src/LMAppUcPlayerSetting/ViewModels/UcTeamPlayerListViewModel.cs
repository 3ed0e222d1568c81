/*
 * Backs a WPF view that lists the active blocks with their teams and member slots. Users create,
 * edit or delete teams and players through Prism dialogs, and swap players or teams by drag and
 * drop. Unity injects the data-access services as properties and then calls Initialize, which
 * loads the list and wires the shared actions on AppStatus. Each change is written straight
 * through the data-access methods. The code then rebuilds BlockInfoList from storage, restores the
 * selected index and re-runs SetAction. Once the game has started, dragging and the delete-all
 * action are disabled.
 */
using LMAppDialog.ViewModels;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcPlayerSetting.Properties;
using log4net;
using log4net.Util;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using LMAppDialog.Extentions;
using Unity;

namespace LMAppUcPlayerSetting.ViewModels
{
    /// <summary>
    /// With KeepAlive false, Prism removes this view from the region when it is navigated away
    /// from, so a later visit creates a new instance and runs Initialize again.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcTeamPlayerListViewModel : BindableBase, IDropTarget, IDragSource
    {
        [Dependency]
        public IContainerProvider? Container { get; set; }

        [Dependency]
        public ILog? Log { get; set; }

        [Dependency]
        public IDialogService? DialogService { get; set; }

        [Dependency]
        public IAppStatus? AppStatus { get; set; }

        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }

        [Dependency]
        public IPlayerInfoMethod? PlayerInfoMethod { get; set; }

        [Dependency]
        public ITeamInfoMethod? TeamInfoMethod { get; set; }

        [Dependency]
        public ITeamMemberInfoMethod? TeamMemberInfoMethod { get; set; }

        [Dependency]
        public IBlockSettingMethod? BlockSettingMethod { get; set; }

        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }

        [Dependency]
        public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }

        [Dependency]
        public IBlockInfoSelectSync? BlockInfoSelectSync { get; set; }

        /// <summary>
        /// Unity calls this injection method after setting the Dependency properties, so Init can
        /// use them; the constructor runs before injection and cannot.
        /// </summary>
        [Unity.InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");

            Init();
        }


        #region MemberList

        private ObservableCollection<LMAppModels.Models.IBlockInfo>? blockInfoList;

        private IBlockInfo? selectBlockInfo;

        /// <summary>
        /// Position in BlockInfoList; every refresh reads it before rebuilding the list and writes
        /// it back afterwards.
        /// </summary>
        private int selectBlockInfoIdx;

        private ITeamMemberInfo? selectTeamMemberInfo;
        #endregion
        #region Constructor

        public UcTeamPlayerListViewModel()
        {

        }
        #endregion
        #region Property

        public ObservableCollection<IBlockInfo>? BlockInfoList
        {
            get => blockInfoList;
            set
            {
                SetProperty(ref blockInfoList, value);
            }
        }

        public IBlockInfo? SelectBlockInfo
        {
            get => selectBlockInfo;
            set
            {
                SetProperty(ref selectBlockInfo, value);
            }
        }

        public int SelectBlockInfoIdx
        {
            get => selectBlockInfoIdx;
            set
            {
                SetProperty(ref selectBlockInfoIdx, value);
            }
        }

        public ITeamMemberInfo? SelectTeamMemberInfo
        {
            get => selectTeamMemberInfo;
            set
            {
                SetProperty(ref selectTeamMemberInfo, value);
            }
        }
        #endregion
        #region Method

        void Init()
        {
            BlockInfoList = GetBlockInfoList();
            // Requires at least one active block, since BlockInfoList[0] throws on an empty list.
            SelectBlockInfo = BlockInfoList[0];

            SetAction();
        }

        /// <summary>
        /// Resets the shared actions on AppStatus and marks BlockInfoSelectSync invalid. Clear-all
        /// and auto-position get no handler from this view. Delete-all is wired to AllClearProc
        /// only while the game has not started.
        /// </summary>
        private void SetAction()
        {
            BlockInfoSelectSync!.Status = SyncStatus.Invalid;

            AppStatus!.PlayerPositionAllClearAction.ActionProc = null;
            AppStatus.PlayerAutoPositionAction.ActionProc = null;

            if (AppStatus.GameStart == GameStartType.Yes)
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
                return;
            }

            AppStatus.PlayerAllDeleteAction.ActionProc = AllClearProc;
        }

        /// <summary>
        /// Resets player data, empties the team and team-member tables, rebuilds the block rows
        /// from the current block settings, then reloads the list; SelectBlockInfo is not reset
        /// here.
        /// </summary>
        private void AllClearProc()
        {
            PlayerInfoMethod!.Init();

            TeamInfoMethod!.TruncateTable();
            TeamMemberInfoMethod!.TruncateTable();

            BlockInfoMethod!.Init(BlockSettingMethod!.GetBlockSettings());

            BlockInfoList = GetBlockInfoList();
        }

        #endregion
        #region DBControl

        private ObservableCollection<IBlockInfo> GetBlockInfoList()
        {
            var activeBlockList = BlockInfoMethod!.GetBlockInfo(true, true);
            // OrderBy is stable, so the second sort by OrderNum keeps BlockID order among equal
            // OrderNums: rows (OrderNum 1, BlockID 2), (1, 1), (0, 3) come out as (0, 3), (1, 1),
            // (1, 2).
            return new ObservableCollection<IBlockInfo>(activeBlockList.OrderBy(x => x.BlockID).OrderBy(x => x.OrderNum));
        }

        #endregion
        #region TeamInfoEdit

        private DelegateCommand? teamInfoEditCommand;
        /// <summary>
        /// The command is created on first access and cached in the field.
        /// </summary>
        public DelegateCommand TeamInfoEditCommand =>
            teamInfoEditCommand ?? (teamInfoEditCommand = new DelegateCommand(ExecuteTeamInfoEditCommand));

        private void ExecuteTeamInfoEditCommand()
        {
            DisplayModeType modeType;
            ITeamInfo teamInfo;
            // A block without a team opens the dialog in new mode with a freshly resolved
            // ITeamInfo; otherwise the dialog works on the result of CopyData rather than the
            // bound team object.
            if (SelectBlockInfo!.TeamInfo == null)
            {
                teamInfo = Container!.Resolve<ITeamInfo>();
                modeType = DisplayModeType.NewMode;
            }
            else
            {
                teamInfo = SelectBlockInfo!.TeamInfo!.CopyData(Container!);
                modeType = DisplayModeType.Editable;
            }

            DialogParameters param = new()
            {
                { "Title", "チーム情報詳細画面" },
                { "TeamInfo", teamInfo },
                { "ModeType", modeType }
            };

            // The callback acts only on OK, and the returned InputModeType then chooses between
            // save and delete.
            DialogService!.ShowDialog("UcTeamInfo", param, dgRet =>
            {
                Log!.Info($"Result : {dgRet.Result}");

                if (dgRet.Result == ButtonResult.OK)
                {
                    var inputMode = dgRet.Parameters.GetValue<LMAppDialog.ViewModels.InputModeType>("InputModeType");
                    Log!.Info($"inputMode : {inputMode}");
                    Log!.Info($"modeType : {modeType}");
                    if (inputMode == InputModeType.Save)
                    {
                        // 保存
                        ITeamMemberInfo teamMemberInfo;

                        if (modeType == DisplayModeType.NewMode)
                        {
                            var teamList = TeamInfoMethod!.GetTeamInfos();
                            // A new team id is one above the highest stored id, or 1 when no team
                            // exists: ids 1, 2 and 5 give 6.
                            var teamID = 1;
                            if (teamList.Count > 0)
                            {
                                teamID = teamList.Max(x => x.TeamID) + 1;
                            }
                            teamInfo.TeamID = teamID;

                            // Only a new team is linked to the selected block here; in edit mode
                            // the block already carries the team's id.
                            SelectBlockInfo.TeamID = teamInfo.TeamID; 
                            BlockInfoMethod!.SaveValue(SelectBlockInfo);
                        }

                        TeamInfoMethod!.SaveValue(teamInfo);

                        // A new team gets one member position for each OrderNum from 1 to
                        // MemberNum, all without a player; an edited team keeps its members. A
                        // MemberNum of 0 saves none.
                        teamMemberInfo = Container!.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = teamInfo.TeamID;
                        teamMemberInfo.PlayerID = Consts.PlayerNotSet;
                        for (var i = 1; modeType == DisplayModeType.NewMode && i <= BaseInfo!.MemberNum; ++i)
                        {
                            teamMemberInfo.OrderNum = i;
                            TeamMemberInfoMethod!.SaveValue(teamMemberInfo);
                        }
                    }
                    else
                    {
                        // チーム削除
                        TeamInfoMethod!.DeleteValue(teamInfo);

                        ITeamMemberInfo teamMemberInfo = Container!.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = teamInfo.TeamID;
                        TeamMemberInfoMethod!.DeleteValue(teamMemberInfo);

                        foreach (var temp in SelectBlockInfo.TeamInfo!.TeamMemberInfos)
                        {
                            PlayerInfoMethod!.DeleteValue(temp.PlayerInfo!);
                        }

                        SelectBlockInfo.TeamID = Consts.TeamNotSet;
                        BlockInfoMethod!.SaveValue(SelectBlockInfo);
                    }



                    // The index survives the rebuild of BlockInfoList, so the same row position is
                    // selected again; SetAction then re-evaluates the shared actions.
                    var selectBlkIdx = SelectBlockInfoIdx;
                    BlockInfoList = GetBlockInfoList();
                    SelectBlockInfoIdx = selectBlkIdx;
                    SetAction();
                }
            });
        }

        #endregion
        #region PlayerSelect

        /// <summary>
        /// Works on the slot held in SelectTeamMemberInfo. A team whose TeamInfo reports errors
        /// blocks player editing with the missing-team-name message.
        /// </summary>
        public void PlayerSelectCommand()
        {
            if (SelectBlockInfo!.TeamInfo!.HasErrors)
            {
                DialogService!.ShowMessageExclamation(Resources.TeamNameNotEntered);
                return;
            }

            var playerData = SelectTeamMemberInfo!.PlayerInfo!.CopyData(Container!);

            // An empty slot, whose PlayerID is PlayerNotSet, opens in new mode; a slot with a
            // player opens in edit mode.
            DisplayModeType modeType =
                SelectTeamMemberInfo!.PlayerID == Consts.PlayerNotSet
                    ? DisplayModeType.NewMode
                    : DisplayModeType.Editable;
            DialogParameters param = new()
            {
                { "Title", "選手情報詳細画面" },
                { "PlayerInfo", playerData },
                { "ModeType", modeType }
            };

            DialogService!.ShowDialog("UcPlayerInfo", param, dgRet =>
            {
                Log!.Info($"Result : {dgRet.Result}");

                if (dgRet.Result == ButtonResult.OK)
                {
                    // 選択プレ－ヤ情報を保存する
                    var inputMode = dgRet.Parameters.GetValue<LMAppDialog.ViewModels.InputModeType>("InputModeType");
                    Log!.Info($"inputMode : {inputMode}");
                    Log!.Info($"modeType : {modeType}");
                    if (inputMode == InputModeType.Save)
                    {
                        // 保存
                        if (modeType == DisplayModeType.NewMode)
                        {
                            // New player ids follow the same rule as team ids: highest PlayerID
                            // plus one, or 1 when there are no players.
                            var memberList = PlayerInfoMethod!.GetPlayerInfos();
                            var playerID = 1;
                            if (memberList.Count > 0)
                            {
                                playerID = memberList.Max(x => x.PlayerID) + 1;
                            }
                            playerData.PlayerID = playerID;
                        }

                        // The player takes its team's name and kana on every save, so these fields
                        // match the team at that moment.
                        playerData.HomeName = SelectBlockInfo!.TeamInfo!.TeamName;
                        playerData.HomeNameKana = SelectBlockInfo!.TeamInfo!.TeamNameKana;
                        PlayerInfoMethod!.SaveValue(playerData);
                        // A freshly resolved member record with the slot's TeamID and OrderNum is
                        // saved with the player id, linking the player to that position.
                        ITeamMemberInfo teamMemberInfo = Container!.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = SelectTeamMemberInfo!.TeamID;
                        teamMemberInfo.OrderNum = SelectTeamMemberInfo!.OrderNum;
                        teamMemberInfo.PlayerID = playerData.PlayerID;
                        TeamMemberInfoMethod!.SaveValue(teamMemberInfo);
                    }
                    else
                    {
                        // 削除
                        PlayerInfoMethod!.DeleteValue(SelectTeamMemberInfo.PlayerInfo!);

                        // Deleting keeps the slot: the player row is removed and the same member
                        // object is saved back with PlayerNotSet.
                        var teamMemberInfo = SelectTeamMemberInfo;
                        teamMemberInfo.PlayerID = Consts.PlayerNotSet;
                        TeamMemberInfoMethod!.SaveValue(teamMemberInfo);
                    }



                    var selectBlkIdx = SelectBlockInfoIdx;
                    BlockInfoList = GetBlockInfoList();
                    SelectBlockInfoIdx = selectBlkIdx;
                    SetAction();
                }
            });
        }
        #endregion
        #region D&D

        public bool CanStartDrag(IDragInfo dragInfo)
        {
            // No drag can begin from this view once the game has started.
            if (AppStatus!.GameStart == GameStartType.Yes)
            {
                return false;
            }
            return true;
        }

        public void DragCancelled()
        {
        }

        public void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
        }

        /// <summary>
        /// Dropping a block onto a member, or a member onto a block, or anything off the rows (no
        /// target item), leaves Effects unset, so the drop is rejected. Drops of the same kind are
        /// shown as a move.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo.TargetItem == null)
            {
                return;
            }
            if ((dropInfo.Data is IBlockInfo) && (dropInfo.TargetItem is ITeamMemberInfo))
            {
                return;
            }
            if ((dropInfo.Data is ITeamMemberInfo) && (dropInfo.TargetItem is IBlockInfo))
            {
                return;
            }

            dropInfo.Effects = DragDropEffects.Move;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
        }

        /// <summary>
        /// Swaps the ids of the dragged item and the target and saves both. Dropping the slot
        /// holding player 3 on the slot holding player 7 leaves them holding 7 and 3; blocks swap
        /// TeamID the same way. The casts rely on the target being the same kind as the data, which
        /// is all DragOver accepts.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Data is ITeamMemberInfo fData)
            {
                var item = (ITeamMemberInfo)dropInfo.TargetItem!;

                int tmp = item.PlayerID;

                item.PlayerID = fData.PlayerID;
                TeamMemberInfoMethod!.SaveValue(item);

                fData.PlayerID = tmp;
                TeamMemberInfoMethod!.SaveValue(fData);
            }

            if (dropInfo.Data is IBlockInfo fBlockInfo)
            {
                var item = (IBlockInfo)dropInfo.TargetItem!;

                int tmp = item.TeamID;

                item.TeamID = fBlockInfo.TeamID;
                BlockInfoMethod!.SaveValue(item);

                fBlockInfo.TeamID = tmp;
                BlockInfoMethod!.SaveValue(fBlockInfo);
            }

            var selectBlkIdx = SelectBlockInfoIdx;
            BlockInfoList = GetBlockInfoList();
            SelectBlockInfoIdx = selectBlkIdx;
            SetAction();
        }

        /// <summary>
        /// Nothing is needed here because Drop has already saved and reloaded.
        /// </summary>
        public void Dropped(IDropInfo dropInfo)
        {
        }

        public void StartDrag(IDragInfo dragInfo)
        {
            // Starting the drag is left to the library's default handler.
            new DefaultDragHandler().StartDrag(dragInfo);
        }

        /// <summary>
        /// The exception is logged, and returning true reports it to the drag-and-drop library as
        /// handled.
        /// </summary>
        public bool TryCatchOccurredException(Exception exception)
        {
            Log!.Error("ドラッグアンドドロップ中にエラー");
            Log.ErrorExt(exception);
            return true;
        }
        #endregion


    }
}
