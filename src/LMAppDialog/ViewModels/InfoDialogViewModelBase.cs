/*
 * Shared part of the player and team info dialogs: edits the item the caller passes (a copy) in place,
 * exposed and read under itemName ("PlayerInfo" / "TeamInfo"). OK with Save or Delete under
 * "InputModeType"; Delete only in Editable mode; anything else closes with Cancel.
 */
using System.ComponentModel;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;

namespace LMAppDialog.ViewModels
{
    /// <summary>
    /// T must implement INotifyDataErrorInfo because SaveCommand reads HasErrors on the item after
    /// validate has run.
    /// </summary>
    public abstract class InfoDialogViewModelBase<T> : BindableBase, IDialogAware where T : INotifyDataErrorInfo
    {
        /// <summary>
        /// Used twice: as the dialog-parameter key in OnDialogOpened and as the property name Item
        /// raises, so the subclass's PlayerInfo or TeamInfo binding refreshes.
        /// </summary>
        private readonly string itemName;
        private readonly Action<T> validate;

        protected InfoDialogViewModelBase(string itemName, Action<T> validate)
        {
            this.itemName = itemName;
            this.validate = validate;
        }

        public string Title { get => title; set => SetProperty(ref title, value); }
        private string title;

        protected T Item { get => item; set => SetProperty(ref item, value, itemName); }
        private T item;

        public DisplayModeType ModeType { get => modeType; set => SetProperty(ref modeType, value); }
        private DisplayModeType modeType;

        public DelegateCommand SaveCommand => saveCommand ??= new DelegateCommand(() =>
        {
            validate(Item);
            // With errors nothing closes, and the user stays in the dialog to correct them.
            if (!Item.HasErrors) Close(InputModeType.Save);
        });
        private DelegateCommand saveCommand;

        /// <summary>
        /// ObservesProperty re-evaluates CanExecute whenever ModeType changes, so the button
        /// follows the mode set in OnDialogOpened.
        /// </summary>
        public DelegateCommand DeleteCommand => deleteCommand ??= new DelegateCommand(() => Close(InputModeType.Delete),
            () => ModeType == DisplayModeType.Editable).ObservesProperty(() => ModeType);
        private DelegateCommand deleteCommand;

        public DelegateCommand CancelCommand => cancelCommand ??= new DelegateCommand(() => RequestClose.Invoke(new DialogResult(ButtonResult.Cancel)));
        private DelegateCommand cancelCommand;

        /// <summary>
        /// Both Save and Delete close with OK; the caller tells them apart by the InputModeType
        /// parameter.
        /// </summary>
        private void Close(InputModeType inputMode)
            => RequestClose.Invoke(new DialogParameters { { nameof(InputModeType), inputMode } }, ButtonResult.OK);

        public DialogCloseListener RequestClose { get; }

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Title = parameters.GetValue<string>("Title");
            // The caller's object is edited directly, so changes land in whatever object the
            // caller passed, even when the dialog is then cancelled.
            Item = parameters.GetValue<T>(itemName);
            ModeType = parameters.GetValue<DisplayModeType>("ModeType");
        }
    }
}
