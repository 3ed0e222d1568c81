/*
 * Drives the in-progress match list for the selected group and writes each point, result and
 * referee change back to the database. Initialize runs after Unity has injected the properties. It
 * loads the group name, the match rows and the voice pattern names, then subscribes to
 * BlockSelectSync so the list reloads whenever the group changes. The print, game-end, game-stop
 * and announcement handlers are given to VsListMethod along with the rows. All of them act on
 * SelectedItem, so they rely on the row the user is working on being selected. Saves that cover
 * several records run in one DbConnection transaction.
 */
using System.Collections.ObjectModel;
using System.Globalization;

using Prism.Navigation.Regions;
using SpeakCtrlRpcService;
using static SpeakCtrlRpcService.SpeakCtrlRpc;
using static LMAppUcResult.Properties.Resources;
using LMAppModels.Methods.Print;
using SpeakCtrl.Methods;
using System.ComponentModel;
using Grpc.Core;

namespace LMAppUcResult.ViewModels
{

	/// <summary>
	/// 対戦表出力コントロール ViewModel
	/// </summary>
	[RegionMemberLifetime(KeepAlive = false)]
	public class UcDuringListViewModel : BindableBase, IDisposable
	{
		#region Properties

		/// <summary>
		/// ログ
		/// </summary>
		[Dependency]
		public ILog Log
		{
			get; set;
		}

		/// <summary>
		/// コンテナ
		/// </summary>
		[Dependency]
		public IContainerProvider Container
		{
			get; set;
		}

		/// <summary>
		/// DBコネクション
		/// </summary>
		[Dependency]
		public IDbConnection DbConnection
		{
			get; set;
		}

		/// <summary>
		/// ダイアログサービス
		/// </summary>
		[Dependency]
		public IDialogService DialogService
		{
			get; set;
		}

		/// <summary>
		/// 対戦表メソッド
		/// </summary>
		[Dependency]
		public IVsListMethod VsListMethod
		{
			get; set;
		}

		/// <summary>
		/// 対戦結果情報メソッド
		/// </summary>
		[Dependency]
		public IVsResultMethod VsResultMethod
		{
			get; set;
		}

		/// <summary>
		/// 基本情報
		/// </summary>
		[Dependency]
		public IBaseInfo BaseInfo
		{
			get; set;
		}

		/// <summary>
		/// アプリ状態
		/// </summary>
		[Dependency]
		public IAppStatus AppStatus
		{
			get; set;
		}

		/// <summary>
		/// アプリ設定情報
		/// </summary>
		[Dependency]
		public ModelsAppSettings AppSettings
		{
			get; set;
		}

		/// <summary>
		/// 選手情報メソッド
		/// </summary>
		[Dependency]
		public IPlayerInfoMethod PlayerInfoMethod
		{
			get; set;
		}

		/// <summary>
		/// 組名情報メソッド
		/// </summary>
		[Dependency]
		public IBlockNameInfoMethod BlockNameInfoMethod
		{
			get; set;
		}

		/// <summary>
		/// 音声出力制御メソッド
		/// </summary>
		[Dependency]
		public SpeakCtrl.Methods.ISpeakCtrlSettingsMethod SpeakCtrlSettingsMethod
		{
			get; set;
		}

		/// <summary>
		/// 対戦結果印刷処理
		/// </summary>
		[Dependency]
		public ICardPrint CardPrint
		{
			get; set;
		}
		/// <summary>
		/// 同期データ
		/// </summary>
		[Dependency]
		public IBlockSelectSync BlockSelectSync
		{
			get; set;
		}
		/// <summary>
		/// 音声同期情報
		/// </summary>
		[Dependency]
		public SpeakCtrl.Models.ISpeakCtrlSync SpeakCtrlSync
		{
			get; set;
		}

		/// <summary>
		/// Starts empty, so bindings see a collection before the first load replaces it.
		/// </summary>
		private ObservableCollection<IVsList> vsLists = [];
		/// <summary>
		/// 対戦表リスト
		/// </summary>
		public ObservableCollection<IVsList> VsLists
		{
			get { return vsLists; }
			private set { SetProperty(ref vsLists, value); }
		}


