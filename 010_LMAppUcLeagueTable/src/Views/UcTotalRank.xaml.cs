using System.Windows.Controls;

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
	}
}
