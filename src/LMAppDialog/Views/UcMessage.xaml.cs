/*
 * Code-behind for the message dialog view; it loads the XAML and has an empty Loaded handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcMessage : UserControl
    {
        public UcMessage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
