/*
 * Code-behind for the app info view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcInfo : UserControl
    {
        public UcInfo()
        {
            InitializeComponent();
        }
    }
}
