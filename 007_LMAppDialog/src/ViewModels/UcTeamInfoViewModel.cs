/*
 * Team info dialog: edits the ITeamInfo the caller passes (a copy) in place. OK with Save or
 * Delete under "InputModeType"; Delete only in Editable mode; anything else closes with Cancel.
 */
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using LMAppModels.Models;

namespace LMAppDialog.ViewModels
{
    public class UcTeamInfoViewModel : BindableBase, IDialogAware
    {
        public string Title { get => title; set => SetProperty(ref title, value); }
        private string title;

        public ITeamInfo TeamInfo { get => teamInfo; set => SetProperty(ref teamInfo, value); }
        private ITeamInfo teamInfo;

        public DisplayModeType ModeType { get => modeType; set => SetProperty(ref modeType, value); }
        private DisplayModeType modeType;

        public DelegateCommand SaveCommand => saveCommand ??= new DelegateCommand(() =>
        {
            TeamInfo.ValidateProperties();
            if (!TeamInfo.HasErrors) Close(InputModeType.Save);
        });
        private DelegateCommand saveCommand;

        public DelegateCommand DeleteCommand => deleteCommand ??= new DelegateCommand(() => Close(InputModeType.Delete),
            () => ModeType == DisplayModeType.Editable).ObservesProperty(() => ModeType);
        private DelegateCommand deleteCommand;

        public DelegateCommand CancelCommand => cancelCommand ??= new DelegateCommand(() => RequestClose.Invoke(new DialogResult(ButtonResult.Cancel)));
        private DelegateCommand cancelCommand;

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
            TeamInfo = parameters.GetValue<ITeamInfo>("TeamInfo");
            ModeType = parameters.GetValue<DisplayModeType>("ModeType");
        }
    }
}
