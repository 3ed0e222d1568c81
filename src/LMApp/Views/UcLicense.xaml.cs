/*
 * Code-behind for the license user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace LMApp.Views
{
    /// <summary>
    /// UcLicense.xaml の相互作用ロジック
    /// </summary>
    public partial class UcLicense : UserControl
    {
        public UcLicense()
        {
            InitializeComponent();
        }
    }
}
