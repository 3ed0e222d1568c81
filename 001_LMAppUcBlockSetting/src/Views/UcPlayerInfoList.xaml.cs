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
        }
    }
}
