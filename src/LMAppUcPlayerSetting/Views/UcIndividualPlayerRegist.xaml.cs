using System.Windows;
using System.Windows.Controls;
using LMAppUcPlayerSetting.ViewModels;

namespace LMAppUcPlayerSetting.Views
{
    /// <summary>
    /// 個人選手登録画面: hands a committed row edit and Unloaded to the view model's commands.
    /// </summary>
    public partial class UcIndividualPlayerRegist : UserControl
    {
        public UcIndividualPlayerRegist()
        {
            InitializeComponent();
        }

        private void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The column bindings update on PropertyChanged, so the row already holds the edit.
            if (e.EditAction == DataGridEditAction.Commit && DataContext is UcIndividualPlayerRegistViewModel vm)
                vm.RowEditEndingCommand.Execute();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
            => (DataContext as UcIndividualPlayerRegistViewModel)?.WindowClose.Execute();
    }
}
