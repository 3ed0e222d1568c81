/*
 * Prism module whose only registration makes the batch print view available for region navigation;
 * it does nothing once initialized.
 */
using LMAppUcVsCard.Views;
using Prism.Ioc;
using Prism.Modularity;

namespace LMAppUcVsCard;

public class LMAppUcVsCardModule : IModule
{
    public void OnInitialized(IContainerProvider containerProvider) { }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterForNavigation<UcVsCardBatchPrint>();
    }
}
