/*
 * Picks a header caption by using the game type's numeric value as an index: 0 gives the
 * individual text, 1 the team text.
 */
using LMAppModels.Models;

namespace LMAppModels.Extentions
{
    public static class GameTypeExtention
    {
        public static string HeaderText(this GameType gameType)
        {
            return new string[] { Properties.Resources.IndividualHeaderText ,
                                  Properties.Resources.TeamHeaderText}[(int)gameType];
        }
    }
}
