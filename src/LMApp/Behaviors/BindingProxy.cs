/*
 * A Freezable holding any object in Data; placed in resources, it lets elements outside the visual
 * tree, such as DataGrid columns, bind to it.
 */
using System.Windows;

namespace LMApp.Behaviors
{ 
    /// <summary>
    /// DataGridの{RelativeSource={RelativeSource AncestorType=DataGrid}} を回避する
    /// </summary>
    class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable needs this factory to create copies of the proxy.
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
