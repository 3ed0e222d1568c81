/*
 * A single DataSync flag, shared with change notification, that signals whether data should be
 * synchronized.
 */
using System.ComponentModel;

namespace LMAppModels.Syncs
{
    /// <summary>「App.config」に記録されるデータの同期クラスのインターフェース
    /// <para>DBと同期する対象である「App.config」に記録されるデータ</para>
    /// </summary>
    public interface IPlayerDataSync
    {
        /// <summary>データ同期のフラグ
        /// <para>true の場合データ同期が行われる</para></summary>
        bool DataSync { get; set; }

        /// <summary>
        /// Subscribers react when DataSync toggles.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
