/*
 * The result card detail dialog: the point boxes hand their side (Tag) to the point check.
 */
using System.Windows;
using System.Windows.Controls;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcResultCardFormatItemDetail : UserControl
    {
        public UcResultCardFormatItemDetail()
        {
            InitializeComponent();
        }

        private void PointLostFocus(object sender, RoutedEventArgs e)
            => (DataContext as UcResultCardFormatItemDetailViewModel)?.PointLostFocusCommand.Execute((string)((FrameworkElement)sender).Tag);
    }
}
