using System.Collections.ObjectModel;

namespace LMAppModels.Models
{
    /// <summary>順位表行リストのインターフェース</summary>
    public interface ILeagueTable
    {
        /// <summary>節No</summary>
        int SetsuNo { get; set; }
        /// <summary>順番</summary>
        int OrderInSetsu { get; set; }
        /// <summary>累計勝点</summary>
        int SumWinCount { get; set; }
        /// <summary>累計負回数</summary>
        int SumLoseCount { get; set; }
        /// <summary>負回数</summary>
        int LoseCount { get; set; }
        /// <summary>負点数</summary>
        int LosePoint { get; set; }
        /// <summary>選手名</summary>
        string PlayerName { get; set; }
        /// <summary>チーム名</summary>
        string TeamName { get; set; }
        /// <summary>対戦結果リスト</summary>
        ObservableCollection<ILeagueTablePoint> PointList { get; }
        /// <summary>順位</summary>
        int Rank { get; set; }
        /// <summary>勝回数</summary>
        int WinCount { get; set; }
        /// <summary>勝点数</summary>
        int WinPoint { get; set; }
        /// <summary>勝率</summary>
        decimal WinRate { get; }

        /// <summary>データの判定用ハッシュコードを取得する</summary>
        /// <param name="useRate">勝率を利用する場合は true</param>
        /// <param name="totalRankFlg">総合順位表の場合は true</param>
        /// <returns>ハッシュコード</returns>
        int GetPointHashCode(bool useRate, bool totalRankFlg = false);
    }
}
