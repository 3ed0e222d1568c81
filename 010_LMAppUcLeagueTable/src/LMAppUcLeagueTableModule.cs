using LMAppModels;
using LMAppModels.Models;
using Prism.Ioc;
using Prism.Modularity;
using System.Windows;

namespace LMAppUcLeagueTable
{
	/// <summary>
	/// Prism module entry point; OnInitialized registers nothing, so any views or types this module
	/// needs must be registered elsewhere.
	/// </summary>
	public class LMAppUcLeagueTableModule : IModule
	{
		public void OnInitialized(IContainerProvider containerProvider)
		{
		}
	}
}
