using System.Windows;
using System.Windows.Controls;
using LMAppUcLeagueTable.ViewModels;

namespace LMAppUcLeagueTable.Views
{
	/// <summary>
	/// UcLeagueTable
	/// </summary>
	public partial class UcLeagueTable : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; all state is bound through the view model.
		/// </summary>
		public UcLeagueTable()
		{
			InitializeComponent();
		}

		// Events that have no command binding are handed to the view model's commands.
		private void DispKbn_SelectionChanged(object sender, SelectionChangedEventArgs e)
			=> (DataContext as UcLeagueTableViewModel)?.DispKbnChangeCommand.Execute();

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
			=> (DataContext as UcLeagueTableViewModel)?.WindowClose.Execute();
	}
}
