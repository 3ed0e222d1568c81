using System.Windows.Controls;

namespace LMAppUcVsCard.Views;

/// <summary>
/// UcVsCardBatchPrint.xaml の相互作用ロジック
/// </summary>
public partial class UcVsCardBatchPrint : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML layout; no logic lives here.
    /// </summary>
    public UcVsCardBatchPrint()
    {
        InitializeComponent();
    }
}
