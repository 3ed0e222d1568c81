using LMAppModels.Extentions;
using Prism.Mvvm;
using System.Windows;

namespace LMAppModels.Models
{
    /// <summary>
    /// リーグ表表ポイントモデル
    /// </summary>
    public class LeagueTablePoint : BindableBase, ILeagueTablePoint
    {
        public string WinString { get; set; }
        public string LoseString { get; set; }

        /// <summary>
        /// Both flags start true, so a new cell shows nothing until it is enabled.
        /// </summary>
        public bool NoGameFlg { get; set; } = true;
        private bool disableFlg = true;
        public bool DisableFlg { get { return disableFlg; } set { SetProperty(ref disableFlg, value); } }

        public int Win { get; set; }
        public int Lose { get; set; }

        private StatusType status;

        public StatusType Status
        {
            get { return status; }
            set { SetProperty(ref status, value); }
        }

        public override string ToString()
        {
            // A disabled cell is blank; an unplayed one shows "－"; a finished game shows "3 - 1"
            // with the win or loss mark on a second line; otherwise blank. A tie shows the lose
            // mark.
            return DisableFlg
                ? ""
                : (Status == StatusType.GameEnd || NoGameFlg)
                    ? NoGameFlg
                        ? Consts.LeagueTableNotUseSetuString
                        : $"{Win} - {Lose}\n{(Win > Lose ? WinString : LoseString)}"
                    : "";
        }
    }
}
