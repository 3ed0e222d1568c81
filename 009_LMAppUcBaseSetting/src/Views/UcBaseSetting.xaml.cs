using System.Windows.Controls;


namespace LMAppUcBaseSetting.Views
{
    /// <summary>
    /// UcBaseSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBaseSetting : UserControl
    {
        public UcBaseSetting()
        {
            // Builds the elements declared in the XAML. It must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
