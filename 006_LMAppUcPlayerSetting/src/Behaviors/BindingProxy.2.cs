using System.Windows;

namespace LMAppUcPlayerSetting.Behaviors
{
    /// <summary>
    /// A Freezable placed in resources inherits the DataContext, so elements outside the visual
    /// tree can bind through Data.
    /// </summary>
    internal class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this factory so WPF can clone the proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

    }
}
