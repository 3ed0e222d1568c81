/*
 * Code-behind for the team block setting view; building it only loads the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// UcTeamBlockSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UcTeamBlockSetting : UserControl
    {
        public UcTeamBlockSetting()
        {
            InitializeComponent();
            // Leaving the screen runs the view model's WindowClose (Dispose detaches its sync handlers).
            Unloaded += (s, e) => (DataContext as ViewModels.UcTeamBlockSettingViewModel)?.WindowClose.Execute();
        }
    }
}
