using System.Windows;
using System.Windows.Controls;
using LMAppUcLeagueTable.ViewModels;

namespace LMAppUcLeagueTable.Views
{
	/// <summary>
	/// UcLeagueTableControl
	/// </summary>
	public partial class UcLeagueTableControl : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; sizes, fonts and colors come from bound view-model
		/// properties.
		/// </summary>
		public UcLeagueTableControl()
		{
			InitializeComponent();
		}

		// Leaving the screen detaches the view model from the block selection (no command binding for events).
		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
			=> (DataContext as UcLeagueTableControlViewModel)?.WindowClose.Execute();
	}
}
