// Stand-in for Prism.Navigation.Regions' WPF part: a region is a ContentControl named by the RegionName attached
// property; RegionManager navigates it and RegisterForNavigation registers the views it can show.
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;

namespace Prism.Navigation.Regions
{
    public class RegionManager : IRegionManager
    {
        private sealed class Region
        {
            public ContentControl? Host;
            public readonly List<object> Views = new();
            public readonly List<Type> RegisteredViews = new();
        }

        /// <summary>
        /// Regions here are static and shared by every RegionManager instance, whereas Prism keeps
        /// them in each manager's own Regions collection.
        /// </summary>
        private static readonly Dictionary<string, Region> regions = new();
        private static IContainerExtension? container => ViewModelLocator.Container;

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager),
                new PropertyMetadata(null, (d, e) =>
                {
                    if (d is ContentControl host && e.NewValue is string name) Attach(name, host);
                }));

        public static string GetRegionName(DependencyObject obj) => (string)obj.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject obj, string value) => obj.SetValue(RegionNameProperty, value);

        private static Region GetRegion(string name)
        {
            if (!regions.TryGetValue(name, out var region)) regions[name] = region = new Region();
            return region;
        }

        /// <summary>A new host for a name (e.g. a view shown again) replaces the old one.</summary>
        private static void Attach(string name, ContentControl host)
        {
            var region = GetRegion(name);
            region.Host = host;
            region.Views.Clear();
            foreach (var viewType in region.RegisteredViews) AddView(region, viewType);
        }

        private static void AddView(Region region, Type viewType)
        {
            if (region.Host == null || container == null) return;
            var view = container.Resolve(viewType);
            ViewModelLocator.AutoWire(view, container);
            region.Views.Add(view);
            region.Host.Content ??= view;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            var region = GetRegion(regionName);
            region.RegisteredViews.Add(viewType);
            AddView(region, viewType);
            return this;
        }

        public void RequestNavigate(string regionName, string source)
        {
            if (!regions.TryGetValue(regionName, out var region) || region.Host == null || container == null) return;
            // The context carries nothing in this stub, whereas Prism's NavigationContext holds
            // the target Uri, its parameters and the navigation service.
            var context = new NavigationContext();
            var current = region.Host.Content;
            var target = region.Views.FirstOrDefault(v => v.GetType().Name == source
                && Aware(v).All(a => a.IsNavigationTarget(context)));
            if (target == null && !container.IsRegistered(typeof(object), source)) return;
            // The view left hears of it before a new view is made, so what it saves there the new view reads.
            var leaving = current != null && !ReferenceEquals(current, target);
            if (leaving)
                foreach (var aware in Aware(current!)) aware.OnNavigatedFrom(context);
            if (target == null)
            {
                target = container.Resolve(typeof(object), source);
                ViewModelLocator.AutoWire(target, container);
                region.Views.Add(target);
            }
            if (leaving && !KeepAlive(current!)) region.Views.Remove(current!);
            region.Host.Content = target;
            foreach (var aware in Aware(target)) aware.OnNavigatedTo(context);
        }

        /// <summary>The view and its view model, where they take part in navigation.</summary>
        private static IEnumerable<IRegionAware> Aware(object view)
            => new[] { view, ViewModelLocator.ViewModelOf(view) }.OfType<IRegionAware>().Distinct().ToList();

        /// <summary>
        /// Only the attribute is read here, whereas Prism also asks a view or view model that
        /// implements IRegionMemberLifetime for its KeepAlive.
        /// </summary>
        private static bool KeepAlive(object view)
            => new[] { view, ViewModelLocator.ViewModelOf(view) }.Where(o => o != null)
                .All(o => o!.GetType().GetCustomAttribute<RegionMemberLifetimeAttribute>()?.KeepAlive ?? true);
    }
}

namespace Prism.Ioc
{
    public static class NavigationRegistryExtensions
    {
        /// <summary>The view is navigated to by its type name.</summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry registry)
            => registry.Register(typeof(object), typeof(TView), typeof(TView).Name);
    }
}
