/*
 * Backs the app info dialog. On opening, it clears Title and then sets it from the "Title"
 * parameter when one is given. The button command and the lost-focus command both close the dialog
 * with a new DialogResult that carries no parameters. AppName and EMail are plain properties that
 * raise no change notification, so the view sees only values set before binding.
 */
using LMAppModels;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;

namespace LMAppDialog.ViewModels
{
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcInfoViewModel : BindableBase, IDialogAware
    {
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        private string title;


        public string AppName
        {
            get;set;
        }
        public string EMail
        {
            get; set;
        }



        
        #region ダイアログ関連

        #region ダイアログ呼び出し前

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Cleared first so that a reused instance never shows an earlier title when no "Title"
            // parameter is passed.
            Title = ""; //一度初期化

            if (parameters != null)
            {
                if (parameters.ContainsKey("Title"))
                {
                    Title = parameters.GetValue<string>("Title");
                }
            }
        }

        #endregion

        public DialogCloseListener RequestClose { get; }

        public DelegateCommand BtnClick
        {
            get
            {
                return btnClick ?? (btnClick = new DelegateCommand(ExecuteBtnClick));
            }
        }
        DelegateCommand btnClick;
        void ExecuteBtnClick()
        {
            // Closes with an empty result, so the caller gets no parameters back.
            this.RequestClose.Invoke(new DialogResult());
        }


        public DelegateCommand LostFocusCommand
        {
            get
            {
                return lostFocusCommand ?? (lostFocusCommand = new DelegateCommand(ExecuteLostFocusCommand));
            }
        }
        DelegateCommand lostFocusCommand;
        /// <summary>
        /// When the view binds this to losing focus, clicking away closes the dialog exactly as the
        /// button does, and the caller cannot tell the two apart.
        /// </summary>
        void ExecuteLostFocusCommand()
        {
            this.RequestClose.Invoke(new DialogResult());
        }

        /// <summary>
        /// ウィンドウが閉じる前に呼び出される
        /// ウィンドウを閉じないようにするには、falseを返す
        /// </summary>
        /// <returns></returns>
        public bool CanCloseDialog()
        {
            return true;
        }
        /// <summary>
        /// ウィンドウが閉じた際に呼び出される
        /// </summary>
        public void OnDialogClosed()
        {
        }

        #endregion
    }
}
