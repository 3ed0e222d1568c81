/*
 * Code-behind for the player selection view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcPlayerSelect : UserControl
    {
        public UcPlayerSelect()
        {
            InitializeComponent();
        }
    }
}
