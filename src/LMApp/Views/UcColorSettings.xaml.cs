/*
 * Code-behind for the colour settings user control, which only loads its XAML.
 */
using System.Windows.Controls;

namespace LMApp.Views
{
    /// <summary>
    /// UcColorSettings.xaml の相互作用ロジック
    /// </summary>
    public partial class UcColorSettings : UserControl
    {
        public UcColorSettings()
        {
            InitializeComponent();
        }
    }
}
