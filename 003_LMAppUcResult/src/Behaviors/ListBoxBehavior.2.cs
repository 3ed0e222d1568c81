using System.Windows;
using System.Windows.Controls;

namespace LMAppUcResult.Behaviors;

/// <summary>
/// When enabled, every selection change scrolls the list to the selected item, including selections
/// set from the view model.
/// </summary>
public static class ListBoxBehavior
{
    public static readonly DependencyProperty AutoScrollToSelectedItemProperty =
        DependencyProperty.RegisterAttached(
            "AutoScrollToSelectedItem",
            typeof(bool),
            typeof(ListBoxBehavior),
            new PropertyMetadata(false, OnAutoScrollToSelectedItemChanged));

    public static bool GetAutoScrollToSelectedItem(DependencyObject obj) =>
        (bool)obj.GetValue(AutoScrollToSelectedItemProperty);

    public static void SetAutoScrollToSelectedItem(DependencyObject obj, bool value) =>
        obj.SetValue(AutoScrollToSelectedItemProperty, value);

    private static void OnAutoScrollToSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ListBox listBox)
        {
            if ((bool)e.NewValue)
            {
                listBox.SelectionChanged += ListBox_SelectionChanged;
            }
            else
            {
                listBox.SelectionChanged -= ListBox_SelectionChanged;
            }
        }
    }

    private static void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection does not scroll. The queued call reads SelectedItem again when it
        // runs, so it scrolls to the selection current at that moment.
        if (sender is ListBox listBox && listBox.SelectedItem != null)
        {
            // UIスレッドで確実に実行するために Dispatcher.BeginInvoke を使用
            listBox.Dispatcher.BeginInvoke(() =>
            {
                listBox.ScrollIntoView(listBox.SelectedItem);
            });
        }
    }
}
