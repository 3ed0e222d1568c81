/*
 * The schedule list: its events hand on to the view model's commands (no event-to-command library here).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LMAppModels.Extentions;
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

        /// <summary>The edited row is saved once the grid has committed it.</summary>
        private void RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            object row = e.Row.Item;
            if (e.EditAction == DataGridEditAction.Commit)
                Dispatcher.BeginInvoke(() => EditedRow.Run(VsListGrid, row, () => Vm?.DgRowEditEnding.Execute()));
        }

        private void RefreeGotFocus(object sender, RoutedEventArgs e) => Vm?.RefreeFocusCommand.Execute();

        private void RefreeLostFocus(object sender, RoutedEventArgs e) => Vm?.RefreeLostFocusCommand.Execute();

        private void ViewUnloaded(object sender, RoutedEventArgs e) => Vm?.WindowClose.Execute();
    }
}
