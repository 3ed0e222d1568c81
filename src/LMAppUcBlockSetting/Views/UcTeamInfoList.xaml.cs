/*
 * Code-behind for the team info list view; building it only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// UcTeamInfoList.xaml の相互作用ロジック
    /// </summary>
    public partial class UcTeamInfoList : UserControl
    {
        public UcTeamInfoList()
        {
            InitializeComponent();
            // Leaving the screen runs the view model's WindowClose (Dispose detaches its sync handlers).
            Unloaded += (s, e) => (DataContext as ViewModels.UcTeamInfoListViewModel)?.WindowClose.Execute();
        }
    }
}
