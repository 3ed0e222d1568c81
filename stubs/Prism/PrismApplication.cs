// Stand-in for Prism's application classes (PrismApplicationBase, Prism.Unity.PrismApplication): start-up in the
// order the program relies on.
using System.Windows;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Navigation.Regions;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        private IContainerExtension? containerExtension;

        public IContainerProvider Container => containerExtension!;

        protected abstract IContainerExtension CreateContainerExtension();
        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
        protected abstract Window CreateShell();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog) { }

        /// <summary>
        /// Startup is raised first; then RegisterTypes, the module catalog, the shell and its view model,
        /// the WhenAvailable modules, and OnInitialized, which shows the shell.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = containerExtension = CreateContainerExtension();
            ViewModelLocator.Container = container;
            // Only these four services are registered ahead of RegisterTypes, whereas Prism's own
            // start-up registers more of its services, such as the event aggregator.
            container.RegisterSingleton(typeof(IModuleCatalog), typeof(ModuleCatalog));
            container.RegisterSingleton(typeof(IModuleManager), typeof(ModuleManager));
            container.RegisterSingleton(typeof(IDialogService), typeof(DialogService));
            container.RegisterSingleton(typeof(IRegionManager), typeof(RegionManager));
            RegisterTypes(container);
            ConfigureModuleCatalog(container.Resolve<IModuleCatalog>());
            var shell = CreateShell();
            if (shell != null)
            {
                ViewModelLocator.AutoWire(shell, container);
                MainWindow = shell;
            }
            container.Resolve<IModuleManager>().Run();
            OnInitialized();
        }

        protected virtual void OnInitialized() => MainWindow?.Show();
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected override IContainerExtension CreateContainerExtension() => new UnityContainerExtension();
    }
}
