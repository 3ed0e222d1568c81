using System.Windows;
using System.Windows.Controls;
using LMAppUcPlayerSetting.ViewModels;

namespace LMAppUcPlayerSetting.Views
{
    /// <summary>
    /// チーム登録（UcTeamPlayerRegist の左側）: hands the team choice, a committed row edit and
    /// Unloaded to the view model's commands.
    /// </summary>
    public partial class UcTeamRegist : UserControl
    {
        public UcTeamRegist()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
            => (DataContext as UcTeamRegistViewModel)?.SelectTeamChange.Execute();

        private void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && DataContext is UcTeamRegistViewModel vm)
                vm.RowEditEndingCommand.Execute();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
            => (DataContext as UcTeamRegistViewModel)?.WindowClose.Execute();
    }
}
