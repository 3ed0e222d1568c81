// Stand-in for Prism.Navigation.Regions (the part that needs no WPF): the navigation hooks of views and view
// models, the lifetime attribute and the region manager's contract.
namespace Prism.Navigation.Regions
{
    public class NavigationContext
    {
    }

    /// <summary>Called on a view or its view model when region navigation reaches or leaves it.</summary>
    public interface IRegionAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);
        /// <summary>True to reuse this instance for a navigation to its name.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface INavigationAware : IRegionAware
    {
    }

    /// <summary>KeepAlive = false: the view leaves its region when navigation moves away from it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegionMemberLifetimeAttribute : Attribute
    {
        public bool KeepAlive { get; set; } = true;
    }

    public interface IRegionManager
    {
        /// <summary>Shows a new viewType in the region when the region has no view, now or once the region exists.</summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
        /// <summary>Shows the view registered for navigation under source in the region.</summary>
        void RequestNavigate(string regionName, string source);
    }
}
