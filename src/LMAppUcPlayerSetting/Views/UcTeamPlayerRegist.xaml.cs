using System.Windows;
using System.Windows.Controls;
using LMAppUcPlayerSetting.ViewModels;

namespace LMAppUcPlayerSetting.Views
{
    /// <summary>
    /// チーム選手登録画面: the team grid (UcTeamRegist) and the chosen team's members; hands a
    /// committed member row edit and Unloaded to the view model's commands.
    /// </summary>
    public partial class UcTeamPlayerRegist : UserControl
    {
        public UcTeamPlayerRegist()
        {
            InitializeComponent();
        }

        private void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && DataContext is UcTeamPlayerRegistViewModel vm)
                vm.RowEditEndingCommand.Execute();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
            => (DataContext as UcTeamPlayerRegistViewModel)?.WindowClose.Execute();
    }
}
