/*
 * Holds the view model for the group-selection part of the schedule list. Unity builds it with the
 * empty constructor, injects the log, container and dialog service, then calls Initialize, which
 * only writes debug lines. The navigation hooks do nothing, and IsNavigationTarget returning false
 * makes Prism build a new instance on each visit. The WindowClose command calls Dispose, which
 * only writes a log line.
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
public class UcScheduleListBlockSelectViewModel : BindableBase, INavigationAware ,IDisposable {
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

	public UcScheduleListBlockSelectViewModel() {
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

	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			Log?.Info("UcScheduleListViewModel Dispose Called!");
		}
	}
	private void SetAction() { Log!.Debug(""); }

	public void OnNavigatedTo(NavigationContext navigationContext) { }
	public bool IsNavigationTarget(NavigationContext navigationContext) { return false; }
	public void OnNavigatedFrom(NavigationContext navigationContext) { }

}
