/*
 * Paging and display state for the total ranking list: the print flag, whether rows are per player
 * or per team, the current and last page, and a read-only line limit per page.
 */
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>
    /// Unit of total ranking rows. Note that IGetLeagueTable.GetDetailTotal takes a bool for this
    /// choice, not this enum.
    /// </summary>
    public enum TotalRankDispType
    {
        Individual, //選手単位
        Team //チーム単位
    }

    /// <summary>総合順位表の同期のインターフェース
    /// <para>総合順位表情報</para>
    /// </summary>
    public interface ITotalRankListSync
    {
        /// <summary>印刷実行フラグ</summary>
        bool PrintFlag { get; set; }
        /// <summary>総合順位表の表示単位</summary>
        TotalRankDispType TotalRankDispType { get; set; }
        /// <summary>ページ数</summary>
        int PageCnt { get; set; }
        /// <summary>ページの最大値</summary>
        int TotalPageCnt { get; set; }
        /// <summary>最大の行数</summary>
        int MaxLine { get; }

        /// <summary>
        /// Lets views and printing react when the page or the display unit changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
