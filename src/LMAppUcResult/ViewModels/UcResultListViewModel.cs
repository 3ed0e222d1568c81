/*
 * Drives the result-entry list for the group held by BlockSelectSync. After Unity fills the
 * dependencies, Initialize loads the group name and its matches, builds the winner and loser
 * brushes from the settings file, and subscribes to the sync object so that an Update status
 * reloads both. All edits go through SelectedItem: points are checked when a field loses focus,
 * and ending a row edit decides winner and loser and saves the match and both results in one
 * transaction. While the referee field has focus it installs a player-pick action, and each row's
 * cancel button, after the user confirms, puts its match back in the schedule with its result cleared.
 * The rest of the class (its properties, the load, the save, the card detail dialog and the match
 * number search) is in UcResultListViewModel.PropertiesAndCommands.cs.
 */
#region
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using LMAppUcResult.Properties;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;
#endregion

namespace LMAppUcResult.ViewModels;

/// <summary>
/// KeepAlive false makes the Prism region discard this view model when its view is deactivated, so
/// every visit starts from a fresh Init.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public partial class UcResultListViewModel : BindableBase, IDisposable {
	private Task<List<IVsList>> GetVsListResult() {
		// Only the cancel hook is wired, so every row's cancel button calls
		// ExecuteGameTorikeshiBtnCommand; the other hooks are left null.
		return Task.FromResult(VsListMethod!.GetVsListResult(BlockSelectSync.BlockID,
			GameTorikeshiCommand: ExecuteGameTorikeshiBtnCommand));
	}
	private void GetBlockName() {
		var block = BlockNameInfoMethod!.GetBlockName(BlockSelectSync.BlockID);
		// A Text name type shows the text form of the group name; any other type shows the numeric
		// form.
		if (BaseInfo!.BlockNameType == BlockNameType.Alphabet) {
			BlockName = block.BlockNameTextDisp;
		}
		else {
			BlockName = block.BlockNameNumericDisp;
		}
	}
	private void BlockSelectSyncPropertyChanged(object? sender, PropertyChangedEventArgs e) {
		// Any other status on the sync object is ignored, even though every property change
		// reaches this handler.
		if (BlockSelectSync.Status == SyncStatus.Update) {
			GetBlockName();
			GetVsList();      
		}
	}

	
	private int selectIdx;
	public int SelectIdx {
		get => selectIdx;
		set => SetProperty(ref selectIdx, value);
	}

	private DelegateCommand<string>? pointLostFocusCommand;
	public DelegateCommand<string> PointLostFocusCommand => pointLostFocusCommand ??= new DelegateCommand<string>(ExecutePointLostFocusCommand);
	/// <summary>
	/// The command parameter from the view is passed to PointCheck unchanged, together with both
	/// sides of the selected match.
	/// </summary>
	private void ExecutePointLostFocusCommand(string param) {
		if (SelectedItem is null) return;
		VsResultMethod!.PointCheck([SelectedItem.LeftResult, SelectedItem.RightResult], param);
	}

	private DelegateCommand? rowEditEndingCommand;
	public DelegateCommand RowEditEndingCommand => rowEditEndingCommand ??= new DelegateCommand(ExecuteRowEditEndingCommand);
	private void ExecuteRowEditEndingCommand() {
		ExecuteRowEditEndingCommand(SelectedItem);
	}
}
