/*
 * Declares the league-table service. Callers assign the base-info record and the table-access
 * objects through settable properties, then ask it for ranking rows for one block or for all
 * blocks, the matching header texts, and whether ranks are shown by win rate. GetDetail and
 * GetHeaderList take the same block ID and order-in-team arguments, so rows and headers for one
 * table are requested with matching values.
 */
using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>
    /// Only the accessors below are exposed, so an implementation can be given different data
    /// sources by setting them.
    /// </summary>
    public interface IGetLeagueTable
    {
        /// <summary>ベース情報</summary>
        IBaseInfo BaseInfo { get; set; }

        /// <summary>
        /// Each accessor property has a setter, so any one source can be replaced on its own.
        /// </summary>
        IBlockInfoMethod BlockInfoMethod { get; set; }

        IHomeInfoMethod HomeInfoMethod { get; set; }

        IPlayerInfoMethod PlayerInfoMethod { get; set; }

        ITeamInfoMethod TeamInfoMethod { get; set; }

        IVsListMethod VsListMethod { get; set; }

        IVsResultMethod VsResultMethod { get; set; }

        /// <summary>順位表を取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="orderInTeam">チーム内順</param>
        /// <returns>実績データ</returns>
        List<ILeagueTable> GetDetail(int blockID, int orderInTeam = 0);

        /// <summary>総合順位表を取得する</summary>
        /// <param name="totalRankTeam">総合チームランク表示フラグ</param>
        /// <returns>実績データ</returns>
        List<ILeagueTable> GetDetailTotal(bool totalRankTeam);

        /// <summary>ヘッダーデータを取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="orderInTeam">チーム内順</param>
        /// <returns>データ</returns>
        List<string> GetHeaderList(int blockID, int orderInTeam = 0);

        /// <summary>勝率表示かどうかを示すフラグを取得する</summary>
        /// <param name="totalRankFlg">総合順位表の場合はtrueを設定する</param>
        /// <returns>勝率で表示の場合はtrue、それ以外はfalse</returns>
        bool IsWinRate(bool totalRankFlg);
    }
}
