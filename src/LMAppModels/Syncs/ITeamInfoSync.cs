/*
 * Shares a team's ID, block and in-block order together with a SyncStatus, so team views and block
 * placements stay in step.
 */
using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>チーム情報クラスの同期のインターフェース
    /// <para>DBと同期する対象である「tb_teaminfo」に対してのプロパティ</para>
    /// </summary>
    public interface ITeamInfoSync
    {
        /// <summary>同期ステータス</summary>
        SyncStatus Status { get; set; }
        /// <summary>チームID</summary>
        int TeamID { get; set; }
        /// <summary>ブロックID</summary>
        int BlockId { get; set; }
        /// <summary>ブロック内の人順</summary>
        int BlockOrderNum { get; set; }

        event PropertyChangedEventHandler? PropertyChanged;
    }
}
