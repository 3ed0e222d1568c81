/*
 * The games in play: its events hand on to the view model's commands (no event-to-command library here).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LMAppModels.Extentions;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcDuringList : UserControl
    {
        public UcDuringList()
        {
            InitializeComponent();
        }

        private UcDuringListViewModel? Vm => DataContext as UcDuringListViewModel;

        /// <summary>The row handlers act on the selected row, so a click in a row (its buttons too) selects it first.</summary>
        private void RowPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ((DataGridRow)sender).IsSelected = true;

        /// <summary>The edited row is saved once the grid has committed it.</summary>
        private void RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            object row = e.Row.Item;
            if (e.EditAction == DataGridEditAction.Commit)
                Dispatcher.BeginInvoke(() => EditedRow.Run(VsListGrid, row, () => Vm?.RowEditEndingCommand.Execute()));
        }

        /// <summary>The point box's Tag names its side; its row is checked.</summary>
        private void PointLostFocus(object sender, RoutedEventArgs e)
        {
            var box = (FrameworkElement)sender;
            EditedRow.Run(VsListGrid, box.DataContext, () => Vm?.PointLostFocusCommand.Execute((string)box.Tag));
        }

        private void RefreeGotFocus(object sender, RoutedEventArgs e) => Vm?.RefreeFocusCommand.Execute();

        private void RefreeLostFocus(object sender, RoutedEventArgs e) => Vm?.RefreeLostFocusCommand.Execute();

        private void ViewUnloaded(object sender, RoutedEventArgs e) => Vm?.WindowClose.Execute();
    }
}
