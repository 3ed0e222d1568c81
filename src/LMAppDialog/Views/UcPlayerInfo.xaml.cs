/*
 * Code-behind of the player info dialog; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcPlayerInfo : UserControl
    {
        public UcPlayerInfo()
        {
            InitializeComponent();
        }
    }
}
