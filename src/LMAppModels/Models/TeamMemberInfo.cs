/*
 * A team-member record that places one player in a team at an order position, with validation and
 * change notification.
 */
using LMApp.Models;

namespace LMAppModels.Models
{
    public class TeamMemberInfo : ValidateableBase, ITeamMemberInfo
    {

        private int teamID;
        public int TeamID { get => teamID; set => SetProperty(ref teamID, value); }
        private int orderNum;
        public int OrderNum { get => orderNum; set => SetProperty(ref orderNum, value); }
        private int playerID;
        public int PlayerID { get => playerID; set => SetProperty(ref playerID, value); }
        private IPlayerInfo playerInfo;
        /// <summary>
        /// The full player object sits next to PlayerID; setting one does not update the other.
        /// </summary>
        public IPlayerInfo PlayerInfo { get => playerInfo; set => SetProperty(ref playerInfo, value); }

    }

}
