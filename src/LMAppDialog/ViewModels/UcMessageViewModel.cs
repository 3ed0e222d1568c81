/*
 * A general message dialog that sets its title, text, icon and buttons from optional dialog
 * parameters and closes with OK or Cancel. OnDialogOpened reads the parameters and then derives
 * the view state. IconType turns on one flag in MsgIconVisibility, and ButtonType sets the OK and
 * Cancel visibility through two lookup methods. The single BtnClick command maps the pressed
 * button's string parameter to the dialog result.
 */
using log4net;

using LMAppDialog.Extentions;

using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;

using Unity;

namespace LMAppDialog.ViewModels
{
    /// <summary>
    /// Holds one visibility flag per icon so the view can bind each icon image to its own flag. All
    /// flags start false.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class MsgiconVisibleProperty : BindableBase
    {
        private bool error = false;
        public bool Error
        {
            get { return error; }
            set { SetProperty(ref error, value); }
        }
        private bool information = false;
        public bool Information
        {
            get { return information; }
            set { SetProperty(ref information, value); }
        }
        private bool question = false;
        public bool Question
        {
            get { return question; }
            set { SetProperty(ref question, value); }
        }
        private bool exclamation = false;
        public bool Exclamation
        {
            get { return exclamation; }
            set { SetProperty(ref exclamation, value); }
        }
    }

    /// <summary>
    /// Dialog view model; the view shows at most one icon and either only OK, both OK and Cancel,
    /// or no buttons.
    /// </summary>
    public class UcMessageViewModel : BindableBase, IDialogAware
    {
        #region 依存関係プロパティ

        /// <summary>
        /// ログ
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// アプリケーションの初期化処理
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Unity runs injection methods after property injection, so Log is already set here.
            Log.Info($"MessageWindow Open.");
        }
        #endregion 依存関係プロパティ


        #region ビュー向けプロパティ

        private string title = "";
        /// <summary>
        /// ウィンドウタイトル
        /// </summary>
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        /// <summary>
        /// アイコン種別
        /// </summary>
        private MsgIconType IconType { get; set; } = MsgIconType.Information;
        /// <summary>
        /// A fresh instance per view model, so the flags start all false; SetIconVisibility only
        /// sets flags to true, so after one opening exactly one flag is true, or none for None.
        /// </summary>
        private MsgiconVisibleProperty msgIconVisibility = new ();

        /// <summary>
        /// アイコン画像表示非表示
        /// </summary>
        public MsgiconVisibleProperty MsgIconVisibility
        {
            get { return msgIconVisibility; }
            set { SetProperty(ref msgIconVisibility, value); }
        }

        private string iconSoucePath = "/Icons/info.png";
        /// <summary>
        /// アイコン画像パス
        /// </summary>
        public string IconSoucePath
        {
            get { return iconSoucePath; }
            set { SetProperty(ref iconSoucePath, value); }
        }

        private string messageText = "";
        /// <summary>
        /// メッセージ内容
        /// </summary>
        public string MessageText
        {
            get { return messageText; }
            set { SetProperty(ref messageText, value); }
        }

        private bool okButtonVisible;
        /// <summary>
        /// OKボタン表示
        /// </summary>
        public bool OkButtonVisible
        {
            get { return okButtonVisible; }
            set { SetProperty(ref okButtonVisible, value); }
        }

        private bool cancelButtonVisible;
        /// <summary>
        /// キャンセルボタン表示
        /// </summary>
        public bool CancelButtonVisible
        {
            get { return cancelButtonVisible; }
            set { SetProperty(ref cancelButtonVisible, value); }
        }

        /// <summary>
        /// ボタン種別
        /// </summary>
        private MsgButtonType ButtonType { get; set; }

        /// <summary>
        /// Created on first access and then reused; its can-execute check always returns true, so
        /// the buttons are never disabled.
        /// </summary>
        private DelegateCommand<string>? btnClick;
        /// <summary>
        /// ボタン押下
        /// </summary>
        public DelegateCommand<string> BtnClick =>
            btnClick ?? (btnClick = new DelegateCommand<string>(ExecuteBtnClick, CanExecuteBtnClick));