		int selectIdx;
		/// <summary>
		/// 選択中のRowindex
		/// </summary>
		public int SelectIdx
		{
			get { return selectIdx; }
			set { SetProperty(ref selectIdx, value); }
		}

		IVsList selectedItem;
		/// <summary>
		/// 選択アイテム
		/// </summary>
		public IVsList SelectedItem
		{
			get { return selectedItem; }
			set { SetProperty(ref selectedItem, value); }
		}


		/// <summary>
		/// コート番号表記
		/// </summary>
		public string TablePrefix
		{
			get; set;
		}

		/// <summary>
		/// 試合種別
		/// </summary>
		public GameType GameType
		{
			get; set;
		}

		/// <summary>
		/// 団体試合か
		/// </summary>
		public bool OrderInTeamVisibility
		{
			get; set;
		}

		string blockName;
		/// <summary>
		/// 組名
		/// </summary>
		public string BlockName
		{
			get { return blockName; }
			set
			{
				SetProperty(ref blockName, value);
			}
		}

		bool autoSetReferee;
		/// <summary>
		/// 審判自動設定
		/// </summary>
		public bool AutoSetReferee {
			get => autoSetReferee;
			// The value is also written to AppStatus, and Init reads it back from there, so a new
			// instance of this view model starts with the last choice.
			set
			{ 
				SetProperty(ref autoSetReferee, value);
				AppStatus.AutoSetReferee = value;
			}
		}

		ObservableCollection<string> speakPatternNames;
		/// <summary>
		/// パターン名リスト
		/// </summary>
		public ObservableCollection<string> SpeakPatternNames
		{
			get { return speakPatternNames; }
			set
			{
				SetProperty(ref speakPatternNames, value);
			}
		}

		int speakPatternNamesIndex;
		/// <summary>
		/// パターン名インデックス
		/// </summary>
		public int SpeakPatternNamesIndex
		{
			get { return speakPatternNamesIndex; }
			set
			{
				// The index is saved to AppSettings before the change is raised, so listeners
				// already see the stored value when they react.
				AppSettings.SpeakInfo.PatternNamesIndex = value;
				SetProperty(ref speakPatternNamesIndex, value);
			}
		}

		private DelegateCommand<string> pointLostFocusCommand;
		/// <summary>
		/// ポイントフォーカス喪失コマンド
		/// </summary>
		public DelegateCommand<string> PointLostFocusCommand =>
			pointLostFocusCommand ?? (pointLostFocusCommand = new DelegateCommand<string>(ExecutePointLostFocusCommand));

		/// <summary>
		/// Passes both sides' results together, so PointCheck can compare one point against the
		/// other; param names the field that lost focus.
		/// </summary>
		void ExecutePointLostFocusCommand(string param)
		{
			if (SelectedItem == null) return;
			VsResultMethod.PointCheck([SelectedItem.LeftResult, SelectedItem.RightResult], param);
		}


		private DelegateCommand rowEditEndingCommand;
		/// <summary>
		/// 行編集終了コマンド
		/// </summary>
		public DelegateCommand RowEditEndingCommand =>
			rowEditEndingCommand ?? (rowEditEndingCommand = new DelegateCommand(ExecuteRowEditEndingCommand));

		/// <summary>
		/// Saves the row and both results in one transaction, so a failure leaves none of them
		/// half-written. Nothing is saved while either result reports validation errors.
		/// </summary>
		void ExecuteRowEditEndingCommand()
		{
			if (SelectedItem == null) return;

			List<IVsResult> resultList = [SelectedItem.LeftResult, SelectedItem.RightResult];
			if (resultList.Any(x => x.HasErrors))
			{
				return;
			}

			try
			{
				DbConnection.BeginTransaction();

				VsListMethod.SaveValue(SelectedItem);
				Log.Info(LogVsListSaveOK);

				resultList.ForEach(x =>
				{
					VsResultMethod.SaveValue(x);
				});
				Log.Info(LogVsResultSaveOk);

				DbConnection.Commit();
			}
			catch (SQLite.SQLiteException ex)
			{
				Log.Error(ex);
				DbConnection.RollBack();
				DialogService.ShowMessageErr(SaveError);
			}


		}

