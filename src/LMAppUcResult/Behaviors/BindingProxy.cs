/*
 * A Freezable that holds one bindable Data value; as a Freezable placed in resources it picks up
 * the owner's DataContext, so elements outside the visual tree can reach that data through the
 * proxy.
 */
using System.Windows;

namespace LMAppUcResult.Behaviors
{
    // https://stackoverflow.com/questions/2342843/how-to-bind-to-data-when-the-datacontext-is-not-inherited
    class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable clones through this factory, so it must return a new BindingProxy rather than
        /// a base instance.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #region Data
        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        // Using a DependencyProperty as the backing store for Data.
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
        #endregion

    }
}
