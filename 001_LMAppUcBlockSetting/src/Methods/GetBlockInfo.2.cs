using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LMAppModels.Methods;
using LMAppModels.Models;
using Unity;

namespace LMAppUcBlockSetting.Methods
{
    public class GetBlockInfo : IGetBlockInfo
    {
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }
        [Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }
        [Dependency]
        public IHomeInfoMethod HomeInfoMethod { get; set; }

        public Action? PropertyChangeAction { get; set; }

        /// <summary>
        /// Loads the block's entries and fills each with its team, that team's members and each
        /// member's player.
        /// </summary>
        public ObservableCollection<IBlockInfo> GetValue(int blockID)
        {
            ObservableCollection<IBlockInfo> blockInfoCollection = new(BlockInfoMethod.GetBlockInfo(blockID));

            foreach (var blockInfo in blockInfoCollection)
            {
                blockInfo.TeamInfo = TeamInfoMethod.GetTeamInfo(blockInfo.TeamID);
                // Removed before adding so calling GetValue again on the same objects never
                // subscribes twice.
                blockInfo.PropertyChanged -= PropertyChanged;
                blockInfo.PropertyChanged += PropertyChanged;

                if (blockInfo.TeamInfo is not null)
                {
                    List<ITeamMemberInfo> teamMemberInfos = blockInfo.TeamInfo.TeamMemberInfos;
                    // The member list is cleared first so it holds only what was just loaded, not
                    // duplicates.
                    teamMemberInfos.Clear();
                    teamMemberInfos.AddRange(TeamMemberInfoMethod.GetTeamMemberInfos(blockInfo.TeamID));

                    foreach (var item in teamMemberInfos)
                    {
                        item.PlayerInfo = PlayerInfoMethod.GetPlayerInfo(item.PlayerID);
                    }
                }
            }
            return blockInfoCollection;
        }

        /// <summary>
        /// Any property change on a loaded entry calls PropertyChangeAction, which must be set
        /// before an entry changes.
        /// </summary>
        private void PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChangeAction!();
        }

    }
}
