/*
 * Empty bindable view model for the dialog window; the attribute asks Prism regions not to keep it
 * alive once deactivated.
 */
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System.Windows;
using Unity;

namespace LMAppDialog.ViewModels
{
    [RegionMemberLifetime(KeepAlive = false)]
    public class CustomDialogWindowViewModel : BindableBase
    {
        public CustomDialogWindowViewModel(){}
    }
}
