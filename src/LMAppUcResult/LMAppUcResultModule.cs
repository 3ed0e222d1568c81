/*
 * The match progress module: the schedule (main window "gameSchedule"), the games in play
 * ("UcDuring") and the results ("UcResult") as navigation views, and the result card detail dialog.
 * Its view models are concrete classes Unity builds; what they resolve is registered by the program
 * (LMApp.AppContainer) and SpeakCtrlModule.
 */
using LMAppUcResult.ViewModels;
using LMAppUcResult.Views;
using Prism.Modularity;

namespace LMAppUcResult
{
    public class LMAppUcResultModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<UcScheduleList>();
            containerRegistry.RegisterForNavigation<UcDuring>();
            containerRegistry.RegisterForNavigation<UcResult>();
            containerRegistry.RegisterDialog<UcResultCardFormatItemDetail, UcResultCardFormatItemDetailViewModel>();
        }
    }
}
