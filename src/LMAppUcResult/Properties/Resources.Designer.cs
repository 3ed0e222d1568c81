namespace LMAppUcResult.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは ResGen または Visual Studio のようなツールを使用して StronglyTypedResourceBuilder
    // クラスから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LMAppUcResult.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース型を使用して、すべての資源検索で現在のスレッドの CurrentUICulture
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
        ///   {0}が実況卓で登録されていません。を類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string AutoSpeakNullPlaceError {
            get {
                return ResourceManager.GetString("AutoSpeakNullPlaceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結果の取消を行いますか？ の類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string CancellationOfResults {
            get {
                return ResourceManager.GetString("CancellationOfResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   主審ユーザー情報の呼び出しに失敗しました。
        ///システム管理者にお問い合わせください。の類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string GetPlayerInfoError {
            get {
                return ResourceManager.GetString("GetPlayerInfoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録に失敗しました。
        ///再登録処理が必要です。
        ///システム管理者にご連絡ください。の類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveError {
            get {
                return ResourceManager.GetString("SaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   読み上げに情報が足りません。
        ///設定を見直してみてください。の類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string UnplayableSpeakCtrl {
            get {
                return ResourceManager.GetString("UnplayableSpeakCtrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サムネイル画像の印刷処理に失敗しました。
        ///システム管理者までお問い合わせください。の類似ローカライズされた文字列を検索します。
        /// </summary>
        internal static string VsCardPrintError {
            get {
                return ResourceManager.GetString("VsCardPrintError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Method Invoke に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MethodInvoke {
            get {
                return ResourceManager.GetString("MethodInvoke", resourceCulture);
            }
        }
    }
}
