/*
 * Application-wide status shared across screens: the local data folder, the database source, the
 * game-start and setting modes, the print-preview and auto-referee options, the admin
 * authentication flag, and the ActionControl handlers for player operations.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>
    /// Every member has a setter, so any holder of this interface can change shared state for the
    /// others.
    /// </summary>
    public interface IAppStatus
    {
        /// <summary>ローカルデータの保存場所</summary>
        string LocalAppDirPath { get; set; }
        /// <summary>アプリ名称</summary>
        string AppName { get; set; }
        /// <summary>データベースのデータソース</summary>
        string DataSource { get; set; }
        /// <summary>ゲーム開始タイプ</summary>
        GameStartType GameStart { get; set; }
        /// <summary>設定の状態</summary>
        SettingType Settings { get; set; }
        /// <summary>対戦カードの印刷プレビューを利用するかのフラグ
        /// <para>true: 利用する, false: しない</para></summary>
        bool PrintPreview { get; set; }
        /// <summary>審判者を自動設定するかのフラグ
        /// <para>true: 自動に設定する, false: しない</para></summary>
        bool AutoSetReferee { get; set; }
        /// <summary>管理画面の選手情報用認証ステータス
        /// <para>true: 認証</para></summary>
        bool AuthenticationStatus { get; set; }
        /// <summary>選手選択の処理</summary>
        ActionControl PlayerSelectAction { get; set; }
        /// <summary>選手全削除の処理</summary>
        ActionControl PlayerAllDeleteAction { get; set; }
        /// <summary>選手自動配置の処理</summary>
        ActionControl PlayerAutoPositionAction { get; set; }
        /// <summary>選手配置全クリアの処理</summary>
        ActionControl PlayerPositionAllClearAction { get; set; }

        /// <summary>
        /// Declared here rather than inherited from INotifyPropertyChanged, so code that holds only
        /// IAppStatus can still subscribe to status changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
