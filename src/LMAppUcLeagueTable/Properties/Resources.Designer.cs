namespace LMAppUcLeagueTable.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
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
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LMAppUcLeagueTable.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   表示区分 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DispKbn {
            get {
                return ResourceManager.GetString("DispKbn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}組 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DispKbnKumi {
            get {
                return ResourceManager.GetString("DispKbnKumi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   団体総合 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DispKbnTeam {
            get {
                return ResourceManager.GetString("DispKbnTeam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存するExcelファイルを指定してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveExcelFileDialog_Ex {
            get {
                return ResourceManager.GetString("SaveExcelFileDialog_Ex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Excelファイル(*.xlsx)|*.xlsx に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveExcelFileDialog_Filter {
            get {
                return ResourceManager.GetString("SaveExcelFileDialog_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存するExcelファイルを指定してください に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveExcelFileDialog_Title {
            get {
                return ResourceManager.GetString("SaveExcelFileDialog_Title", resourceCulture);
            }
        }
    }
}
