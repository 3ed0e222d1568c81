/*
 * Attached bool property that, once set true on a ListBox, hooks its SelectionChanged event so
 * every newly selected item is scrolled into view. Setting it back to false unhooks the same
 * static handler, so no per-control state is kept.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcResult.Behaviors
{
    /// <summary>
    /// ListBoxBehavior
    /// ListBoxの選択行を自動でスクロールして表示する機能
    /// </summary>
    public static class ListBoxBehavior
    {
        /// <summary>
        /// 選択された行を自動でスクロールして表示するかどうか Using a DependencyProperty as the backing store for AutoScrollToSelectedItem.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty AutoScrollToSelectedItemProperty =
            DependencyProperty.RegisterAttached("AutoScrollToSelectedItem", typeof(bool), typeof(ListBoxBehavior), new PropertyMetadata(false, OnAutoScrollToSelectedItemChanged));
        /// <summary>
        ///  AutoScrollToSelectedItemプロパティ取得処理
        /// </summary>
        /// <param name="obj">
        ///  ListBox
        /// </param>
        /// <returns>
        /// AutoScrollToSelectedItemプロパティ
        /// </returns>
        public static bool GetAutoScrollToSelectedItem(DependencyObject obj) =>
            (bool)obj.GetValue(AutoScrollToSelectedItemProperty);
        /// <summary>
        /// AutoScrollToSelectedItemプロパティ設定処理
        /// </summary>
        /// <param name="obj">
        ///  ListBox
        /// </param>
        /// <param name="value">
        /// AutoScrollToSelectedItemプロパティ
        /// </param>
        public static void SetAutoScrollToSelectedItem(DependencyObject obj, bool value) =>
            obj.SetValue(AutoScrollToSelectedItemProperty, value);

        /// <summary>
        /// AutoScrollToSelectedItemプロパティ変更時処理
        /// </summary>
        /// <param name="d">
        /// アタッチしたListBoxオブジェクト
        /// </param>
        /// <param name="e">
        /// 変更イベント ```AutoScrollToSelectedItem```　true：行選択時のイベントをセットする　false:解除する
        /// </param>
        private static void OnAutoScrollToSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a ListBox are ignored silently, so attaching the property
            // elsewhere has no effect.
            if (d is ListBox listBox)
            {
                // The callback only fires when the value actually changes, so repeated true
                // assignments never add the handler twice; the default false means nothing is
                // hooked until true is set.
                if ((bool)e.NewValue)
                    listBox.SelectionChanged += ListBox_SelectionChanged;
                else
                    listBox.SelectionChanged -= ListBox_SelectionChanged;
            }
        }

        /// <summary>
        /// 行選択時（Selectionchanged)の処理
        /// </summary>
        /// <param name="sender">
        /// SelectionChanged送信者
        /// </param>
        /// <param name="e">
        /// SelectionChanged
        /// </param>
        private static void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection raises this event with no selected item, and that case is
            // skipped.
            if (sender is ListBox listBox && listBox.SelectedItem != null)
            {
                // マルチスレッド等の関係で、画面が未表示等のタイミングで実行された場合の対処
                listBox.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // Deferring the scroll onto the dispatcher queue lets it run after the current
                    // event and layout work, and it reads SelectedItem when the queued call runs,
                    // not when the event was raised.
                    listBox.ScrollIntoView(listBox.SelectedItem);
                }));
            }
        }
    }
}
