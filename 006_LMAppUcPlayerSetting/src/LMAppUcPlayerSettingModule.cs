using Prism.Ioc;
using Prism.Modularity;
using LMAppUcPlayerSetting.ViewModels;
using LMAppUcPlayerSetting.Views;
using Prism.Regions;
using LMAppModels.Models;

namespace LMAppUcPlayerSetting
{
    /// <summary>
    /// Only OnInitialized is shown, so loading this module adds no views, regions or services.
    /// </summary>
    public class LMAppUcPlayerSettingModule : IModule
    {

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
