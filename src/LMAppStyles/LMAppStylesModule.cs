/*
 * Declares a Prism module whose type-registration and initialization hooks are both empty, so
 * loading it adds nothing.
 */
using Prism.Ioc;
using Prism.Modularity;

namespace LMAppStyles
{
    public class LMAppStylesModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider) { }
        public void RegisterTypes(IContainerRegistry containerRegistry) { }
    }
}
