/*
 * Registers this module's dialogs with Prism: one custom window that hosts the dialogs, eight view
 * and view-model pairs, and one view registered on its own. OnInitialized does nothing, so all
 * setup happens in RegisterTypes.
 */
using System.Windows;
using LMAppDialog.Views;
using LMAppDialog.ViewModels;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Dialogs;

namespace LMAppDialog
{
    public class LMAppDialogModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Registering this window makes Prism host the dialogs in CustomDialogWindow rather
            // than in its default dialog window.
            containerRegistry.RegisterDialogWindow<CustomDialogWindow>();   //Style=SystemModal の Dialog はこれが必要

            containerRegistry.RegisterDialog<UcMessage, UcMessageViewModel>();
            containerRegistry.RegisterDialog<UcRunning, UcRunningViewModel>();
            containerRegistry.RegisterDialog<UcInfo, UcInfoViewModel>();
            containerRegistry.RegisterDialog<UcPlayerSelect, UcPlayerSelectViewModel>();
            containerRegistry.RegisterDialog<UcTeamSelect, UcTeamSelectViewModel>();
            containerRegistry.RegisterDialog<UcColorSelect, UcColorSelectViewModel>();
            containerRegistry.RegisterDialog<UcPlayerInfo, UcPlayerInfoViewModel>();
            containerRegistry.RegisterDialog<UcTeamInfo, UcTeamInfoViewModel>();
            // No view model type is given here, so this view's data context must come from
            // convention or from the view itself.
            containerRegistry.RegisterDialog<UcMatchProgressCardFormatItemDetail>();
        }
    }
}
