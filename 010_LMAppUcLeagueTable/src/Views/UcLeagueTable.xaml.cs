using System.Windows.Controls;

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
	}
}
