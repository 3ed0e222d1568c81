/*
 * Code-behind for the total rank list print control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace LMAppUcLeagueTable.Views
{
	/// <summary>
	/// UcTotalRankListPrint
	/// </summary>
	public partial class UcTotalRankListPrint : UserControl
	{
		public UcTotalRankListPrint()
		{
			InitializeComponent();
		}
	}
}
