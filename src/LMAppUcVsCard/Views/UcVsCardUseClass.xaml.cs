/*
 * Code-behind for this card view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace LMAppUcVsCard.Views;

public partial class UcVsCardUseClass : UserControl
{
    public UcVsCardUseClass()
    {
        InitializeComponent();
    }
}
