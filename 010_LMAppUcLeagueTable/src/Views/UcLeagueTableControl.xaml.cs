using System.Windows.Controls;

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
	}
}
