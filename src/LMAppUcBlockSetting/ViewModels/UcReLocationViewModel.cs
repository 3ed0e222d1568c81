/*
 * Shows the tournament blocks in a left and a right list, lets the user swap two blocks' positions
 * by drag and drop, and opens an edit dialog for a selected entry. Prism injects the service
 * properties first and then calls Initialize, which loads the sorted list and sets the column
 * headers from the game type. Every save path, whether a drop or a confirmed dialog, writes
 * through the Method services and then reloads BlockInfoList from storage rather than editing the
 * collection in place. Individual games go through the player dialog and team games through the
 * team dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using LMAppDialog.ViewModels;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using log4net.Util;
using MyLog4Net.Extentions;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;

namespace LMAppUcBlockSetting.ViewModels
{
    /// <summary>
    /// KeepAlive = false makes Prism drop the view from its region on navigation away, so each
    /// visit builds a new view model and Init runs again.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcReLocationViewModel : BindableBase, IDropTarget, IDragSource
    {

        [Dependency]
        public IContainerProvider Container { get; set; }
        [Dependency]
        public ILog Log { get; set; }
        [Dependency]
        public IDialogService DialogService { get; set; }
        [Dependency]
        public IAppStatus AppStatus { get; set; }
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        [Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }

        /// <summary>
        /// Runs after the [Dependency] properties are filled, which is why loading happens here and
        /// not in the empty constructor, where Log and the services would still be null.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");
            Init();
        }

        public UcReLocationViewModel()
        {
        }

        private ObservableCollection<IBlockInfo> blockInfoList;
        public ObservableCollection<IBlockInfo> BlockInfoList
        {
            get { return blockInfoList; }
            set { SetProperty(ref blockInfoList, value); }
        }

        IBlockInfo? selectBlockInfo_Left;
        public IBlockInfo? SelectBlockInfo_Left
        {
            get { return selectBlockInfo_Left; }
            set { SetProperty(ref selectBlockInfo_Left, value); }
        }

        IBlockInfo? selectBlockInfo_Right;
        public IBlockInfo? SelectBlockInfo_Right
        {
            get { return selectBlockInfo_Right; }
            set { SetProperty(ref selectBlockInfo_Right, value); }
        }

        string headerName;
        public string HeaderName
        {
            get { return headerName; }
            set { SetProperty(ref headerName, value); }
        }

        string headerNameKana;
        public string HeaderNameKana
        {
            get { return headerNameKana; }
            set { SetProperty(ref headerNameKana, value); }
        }


        /// <summary>
        /// Assumes BaseInfo and BlockInfoMethod are already injected; any GameType other than
        /// Individual gets the team headers.
        /// </summary>
        private void Init()
        {
            BlockInfoList = GetBlockInfoList();

            if (BaseInfo.GameType == GameType.Individual)
            {
                HeaderName = "選手名";
                HeaderNameKana = "選手名カナ";
            }
            else
            {
                HeaderName = "チーム名";
                HeaderNameKana = "チーム名カナ";
            }

            AppStatus.PlayerAllDeleteAction.ActionProc = null;
        }

        #region private メソッド

        /// <summary>
        /// The second OrderBy is a stable sort, so OrderNum is the main key and BlockID only breaks
        /// ties: (BlockID 2, Order 1), (1, 1), (3, 0) comes out as 3, 1, 2.
        /// </summary>
        private ObservableCollection<IBlockInfo> GetBlockInfoList()
        {
            return new ObservableCollection<IBlockInfo>(
                BlockInfoMethod.GetBlockInfo(true, true)
                .OrderBy(x => x.BlockID)
                .OrderBy(x => x.OrderNum)
            );
        }

        /// <summary>
        /// 個人団体用　空::チーム新規登録画面編集用
        /// </summary>
        /// <param name="blockInfo"></param>
        private void ExecuteTeamInfoEditCommand(IBlockInfo blockInfo)
        {
            // Entries without a team have nothing to edit, so no dialog opens.
            if (blockInfo.TeamInfo is null)
            {
                return;
            }
            IDialogParameters parameters;
            DisplayModeType modeType;

            // The dialog edits a copy, so cancelling leaves blockInfo.TeamInfo untouched; only the
            // copy is saved on OK.
            ITeamInfo teamInfo = blockInfo.TeamInfo.CopyData(Container);
            modeType = DisplayModeType.Editable;
            parameters = new DialogParameters {
                    { "Title", "チーム情報詳細画面" },
                    { "TeamInfo", teamInfo },
                    { "ModeType", modeType }
                };
            DialogService.ShowDialog("UcTeamInfo", parameters,
            (dgRet) => {

                Log.Info($"Result : {dgRet.Result}");
                // Any result other than OK saves nothing and skips the reload.
                if (dgRet.Result == ButtonResult.OK)
                {
                    InputModeType inputMode = dgRet.Parameters.GetValue<InputModeType>(nameof(InputModeType));
                    Log.Info($"inputMode : {inputMode}");
                    Log.Info($"modeType : {modeType}");

                    // Save stores the edited copy; any other input mode empties the team instead.
                    if (inputMode == InputModeType.Save)
                    {
                        TeamInfoMethod.SaveValue(teamInfo);
                    }
                    else
                    {
                        //チーム空登録
                        teamInfo.TeamName = null;
                        teamInfo.TeamNameKana = null;
                        TeamInfoMethod.SaveValue(teamInfo);

                        // One object is reused for every member row with only OrderNum changed, so
                        // MemberNum 3 gives three saves with OrderNum 1, 2 and 3, each with
                        // PlayerNotSet.
                        ITeamMemberInfo teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = teamInfo.TeamID;
                        teamMemberInfo.PlayerID = Consts.PlayerNotSet;
                        for (int memberNum = 1; memberNum <= BaseInfo.MemberNum; memberNum++)
                        {
                            teamMemberInfo.OrderNum = memberNum;
                            TeamMemberInfoMethod.SaveValue(teamMemberInfo);
                        }

                        // Iterates the original team's members, not the copy, so the player
                        // records that were attached before the edit are the ones deleted.
                        foreach (var item in blockInfo.TeamInfo.TeamMemberInfos)
                        {
                            PlayerInfoMethod.DeleteValue(item.PlayerInfo);
                        }

                        // Detaches the block from its team so the row shows as empty after the
                        // reload.
                        blockInfo.TeamID = Consts.TeamNotSet;
                        BlockInfoMethod.SaveValue(blockInfo);
                    }
                    //情報再取得
                    BlockInfoList = GetBlockInfoList();
                }
            });
        }

        /// <summary>
        /// 個人用　空:選手新規登録画面編集用
        /// </summary>
        /// <param name="blockInfo"></param>
        private void ExecutePlayerInfoEditCommand(IBlockInfo blockInfo)
        {
            Log.MethodStartLog(nameof(ExecutePlayerInfoEditCommand));
            if (blockInfo.TeamInfo is null)
            {
                return;
            }
            IDialogParameters parameters;
            DisplayModeType modeType;

            // Reads the first team member, so an individual entry must have at least one
            // TeamMemberInfo or this index throws.
            IPlayerInfo playerInfo = blockInfo.TeamInfo.TeamMemberInfos[0].PlayerInfo.CopyData(Container);
            modeType = DisplayModeType.Editable;
            parameters = new DialogParameters {
                    { "Title", "選手情報詳細画面" },
                    { "PlayerInfo", playerInfo },
                    { "ModeType", modeType }
                };
            DialogService.ShowDialog("UcPlayerInfo", parameters,
            (dgRet) => {

                Log.Info($"Result : {dgRet.Result}");
                if (dgRet.Result == ButtonResult.OK)
                {
                    InputModeType inputMode = dgRet.Parameters.GetValue<InputModeType>(nameof(InputModeType));
                    Log.Info($"inputMode : {inputMode}");
                    Log.Info($"modeType : {modeType}");

                    if (inputMode == InputModeType.Save)
                    {
                        //選手
                        PlayerInfoMethod.SaveValue(playerInfo);
                        //チーム
                        ITeamInfo teamInfo = Container.Resolve<ITeamInfo>();
                        // In individual games the team and its single member row are keyed by the
                        // player's ID, so team, member and player share one ID.
                        teamInfo.TeamID = playerInfo.PlayerID;
                        teamInfo.TeamName = playerInfo.NameJ;
                        teamInfo.TeamNameKana = playerInfo.NameK;
                        TeamInfoMethod.SaveValue(teamInfo);
                        //チームメンバー
                        ITeamMemberInfo teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = playerInfo.PlayerID;
                        teamMemberInfo.OrderNum = 1;
                        teamMemberInfo.PlayerID = playerInfo.PlayerID;
                        TeamMemberInfoMethod.SaveValue(teamMemberInfo);
                    }
                    else
                    {
                        // The ID is taken before the delete so the team and member rows with the
                        // same ID can still be removed afterwards.
                        int playerId = playerInfo.PlayerID;
                        //選手
                        PlayerInfoMethod.DeleteValue(playerInfo);
                        //チーム
                        ITeamInfo teamInfo = Container.Resolve<ITeamInfo>();
                        teamInfo.TeamID = playerId;
                        TeamInfoMethod.DeleteValue(teamInfo);
                        //チームメンバー
                        ITeamMemberInfo teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                        teamMemberInfo.TeamID = playerId;
                        TeamMemberInfoMethod.DeleteValue(teamMemberInfo);

                        if (!(blockInfo is null))
                        {
                            blockInfo.TeamID = Consts.TeamNotSet;
                            BlockInfoMethod.SaveValue(blockInfo);
                        }
                    }

                    // 情報再取得
                    BlockInfoList = GetBlockInfoList();
                }
            });
        }

        #endregion

        /// <summary>
        /// Dragging is only allowed while GameStart is No, so positions cannot be swapped once the
        /// game has started.
        /// </summary>
        public bool CanStartDrag(IDragInfo dragInfo)
        {
            return AppStatus.GameStart == GameStartType.No;
        }

        public void DragCancelled()
        {
        }

        public void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
        {
        }

        /// <summary>
        /// Accepts every hover as a move with a highlight, without checking the dragged data.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            dropInfo.Effects = DragDropEffects.Move;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
        }
        /// <summary>
        /// Swaps BlockID and OrderNum between the two entries: target (B2, 5) and source (B1, 3)
        /// become (B1, 3) and (B2, 5).
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            IBlockInfo? target = (IBlockInfo)dropInfo.TargetItem;
            IBlockInfo? source = (IBlockInfo)dropInfo.Data;

            // Target is overwritten first, so its old values must be kept here to give them to the
            // source.
            int bkupTargetId = target.BlockID;
            int bkupTargetOrderNum = target.OrderNum;
            target.BlockID = source.BlockID;
            target.OrderNum = source.OrderNum;
            BlockInfoMethod.SaveValue(target);

            source.BlockID = bkupTargetId;
            source.OrderNum = bkupTargetOrderNum;
            BlockInfoMethod.SaveValue(source);

            // 情報再取得
            BlockInfoList = GetBlockInfoList();
        }
        public void Dropped(IDropInfo dropInfo)
        {
        }

        /// <summary>
        /// Uses the library's default handler to build the drag data from the pressed item.
        /// </summary>
        public void StartDrag(IDragInfo dragInfo)
        {
            new DefaultDragHandler().StartDrag(dragInfo);
        }

        /// <summary>
        /// Returning true tells the drag-drop library the exception is handled, so it is logged and
        /// not rethrown.
        /// </summary>
        public bool TryCatchOccurredException(Exception exception)
        {

            Log.Error($"ドラッグアンドドロップ中にエラー");
            Log.ErrorExt(exception);
            return true;
        }

        /// <summary>
        /// 0 picks the left list's selection and any other value picks the right.
        /// </summary>
        public void SelectedCommand(int select)
        {
            IBlockInfo? selectedBlockInfo = select == 0
                ? SelectBlockInfo_Left
                : SelectBlockInfo_Right;

            if (selectedBlockInfo is null)
            {
                return;
            }
            if (BaseInfo.GameType == GameType.Individual)
            {
                ExecutePlayerInfoEditCommand(selectedBlockInfo);
                return;
            }
            ExecuteTeamInfoEditCommand(selectedBlockInfo);
        }
    }
}
