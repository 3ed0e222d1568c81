/*
 * Shared sync state for one tb_blockinfo slot. It holds block, order and team IDs plus a
 * SyncStatus that tells whether the change was an insert, update, delete, selection change or
 * reload. BlockInfoUpdate is an Action<int> that the holder can call to apply a block update.
 */
using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>「tb_blockinfo」単独での同期クラスのインターフェース
    /// <para>DBと同期する対象である「tb_blockinfo」に対してのプロパティ</para>
    /// </summary>
    public interface IBlockInfoSelectSync
    {
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }
        /// <summary>順番</summary>
        int OrderNum { get; set; }
        /// <summary>チームID</summary>
        int TeamID { get; set; }
        /// <summary>同期ステータス</summary>
        SyncStatus Status { get; set; }
        /// <summary>ブロック情報更新処理</summary>
        Action<int> BlockInfoUpdate { get; set; }

        /// <summary>
        /// Listeners subscribe here to respond when the slot or status changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
