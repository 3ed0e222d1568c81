namespace LMApp.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密な型指定のリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LMApp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密な型指定のこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   [ERROR]でこれ以上進めません。設定画面設定を行ってください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string AbortMessage_001 {
            get {
                return ResourceManager.GetString("AbortMessage_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [ERROR]でこれ以上進めません。対戦組のブロック情報　ブロック位置設定を確認お願いします。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string AbortMessage_002 {
            get {
                return ResourceManager.GetString("AbortMessage_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   団体戦王座決定戦ＬＭ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブロック設定を保存しましたがエラーがありました　エラー情報を参照ください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockSettingError {
            get {
                return ResourceManager.GetString("BlockSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブロックへチーム割当が終了していません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BlockSettingNotSet {
            get {
                return ResourceManager.GetString("BlockSettingNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＣＳＶファイルを選択しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CsvFileSelectText {
            get {
                return ResourceManager.GetString("CsvFileSelectText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSV list file(*.csv)|*.csv に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CsvFillter {
            get {
                return ResourceManager.GetString("CsvFillter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVファイル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CsvFillterName {
            get {
                return ResourceManager.GetString("CsvFillterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [WARN]CSV列が足りません。チーム名/選手氏名/フリガナは最低必要です。（ヘッダを除いた列数 : x）に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CsvInputError {
            get {
                return ResourceManager.GetString("CsvInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ取込成功しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CsvInputSuccessful {
            get {
                return ResourceManager.GetString("CsvInputSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合データを新規作成を行います　次の情報は失われます　よろしいですか？
        ///試合組情報/ブロック情報/チーム選手情報/対戦チーム対戦順に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DataFileClose {
            get {
                return ResourceManager.GetString("DataFileClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .xlm に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DefaultExtention {
            get {
                return ResourceManager.GetString("DefaultExtention", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}対 {1}です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DefaultGameStartCall {
            get {
                return ResourceManager.GetString("DefaultGameStartCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}対 {1}です。始めます に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DefaultStandByCall {
            get {
                return ResourceManager.GetString("DefaultStandByCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [ERROR]未設定があります に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DontSettingError {
            get {
                return ResourceManager.GetString("DontSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ゲーム初期化エラー：お手数ですがもう一度データの取り込みをしてから初期化をお願いします に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string GameInitError {
            get {
                return ResourceManager.GetString("GameInitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ゲーム初期化しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string GameInitInfo {
            get {
                return ResourceManager.GetString("GameInitInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合を開始しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string GameStartConfrim {
            get {
                return ResourceManager.GetString("GameStartConfrim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベートが完了しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string License_Activated {
            get {
                return ResourceManager.GetString("License_Activated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベートを解除しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string License_Clear {
            get {
                return ResourceManager.GetString("License_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証番号で認証エラーが発生しました アプリを終了します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LicenseError {
            get {
                return ResourceManager.GetString("LicenseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [INFO]認証処理できませんでした ファイルが見つかりません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LicenseNoOpenFile {
            get {
                return ResourceManager.GetString("LicenseNoOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [INFO]認証番号の確認が完了しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LicenseOk {
            get {
                return ResourceManager.GetString("LicenseOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG]アプリを起動しました by clickonce に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log001 {
            get {
                return ResourceManager.GetString("Log001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG]アプリを終了しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log002 {
            get {
                return ResourceManager.GetString("Log002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   次試合組出力先が存在しません　出力先を設定画面から設定してください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E002 {
            get {
                return ResourceManager.GetString("MainWindow_E002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終了したいブロックを選択してください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E007 {
            get {
                return ResourceManager.GetString("MainWindow_E007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終了済みブロックはありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E008 {
            get {
                return ResourceManager.GetString("MainWindow_E008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブロックは全て終了しています に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E009 {
            get {
                return ResourceManager.GetString("MainWindow_E009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対戦組が未作成です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E010 {
            get {
                return ResourceManager.GetString("MainWindow_E010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試合が未開始のブロックがあります に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E011 {
            get {
                return ResourceManager.GetString("MainWindow_E011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [ERROR]取込中にエラーが発生しました エラー原因：{0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E012 {
            get {
                return ResourceManager.GetString("MainWindow_E012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [INFO]試合データ取込をしました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E013 {
            get {
                return ResourceManager.GetString("MainWindow_E013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択したブロックは未登録選手がいるため、対戦組が組まれていません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_E017 {
            get {
                return ResourceManager.GetString("MainWindow_E017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対戦組みを作成しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_I001 {
            get {
                return ResourceManager.GetString("MainWindow_I001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終了画面から{0}へ移動しますか、対戦成績が失われますのでよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindow_Q001 {
            get {
                return ResourceManager.GetString("MainWindow_Q001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   セツが未選択です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NotSetsuSelect {
            get {
                return ResourceManager.GetString("NotSetsuSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LM project file(*.lmproj)|*.lmproj に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OpenFileDialog_Filter {
            get {
                return ResourceManager.GetString("OpenFileDialog_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///  団体戦王座決定戦ＬＭデータ保存ファイルを選択してください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("OpenFileDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [WARN]選手データをエクスポートするエラーが発生しました　エラー原因：{0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string PlayerDataExportErrorMsg {
            get {
                return ResourceManager.GetString("PlayerDataExportErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選手データをエクスポートしました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string PlayerDataExportMsg {
            get {
                return ResourceManager.GetString("PlayerDataExportMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選手データをインポートしました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string PlayerDataInportMsg {
            get {
                return ResourceManager.GetString("PlayerDataInportMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///  団体戦王座決定戦ＬＭプロジェクトファイル保存先を選択してください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string SaveFileDialog_Title {
            get {
                return ResourceManager.GetString("SaveFileDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   先鋒から大将までの出場選手は設定してください に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TeamMembersNotSet {
            get {
                return ResourceManager.GetString("TeamMembersNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Version versus3印刷でエラーが発生しました　エラー原因：{0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string VsCardPrintError {
            get {
                return ResourceManager.GetString("VsCardPrintError", resourceCulture);
            }
        }
    }
}
