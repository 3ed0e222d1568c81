/*
 * Loads the entries of one block and fills each with its team, that team's members and each
 * member's player, giving a full tree for display. Every entry's PropertyChanged is forwarded to
 * PropertyChangeAction, so a caller learns of edits to any entry through one callback.
 */
using LMAppModels.Methods;
using LMAppModels.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Unity;

namespace LMAppUcBlockSetting.Methods
{
    public class GetBlockInfo : IGetBlockInfo
    {
        #region プロパティ
        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }
        [Dependency]
        public ITeamInfoMethod? TeamInfoMethod { get; set; }
        [Dependency]
        public ITeamMemberInfoMethod? TeamMemberInfoMethod { get; set; }
        [Dependency]
        public IPlayerInfoMethod? PlayerInfoMethod { get; set; }
        [Dependency]
        public IHomeInfoMethod? HomeInfoMethod { get; set; }
        /// <summary>
        /// Left unset, the forwarding handler does nothing.
        /// </summary>
        public Action? PropertyChangeAction { get; set; }
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// Loads the block's entries and fills each with its team, that team's members and each
        /// member's player. BlockID 0 stands for all blocks (as in BlockNameInfo).
        /// </summary>
        public ObservableCollection<IBlockInfo> GetValue(int blockID)
        {
            ObservableCollection<IBlockInfo> retList = new ObservableCollection<IBlockInfo>(blockID == 0 ? BlockInfoMethod!.GetBlockInfo() : BlockInfoMethod!.GetBlockInfo(blockID));
            foreach (IBlockInfo blockInfo in retList)
            {
                blockInfo.TeamInfo = TeamInfoMethod!.GetTeamInfo(blockInfo.TeamID);
                // Removing before adding avoids forwarding twice if a later call returns the same
                // entry object.
                blockInfo.PropertyChanged -= PropertyChanged;
                blockInfo.PropertyChanged += PropertyChanged;
                if (blockInfo.TeamInfo != null)
                {
                    var teamMemberInfos = blockInfo.TeamInfo.TeamMemberInfos;
                    // The member list is cleared and refilled so that repeated loads do not
                    // duplicate members.
                    teamMemberInfos.Clear();
                    teamMemberInfos.AddRange(TeamMemberInfoMethod!.GetTeamMemberInfos(blockInfo.TeamID));
                    foreach (var memberInfo in teamMemberInfos)
                    {
                        memberInfo.PlayerInfo = PlayerInfoMethod!.GetPlayerInfo(memberInfo.PlayerID);
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Any property change on a loaded entry calls PropertyChangeAction, if one is set.
        /// </summary>
        private void PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PropertyChangeAction?.Invoke();
        }
        #endregion メソッド
    }
}
