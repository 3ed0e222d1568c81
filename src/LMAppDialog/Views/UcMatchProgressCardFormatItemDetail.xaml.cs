/*
 * Code-behind for the match card item detail view, which is registered without a view model; it
 * only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    /// <summary>
    /// UcMatchProgressCardFormatItemDetail.xaml の相互作用ロジック
    /// </summary>
    public partial class UcMatchProgressCardFormatItemDetail : UserControl
    {
        public UcMatchProgressCardFormatItemDetail()
        {
            InitializeComponent();
        }
    }
}
