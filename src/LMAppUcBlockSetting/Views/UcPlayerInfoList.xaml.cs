/*
 * Code-behind for the player info list view; building it only loads the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LMAppUcBlockSetting.Views
{
    /// <summary>
    /// UcPlayerInfoList.xaml の相互作用ロジック
    /// </summary>
    public partial class UcPlayerInfoList : UserControl
    {
        public UcPlayerInfoList()
        {
            InitializeComponent();
            // Leaving the screen runs the view model's WindowClose (Dispose detaches its sync handlers).
            Unloaded += (s, e) => (DataContext as ViewModels.UcPlayerInfoListViewModel)?.WindowClose.Execute();
        }
    }
}
