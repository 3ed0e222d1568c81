namespace LMAppModels.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LMAppModels.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース型を使用して、すべての厳密な Resource Lookup に対する現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   E007 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BlockNameNumericDisp {
            get {
                return ResourceManager.GetString("BlockNameNumericDisp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E005 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BlockNameTextDisp {
            get {
                return ResourceManager.GetString("BlockNameTextDisp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E010 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BlockNum_Restriction {
            get {
                return ResourceManager.GetString("BlockNum_Restriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [カード印刷終了]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CardPrintEndText {
            get {
                return ResourceManager.GetString("CardPrintEndText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [カード印刷中止]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CardPrintErrorText {
            get {
                return ResourceManager.GetString("CardPrintErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [カード印刷開始]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CardPrintStartText {
            get {
                return ResourceManager.GetString("CardPrintStartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E009 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CsvColumnError {
            get {
                return ResourceManager.GetString("CsvColumnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E101 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFileAlterErr {
            get {
                return ResourceManager.GetString("DataFileAlterErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データベースを新規作成しました。ファイルパスを確認ください。（{0}）に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFileAlterInfo {
            get {
                return ResourceManager.GetString("DataFileAlterInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E100 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFileCreateErr {
            get {
                return ResourceManager.GetString("DataFileCreateErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データベースを新規作成しました。{0}に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFileCreateInfo {
            get {
                return ResourceManager.GetString("DataFileCreateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [休憩終了（競技再開）]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DefaultGameStartCall {
            get {
                return ResourceManager.GetString("DefaultGameStartCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [休憩]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DefaultStandByCall {
            get {
                return ResourceManager.GetString("DefaultStandByCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E008 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DirectoryReadOnly {
            get {
                return ResourceManager.GetString("DirectoryReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブロック名を入力してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E001 {
            get {
                return ResourceManager.GetString("E001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チームメンバーの～の項目の入力に誤りがあります。入力値は～までで指定してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E002 {
            get {
                return ResourceManager.GetString("E002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定 => 諸元設定 => 点数設定 => 勝利点  指定された値が点数を超えています。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E003 {
            get {
                return ResourceManager.GetString("E003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E006 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E004 {
            get {
                return ResourceManager.GetString("E004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ｢就業ブロックの順位決定方法｣ に２つ以上の就業ブロックが存在しています。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E005 {
            get {
                return ResourceManager.GetString("E005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理を中断します。最新バージョンがありますので、ダウンロード後に使用していただくようお願いします。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E006 {
            get {
                return ResourceManager.GetString("E006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データファイルが存在しないか読み取りエラーです。(E204)に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileReadError {
            get {
                return ResourceManager.GetString("FileReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E210 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string GetFileEncStringError {
            get {
                return ResourceManager.GetString("GetFileEncStringError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [不在の団体]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string HomeNothingStr {
            get {
                return ResourceManager.GetString("HomeNothingStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [選手名]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string IndividualHeaderText {
            get {
                return ResourceManager.GetString("IndividualHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E240 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PointErrorDoubleWinPoint {
            get {
                return ResourceManager.GetString("PointErrorDoubleWinPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   勝ち点差「{0}」に対して設定された勝ち点（設定：勝利点）が足りません。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PointErrorNull {
            get {
                return ResourceManager.GetString("PointErrorNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E242 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PointErrorOver {
            get {
                return ResourceManager.GetString("PointErrorOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E244 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PointErrorTie {
            get {
                return ResourceManager.GetString("PointErrorTie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E241 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PointErrorZero {
            get {
                return ResourceManager.GetString("PointErrorZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [チーム名]に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TeamHeaderText {
            get {
                return ResourceManager.GetString("TeamHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E011 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TeamNum_Restriction {
            get {
                return ResourceManager.GetString("TeamNum_Restriction", resourceCulture);
            }
        }
    }
}