		private DelegateCommand refreeFocusCommand;

		/// <summary>
		/// Refreeフォーカスコマンド
		/// </summary>
		public DelegateCommand RefreeFocusCommand =>
			refreeFocusCommand ?? (refreeFocusCommand = new DelegateCommand(ExecuteRefreeFocusCommand));

		/// <summary>
		/// The referee selection hook is set only while the referee cell has focus, and
		/// RefreeLostFocusCommand clears it again.
		/// </summary>
		void ExecuteRefreeFocusCommand()
		{
			AppStatus.PlayerSelectAction.ActionProc = RefreeSelect;
		}

		/// <summary>
		/// The query runs on the calling thread before the await, because Task.FromResult wraps a
		/// result that is already computed. The null arguments fill handler slots that this screen
		/// does not use.
		/// </summary>
		async Task<List<IVsList>> GetVsListDuring(){
			return await Task.FromResult(VsListMethod.GetVsListDuring(BlockSelectSync.BlockID, ExecutePrintBtnCommand, null, ExecuteGameEndBtnCommand, ExecuteGameStopBtnCommand, null, AutoSpeak, null));
		}

		/// <summary>
		/// BaseInfo.BlockNameType decides whether the text form or the numeric form of the group
		/// name is shown.
		/// </summary>
		void GetBlockName() {
			IBlockNameInfo blockNameInfo = BlockNameInfoMethod.GetBlockName(BlockSelectSync.BlockID);
			if (BaseInfo.BlockNameType == BlockNameType.Alphabet)
			{
				BlockName = blockNameInfo.BlockNameTextDisp;
			}
			else
			{
				BlockName = blockNameInfo.BlockNameNumericDisp;
			}
		}

		/// <summary>
		/// Assigning a new collection raises PropertyChanged, so the grid rebinds to the fresh rows
		/// of the current group.
		/// </summary>
		async void GetVsList(){
			var list = await GetVsListDuring();
			VsLists.Clear();
			VsLists = new ObservableCollection<IVsList>(list);
		}


		private void Init()
		{
			GetBlockName();
			GetVsList();

			// パターン名取得
			List<string> patternNames = SpeakCtrlSettingsMethod.GetPatternNames(Consts.LocalAppDirPath());
			SpeakPatternNames = new ObservableCollection<string>(patternNames);
			SpeakPatternNamesIndex = AppSettings.SpeakInfo.PatternNamesIndex;

			SetAction();

			// Removing before adding keeps a single subscription if Init runs again. A new
			// delegate for the same method and target counts as equal when it is removed.
			BlockSelectSync.PropertyChanged -= new PropertyChangedEventHandler(BlockSelectSyncPropertyChanged);
			BlockSelectSync.PropertyChanged += new PropertyChangedEventHandler(BlockSelectSyncPropertyChanged);

			AutoSetReferee = AppStatus.AutoSetReferee;
		}

		/// <summary>
		/// 組情報変更時プロパティ変更イベントからコールバックされ組名称と選手リストのバインディング情報を更新
		/// </summary>
		void BlockSelectSyncPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every property change raises this handler, but only the Update status triggers a
			// reload.
			if (BlockSelectSync.Status == SyncStatus.Update)
			{
				GetBlockName();
				GetVsList();
			}
		}

