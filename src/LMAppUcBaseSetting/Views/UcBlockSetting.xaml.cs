using System.Windows;
using System.Windows.Controls;
using LMAppUcBaseSetting.ViewModels;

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

        // The events hand on to the view model's commands (no event-to-command library here).
        private void BlockSettingSave(object sender, RoutedEventArgs e) => (DataContext as UcBlockSettingViewModel)?.BlockSettingSave.Execute();

        private void ViewUnloaded(object sender, RoutedEventArgs e) => (DataContext as UcBlockSettingViewModel)?.WindowClose.Execute();
    }
}
