/*
 * Turns a left-button press and release on the same ListView row, with less movement than the
 * system drag distance, into a call to the view model's SelectedCommand with 1 for the list named
 * BlockInfoListView_Right and 0 otherwise. Movement at or past that distance is left to the
 * drag-drop handler. The other handlers make GridView columns auto-size again after a binding
 * update or after an Expander opens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using LMAppUcBlockSetting.ViewModels;
using LMAppModels.Models;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// Interaction logic for UcReLocation.xaml
    /// </summary>
    public partial class UcReLocation : UserControl
    {
        public UcReLocation()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Press position and row, shared between the down and up handlers and cleared after every
        /// release.
        /// </summary>
        Point _startPoint;
        ListViewItem? _listViewItem;

        private void SelectRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //クリックした行のデータを保存する
            if (sender is ListViewItem item)
            {
                // Both handlers measure against the same reference, so the difference between
                // press and release is meaningful.
                _startPoint = e.GetPosition(null);
                _listViewItem = item;
            }
        }

        private void SelectRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release on a different row than the press is not a click.
            if (sender is not ListViewItem || sender != _listViewItem)
            {
                _listViewItem = null;
                return;
            }

            Vector diff = _startPoint - e.GetPosition(null);
            // Movement of at least the minimum drag distance on either axis counts as a drag: with
            // a minimum of 4, a 10-pixel horizontal move returns here.
            if (!(Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance
                    ))
            {
                _listViewItem = null;
                return;
            }

            ListView? listView = ItemsControl.ItemsControlFromItemContainer(_listViewItem) as ListView;

            if (_listViewItem.DataContext is not IBlockInfo t)
            {
                _listViewItem = null;
                return;
            }

            if (DataContext is not UcReLocationViewModel vm)
            {
                _listViewItem = null;
                return;
            }
            // Cleared before the call so a later release cannot reuse this row.
            _listViewItem = null;
            // A missing ListView or any other name falls through to the left list.
            if (listView?.Name == "BlockInfoListView_Right")
            {
                vm.SelectedCommand(1);
                return;
            }
            vm.SelectedCommand(0);
            return;

        }

        private void ListView_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // ListViewのGridVewに対するTargetUpdatedのイベントハンドラ
            ListView? listView = sender as ListView;
            //リストビュー取得
            if (listView is not null)
            {
                //グリッドビュー取得
                GridView? gridView = listView.View as GridView;
                if (gridView is not null)
                {
                    //グリッドビューに含まれるカラムをループ
                    foreach (GridViewColumn gvc in gridView.Columns)
                    {
                        //カラムの幅がNaN（リサイズによって自動調整がオフになった場合等）であれば
                        if (double.IsNaN(gvc.Width))
                        {
                            //カラムの実サイズを設定
                            gvc.Width = gvc.ActualWidth;
                            //カラムの幅サイズ指定をauto（リサイズで自動調整）に変更
                            gvc.Width = double.NaN;
                        }
                    }
                }
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            DependencyObject? expander = sender as DependencyObject;
            if (expander == null) return;

            // 描画キュー DispatcherPriority.Loaded
            Dispatcher.BeginInvoke(
                () =>
                {
                    var listView = FindVisualChild<ListView>(expander);
                    if (listView == null) return;

                    // レイアウト強制
                    listView.UpdateLayout();

                    // GridView
                    if (listView.View is not GridView gridView) return;

                    foreach (GridViewColumn col in gridView.Columns)
                    {
                        // Zero-width columns are also reset, so they grow to fit their content
                        // again.
                        if (double.IsNaN(col.Width) || col.Width == 0)
                        {
                            col.Width = 0;
                            //カラムの幅サイズ指定をauto（リサイズで自動調整）に変更
                            col.Width = double.NaN;
                        }
                    }
                }, System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Depth-first search that checks each child before its descendants and returns the first
        /// match, or null if there is none.
        /// </summary>
        private static T? FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (child is T typed)
                    return typed;

                var result = FindVisualChild<T>(child);
                if (result != null)
                    return result;
            }

            return null!;
        }
    }
}
