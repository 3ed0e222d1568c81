/*
 * The schedule list: its events hand on to the view model's commands (no event-to-command library here).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcScheduleList : UserControl
    {
        public UcScheduleList()
        {
            InitializeComponent();
        }

        private UcScheduleListViewModel? Vm => DataContext as UcScheduleListViewModel;

        /// <summary>The row handlers act on the selected row, so a click in a row (its buttons too) selects it first.</summary>
        private void RowPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ((DataGridRow)sender).IsSelected = true;

        /// <summary>Saved once the grid has committed the row.</summary>
        private void RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
                Dispatcher.BeginInvoke(() => Vm?.DgRowEditEnding.Execute());
        }

        private void RefreeGotFocus(object sender, RoutedEventArgs e) => Vm?.RefreeFocusCommand.Execute();

        private void RefreeLostFocus(object sender, RoutedEventArgs e) => Vm?.RefreeLostFocusCommand.Execute();

        private void ViewUnloaded(object sender, RoutedEventArgs e) => Vm?.WindowClose.Execute();
    }
}
