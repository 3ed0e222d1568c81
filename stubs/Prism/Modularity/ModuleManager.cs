// Stand-in for Prism.Modularity's catalog and manager: modules added by type (named after their class),
// WhenAvailable ones initialized at start-up, OnDemand ones on their first LoadModule.
using Prism.Ioc;

namespace Prism.Modularity
{
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand,
    }

    public class ModuleInfo
    {
        public ModuleInfo(Type moduleType, InitializationMode initializationMode)
        {
            ModuleType = moduleType;
            InitializationMode = initializationMode;
        }

        public string ModuleName => ModuleType.Name;
        public Type ModuleType { get; }
        public InitializationMode InitializationMode { get; }
        public bool IsInitialized { get; internal set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
        IModuleCatalog AddModule(Type moduleType, InitializationMode initializationMode);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new();

        public IEnumerable<ModuleInfo> Modules => modules;

        public IModuleCatalog AddModule(Type moduleType, InitializationMode initializationMode)
        {
            modules.Add(new ModuleInfo(moduleType, initializationMode));
            return this;
        }
    }

    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, InitializationMode mode = InitializationMode.WhenAvailable)
            where T : IModule
            => catalog.AddModule(typeof(T), mode);
    }

    public interface IModuleManager
    {
        /// <summary>Initializes the WhenAvailable modules.</summary>
        void Run();
        /// <summary>Initializes the module of that class name, once.</summary>
        void LoadModule(string moduleName);
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog catalog;
        private readonly IContainerExtension container;

        public ModuleManager(IModuleCatalog catalog, IContainerExtension container)
        {
            this.catalog = catalog;
            this.container = container;
        }

        public void Run()
        {
            foreach (var info in catalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList())
                Initialize(info);
        }

        public void LoadModule(string moduleName)
            => Initialize(catalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                          ?? throw new InvalidOperationException($"Module '{moduleName}' is not in the module catalog."));

        private void Initialize(ModuleInfo info)
        {
            if (info.IsInitialized) return;
            info.IsInitialized = true;
            var module = (IModule)container.Resolve(info.ModuleType);
            module.RegisterTypes(container);
            module.OnInitialized(container);
        }
    }
}
