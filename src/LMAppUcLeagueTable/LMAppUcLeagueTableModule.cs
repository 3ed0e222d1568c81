using LMAppModels;
using LMAppModels.Models;
using Prism.Ioc;
using Prism.Modularity;
using System.Windows;

namespace LMAppUcLeagueTable
{
	/// <summary>
	/// Prism module entry point: RegisterTypes registers the league table and total rank views for
	/// navigation and the Excel output types (RegisterModels, which needs no WPF type).
	/// </summary>
	public class LMAppUcLeagueTableModule : IModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterForNavigation<Views.UcLeagueTable>();
			containerRegistry.RegisterForNavigation<Views.UcLeagueTableControl>();
			containerRegistry.RegisterForNavigation<Views.UcTotalRank>();
			RegisterModels(containerRegistry);
		}

		/// <summary>
		/// The Excel output types, a new object per resolve (the parameter's BlockItems accumulate).
		/// </summary>
		public static void RegisterModels(IContainerRegistry containerRegistry)
		{
			containerRegistry.Register<Models.ILmExcelPrintMethod, Models.LmExcelPrintMethod>();
			containerRegistry.Register<Models.ILmExcelParam, Models.LmExcelParam>();
			containerRegistry.Register<Models.ILmExcelProperty, Models.LmExcelProperty>();
			containerRegistry.Register<Models.ILmExcelTotalPrintMethod, Models.LmExcelTotalPrintMethod>();
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
		}
	}
}
