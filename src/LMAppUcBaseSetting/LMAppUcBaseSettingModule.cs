/*
 * Registers the UcBaseSetting view for Prism region navigation; OnInitialized does nothing, so all
 * setup happens once the view is navigated to.
 */
using Prism.Ioc;
using Prism.Modularity;
using LMAppUcBaseSetting.Views;

namespace LMAppUcBaseSetting
{
    public class LMAppUcBaseSettingModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {

        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<UcBaseSetting>();
        }
    }
}
