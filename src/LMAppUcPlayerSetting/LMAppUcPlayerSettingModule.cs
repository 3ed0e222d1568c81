using Prism.Ioc;
using Prism.Modularity;
using LMAppUcPlayerSetting.ViewModels;
using LMAppUcPlayerSetting.Views;
using Prism.Navigation.Regions;
using LMAppModels.Models;

namespace LMAppUcPlayerSetting
{
    /// <summary>
    /// Registers the two player entry screens MainWindowViewModel navigates to; the team grid
    /// (UcTeamRegist) is part of UcTeamPlayerRegist.
    /// </summary>
    public class LMAppUcPlayerSettingModule : IModule
    {

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<UcIndividualPlayerRegist>();
            containerRegistry.RegisterForNavigation<UcTeamPlayerRegist>();
        }
    }
}
