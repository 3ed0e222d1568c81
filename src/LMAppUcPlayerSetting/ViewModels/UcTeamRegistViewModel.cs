/*
 * Backs the team registration grid: after injection it loads every team, ordered by TeamID, into
 * TeamInfos. Add, row edit and delete each write through TeamInfoMethod (and BlockInfoMethod for
 * delete), then set TeamInfoSync.TeamID before TeamInfoSync.Status and log the team number.
 * SQLiteException from any write is caught and shown in an error dialog with the exception message
 * appended; other exceptions pass through.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;

using log4net;

using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;

using Unity;

using static LMAppUcPlayerSetting.Properties.Resources;

using LMAppDialog.Extentions;

using LMAppModels;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;

namespace LMAppUcPlayerSetting.ViewModels
{
	/// <summary>
	/// With KeepAlive false, Prism removes this view from its region when it is deactivated rather
	/// than keeping it.
	/// </summary>
	[RegionMemberLifetime(KeepAlive = false)]
	public class UcTeamRegistViewModel : BindableBase, IDisposable
	{
		[Dependency]
		public ILog Log { get; set; }

		[Dependency]
		public IContainerProvider Container { get; set; }

		[Dependency]
		public IDialogService DialogService { get; set; }

		[Dependency]
		public ITeamInfoMethod TeamInfoMethod { get; set; }

		[Dependency]
		public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }

		[Dependency]
		public IBlockInfoMethod BlockInfoMethod { get; set; }

		[Dependency]
		public ITeamInfoSync TeamInfoSync { get; set; }

		[Dependency]
		public IBaseInfo BaseInfo { get; set; }

		/// <summary>
		/// Unity calls this after property injection, so Log and TeamInfoMethod are set by the time
		/// Init runs; in the constructor they are still null.
		/// </summary>
		[InjectionMethod]
		public void Initialize()
		{
			Log.Debug("Method Call Injection : Initialize Called.");
			Init();
		}

		ITeamInfo newTeamInfo;
		public ITeamInfo NewTeamInfo
		{
			get { return newTeamInfo; }
			set { SetProperty(ref newTeamInfo, value); }
		}

		ObservableCollection<ITeamInfo> teamInfos = new ObservableCollection<ITeamInfo>();

		public ObservableCollection<ITeamInfo> TeamInfos
		{
			get { return teamInfos; }
			set { SetProperty(ref teamInfos, value); }
		}

		int selectIdx;
		public int SelectIdx
		{
			get { return selectIdx; }
			set { SetProperty( ref selectIdx , value); }
		}

		ITeamInfo selectedItem;
		public ITeamInfo SelectedItem
		{
			get { return selectedItem; }
			set { SetProperty(ref selectedItem, value); }
		}

		public UcTeamRegistViewModel()
		{
			
		}

		void Init()
		{
			List<ITeamInfo> l = TeamInfoMethod.GetTeamInfos();
			// TeamInfos must hold every team, since ExecuteTeamAddCommand derives the next number
			// from it.
			TeamInfos.AddRange(new ObservableCollection<ITeamInfo>(l.OrderBy(x => x.TeamID)));
			NewTeamInfo = Container.Resolve<ITeamInfo>();

			SetAction();

		}

		DelegateCommand selectTeamChange;
		public DelegateCommand SelectTeamChange =>
			selectTeamChange ?? (selectTeamChange = new DelegateCommand(ExecuteSelectTeamChange));

		void ExecuteSelectTeamChange()
		{
			// With no selected row nothing is published.
			if (SelectedItem == null) { return; }
			TeamInfoSync.TeamID = SelectedItem.TeamID;
			TeamInfoSync.Status = SyncStatus.SelectChange;
		}

		DelegateCommand teamAddCommand;
		public DelegateCommand TeamAddCommand =>
			teamAddCommand ?? (teamAddCommand = new DelegateCommand(ExecuteTeamAddCommand, CanExecuteTeamAddCommand)
				.ObservesProperty(() => NewTeamInfo.TeamName));

		void ExecuteTeamAddCommand()
		{
			// Invalid or missing input does nothing; the same check disables the command.
			if(NewTeamInfo == null || NewTeamInfo.HasErrors) { return; }

			try
			{
				int teamId = 1;
				// The next number is one past the highest listed, not the first gap: teams 1, 2
				// and 5 give 6, and an empty list gives 1.
				if(TeamInfos.Count > 0) { teamId = TeamInfos.Max(x => x.TeamID) + 1; }

				NewTeamInfo.TeamID = teamId;
				// A failed save throws before the row is added, the sync is set or the log is
				// written.
				TeamInfoMethod.SaveValue(NewTeamInfo);

				// The new team's member slots 1..MemberNum, without players, for the member grid.
				ITeamMemberInfo teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
				teamMemberInfo.TeamID = teamId;
				teamMemberInfo.PlayerID = Consts.PlayerNotSet;
				for (int i = 1; i <= BaseInfo.MemberNum; i++)
				{
					teamMemberInfo.OrderNum = i;
					TeamMemberInfoMethod.SaveValue(teamMemberInfo);
				}

				// TeamInfos receives the object CopyData returns, built through Container, rather
				// than NewTeamInfo itself.
				TeamInfos.Add(CopyDataExtension.CopyData<ITeamInfo>(NewTeamInfo, Container));

				TeamInfoSync.TeamID = teamId;
				TeamInfoSync.Status = SyncStatus.Insert;

				Log.Info(I007.StrFormat(teamId));
			}
			catch (SQLiteException ex)
			{
				string msg = E005 + Environment.NewLine + "[ " + ex.Message + " ]";
				DialogService.ShowMessageErr(msg);
			}
		}

		bool CanExecuteTeamAddCommand()
		{
			// ObservesProperty re-evaluates this whenever NewTeamInfo.TeamName changes.
			return NewTeamInfo != null && !NewTeamInfo.HasErrors;
		}

		DelegateCommand rowEditEndingCommand;
		public DelegateCommand RowEditEndingCommand =>
			rowEditEndingCommand ?? (rowEditEndingCommand = new DelegateCommand(ExecuteRowEditEndingCommand));

		void ExecuteRowEditEndingCommand()
		{
			try
			{
				if ( SelectedItem == null ) { return; }

				// Rows with validation errors are neither saved nor broadcast.
				if (SelectedItem.HasErrors) { return; }

				TeamInfoMethod.SaveValue(this.SelectedItem);

				TeamInfoSync.TeamID = SelectedItem.TeamID;
				TeamInfoSync.Status = SyncStatus.Update;

				Log.Info(I008.StrFormat(SelectedItem.TeamID));
			}
			catch (SQLiteException ex)
			{
				string msg =  E008 + Environment.NewLine + "[ " + ex.Message + " ]";
				DialogService.ShowMessageErr(msg);
			}
		}

		DelegateCommand deleteKeyEvent;
		public DelegateCommand DeleteKeyEvent =>
			deleteKeyEvent ?? (deleteKeyEvent = new DelegateCommand(ExecuteDeleteKeyEvent));

		void ExecuteDeleteKeyEvent()
		{
			try
			{

				if (SelectedItem == null) { return; }

				// Confirmation is asked only when at least one member slot holds a player other
				// than Consts.PlayerNotSet; otherwise the team is cleared without asking.
				if(TeamMemberInfoMethod.GetTeamMemberInfos(SelectedItem.TeamID)
						.Where(x => x.PlayerID != Consts.PlayerNotSet).Any())
				{
					ButtonResult btnr = DialogService.ShowMessageQuestion(Q002).Result;
					// Any answer but OK cancels before anything is changed.
					if (btnr != ButtonResult.OK) { return; }
				}
			
				int teamId  = selectedItem.TeamID;

                // チーム情報を未設定にする
				SelectedItem.TeamName = string.Empty;
				// The row is kept with an empty name rather than removed, so its TeamID stays in
				// TeamInfos and is still counted when the next number is chosen.
				TeamInfoMethod.SaveValue(SelectedItem);

                // チーム設定を保存する
                IBlockInfo? l = BlockInfoMethod.GetBlockInfo()
										.FirstOrDefault(x => x.TeamID == teamId);
				// Only the first block holding this team is released; when no block holds it, only
				// the name is cleared.
				if (l != null)
				{
                    l.TeamID = Consts.TeamNotSet;
					BlockInfoMethod.SaveValue(l);
				}

				TeamInfoSync.TeamID = SelectedItem.TeamID;
				TeamInfoSync.Status = SyncStatus.Delete;

				Log.Info(I009.StrFormat(SelectedItem.TeamID));
			}
			catch (SQLiteException ex)
			{
				// Delete failures show the same message as edit failures.
				string msg = E008 + Environment.NewLine + " [ " + ex.Message + " ]";
				DialogService.ShowMessageErr(msg);
			}
		}

		DelegateCommand windowClose;
		public DelegateCommand WindowClose =>
			windowClose ?? (windowClose = new DelegateCommand(Dispose));

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposal only logs; WindowClose runs it from the view.
				Log.Info("UcTeamRegistViewModel Dispose Called!");
			}
		}

		void SetAction()
		{
			Log.Debug("");
		}
	}
}
