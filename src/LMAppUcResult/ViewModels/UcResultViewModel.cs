/*
 * Holds the view model for the result screen. Unity creates it with the empty constructor, fills
 * the [Dependency] properties and then calls Initialize, which only writes debug log lines.
 * Because IsNavigationTarget returns false, Prism creates a new instance on every navigation, and
 * KeepAlive false removes it from the region once it is deactivated.
 */
#region
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;
#endregion

namespace LMAppUcResult.ViewModels;

[RegionMemberLifetime(KeepAlive = false)]
public class UcResultViewModel : BindableBase, INavigationAware ,IDisposable {
	[Dependency]
	public ILog?               Log           { get; set; }
	[Dependency]
	public IContainerProvider? Container     { get; set; }
	[Dependency]
	public IDialogService?     DialogService { get; set; }

	[InjectionMethod]
	public void Initialize() {
		Log!.Debug("Method Call Injection : Initialize Called.");
		Init();
	}

	public UcResultViewModel() {
	}

	private void Init() {
		SetAction();
	}
	private DelegateCommand? windowClose;
	public DelegateCommand WindowClose =>
		windowClose ?? (windowClose = new DelegateCommand(Dispose));
	
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only logs; no resources are held.
	/// </summary>
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			Log?.Info("UcResultViewModel Dispose Called!");
		}
	}
	private void SetAction() { Log!.Debug(""); }

	public void OnNavigatedTo(NavigationContext navigationContext) { }
	public bool IsNavigationTarget(NavigationContext navigationContext) { return false; }
	public void OnNavigatedFrom(NavigationContext navigationContext) { }
}
