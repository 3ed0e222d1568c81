using System.Windows.Controls;

namespace LMAppUcBaseSetting.Views
{
    /// <summary>
    /// UcBlockSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBlockSetting : UserControl
    {
        public UcBlockSetting()
        {
            // Builds the elements declared in the XAML. It must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
