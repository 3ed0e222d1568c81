// Stand-in for SpeakCtrl's status dialog ("UcSpeakStatus", shown non-modally): its title and a close button.
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;

namespace SpeakCtrl.ViewModels
{
    public class UcSpeakStatusViewModel : BindableBase, IDialogAware
    {
        private string title = "";
        public string Title { get => title; set => SetProperty(ref title, value); }

        public DelegateCommand CloseCommand => new(() => RequestClose.Invoke(new DialogResult(ButtonResult.OK)));

        public DialogCloseListener RequestClose { get; }

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Title = parameters.GetValue<string>("Title") ?? "";
        }
    }
}
