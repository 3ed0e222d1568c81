/*
 * Code-behind for the team selection view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcTeamSelect : UserControl
    {
        public UcTeamSelect()
        {
            InitializeComponent();
        }
    }
}
