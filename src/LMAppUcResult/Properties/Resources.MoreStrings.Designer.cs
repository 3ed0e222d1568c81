namespace LMAppUcResult.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class Resources {
        
        /// <summary>
        ///   再生エラーが発生しました: {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AutoSpeakError {
            get {
                return ResourceManager.GetString("AutoSpeakError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名前が設定されていないコースコントロールがあります。設定（環境設定）画面から名前を記入して下さい。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AutoSpeakNullNameError {
            get {
                return ResourceManager.GetString("AutoSpeakNullNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合場所が未定です、試合結果情報画面から記入して下さい。自動呼び上げ機能を終了しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AutoSpeakNullPlaceQuestion {
            get {
                return ResourceManager.GetString("AutoSpeakNullPlaceQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GameEndBtnCommand Executed by HotKey ! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string GameEndBtnCommandStart {
            get {
                return ResourceManager.GetString("GameEndBtnCommandStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合中は他の試合への移動や自動終了ができません。  自動終了を表示する事で、その日の試合をすべてチェックして次の1スーパブロックに遷移します。  ご使用に対しては 4.対戦結果リスト（自動終了の解説）をご参照ください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string GameStopQuestion {
            get {
                return ResourceManager.GetString("GameStopQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合情報データ保存成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogVsListSaveOK {
            get {
                return ResourceManager.GetString("LogVsListSaveOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合結果データ保存成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogVsResultSaveOk {
            get {
                return ResourceManager.GetString("LogVsResultSaveOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索対象の試合がありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NoSearchMatch {
            get {
                return ResourceManager.GetString("NoSearchMatch", resourceCulture);
            }
        }
    }
}
