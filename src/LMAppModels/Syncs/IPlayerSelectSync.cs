/*
 * Shares a player's ID, block and in-block order together with a SyncStatus, so player lists and
 * block placements can follow one another's changes.
 */
using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>「tb_playerinfo」の同期クラスのインターフェース
    /// <para>DBと同期する対象である「tb_playerinfo」に対してのプロパティ</para>
    /// </summary>
    public interface IPlayerSelectSync
    {
        /// <summary>選手ID</summary>
        int PlayerID { get; set; }
        /// <summary>ブロックID</summary>
        int BlockId { get; set; }
        /// <summary>ブロック内の人順</summary>
        int BlockOrderNum { get; set; }
        /// <summary>同期ステータス</summary>
        SyncStatus Status { get; set; }

        event PropertyChangedEventHandler? PropertyChanged;
    }
}
