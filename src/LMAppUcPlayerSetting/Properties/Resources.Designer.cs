namespace LMAppUcPlayerSetting.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder
    // クラスを使用して ResGen または Visual Studio のようなツールによって自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LMAppUcPlayerSetting.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべてのリソース検索に対する現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   Could not find a localized string similar to オーダー設定でエラーが発生しました。デ－タを確認してください。
        /// </summary>
        internal static string AutoSetError {
            get {
                return ResourceManager.GetString("AutoSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E001)オーダ－設定中にエラ－が発生しました。
        ///リセットボタンを押して、設定をやりなおしてください。。
        /// </summary>
        internal static string E001 {
            get {
                return ResourceManager.GetString("E001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E002)オーダ－データの登録処理に失敗しました。
        ///ヘルプファイルをご確認ください。。
        /// </summary>
        internal static string E002 {
            get {
                return ResourceManager.GetString("E002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E003)出場メンバーの登録処理に失敗しました。
        ///ヘルプファイルをご確認ください。。
        /// </summary>
        internal static string E003 {
            get {
                return ResourceManager.GetString("E003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E004)メンバ－の削除処理に失敗しました。
        ///ヘルプファイルをご確認ください。。
        /// </summary>
        internal static string E004 {
            get {
                return ResourceManager.GetString("E004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E005)メンバ－データがオーダ－内にあるため、削除できません。。
        /// </summary>
        internal static string E005 {
            get {
                return ResourceManager.GetString("E005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E006)メンバ－データがオーダ－内の同じ位置にあります。
        ///同じ位置でも重複登録するには、「同じ位置で重複登録するように設定する」にチェックをしてください。。
        /// </summary>
        internal static string E006 {
            get {
                return ResourceManager.GetString("E006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E007)入力できる番号（背番号）がありません。
        ///ヘルプファイルをご確認ください。。
        /// </summary>
        internal static string E007 {
            get {
                return ResourceManager.GetString("E007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to (E008)既に同じ番号が登録されています。設定し直してください。。
        /// </summary>
        internal static string E008 {
            get {
                return ResourceManager.GetString("E008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to 選手間での入れ替えのみの選択ができます。
        ///
        ///出場するチームすべてを対象とする場合は、選択してください。。
        /// </summary>
        internal static string HomeAllStr {
            get {
                return ResourceManager.GetString("HomeAllStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to 選手間で入れ替えをしない場合、ここを選択してください。
        ///
        ///変更を行った場合でも「変更なし」として扱われます。。
        /// </summary>
        internal static string HomeNothingStr {
            get {
                return ResourceManager.GetString("HomeNothingStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to オーダデ－タがすべてクリアされました。。
        /// </summary>
        internal static string I001 {
            get {
                return ResourceManager.GetString("I001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to オーダ－が登録が完了しました。。
        /// </summary>
        internal static string I002 {
            get {
                return ResourceManager.GetString("I002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to メンバーの登録が完了しました。。
        /// </summary>
        internal static string I003 {
            get {
                return ResourceManager.GetString("I003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to メンバーの削除が完了しました。。
        /// </summary>
        internal static string I004 {
            get {
                return ResourceManager.GetString("I004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to プレ－ヤ－の再設定が終了しました。。
        /// </summary>
        internal static string I005 {
            get {
                return ResourceManager.GetString("I005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to プレ－ヤ－の再設定が終了しました。。
        /// </summary>
        internal static string I006 {
            get {
                return ResourceManager.GetString("I006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to 先発の再設定が終了しました。。
        /// </summary>
        internal static string I007 {
            get {
                return ResourceManager.GetString("I007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to 先発の再設定が終了しました。。
        /// </summary>
        internal static string I008 {
            get {
                return ResourceManager.GetString("I008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to 選手情報の自動設定が終了しました。。
        /// </summary>
        internal static string I009 {
            get {
                return ResourceManager.GetString("I009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to チームオーダー、出場メンバ－を含むすべてのデ－タが削除されます。
        ///試合終了後以外は、未来試合（未来（対戦）試合情報）をすべて残したまま、情報を消去できます。
        ///削除を行ってよろしいですか？。
        /// </summary>
        internal static string PlayerDataAllClearConfrim {
            get {
                return ResourceManager.GetString("PlayerDataAllClearConfrim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to メンバー設定画面に戻ります。
        ///
        ///メンバー設定を再度行なってください。。
        /// </summary>
        internal static string Q001 {
            get {
                return ResourceManager.GetString("Q001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to この位置に登録されているメンバーは削除されます。
        ///削除を行ってよろしいですか？。
        /// </summary>
        internal static string Q002 {
            get {
                return ResourceManager.GetString("Q002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not find a localized string similar to チ－ム名が入力されていません。。
        /// </summary>
        internal static string TeamNameNotEntered {
            get {
                return ResourceManager.GetString("TeamNameNotEntered", resourceCulture);
            }
        }
    }
}
