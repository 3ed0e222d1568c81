/*
 * Drives the result-entry list for the group held by BlockSelectSync. After Unity fills the
 * dependencies, Initialize loads the group name and its matches, builds the winner and loser
 * brushes from the settings file, and subscribes to the sync object so that an Update status
 * reloads both. All edits go through SelectedItem: points are checked when a field loses focus,
 * and ending a row edit decides winner and loser and saves the match and both results in one
 * transaction. While the referee field has focus it installs a player-pick action, and each row's
 * cancel button marks its match cancelled after the user confirms.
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
public class UcResultListViewModel : BindableBase, IDisposable {
	[Dependency]
	public ILog?                   Log           { get; set; }
	[Dependency]
	public IContainerProvider?     Container     { get; set; }
	[Dependency]
	public IDbConnection?          DbConnection  { get; set; }
	[Dependency]
	public IDialogService?         DialogService { get; set; }
	[Dependency]
	public IBaseInfo?              BaseInfo      { get; set; }
	[Dependency]
	public AppSettings?            AppSettings      { get; set; }
	[Dependency]
	public IVsListMethod?          VsListMethod          { get; set; }
	[Dependency]
	public IVsResultMethod?        VsResultMethod        { get; set; }
	[Dependency]
	public IBlockNameInfoMethod?   BlockNameInfoMethod   { get; set; }
	[Dependency]
	public IPlayerInfoMethod?      PlayerInfoMethod      { get; set; }
	[Dependency]
	public IAppStatus?             AppStatus             { get; set; }
	[Dependency]
	public IBlockSelectSync?       BlockSelectSync { get; set; }

	[InjectionMethod]
	public void Initialize() {
		Log!.Debug("Method Call Injection : Initialize Called.");
		// With no BaseInfo, GameType falls back to None.
		GameType = BaseInfo?.GameType ?? GameType.None;
		Init();
	}

	public UcResultListViewModel() { }
	
	private void Init() {
		TablePrefix     = BaseInfo!.TablePrefix;
		// The order-in-team column is shown only for doubles.
		OrderInTeamVisibility = BaseInfo.GameType == GameType.Doubles;
		GetBlockName();
		GetVsList();
		SetAction();

		// Replaces the injected AppSettings with a copy read from the settings file, so the
		// brushes below follow the file.
		AppSettings = Consts.ReadSettings(Log);
		ResultWiner = AppSettings.ColorSettings.ResultWinerBackGroundColor.GetSolidColorBrush();
		ResultLoser = AppSettings.ColorSettings.ResultLoserBackGroundColor.GetSolidColorBrush();

		// Removing the handler before adding it keeps a single subscription if Init runs again.
		BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
		BlockSelectSync.PropertyChanged += BlockSelectSyncPropertyChanged;
	}

	/// <summary>
	/// Replaces the whole collection rather than clearing it, so the setter raises a change
	/// notification and the grid rebinds.
	/// </summary>
	private async void GetVsList() {
		var vs = await GetVsListResult();
		VsLists = new ObservableCollection<IVsList>(vs);
	}
	private Task<List<IVsList>> GetVsListResult() {
		// Only the cancel hook is wired, so every row's cancel button calls
		// ExecuteGameTorikeshiBtnCommand; the other edit hooks and the status filter are passed as
		// null.
		return Task.FromResult(VsListMethod!.GetVsListResult(blockId: BlockSelectSync.BlockID,
			matchNoEdit: null,
			pair1Edit: null,
			pair2Edit: null,
			pointEdit: null,
			cancelAction: ExecuteGameTorikeshiBtnCommand,
			resultEdit: null,
			status: null));
	}
	private void GetBlockName() {
		var block = BlockNameInfoMethod!.GetBlockName(BlockSelectSync.BlockID);
		// A Text name type shows the text form of the group name; any other type shows the numeric
		// form.
		if (BaseInfo!.BlockNameType == BlockNameType.Text) {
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

	private ObservableCollection<IVsList> vsLists = new();
	public ObservableCollection<IVsList> VsLists {
		get => vsLists;
		private set => SetProperty(ref vsLists, value);
	}

	/// <summary>
	/// Holds the player ids returned by the player-select dialog; only the first one is used.
	/// </summary>
	private List<int> selectPlayers = null!;

	
	private int selectIdx;
	public int SelectIdx {
		get => selectIdx;
		set => SetProperty(ref selectIdx, value);
	}

	private IVsList? selectedItem;
	public IVsList? SelectedItem { 
		get => selectedItem;
		set => SetProperty(ref selectedItem, value);
	}	

	public GameType GameType {get; set;}

	private string blockName = null!;
	public string BlockName {
		get => blockName;
		set => SetProperty(ref blockName, value);
	}

	public string TablePrefix {get; set;} = null!;
	public bool OrderInTeamVisibility { get; set; }

	private Brush resultWiner = null!;
	public Brush ResultWiner {
		get => resultWiner;
		set => SetProperty(ref resultWiner, value);
	}
	private Brush resultLoser  = null!;
	public Brush ResultLoser {
		get => resultLoser;
		set => SetProperty(ref resultLoser, value);
	}

	private DelegateCommand<string>? pointLostFocusCommand;
	public DelegateCommand<string> PointLostFocusCommand => pointLostFocusCommand ??= new DelegateCommand<string>(ExecutePointLostFocusCommand);
	/// <summary>
	/// The command parameter from the view is passed to PointCheck unchanged, together with both
	/// sides of the selected match.
	/// </summary>
	private void ExecutePointLostFocusCommand(string param) {
		if (SelectedItem is null) return;
		var wk = new List<IVsResult> { SelectedItem.LeftResult, SelectedItem.RightResult };
		VsResultMethod!.PointCheck(wk, param);
	}

	private DelegateCommand? rowEditEndingCommand;
	public DelegateCommand RowEditEndingCommand => rowEditEndingCommand ??= new DelegateCommand(ExecuteRowEditEndingCommand);
	private void ExecuteRowEditEndingCommand() {
		if (SelectedItem is null) return;

		var wk = new List<IVsResult> { SelectedItem.LeftResult, SelectedItem.RightResult };
		// If either side has a validation error, nothing is saved.
		if (wk.Any(x => x.HasErrors)) return;

		try {
			// The match row and both result rows are written in one transaction, so a
			// SQLiteException rolls all three back together.
			DbConnection!.BeginTransaction();

			VsListMethod!.SaveValue(SelectedItem);
			Log!.Info(Resources.LogVsListSaveOK);

			var left = SelectedItem.LeftResult;
			var right = SelectedItem.RightResult;

			// In the その他 branch each side is judged on its own: Point 21 with WinPoint 21 is a
			// Win, and Point 15 with WinPoint 21 is a Lose, so both sides can end up with the same
			// result.
			if (BaseInfo!.UseClass == UseClassType.その他) {
				left.Result = left.Point == left.WinPoint ? ResultType.Win : ResultType.Lose;
				right.Result = right.Point == right.WinPoint ? ResultType.Win : ResultType.Lose;
			}
			else {
				// Otherwise the higher point wins: 21 against 19 gives the left side the win, and
				// a tie such as 20 against 20 gives it to the right side.
				if (left.Point > right.Point) {
					left.Result  = ResultType.Win;
					right.Result = ResultType.Lose;
				}
				else {
					left.Result  = ResultType.Lose;
					right.Result = ResultType.Win;
				}
			}

			// Results are saved only after Result has been set on both sides.
			wk.ForEach(x => {
				VsResultMethod!.SaveValue(x);
			});
			Log.Info(Resources.LogVsResultSaveOk);

			DbConnection.Commit();
		}
		catch (SQLiteException ex) {
			Log!.Error(ex);
			DbConnection!.RollBack();
			DialogService!.ShowMessageErr(Resources.SaveError);
		}
	}

	private DelegateCommand? refreeFocusCommand;
	public DelegateCommand RefreeFocusCommand => refreeFocusCommand ??= new DelegateCommand(ExecuteRefreeFocusCommand);
	private void ExecuteRefreeFocusCommand() {
		// Sets RefreeSelect as the shared player-select action while the referee field has focus;
		// ExecuteRefreeLostFocusCommand clears it again.
		AppStatus!.PlayerSelectAction.ActionProc = RefreeSelect;
	}
	//選手選択のダイアログを表示
	private void RefreeSelect() {
		var param = new DialogParameters {
			{ "Title", AppStatus!.AppName},
			{ "SelectMode", PlayerSelectType.Single}
		};

		IDialogResult? ret= null;
		DialogService!.ShowDialog("UcPlayerSelect", param, r => ret = r);
		// The dialog callback fills ret; a null or non-OK result leaves the row unchanged.
		if(ret is null || ret.Result != ButtonResult.OK) return;

		selectPlayers = ret.Parameters.GetValue<List<int>>("selectPlayers");

		try {
			var player = PlayerInfoMethod!.GetPlayerInfo(selectPlayers[0]);
			// The two name parts are joined with a space and trimmed, so "Taro" with an empty last
			// name becomes "Taro".
			SelectedItem!.RefreePlayerName = (player.FirstNameJ + " " + player.LastNameJ).Trim();
			SelectedItem!.RefreeTeamName = player.HomeName;
		}
		catch (SQLiteException) {
			DialogService.ShowMessageErr(Resources.GetPlayerInfoError);
		}
	}

	private DelegateCommand? refreeLostFocusCommand;
	public DelegateCommand RefreeLostFocusCommand => refreeLostFocusCommand ??= new DelegateCommand(ExecuteRefreeLostFocusCommand);
	private void ExecuteRefreeLostFocusCommand() {
		AppStatus!.PlayerSelectAction.ActionProc = null;
	}

	/// <summary>
	/// Any answer other than No goes ahead. The status is saved without a transaction and the list
	/// is reloaded to show it.
	/// </summary>
	private void ExecuteGameTorikeshiBtnCommand() {
		if (SelectedItem is null) return;
		var ret = DialogService!.ShowMessageQuestion(Resources.CancellationOfResults);
		if (ret.Result == ButtonResult.No) return;

		SelectedItem.Status = StatusType.Cancellation;
		VsListMethod!.SaveValue(SelectedItem);
		GetVsList();
	}

	private DelegateCommand? windowClose;
	public DelegateCommand WindowClose =>
		windowClose ?? (windowClose = new DelegateCommand(Dispose));
	/// <summary>
	/// Cleanup here only writes a log line; the WindowClose command calls it.
	/// </summary>
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			Log?.Info("UcResultListViewModel Dispose Called!");
		}
	}
	private void SetAction() { Log!.Debug(""); }
}
