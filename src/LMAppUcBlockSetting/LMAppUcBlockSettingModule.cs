/*
 * Prism module for the block setting screens; once the container is ready, its initialization hook
 * does nothing further.
 */
using LMAppModels.Models;
using LMAppUcBlockSetting.Methods;
using LMAppUcBlockSetting.Methods.IF;
using LMAppUcBlockSetting.Models;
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

        /// <summary>
        /// The two screens MainWindowViewModel navigates to ("block"), and the types their view models resolve.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<UcIndividualBlockSetting>();
            containerRegistry.RegisterForNavigation<UcTeamBlockSetting>();
            RegisterNonViewTypes(containerRegistry);
        }

        /// <summary>
        /// The registrations that need no WPF type (the tests call this too). GetBlockInfo holds a
        /// per-view-model callback, so every type here is one new object per resolve.
        /// </summary>
        public static void RegisterNonViewTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IGetBlockName, GetBlockName>();
            containerRegistry.Register<IGetBlockInfo, GetBlockInfo>();
            containerRegistry.Register<ISetAutoPosition, SetAutoPosition>();
            containerRegistry.Register<IPlayerInfoExt, PlayerInfoExt>();
            containerRegistry.Register<ITeamInfoExt, TeamInfoExt>();
        }
    }
}
