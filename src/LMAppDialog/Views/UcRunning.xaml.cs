/*
 * Code-behind for the progress dialog view; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppDialog.Views
{
    /// <summary>
    /// UcRunning.xaml の相互作用ロジック
    /// </summary>
    public partial class UcRunning : UserControl
    {
        public UcRunning()
        {
            InitializeComponent();
        }
    }
}
