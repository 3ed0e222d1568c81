// Stand-in for Prism.Dialogs' WPF part: the dialog window contract, the dialog service and the
// registrations of dialogs and of the window that hosts them.
using System.ComponentModel;
using System.Windows;
using Prism.Dialogs;
using Prism.Mvvm;

namespace Prism.Dialogs
{
    public interface IDialogWindow
    {
        object Content { get; set; }
        void Close();
        Window Owner { get; set; }
        void Show();
        bool? ShowDialog();
        object DataContext { get; set; }
        event RoutedEventHandler Loaded;
        event EventHandler Closed;
        event CancelEventHandler Closing;
        Style Style { get; set; }
        IDialogResult Result { get; set; }
    }

    /// <summary>
    /// Hosts the view registered under a dialog name in the registered dialog window, with the dialog view model as
    /// DataContext. RequestClose is connected before OnDialogOpened; a close asked for before the window has loaded
    /// is carried out once it has.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly Prism.Ioc.IContainerProvider container;

        public DialogService(Prism.Ioc.IContainerProvider container) => this.container = container;

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            => ShowDialogWindow(name, parameters, callback, false);

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            => ShowDialogWindow(name, parameters, callback, true);

        private void ShowDialogWindow(string name, IDialogParameters parameters, Action<IDialogResult> callback, bool modal)
        {
            var view = container.Resolve(typeof(object), name);
            ViewModelLocator.AutoWire(view, container);
            if (ViewModelLocator.ViewModelOf(view) is not IDialogAware dialog)
                throw new InvalidOperationException($"The view model of dialog '{name}' must implement IDialogAware.");

            var window = (IDialogWindow)container.Resolve(typeof(IDialogWindow));
            window.Content = view;
            window.DataContext = dialog;
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null && !ReferenceEquals(owner, window)) window.Owner = owner;

            bool loaded = false, closeRequested = false, closed = false;
            DialogUtilities.InitializeListener(dialog, result =>
            {
                if (closed) return;
                window.Result = result;
                if (loaded) window.Close(); else closeRequested = true;
            });
            RoutedEventHandler onLoaded = null!;
            onLoaded = (_, _) =>
            {
                window.Loaded -= onLoaded;
                loaded = true;
                if (closeRequested) window.Close();
            };
            CancelEventHandler onClosing = (_, e) => e.Cancel = !dialog.CanCloseDialog();
            EventHandler onClosed = null!;
            onClosed = (_, _) =>
            {
                closed = true;
                window.Closing -= onClosing;
                window.Closed -= onClosed;
                dialog.OnDialogClosed();
                callback?.Invoke(window.Result ?? new DialogResult());
                window.DataContext = null!;
                window.Content = null!;
            };
            window.Loaded += onLoaded;
            window.Closing += onClosing;
            window.Closed += onClosed;

            dialog.OnDialogOpened(parameters ?? new DialogParameters());
            if (modal) window.ShowDialog(); else window.Show();
        }
    }
}

namespace Prism.Ioc
{
    public static class DialogRegistryExtensions
    {
        /// <summary>The dialog is named after the view type; its view model is found by convention.</summary>
        public static void RegisterDialog<TView>(this IContainerRegistry registry)
            => registry.Register(typeof(object), typeof(TView), typeof(TView).Name);

        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry) where TViewModel : IDialogAware
        {
            ViewModelLocator.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterDialog<TView>();
        }

        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry registry) where TWindow : IDialogWindow
            => registry.Register(typeof(IDialogWindow), typeof(TWindow));
    }
}