		List<int> selectPlayers;
		/// <summary>
		/// Opens the single-select player dialog and copies the chosen player into the referee
		/// fields of SelectedItem. It leaves them unchanged if the dialog is cancelled or returns
		/// no result.
		/// </summary>
		void RefreeSelect()
		{
			//パラメータ設定
			DialogParameters param = new()
			{
				{"Title", AppStatus.AppName },
				{"SelectMode",PlayerSelectType.One }
			};

			//ダイアログ表示
			IDialogResult ret = null;
			DialogService.ShowDialog("UcPlayerSelect", param, r => ret = r);
			if (ret == null || ret.Result != ButtonResult.OK) return;

			selectPlayers = ret.Parameters.GetValue<List<int>>("selectPlayers");

			try
			{
				// Single mode means the first id is the chosen player. The name is trimmed, so a
				// last name "A" with an empty first name becomes "A".
				IPlayerInfo item = PlayerInfoMethod.GetPlayerInfo(selectPlayers[0]);
				SelectedItem.RefreePlayerName = (item.LastNameJ + " " + item.FirstNameJ).Trim();
				SelectedItem.RefreeTeamName = item.HomeName;
			}
			catch (SQLite.SQLiteException)
			{
				DialogService.ShowMessageErr(GetPlayerInfoError);
			}

		}


		private DelegateCommand refreeLostFocusCommand;

		/// <summary>
		/// Refreeフォーカス喪失コマンド
		/// </summary>
		public DelegateCommand RefreeLostFocusCommand =>
			refreeLostFocusCommand ?? (refreeLostFocusCommand = new DelegateCommand(ExecuteRefreeLostFocusCommand));

		void ExecuteRefreeLostFocusCommand()
		{
			AppStatus.PlayerSelectAction.ActionProc = null;
		}

		/// <summary>
		/// Marks the selected match as finished, decides both results, saves them and, if enabled,
		/// assigns a referee to the next match. All of this commits in one transaction. The row
		/// leaves the list only after the commit succeeds, so it stays visible, back in play, if the
		/// save fails.
		/// </summary>
		void ExecuteGameEndBtnCommand()
		{
			Log.Info(GameEndBtnCommandStart);

			try
			{
				DbConnection.BeginTransaction();
				//対戦表情報
				SelectedItem.Status = StatusType.GameEnd;
				SelectedItem.GameEndDateTime = DateTime.Now.ToString(CultureInfo.CurrentCulture);
				VsListMethod.SaveValue(SelectedItem);
				Log.Info(LogVsListSaveOK);


				//対戦結果情報
				IVsResult leftResult = SelectedItem.LeftResult;
				IVsResult rightResult = selectedItem.RightResult;

				// With classes, each side is judged on its own by whether its points reached its
				// WinPoint. Otherwise the higher score wins. With equal scores, for example 3 to
				// 3, the left side is recorded as Lose and the right side as Win.
				if (BaseInfo.UseClass == UseClassType.Use)
				{
					// クラス使用時の勝敗判定は先勝ち数の取得を勝利カウント数へ
					leftResult.Result = leftResult.Point == leftResult.WinPoint ? ResultType.Win : ResultType.Lose;
					rightResult.Result = rightResult.Point == rightResult.WinPoint ? ResultType.Win : ResultType.Lose;
				}
				else
				{
					if (leftResult.Point > rightResult.Point)
					{
						leftResult.Result = ResultType.Win;
						rightResult.Result = ResultType.Lose;
					}
					else
					{
						leftResult.Result = ResultType.Lose;
						rightResult.Result = ResultType.Win;
					}
				}

				VsResultMethod.SaveValue(leftResult);
				VsResultMethod.SaveValue(rightResult);
				Log.Info(LogVsResultSaveOk);

				// Runs inside the open transaction, so the referee assignment commits or rolls
				// back together with the result.
				if (AutoSetReferee) AutoSetRefereeRtn(SelectedItem);

				DbConnection.Commit();

				VsLists.Remove(SelectedItem);
			}
			catch (SQLite.SQLiteException ex)
			{
				Log.Error(ex);
				DbConnection.RollBack();
				// Nothing was stored: the row goes back to in play, as the list loaded it.
				SelectedItem.Status = StatusType.GameStart;
				SelectedItem.LeftResult.Result = SelectedItem.RightResult.Result = ResultType.Invalid;
				DialogService.ShowMessageErr(SaveError);
			}
			return;
		}

