/*
 * Prism module for the block setting screens; once the container is ready, its initialization hook
 * does nothing further.
 */
using LMAppModels.Models;
using LMAppUcBlockSetting.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Navigation.Regions;
using System.Text.Json;

namespace LMAppUcBlockSetting
{
    public class LMAppUcBlockSettingModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
