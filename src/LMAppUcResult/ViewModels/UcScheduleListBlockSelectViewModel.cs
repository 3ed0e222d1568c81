/*
 * Holds the view model for the group-selection part of the schedule list. Unity builds it with the
 * empty constructor, injects the log, container and dialog service, then calls Initialize, which
 * loads the block names and selects the block BlockSelectSync holds (else the first). Choosing a
 * block writes its BlockID to BlockSelectSync with the Update status, which the during and result
 * lists reload on. The navigation hooks do nothing, and IsNavigationTarget returning false
 * makes Prism build a new instance on each visit. The WindowClose command calls Dispose, which
 * only writes a log line.
 */
#region
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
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
	[Dependency]
	public IBaseInfo?          BaseInfo      { get; set; }
	[Dependency]
	public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }
	[Dependency]
	public IBlockSelectSync?   BlockSelectSync { get; set; }

	private ObservableCollection<IBlockNameInfo> blockNames = [];
	/// <summary>
	/// ブロック名リスト
	/// </summary>
	public ObservableCollection<IBlockNameInfo> BlockNames {
		get => blockNames;
		private set => SetProperty(ref blockNames, value);
	}

	private IBlockNameInfo? selectedBlock;
	/// <summary>
	/// 選択ブロック
	/// </summary>
	public IBlockNameInfo? SelectedBlock {
		get => selectedBlock;
		set {
			SetProperty(ref selectedBlock, value);
			if (value is null) return;
			// BlockID raises no change; the Update status is what the lists listen for.
			BlockSelectSync!.BlockID = value.BlockID;
			BlockSelectSync.Status = SyncStatus.Update;
		}
	}

	/// <summary>
	/// The block name shown, as BaseInfo.BlockNameType chooses it.
	/// </summary>
	public string BlockNameDisplayMember =>
		BaseInfo!.BlockNameType == BlockNameType.Alphabet ? nameof(IBlockNameInfo.BlockNameTextDisp) : nameof(IBlockNameInfo.BlockNameNumericDisp);

	[InjectionMethod]
	public void Initialize() {
		Log!.Debug("Method Call Injection : Initialize Called.");
		Init();
	}

	public UcScheduleListBlockSelectViewModel() {
	}

	private void Init() {
		BlockNames = new ObservableCollection<IBlockNameInfo>(BlockNameInfoMethod!.GetBlockNames());
		SelectedBlock = BlockNames.FirstOrDefault(x => x.BlockID == BlockSelectSync!.BlockID) ?? BlockNames.FirstOrDefault();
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
