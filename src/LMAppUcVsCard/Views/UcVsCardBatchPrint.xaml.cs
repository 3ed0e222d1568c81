using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppUcVsCard.ViewModels;

namespace LMAppUcVsCard.Views;

/// <summary>
/// UcVsCardBatchPrint.xaml の相互作用ロジック
/// </summary>
public partial class UcVsCardBatchPrint : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML layout and hands its events on to the view model's commands.
    /// </summary>
    public UcVsCardBatchPrint()
    {
        InitializeComponent();
    }

    private UcVsCardBatchPrintViewModel? Vm => DataContext as UcVsCardBatchPrintViewModel;

    /// <summary>The row edit handlers act on the selected row, so a click in a row (its buttons too) selects it first.</summary>
    private void RowPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ((DataGridRow)sender).IsSelected = true;

    private void SelectCellPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        => Vm?.MouseLeftButtonDown.Execute(((FrameworkElement)sender).DataContext as IVsCardBatchPrint);

    /// <summary>The edited row is saved once the grid has committed it.</summary>
    private void RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
        if (e.EditAction != DataGridEditAction.Commit || e.Row.Item is not IVsCardBatchPrint edited)
            return;
        Dispatcher.BeginInvoke(() => EditedRow.Run(BatchPrintGrid, edited, () => Vm?.DgRowEditEnding.Execute()));
    }

    private void RefreeGotFocus(object sender, RoutedEventArgs e) => Vm?.RefreeFocusCommand.Execute();

    private void RefreeLostFocus(object sender, RoutedEventArgs e) => Vm?.RefreeLostFocusCommand.Execute();

    private void ViewUnloaded(object sender, RoutedEventArgs e) => Vm?.WindowClose.Execute();
}
