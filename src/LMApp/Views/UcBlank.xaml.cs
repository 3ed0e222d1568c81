/*
 * Code-behind for an empty user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace LMApp.Views
{
    /// <summary>
    /// UcBlank.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBlank : UserControl
    {
        public UcBlank()
        {
            InitializeComponent();
        }
    }
}
