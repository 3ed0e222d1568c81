/*
 * Remembers whether each grouped Expander is open or closed, keyed on its group name, so the state
 * returns after the Expander is rebuilt. Setting the attached RememberState to true hooks Loaded,
 * Expanded and Collapsed on an Expander. Expanded and Collapsed write to one static dictionary
 * shared by every Expander in the process, and Loaded reads it back. Only Expanders whose
 * DataContext is a CollectionViewGroup take part.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LMAppUcResult.Behaviors;

public static class ExpanderBehavior
{
    // 状態保存用の辞書
    // Keyは卓番グループごとの名前などを想定
    private static readonly Dictionary<object, bool> _expandedStates = [];

    public static readonly DependencyProperty RememberStateProperty =
        DependencyProperty.RegisterAttached(
            "RememberState",
            typeof(bool),
            typeof(ExpanderBehavior),
            new PropertyMetadata(false, OnRememberStateChanged)
        );

    public static bool GetRememberState(DependencyObject obj) => (bool)obj.GetValue(RememberStateProperty);
    public static void SetRememberState(DependencyObject obj, bool value) => obj.SetValue(RememberStateProperty, value);

    private static void OnRememberStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Expander expander) return;

        // The changed callback runs only when the value really changes, so setting true twice does
        // not subscribe twice; targets that are not Expanders are ignored.
        if ((bool)e.NewValue) // 有効化
        {
            expander.Loaded += Expander_Loaded;
            expander.Expanded += Expander_Expanded;
            expander.Collapsed += Expander_Collapsed;
        }
        else // 無効化
        {
            expander.Loaded -= Expander_Loaded;
            expander.Expanded -= Expander_Expanded;
            expander.Collapsed -= Expander_Collapsed;
        }
    }

    // 画面表示時に、記憶した状態を復元
    private static void Expander_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is Expander expander && expander.DataContext is CollectionViewGroup group)
        {
            // グループの「名前（卓番）」をキーにして状態を探す
            if (_expandedStates.TryGetValue(group.Name, out bool isExpanded))
            {
                // With no stored entry the Expander keeps its markup default; a change here raises
                // Expanded or Collapsed, which stores the same value again.
                expander.IsExpanded = isExpanded;
            }
        }
    }

    private static void Expander_Expanded(object sender, RoutedEventArgs e)
    {
        if (sender is Expander expander && expander.DataContext is CollectionViewGroup group)
        {
            _expandedStates[group.Name] = true;
        }
    }

    private static void Expander_Collapsed(object sender, RoutedEventArgs e)
    {
        if (sender is Expander expander && expander.DataContext is CollectionViewGroup group)
        {
            _expandedStates[group.Name] = false;
        }
    }
}
