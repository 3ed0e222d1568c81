/*
 * Shares the selected affiliation ID and a SyncStatus, so other views can react to inserts,
 * updates, deletes or reloads.
 */
using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>「tb_homeinfo」の同期クラスのインターフェース
    /// <para>DBと同期する対象である「tb_homeinfo」に対してのプロパティ</para>
    /// </summary>
    public interface IHomeInfoSync
    {
        /// <summary>所属ID</summary>
        int HomeID { get; set; }
        /// <summary>同期ステータス</summary>
        SyncStatus Status { get; set; }

        event PropertyChangedEventHandler? PropertyChanged;
    }
}
