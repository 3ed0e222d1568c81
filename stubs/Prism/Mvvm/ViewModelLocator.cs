// Stand-in for Prism.Mvvm's ViewModelLocator: gives a view its view model, resolved through the container so that
// [Dependency] properties are set and [InjectionMethod]s run. Views.X gets ViewModels.XViewModel from the view's
// assembly unless a view model type was registered for the view.
using System.Windows;
using Prism.Ioc;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        private static readonly Dictionary<Type, Type> registered = new();

        /// <summary>The application's container; set when the application starts.</summary>
        internal static IContainerExtension? Container { get; set; }

        public static readonly DependencyProperty AutoWireViewModelProperty =
            DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator),
                new PropertyMetadata(null, (d, e) =>
                {
                    if ((bool?)e.NewValue == true && d is FrameworkElement view && Container != null)
                        Wire(view, Container);
                }));

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        internal static void Register(Type viewType, Type viewModelType) => registered[viewType] = viewModelType;

        /// <summary>Wires a view that has no DataContext of its own yet (shell, navigation targets, dialogs).</summary>
        internal static void AutoWire(object view, IContainerProvider container)
        {
            if (view is FrameworkElement element && ViewModelOf(element) == null) Wire(element, container);
        }

        /// <summary>The DataContext set on the view itself, not one inherited from where it is shown.</summary>
        internal static object? ViewModelOf(object view)
            => view is FrameworkElement element && element.ReadLocalValue(FrameworkElement.DataContextProperty) is var value
               && value != DependencyProperty.UnsetValue ? value : null;

        private static void Wire(FrameworkElement view, IContainerProvider container)
        {
            var viewType = view.GetType();
            if (!registered.TryGetValue(viewType, out var viewModelType))
            {
                var name = viewType.FullName!.Replace(".Views.", ".ViewModels.") + "ViewModel";
                viewModelType = viewType.Assembly.GetType(name);
            }
            if (viewModelType != null) view.DataContext = container.Resolve(viewModelType);
        }
    }
}
