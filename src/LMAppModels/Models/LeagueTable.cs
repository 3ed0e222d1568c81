using LMAppModels.Extentions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace LMAppModels.Models
{
    /// <summary>
    /// リーグ表モデル
    /// </summary>
    public class LeagueTable : ILeagueTable
    {
        public ObservableCollection<ILeagueTablePoint> PointList { get; } = [];
        public string PlayerName { get; set; }
        public string TeamName { get; set; }
        public int SetsuNo { get; set; }
        public int OrderInSetsu { get; set; }
        public int WinCount { get; set; }
        public int LoseCount { get; set; }
        public int SumWinCount { get; set; }
        public int SumLoseCount { get; set; }
        public int WinPoint { get; set; }
        public int LosePoint { get; set; }
        public int Rank { get; set; }
        /// <summary>
        /// Wins over games played, rounded to 3 places; e.g. 2 wins, 1 loss gives 0.667, and no
        /// games gives 0.
        /// </summary>
        public decimal WinRate
        {
            get
            {
                if (WinCount + LoseCount == 0)
                    return 0.000M;
                return Math.Round((decimal)WinCount / (WinCount + LoseCount), 3);
            }
        }

        /// <summary>
        /// Builds a key from the scores that decide rank so equal results give equal hashes; rate
        /// mode uses rate and points, the total rank uses only the rate. Unequal results can still
        /// share a hash.
        /// </summary>
        public int GetPointHashCode(bool useRate, bool totalRankFlg = false)
        {
            return useRate
                ? totalRankFlg
                    ? WinRate.GetHashCode()
                    : new
                    {
                        WinRate,
                        WinPoint,
                        LosePoint
                    }.GetHashCode()
                : new
                {
                    WinCount,
                    LoseCount,
                    SumWinCount,
                    SumLoseCount,
                    WinPoint,
                    LosePoint
                }.GetHashCode();
        }
    }
}
