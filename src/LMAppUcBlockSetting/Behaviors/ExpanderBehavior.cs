/*
 * Lets an Expander remember whether it is open when it is grouped by a CollectionViewGroup.
 * Setting the RememberState attached property to true hooks the Expander's Loaded, Expanded and
 * Collapsed events, and setting it to false unhooks them. Expanded and Collapsed store the state
 * under the group's Name in one static dictionary. Loaded reads it back, so an Expander that is
 * recreated for the same group opens or closes as it did before. Groups with equal names share one
 * entry.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Behaviors
{
    /// <summary>
    /// Expanderの状態を記憶する
    /// </summary>
    public static class ExpanderBehavior
    {
        /// <summary>
        /// The default is false, so an Expander keeps the standard behaviour until the property is
        /// set to true. The callback runs only when the value changes, so setting true twice does
        /// not hook the events twice.
        /// </summary>
        public static readonly DependencyProperty RememberStateProperty =
            DependencyProperty.RegisterAttached("RememberState", typeof(bool), typeof(ExpanderBehavior),
                new PropertyMetadata(false, OnRememberStateChanged));

        // 展開状態の保存
        private static readonly Dictionary<object, bool> _expandedStates = new Dictionary<object, bool>();

        public static bool GetRememberState(DependencyObject obj)
        {
            return (bool)obj.GetValue(RememberStateProperty);
        }

        public static void SetRememberState(DependencyObject obj, bool value)
        {
            obj.SetValue(RememberStateProperty, value);
        }

        private static void OnRememberStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any other element can carry the property, but it is ignored.
            if (d is Expander expander)
            {
                if ((bool)e.NewValue)
                {
                    // イベントの登録
                    expander.Loaded += Expander_Loaded;
                    expander.Expanded += Expander_Expanded;
                    expander.Collapsed += Expander_Collapsed;
                }
                else
                {
                    // イベント登録解除
                    expander.Loaded -= Expander_Loaded;
                    expander.Expanded -= Expander_Expanded;
                    expander.Collapsed -= Expander_Collapsed;
                }
            }
        }

        /// <summary>
        /// The state is restored on Loaded because a group Expander can be unloaded and recreated,
        /// for example when a list is virtualized or regrouped, and it would then fall back to its
        /// XAML default.
        /// </summary>
        private static void Expander_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Expander expander)
            {
                // 前回の展開状態の復元
                if (expander.DataContext is System.Windows.Data.CollectionViewGroup group &&
                    _expandedStates.TryGetValue(group.Name, out bool isExpanded))
                {
                    // If no state was saved for this group name, IsExpanded is left as it is.
                    expander.IsExpanded = isExpanded;
                }
            }
        }

        private static void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            if (sender is Expander expander)
            {
                // 展開状態の保存
                if (expander.DataContext is System.Windows.Data.CollectionViewGroup group)
                {
                    // The entry is overwritten on each toggle, so the dictionary holds one value
                    // per group name and is never cleared.
                    _expandedStates[group.Name] = true;
                }
            }
        }

        private static void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            if (sender is Expander expander)
            {
                // 展開状態の保存
                if (expander.DataContext is System.Windows.Data.CollectionViewGroup group)
                {
                    _expandedStates[group.Name] = false;
                }
            }
        }
    }
}
