using System.Windows;

namespace LMAppUcBlockSetting.Behaviors
{
    /// <summary>
    /// XAML内で継承階層の層にない要素（DataTemplate等）から、Viewに設定された継承プロパティへBindingする
    /// </summary>
    public class BindingProxy : Freezable
    {
        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>
        /// Freezable requires this override, and WPF calls it when it clones the proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        /// <summary>
        /// Set on the view side, then read through StaticResource inside templates.
        /// </summary>
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
    }
}
