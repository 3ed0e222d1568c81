/*
 * Code-behind for the UcBaseSetting_org control; it only loads the control's XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace LMAppUcBaseSetting.Views
{
    /// <summary>
    /// UcBaseSetting_org.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBaseSetting_org : UserControl
    {
        public UcBaseSetting_org()
        {
            InitializeComponent();
        }
    }
}
