// Stand-in for Prism.Unity's container extension: Prism's registry and provider over one Unity container,
// so that IContainerProvider, IContainerRegistry and IUnityContainer share their registrations.
using Prism.Ioc;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerExtension
    {
        public UnityContainerExtension() : this(new UnityContainer()) { }

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
            container.RegisterInstance<IContainerProvider>(this);
            container.RegisterInstance<IContainerRegistry>(this);
            container.RegisterInstance<IContainerExtension>(this);
        }

        public IUnityContainer Instance { get; }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            Instance.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            Instance.RegisterType(from, to, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            Instance.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name);
            return this;
        }

        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);
    }
}
