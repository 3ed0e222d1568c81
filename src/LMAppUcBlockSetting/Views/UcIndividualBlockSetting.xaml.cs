/*
 * Code-behind for the individual block setting view; building it only loads the layout declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// UcIndividualBlockSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UcIndividualBlockSetting : UserControl
    {
        public UcIndividualBlockSetting()
        {
            InitializeComponent();
            // Leaving the screen runs the view model's WindowClose (Dispose detaches its sync handlers).
            Unloaded += (s, e) => (DataContext as ViewModels.UcIndividualBlockSettingViewModel)?.WindowClose.Execute();
        }
    }
}