        /// <summary>
        /// ダイアログ等を閉じる
        /// </summary>
        public DialogCloseListener RequestClose { get; }
        #endregion ビュー向けプロパティ

        #region コマンド

        /// <summary>
        /// ボタン押下
        /// </summary>
        /// <param name="parameter"></param>
        void ExecuteBtnClick(string parameter)
        {
            // An exact, case-sensitive match: "OK" gives ButtonResult.OK, and anything else, such
            // as "Cancel", "ok" or null, gives ButtonResult.Cancel.
            if (parameter == "OK")
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.OK));
            }
            else
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
            }
        }

        /// <summary>
        /// ボタン押下可能か
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        bool CanExecuteBtnClick(string parameter)
        {
            return true;
        }

        /// <summary>
        /// ダイアログ閉じるかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        public void OnDialogClosed()
        {
        }

        #endregion コマンド

        #region 処理

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // A null parameters object is tolerated: each lookup is skipped, but icon and button
            // visibility are still worked out from the defaults below.
            if (parameters != null && parameters.ContainsKey("Title"))
            {
                Title = parameters.GetValue<string>("Title");
            }

            if (parameters != null && parameters.ContainsKey("Text"))
            {
                MessageText = parameters.GetValue<string>("Text");
            }

            // メッセージアイコン取得
            if (parameters != null && parameters.ContainsKey("IconType"))
            {
                // With no "IconType" key, the Information default set at declaration applies, so
                // the information icon is shown.
                IconType = parameters.GetValue<MsgIconType>("IconType");
            }
            // アイコン表示設定
            SetIconVisibility();

            // ボタン種別取得
            if (parameters != null && parameters.ContainsKey("ButtonType"))
            {
                // With no "ButtonType" key, ButtonType keeps the default value of its enum type,
                // and the two lookups below work from that value.
                ButtonType = parameters.GetValue<MsgButtonType>("ButtonType");
            }
            // ボタン表示設定
            OkButtonVisible = GetOkButtonVisible();
            // Both visibility values are worked out only after ButtonType is final, so they always
            // agree with each other.
            CancelButtonVisible = GetCancelButtonVisible();
        }

        /// <summary>
        /// アイコン表示非表示設定
        /// </summary>
        private void SetIconVisibility()
        {
            // One flag per type and no flag for None or unlisted values; the other flags are never
            // cleared here.
            switch (IconType)
            {
                case MsgIconType.Error:
                    MsgIconVisibility.Error = true;
                    break;
                case MsgIconType.Information:
                    MsgIconVisibility.Information = true;
                    break;
                case MsgIconType.Question:
                    MsgIconVisibility.Question = true;
                    break;
                case MsgIconType.Exclamation:
                    MsgIconVisibility.Exclamation = true;
                    break;
                case MsgIconType.None:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 【OK】ボタンの表示可否取得
        /// </summary>
        /// <returns></returns>
        private bool GetOkButtonVisible()
        {
            bool visible = false;
            // OK and OKCancel show the OK button; YesNo, YesNoCancel and unlisted values leave it
            // hidden.
            switch (ButtonType)
            {
                case MsgButtonType.OK:
                    visible = true;
                    break;
                case MsgButtonType.OKCancel:
                    visible = true;
                    break;
                case MsgButtonType.YesNoCancel:
                    break;
                case MsgButtonType.YesNo:
                    break;
                default:
                    break;
            }
            return visible;
        }

        /// <summary>
        /// 【キャンセル】ボタンの表示可否取得
        /// </summary>
        /// <returns></returns>
        private bool GetCancelButtonVisible()
        {
            bool visible = false;
            // Only OKCancel shows Cancel, so OK gives a lone OK button, and YesNo or YesNoCancel
            // show neither button.
            switch (ButtonType)
            {
                case MsgButtonType.OKCancel:
                    visible = true;
                    break;
                case MsgButtonType.OK:
                    break;
                case MsgButtonType.YesNoCancel:
                    break;
                case MsgButtonType.YesNo:
                    break;
                default:
                    break;
            }
            return visible;
        }
        #endregion 処理
    }
}
