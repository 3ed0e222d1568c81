/*
 * Shared selection state for block views: the chosen block, the order within a team, whether all
 * blocks are shown, and a SyncStatus for the kind of change. It notifies through PropertyChanged.
 */
using LMAppModels.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LMAppModels.Syncs
{
    /// <summary>「tb_blockinfo」の同期クラスのインターフェース
    /// <para>DBと同期する対象である「tb_blockinfo」に対してのプロパティ</para>
    /// </summary>
    public interface IBlockSelectSync
    {
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }

        /// <summary>（チーム情報を使用している場合はチーム内の）順番</summary>
        int OrderInTeam { get; set; }
        /// <summary>全体のブロック表示状況</summary>
        bool AllBlockDispFlag { get; set; }
        /// <summary>同期ステータス</summary>
        SyncStatus Status { get; set; }

        /// <summary>
        /// Views subscribe here to redraw when the block selection changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
