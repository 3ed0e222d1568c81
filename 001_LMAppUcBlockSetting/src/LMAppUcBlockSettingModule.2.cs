using LMAppUcBlockSetting.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Navigation.Regions;
using Prism.Navigation.Regions.Behaviors;

namespace LMAppUcBlockSetting
{
    public partial class LMAppUcBlockSettingModule : IModule
    {
        /// <summary>
        /// Nothing runs at module start-up; types are registered elsewhere in the partial class.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
