using System.Windows;
using System.Windows.Controls;
using LMAppUcLeagueTable.ViewModels;

namespace LMAppUcLeagueTable.Views
{
	/// <summary>
	/// UcTotalRank
	/// </summary>
	public partial class UcTotalRank : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML defined for this control.
		/// </summary>
		public UcTotalRank()
		{
			InitializeComponent();
		}

		// Events that have no command binding are handed to the view model's commands.
		private void DispKbn_SelectionChanged(object sender, SelectionChangedEventArgs e)
			=> (DataContext as UcTotalRankViewModel)?.DispKbnChangeCommand.Execute();

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
			=> (DataContext as UcTotalRankViewModel)?.WindowClose.Execute();
	}
}
