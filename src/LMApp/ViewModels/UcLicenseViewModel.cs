/*
 * Dialog view model where the user enters a licence number. Register closes the dialog with OK and
 * passes the number under the parameter key "lic". Cancel closes it with Cancel and no parameters.
 */
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;

namespace LMApp.ViewModels
{
    public class UcLicenseViewModel : BindableBase, IDialogAware
    {
        public UcLicenseViewModel()
        {
        }

        private string licenseNo = default!;
        public string LicenseNo
        {
            get { return licenseNo; }
            set { SetProperty(ref licenseNo, value); }
        }

        public string Title { get { return "ライセンス番号認証"; } }

        public DialogCloseListener RequestClose { get; }
        public bool CanCloseDialog() => true;

        public void OnDialogClosed() { }

        public void OnDialogOpened(IDialogParameters parameters) { }

        private DelegateCommand? cancelCommand;
        public DelegateCommand CancelCommand =>
            cancelCommand ?? (cancelCommand = new DelegateCommand(ExecuteCancelCommand));

        void ExecuteCancelCommand()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        private DelegateCommand? registCommnad;
        /// <summary>
        /// ObservesProperty re-evaluates CanExecute whenever LicenseNo changes, so the button
        /// follows the text as it is typed.
        /// </summary>
        public DelegateCommand RegistCommand =>
            registCommnad ?? (registCommnad = new DelegateCommand(ExecuteRegistCommand, CanExecuteRegistCommand)
                                                    .ObservesProperty(() => LicenseNo));

        void ExecuteRegistCommand()
        {
            var ret = new DialogResult(ButtonResult.OK);
            ret.Parameters.Add("lic", LicenseNo);
            RequestClose.Invoke(ret);
        }

        bool CanExecuteRegistCommand()
        {
            // A null LicenseNo makes the lifted comparison false, so the command stays disabled
            // until at least one character is entered.
            return LicenseNo?.Length > 0;
        }

    }
}
