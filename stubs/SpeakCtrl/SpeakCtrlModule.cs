// Stand-in for SpeakCtrl's Prism module: registers the speech-control types and its two dialogs.
using Prism.Ioc;
using Prism.Modularity;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using SpeakCtrl.ViewModels;
using SpeakCtrl.Views;

namespace SpeakCtrl
{
    public class SpeakCtrlModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<ISpeakCtrlInfo, SpeakCtrlInfo>();
            containerRegistry.Register<ISpeakCtrlSettingsMethod, SpeakCtrlSettingsMethod>();
            containerRegistry.RegisterSingleton<ISpeakCtrlSync, SpeakCtrlSync>();
            containerRegistry.RegisterDialog<UcSpeakSetting, UcSpeakSettingViewModel>();
            containerRegistry.RegisterDialog<UcSpeakStatus, UcSpeakStatusViewModel>();
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
