/*
 * Code-behind for the individual player list that turns a short click on a player row into a call
 * to the view model's ExecutePlayerDetail with that row's IPlayerInfo. It also refreshes the
 * auto-sized GridView columns when bound data changes or an expander opens. The press handler
 * stores the pointer position in _startPoint, and the release handler compares against it, so a
 * press must come before the release for the test to be meaningful.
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
    /// UcIndividualPlayerList.xaml の相互作用ロジック
    /// </summary>
    public partial class UcIndividualPlayerList : UserControl
    {
        /// <summary>
        /// Window-relative position of the last left-button press on a row; it stays at (0,0) until
        /// the first press.
        /// </summary>
        Point _startPoint;

        public UcIndividualPlayerList()
        {
            InitializeComponent();
        }

        private void PlayerRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(null);
        }

        private void PlayerRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Example: press at (100,50) and release at (102,51) gives a diff of (-2,-1), which
            // counts as a click when both system drag minimums are above those values.
            Vector diff = _startPoint - e.GetPosition(null);
            if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                // All three pattern checks must pass; otherwise the release does nothing.
                if (sender is ListViewItem item &&
                    item.DataContext is IPlayerInfo selectedPlayer &&
                    this.DataContext is UcIndividualPlayerListViewModel vm)
                {
                    vm.ExecutePlayerDetail(selectedPlayer);
                }
            }
        }

        private void ListView_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            if (sender is ListView listView &&
                listView.View is GridView gridView)
            {
                foreach (var col in gridView.Columns)
                {
                    // Only auto-width (NaN) columns are touched, and fixed widths are left alone.
                    if (double.IsNaN(col.Width))
                    {
                        // 現在の実測幅をそのままWidthにセットし、その後Autoに戻す
                        col.Width = col.ActualWidth;
                        col.Width = double.NaN;
                    }
                }
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Deferred to Loaded priority so it runs after the expanded content has been laid out.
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
                            // Setting the width to 0 before NaN makes the width actually change,
                            // so the column is measured again. A column that was fixed at 0
                            // becomes auto-sized.
                            col.Width = 0;
                            col.Width = double.NaN;
                        }
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

    }
}
