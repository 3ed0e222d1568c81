/*
 * Declares the two auto-placement actions, for players and for teams.
 */
namespace LMAppUcBlockSetting.Methods.IF
{
    public interface ISetAutoPosition
    {
        void AutoPositionPlayer();
        void AutoPositionTeam();
    }
}
