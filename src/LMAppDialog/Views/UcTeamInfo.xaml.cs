/*
 * Code-behind of the team info dialog; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    public partial class UcTeamInfo : UserControl
    {
        public UcTeamInfo()
        {
            InitializeComponent();
        }
    }
}
