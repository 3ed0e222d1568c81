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
        }
    }
}
