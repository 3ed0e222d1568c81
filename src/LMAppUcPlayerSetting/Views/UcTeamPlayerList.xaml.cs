/*
 * Code-behind for the team player list that treats a press and release on a row within the system
 * drag distance as a click. When the row holds an ITeamMemberInfo and the view model is a
 * UcTeamPlayerListViewModel, it calls PlayerSelectCommand on that view model without passing the
 * row. The press handler records _startPoint and the release handler reads it. On data updates and
 * expander opening, auto-width GridView columns are reset after layout so they size to their new
 * content.
 */
using LMAppModels.Models;
using LMAppUcPlayerSetting.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace LMAppUcPlayerSetting.Views
{
    /// <summary>
    /// UcTeamPlayerList.xaml の相互作用ロジック
    /// </summary>
    public partial class UcTeamPlayerList : UserControl
    {
        /// <summary>
        /// Window-relative press position, shared between the two mouse handlers.
        /// </summary>
        private Point _startPoint;

        public UcTeamPlayerList()
        {
            InitializeComponent();
        }

        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(null);
        }

        private void ListView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Vector diff = _startPoint - e.GetPosition(null);
            // The movement must stay under both the horizontal and the vertical system minimum; a
            // larger move is treated as a drag and not as a click.
            if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                // The row's data must be an ITeamMemberInfo, but the member itself is not passed
                // to the command.
                if (sender is ListViewItem item &&
                    this.DataContext is UcTeamPlayerListViewModel vm &&
                    item.DataContext is ITeamMemberInfo tm)
                {
                    vm.PlayerSelectCommand();
                }
            }
        }

        private void ListView_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (sender is ListView listView &&
                listView.View is GridView gridView)
            {
                // レイアウトが完了した後に実行
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (var col in gridView.Columns)
                    {
                        if (double.IsNaN(col.Width))
                        {
                            // Writing the measured width and then NaN forces the auto-size to be
                            // recomputed.
                            col.Width = col.ActualWidth;
                            col.Width = double.NaN;
                        }
                    }
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // レイアウトを強制的に更新して最新の状態にする
                this.BlockInfoListView.UpdateLayout();

                if (this.BlockInfoListView.View is GridView gridView)
                {
                    foreach (var col in gridView.Columns)
                    {
                        // 自動幅(NaN)が維持されていない、または幅が0の場合に修正
                        // Widthが0になっている場合、ContextMenuからの追加時のようにDouble.NaNに戻さないと表示されない
                        if (double.IsNaN(col.Width) || col.Width == 0)
                        {
                            // The width goes to 0 first so that the NaN assignment is a real
                            // change, and columns stuck at 0 become visible again.
                            col.Width = 0;
                            col.Width = double.NaN;
                        }
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

    }
}
