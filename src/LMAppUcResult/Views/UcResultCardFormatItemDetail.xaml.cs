/*
 * The result card detail dialog: the point boxes hand their side (Tag) to the point check.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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

        /// <summary>Enter presses 更新 while a point box keeps the focus: its check runs first, as on leaving it.</summary>
        private void UpdateClick(object sender, RoutedEventArgs e)
        {
            if (Keyboard.FocusedElement is TextBox { Tag: string } box)
                PointLostFocus(box, e);
        }
    }
}
