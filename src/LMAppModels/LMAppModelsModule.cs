/*
 * A Prism module whose initialization and type registration hooks are both empty, so loading it
 * registers nothing.
 */
using Prism.Ioc;
using Prism.Modularity;

namespace LMAppModels
{
  public class LMAppModelsModule : IModule
  {
    public void OnInitialized(IContainerProvider containerProvider)
    {
    }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
    }
  }
}
