using System.Windows;
using System.Windows.Controls;
using LMAppUcBaseSetting.ViewModels;


namespace LMAppUcBaseSetting.Views
{
    /// <summary>
    /// UcBaseSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBaseSetting : UserControl
    {
        public UcBaseSetting()
        {
            // Builds the elements declared in the XAML. It must run before any named element is
            // used.
            InitializeComponent();
        }

        // The events hand on to the view model's commands (no event-to-command library here).
        private UcBaseSettingViewModel? Vm => DataContext as UcBaseSettingViewModel;

        /// <summary>
        /// Only the view on screen saves: once navigated away (a data file being opened) it is out of the region at
        /// once but keeps its bindings until unloaded, and the reload of BaseInfo must not be saved into the new file.
        /// </summary>
        private void DataSave(object sender, RoutedEventArgs e)
        {
            if (Parent != null)
                Vm?.DataSaveCommand.Execute();
        }

        private void ClassNameEditing(object sender, TextChangedEventArgs e) => Vm?.PlayerLankClassNameEditing.Execute();

        private void PointEditing(object sender, TextChangedEventArgs e) => Vm?.PlayerLankPointEditing.Execute();

        /// <summary>Saved once the grid has committed the edit, since the list is reloaded.</summary>
        private void ClassEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
                Dispatcher.BeginInvoke(() => Vm?.SavePlayerLanks.Execute());
        }

        private void ViewUnloaded(object sender, RoutedEventArgs e) => Vm?.WindowClose.Execute();
    }
}