		/// <summary>
		/// Finds the first scheduled match that has no table and no referee. It gives that match
		/// the finished match's table and makes the loser its referee. If the left side is not
		/// Lose, the right side is taken. Singles use the player's home name as the referee team;
		/// team games use the team name. If no match qualifies, nothing changes.
		/// </summary>
		void AutoSetRefereeRtn(IVsList vsListItem)
		{

			IVsList item = VsListMethod.GetVsListSchedule<IVsList>()
				.FirstOrDefault(x => String.IsNullOrEmpty(x.TableNo) && String.IsNullOrEmpty(x.RefreePlayerName) && String.IsNullOrEmpty(x.RefreeTeamName));

			if (item == null) return;

			IVsResult vsResultItem = (vsListItem.LeftResult.Result == ResultType.Lose ? vsListItem.LeftResult : vsListItem.RightResult);

			item.TableNo = vsListItem.TableNo;
			item.RefreePlayerName = vsResultItem.PlayerInfo.NameJ;
			item.RefreeTeamName = BaseInfo.GameType == GameType.Individual ? vsResultItem.PlayerInfo.HomeName : vsResultItem.TeamInfo.TeamName;
			VsListMethod.SaveValue(item);
		}


		/// <summary>
		/// Puts the match back to waiting by clearing its start time, points and results on both
		/// sides. It saves the row and both results in one transaction, then removes the row from
		/// this list; if the save fails, nothing is stored and the row stays.
		/// </summary>
		void ExecuteGameStopBtnCommand()
		{
			// 試合停止は対戦表を待ち状態へ、結果をクリア後、画面削除
			SelectedItem.Status = StatusType.NotStart;
			SelectedItem.GameStartDateTime = null;
			SelectedItem.LeftResult.Point = null;
			SelectedItem.LeftResult.Result = ResultType.Invalid;
			SelectedItem.RightResult.Point = null;
			SelectedItem.RightResult.Result = ResultType.Invalid;

			try
			{
				DbConnection.BeginTransaction();
				VsListMethod.SaveValue(SelectedItem);
				VsResultMethod.SaveValue(SelectedItem.LeftResult);
				VsResultMethod.SaveValue(SelectedItem.RightResult);
				DbConnection.Commit();
				VsLists.Remove(SelectedItem);
			}
			catch (SQLite.SQLiteException ex)
			{
				Log.Error(ex);
				DbConnection.RollBack();
				DialogService.ShowMessageErr(SaveError);
			}
		}

		void ExecutePrintBtnCommand()
		{
			Log.MethodStartLog();

			try
			{
				// A copy made through the container is sent to the printer, so the printout never
				// works on the row bound to the grid. Only the three listed exception types are
				// reported to the user.
				CardPrint.CardPrintStart(SelectedItem.CopyData(Container));
			}
			catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is TypeLoadException)
			{
				Log.Error(ex);
				DialogService.ShowMessageErr(VsCardPrintError);
			}

			Log.MethodEndLog();

