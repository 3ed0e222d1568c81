/*
 * Code-behind for the colour selection view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    /// <summary>
    /// UcColorSelect.xaml の相互作用ロジック
    /// </summary>
    public partial class UcColorSelect : UserControl
    {
        public UcColorSelect()
        {
            InitializeComponent();
        }
    }
}
