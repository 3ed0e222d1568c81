/*
 * Code-behind for the block info list view; building it only loads the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// UcBlockInfoList.xaml の相互作用ロジック
    /// </summary>
    public partial class UcBlockInfoList : UserControl
    {
        public UcBlockInfoList()
        {
            InitializeComponent();
            // Leaving the screen runs the view model's WindowClose (Dispose detaches its sync handlers).
            Unloaded += (s, e) => (DataContext as ViewModels.UcBlockInfoListViewModel)?.WindowClose.Execute();
        }
    }
}