			return;
		}

		private DelegateCommand windowClose;

		/// <summary>
		/// Windowクローズコマンド
		/// </summary>
		public DelegateCommand WindowClose =>
			windowClose ?? (windowClose = new DelegateCommand(Dispose));

		#endregion

		#region Methods

		/// <summary>
		/// 総称メソッドジェネリクスはインターフェースからDIコンテナによってDI
		/// </summary>
		[InjectionMethod]
		public void Initialize()
		{
			Log.Debug("Method Call Injection : Initialize Called.");

			GameType = BaseInfo?.GameType ?? GameType.Individual;
			TablePrefix = BaseInfo.TablePrefix;
			OrderInTeamVisibility = BaseInfo.GameType == GameType.Team;

			Init();
		}

		/// <summary>
		/// 本実装でManaged/Unmanaged両方のリソース開放
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 派生クラスでオーバーライド
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Detaching from BlockSelectSync stops this instance from reloading after the window
			// has closed.
			if (disposing) //Managedリソース開放
			{
				Log.Info("UcDuringListViewModel Dispose Called!");
				BlockSelectSync.PropertyChanged -= new PropertyChangedEventHandler(BlockSelectSyncPropertyChanged);
			}
		}

		/// <summary>
		/// Builds an announcement for the selected match from the voice setting of the chosen
		/// pattern and sends it to the speech service. It stops with a message if the table number,
		/// the wording or either side's last name is missing.
		/// </summary>
		void AutoSpeak()
		{
			ISpeakCtrlSetting speakCtrlSetting = SpeakCtrlSettingsMethod.GetVoiceInfo(Consts.LocalAppDirPath(), SpeakPatternNamesIndex, SpeakWordType.VsDuring);
			SpeakItem param = new()
			{
				SpeakType = SpeakType.Match,
				GameNo = SelectedItem.GameNo,
				Place = SelectedItem.TableNo ?? "",
				PlaceName = BaseInfo.PlaceName ?? "",
				Wording = speakCtrlSetting.TextFormat,
			};

			if (String.IsNullOrEmpty(param.Place))
			{
				DialogService.ShowMessageExclamation(AutoSpeakNullPlaceError.Format(BaseInfo.TablePrefix));
				return;
			}

			if (String.IsNullOrEmpty(param.Wording))
			{
				DialogService.ShowMessageExclamation(UnplayableSpeakCtrl);
				return;
			}

			// Pass 0 fills the left side and pass 1 the right side, so the lists hold left first,
			// then right. The kana name is used when present; otherwise the display name is used.
			for (int i = 0; i < 2; i++)
			{
				string teamName;
				string lastName;
				string firstName;

				if (i == 0)
				{
					teamName = BaseInfo.GameType == GameType.Individual
						? (String.IsNullOrEmpty(SelectedItem.LeftResult.PlayerInfo.HomeNameKana)
							? SelectedItem.LeftResult.PlayerInfo.HomeName
							: SelectedItem.LeftResult.PlayerInfo.HomeNameKana)

						: (String.IsNullOrEmpty(SelectedItem.LeftResult.TeamInfo.TeamNameKana)
							? SelectedItem.LeftResult.TeamInfo.TeamName
							: SelectedItem.LeftResult.TeamInfo.TeamNameKana);

					lastName = SelectedItem.LeftResult.PlayerInfo.LastNameK;
					firstName = SelectedItem.LeftResult.PlayerInfo.FirstNameK;

				}
				else
				{
					teamName = BaseInfo.GameType == GameType.Individual
						? (String.IsNullOrEmpty(SelectedItem.RightResult.PlayerInfo.HomeNameKana)
							? SelectedItem.RightResult.PlayerInfo.HomeName
							: SelectedItem.RightResult.PlayerInfo.HomeNameKana)

						: (String.IsNullOrEmpty(SelectedItem.RightResult.TeamInfo.TeamNameKana)
							? SelectedItem.RightResult.TeamInfo.TeamName
							: SelectedItem.RightResult.TeamInfo.TeamNameKana);

					lastName = SelectedItem.RightResult.PlayerInfo.LastNameK;
					firstName = SelectedItem.RightResult.PlayerInfo.FirstNameK;
				}
				param.TeamName.Add(teamName ?? "");
				param.LastName.Add(lastName ?? "");
				// The team name and last name are already added when this check fails, but the
				// return means the item is never sent.
				if (String.IsNullOrEmpty(lastName))
				{
					DialogService.ShowMessageErr(AutoSpeakNullNameError);
					return;
				}
				param.FirstName.Add(firstName ?? "");
			}

			// rpc向け処理 初期化
			var channel = new Channel("localhost", 55001, ChannelCredentials.Insecure);
			try
			{
				SpeakCtrlRpcClient speakCtrlRpcClient = new(channel);

				AddSpeakRtn ret = speakCtrlRpcClient.AddSpeak(param);
				Log.Info($"SpeakCtrlRpcService AddSpeak Call rtn : {ret.ReturnCode}");
			}
			catch (RpcException ex)
			{
				Log.Error(ex);
				DialogService.ShowMessageErr(AutoSpeakError.Format(ex.Status.Detail));
			}
			finally
			{
				channel.ShutdownAsync().Wait();
			}

		}

		void SetAction()
		{
			Log.Debug("_lockObject.Invoke(() =>");
		}
		#endregion
	}
}
