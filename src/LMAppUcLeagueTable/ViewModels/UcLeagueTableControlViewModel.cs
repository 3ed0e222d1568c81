/*
 * Shows the league table of one block: rows, column headers, block name, date range, sizes and
 * colours. Unity sets the [Dependency] properties and then calls Initialize, so Init can read
 * BaseInfo and BlockSelectSync. Init formats the dates, loads headers and rows through
 * GetLeagueTable for the selected BlockID and OrderInTeam, builds the block name, and picks sizes
 * from an embedded JSON by row count. While the view is navigated to, a ReLoad status on the
 * shared BlockSelectSync reloads the name, rows and sizes. Leaving the view or running WindowClose
 * detaches that handler. The parameterless constructor fills sample data for the designer.
 */
using LMAppModels;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcLeagueTable.Models;
using log4net;
using Microsoft.Extensions.Configuration;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using Unity;
using Unity.Lifetime;

namespace LMAppUcLeagueTable.ViewModels
{
	/// <summary>
	/// With KeepAlive false the view is removed from the region once it is deactivated, and
	/// IsNavigationTarget returns false, so every navigation builds a new instance.
	/// </summary>
	[RegionMemberLifetime(KeepAlive = false)]
	public class UcLeagueTableControlViewModel : BindableBase, IDisposable, INavigationAware, IRegionAware
	{
		#region 依存関係注入

		/// <summary>
		/// Assigned only by the injection constructor.
		/// </summary>
		private readonly ILog Log;
		/// <summary>
		/// コンテナプロパティ取得用
		/// </summary>
		[Dependency]
		public IContainerProvider Container { get; set; }

		/// <summary>
		/// ダイアログ制御、ダイアログコンテナからのインスタンスを取得
		/// app.configでの単一化指定 Single が必要
		/// </summary>
		[Dependency]
		public IDialogService DialogService { get; set; }

		/// <summary>
		/// 予選リーグ Repository
		/// </summary>
		[Dependency]
		public IGetLeagueTable GetLeagueTable { get; set; }

		/// <summary>
		/// 基本情報 Model
		/// </summary>
		[Dependency]
		public IBaseInfo BaseInfo { get; set; }

		/// <summary>
		/// アプリケーション設定情報
		/// </summary>
		[Dependency]
		public AppSettings AppSettings { get; set; }

		/// <summary>
		/// DI コンテナの Method インジェクションでの Initialize を起点とした処理の実行
		/// 呼出し要：UIスレッド
		/// </summary>
		[InjectionMethod]
		public void Initialize()
		{
			Log.Debug("Method Call Injection : Initialize Called.");

			// Runs after property injection, so every injected service used by Init is already
			// set.
			Init();
		}

		/// <summary>
		/// ブロック名情報 メソッド
		/// </summary>
		[Dependency]
		public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

		/// <summary>
		/// ブロック・選択情報 Sync
		/// </summary>
		[Dependency]
		public IBlockSelectSync BlockSelectSync { get; set; }

		/// <summary>
		/// 印刷情報 Sync
		/// </summary>
		[Dependency]
		public IPrintSync PrintSync { get; set; }
		#endregion

		/// <summary>
		/// 枠印刷: a table built for printing (PrintSync.Print) with 枠印刷 on shows the names only, as the Excel sheet does.
		/// </summary>
		public bool FramePrint => PrintSync.Print && PrintSync.InitDisp;

		#region プロパティ設定

        /// <summary>
        /// Column headers, one per entry in the block. GetData replaces the whole list, so
        /// SetProperty sees a new reference and the binding refreshes; the designer constructor
        /// instead adds to the initial list.
        /// </summary>
        private List<string> headerList = new ();
		public List<string> HeaderList
		{
			get => headerList;
			private set => SetProperty(ref headerList, value);
		}

		/// <summary>
		/// One row per entry; its Count selects the size section in SetSize.
		/// </summary>
		private List<ILeagueTable> detailList = new ();
		public List<ILeagueTable> DetailList
		{
			get => detailList;
			private set => SetProperty(ref detailList, value);
		}

		private string blockName;
		public string BlockName
		{
			get => blockName;
			set => SetProperty(ref blockName, value);
		}

		/// <summary>
		/// Either a single date, or "from～to" when the first and last days differ.
		/// </summary>
		private string dayText;
		public string DayText
		{
			get => dayText;
			set => SetProperty(ref dayText, value);
		}

		private int numberInBlock;
		public int NumberInBlock
		{
			get => numberInBlock;
			set => SetProperty(ref numberInBlock, value);
		}

		/// <summary>
		/// The three brushes come from AppSettings.ColorSettings in Init and are not refreshed on a
		/// block reload.
		/// </summary>
		private Brush leagueTableNo1;
		public Brush LeagueTableNo1
		{
			get => leagueTableNo1;
			set => SetProperty(ref leagueTableNo1, value);
		}

		private Brush leagueTableNo2;
		public Brush LeagueTableNo2
		{
			get => leagueTableNo2;
			set => SetProperty(ref leagueTableNo2, value);
		}

		private Brush leagueTableNo3;
		public Brush LeagueTableNo3
		{
			get => leagueTableNo3;
			set => SetProperty(ref leagueTableNo3, value);
		}

		/// <summary>
		/// The border sizes come from TableSettings.json in SetSize and keep their previous values
		/// whenever fewer than 3 rows are shown.
		/// </summary>
		private TableSize detailTopColumnBorderStyleSize;
		public TableSize DetailTopColumnBorderStyleSize
		{
			get => detailTopColumnBorderStyleSize;
			set => SetProperty(ref detailTopColumnBorderStyleSize, value);
		}

		private TableSize leftTopColumnBorderStyleSize;
		public TableSize LeftTopColumnBorderStyleSize
		{
			get => leftTopColumnBorderStyleSize;
			set => SetProperty(ref leftTopColumnBorderStyleSize, value);
		}

		private TableSize detailTopAggregateColumnBorderStyleSize;
		public TableSize DetailTopAggregateColumnBorderStyleSize
		{
			get => detailTopAggregateColumnBorderStyleSize;
			set => SetProperty(ref detailTopAggregateColumnBorderStyleSize, value);
		}

		private TableSize leftBodyColumnBorderStyleSize;
		public TableSize LeftBodyColumnBorderStyleSize
		{
			get => leftBodyColumnBorderStyleSize;
			set => SetProperty(ref leftBodyColumnBorderStyleSize, value);
		}

		private TableSize detailBodyColumnBorderStyleSize;
		public TableSize DetailBodyColumnBorderStyleSize
		{
			get => detailBodyColumnBorderStyleSize;
			set => SetProperty(ref detailBodyColumnBorderStyleSize, value);
		}

		private TableSize detailBodyAggregateColumnBorderStyleSize;
		public TableSize DetailBodyAggregateColumnBorderStyleSize
		{
			get => detailBodyAggregateColumnBorderStyleSize;
			set => SetProperty(ref detailBodyAggregateColumnBorderStyleSize, value);
		}

		/// <summary>
		/// Derived in SetSize from the border heights rather than read from the JSON.
		/// </summary>
		private double detailTopColumnTextHeight;
		public double DetailTopColumnTextHeight
		{
			get => detailTopColumnTextHeight;
			set => SetProperty(ref detailTopColumnTextHeight, value);
		}

		private double leftBodyColumnPlayerNameHeight;
		public double LeftBodyColumnPlayerNameHeight
		{
			get => leftBodyColumnPlayerNameHeight;
			set => SetProperty(ref leftBodyColumnPlayerNameHeight, value);
		}
		
		private double leftBodyColumnTeamNameHeight;
		public double LeftBodyColumnTeamNameHeight
		{
			get => leftBodyColumnTeamNameHeight;
			set => SetProperty(ref leftBodyColumnTeamNameHeight, value);
		}

		private int detailTopColumnTextBlockFontSize;
		public int DetailTopColumnTextBlockFontSize
		{
			get => detailTopColumnTextBlockFontSize;
			set => SetProperty(ref detailTopColumnTextBlockFontSize, value);
		}

		private int detailTopAggregateTextBlockFontSize;
		public int DetailTopAggregateTextBlockFontSize
		{
			get => detailTopAggregateTextBlockFontSize;
			set => SetProperty(ref detailTopAggregateTextBlockFontSize, value);
		}

		private int leftBodyColumnTeamNameFontSize;
		public int LeftBodyColumnTeamNameFontSize
		{
			get => leftBodyColumnTeamNameFontSize;
			set => SetProperty(ref leftBodyColumnTeamNameFontSize, value);
		}

		private int detailBodyColumnPointFontSize;
		public int DetailBodyColumnPointFontSize
		{
			get => detailBodyColumnPointFontSize;
			set => SetProperty(ref detailBodyColumnPointFontSize, value);
		}

		private int detailBodyAggregateColumnPointFontSize;
		public int DetailBodyAggregateColumnPointFontSize
		{
			get => detailBodyAggregateColumnPointFontSize;
			set => SetProperty(ref detailBodyAggregateColumnPointFontSize, value);
		}

		/// <summary>
		/// Read from the JSON; BlockFontSize is always set 2 below it.
		/// </summary>
		private int gameNameFontSize;
		public int GameNameFontSize
		{
			get => gameNameFontSize;
			set => SetProperty(ref gameNameFontSize, value);
		}

		private int blockFontSize;
		public int BlockFontSize
		{
			get => blockFontSize;
			set => SetProperty(ref blockFontSize, value);
		}

		/// <summary>
		/// ウィンドウ閉じる・破棄
		/// </summary>
		private DelegateCommand windowClose;
		/// <summary>
		/// Created on first use; the view's Unloaded handler executes it, which runs Dispose.
		/// </summary>
		public DelegateCommand WindowClose
		{
			get => windowClose ?? (windowClose = new DelegateCommand(Dispose));
		}

		/// <summary>
		/// Viewのインスタンス破棄時にコールされる。
		/// インスタンスの破棄はFinallizeがコールされる前。
		/// GCのタイミングに依らずに処理したい場合に記載する。
		/// ※必要時以外に強制的にGCを発生させることはやめたほうがよい。
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			//デストラクタの実行を止める
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// IDisposable.Dispose()で呼び出される処理
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Log.Info("UcLeagueTableControlViewModel Dispose Called!");

				// Detaches from the shared sync, so its event no longer holds this view model or
				// triggers reloads once the view is gone.
				BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
			}
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="log">ログ</param>
		[InjectionConstructor]
		public UcLeagueTableControlViewModel(ILog log)
		{
			this.Log = log;
		}

		/// <summary>
		/// デザイナ用コンストラクタ
		/// </summary>
		public UcLeagueTableControlViewModel()
		{
			// Sample data for the designer: an individual game, so rows show player and team
			// names.
			BaseInfo = new BaseInfo()
			{
				GameType = GameType.Individual,
				GameName = "テスト大会１２３４５"
			};

			BlockSelectSync = new BlockSelectSync()
			{
				OrderInTeam = 1
			};

			this.BlockName = "Aブロック";
			this.DayText = "2020/01/01～2020/01/02";
			// Only the first max entries are used, indexed m - 1.
			string[] numNames = ["１", "２", "３", "４", "５", "６", "７", "８", "９", "１０", "１１", "１２", "１３", "１４", "１５"];
			int max = 4;
			for (int m = 1; m <= max; m++)
			{
				this.HeaderList.Add("選手" + numNames[m - 1] + "１２３４５");
				this.DetailList.Add(new LeagueTable()
				{
					PlayerName = BaseInfo.GameType == GameType.Individual ? "選手ＸＸ" + numNames[m - 1] + " 名" + numNames[m - 1] : this.HeaderList[m - 1],
					TeamName = BaseInfo.GameType == GameType.Individual ? "１２３４５６７" : "",
					WinCount = 1,
					LoseCount = 2,
					WinPoint = 9999,
					LosePoint = 9999,
					SumWinCount = 3,
					SumLoseCount = 4
				});
				// Each row gets one point cell per entry. DisableFlg marks the diagonal where an
				// entry meets itself, e.g. row 2, column 2.
				for (int c = 1; c <= max; c++)
				{
					this.DetailList[m - 1].PointList.Add(new LeagueTablePoint() { Win = 120, Lose = 100, DisableFlg = m == c, NoGameFlg = false });
				}
			}
			// Overwrites the first rows so the designer shows a short header, a long team name, an
			// empty one and a short one.
			this.HeaderList[0] = "選手１";
			this.DetailList[0].PlayerName = "選手名";
			this.DetailList[0].TeamName = "１２３４５６７８９０";
			this.DetailList[1].TeamName = "";
			this.DetailList[2].TeamName = "チーム";
			// Four rows select section TableSettings:1.
			SetSize(DetailList.Count);
		}

		private void Init()
		{
			// For example, 2020/01/01 and 2020/01/02 give "2020/01/01～2020/01/02"; equal days give
			// only the first date.
			DayText = BaseInfo.FromDay.ToString("yyyy/MM/dd", CultureInfo.CurrentCulture);
			if (BaseInfo.FromDay != BaseInfo.ToDay)
			{
				DayText += "～" + BaseInfo.ToDay.ToString("yyyy/MM/dd", CultureInfo.CurrentCulture);
			}

			GetData();

			// The block name must be built after GetData, because GetData can reset OrderInTeam
			// to 1 for individual games and the team label depends on OrderInTeam being 0.
			GetBlockName();

			// Must follow GetData, because the size section depends on how many rows were loaded.
			SetSize(DetailList.Count);

			// Replaces the injected settings with a fresh read before the brushes are taken from
			// them.
			AppSettings = Consts.ReadSettings(Log);
			LeagueTableNo1 = AppSettings.ColorSettings.LeagueTableNo1BackGroundColor.GetSolidColorBrush();
			LeagueTableNo2 = AppSettings.ColorSettings.LeagueTableNo2BackGroundColor.GetSolidColorBrush();
			LeagueTableNo3 = AppSettings.ColorSettings.LeagueTableNo3BackGroundColor.GetSolidColorBrush();

			// Only writes an empty debug log entry.
			SetAction();
		}

		private void GetData()
		{
			// An individual game has no order within a team, so the shared sync is forced to 1
			// before querying. This also changes the value for every other user of
			// BlockSelectSync.
			if (BaseInfo.GameType == GameType.Individual)
			{
				BlockSelectSync.OrderInTeam = 1;
			}
			// Headers and rows are fetched with the same BlockID and OrderInTeam, so the columns
			// match the rows.
			HeaderList = GetLeagueTable.GetHeaderList(BlockSelectSync.BlockID, BlockSelectSync.OrderInTeam);
			DetailList = GetLeagueTable.GetDetail(BlockSelectSync.BlockID, BlockSelectSync.OrderInTeam);

			Log.Debug("GetData End.");
		}

		/// <summary>
		/// ブロック名の取得
		/// </summary>
		private void GetBlockName()
		{
			IBlockNameInfo blockNameInfo = BlockNameInfoMethod.GetBlockName(BlockSelectSync.BlockID);
			// BlockNameType Alphabet selects the text form of the name; any other value selects
			// the numeric form.
			string tmpBlockName = BaseInfo.BlockNameType == BlockNameType.Alphabet ? blockNameInfo.BlockNameTextDisp : blockNameInfo.BlockNameNumericDisp;

			//未選択は団体情報での表示
			if (BlockSelectSync.OrderInTeam == 0)
			{
				// OrderInTeam 0 means no group is selected, so the team-level table is shown.
				BlockName = tmpBlockName + "（団体）";
			}
			else if (BaseInfo.GameType == GameType.Individual)
			{
				BlockName = tmpBlockName;
			}
			else
			{
				// A team game with a group chosen, e.g. OrderInTeam 2, gives "{name}（個人：第2組）".
				BlockName = $"{tmpBlockName}（個人：第{BlockSelectSync.OrderInTeam}組）";
			}
		}

		/// <summary>
		/// 表示するデータ数からサイズを決定
		/// </summary>
		/// <param name="num">行数（List数）</param>
		private void SetSize(int num)
		{
			// Fewer than 3 rows matches no section, so the sizes stay as they were: defaults on
			// first load, previous values on a reload.
			if (num < 3)
			{
				return;
			}

			// Chooses the Individual or Team subsection inside each row-count entry.
			string disKbn = BaseInfo.GameType == GameType.Individual ? "Individual" : "Team";

			using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LMAppUcLeagueTable.Resources.TableSettings.json");

			// The embedded JSON is read again on each call; nothing is cached between reloads.
			IConfiguration configuration = new ConfigurationBuilder()
				.AddJsonStream(stream)
				.Build();

			//nums = 3スタートのため表示データ数を3引き補正して該当のセクションを取得する。
			IConfigurationSection section = configuration.GetSection($"TableSettings:{num - 3}:{disKbn}");

			// Each TableSize is built from the Width and Height keys of the same-named object in
			// the section.
			DetailTopColumnBorderStyleSize = new TableSize(section["DetailTopColumnBorderStyleSize:Width"].ToInt(), section["DetailTopColumnBorderStyleSize:Height"].ToInt());
			LeftTopColumnBorderStyleSize = new TableSize(section["LeftTopColumnBorderStyleSize:Width"].ToInt(), section["LeftTopColumnBorderStyleSize:Height"].ToInt());
			DetailTopAggregateColumnBorderStyleSize = new TableSize(section["DetailTopAggregateColumnBorderStyleSize:Width"].ToInt(), section["DetailTopAggregateColumnBorderStyleSize:Height"].ToInt());
			LeftBodyColumnBorderStyleSize = new TableSize(section["LeftBodyColumnBorderStyleSize:Width"].ToInt(), section["LeftBodyColumnBorderStyleSize:Height"].ToInt());
			DetailBodyColumnBorderStyleSize = new TableSize(section["DetailBodyColumnBorderStyleSize:Width"].ToInt(), section["DetailBodyColumnBorderStyleSize:Height"].ToInt());
			DetailBodyAggregateColumnBorderStyleSize = new TableSize(section["DetailBodyAggregateColumnBorderStyleSize:Width"].ToInt(), section["DetailBodyAggregateColumnBorderStyleSize:Height"].ToInt());

			// For example, a left body height of 60 gives a player name height of 60 / 3 + 4 = 24
			// and a team name height of 60 / 5 + 1 = 13.
			LeftBodyColumnPlayerNameHeight = LeftBodyColumnBorderStyleSize.Height / 3 + 4;
			LeftBodyColumnTeamNameHeight = LeftBodyColumnBorderStyleSize.Height / 5 + 1;
			// Leaves 20 of the header cell height for the rest of the cell, e.g. 80 gives 60.
			DetailTopColumnTextHeight = DetailTopColumnBorderStyleSize.Height - 20;

			// The column and team-name font sizes not set here keep their defaults.
			GameNameFontSize = section["GameNameFontSize"].ToInt();
			DetailTopAggregateTextBlockFontSize = section["DetailTopAggregateTextBlockFontSize"].ToInt();
			DetailBodyColumnPointFontSize = section["DetailBodyColumnPointFontSize"].ToInt();
			DetailBodyAggregateColumnPointFontSize = section["DetailBodyAggregateColumnPointFontSize"].ToInt();

			BlockFontSize = GameNameFontSize - 2;	//大会名とブロック名は2差
		}

		/// <summary>
		/// ブロック・選択情報 ブロックIDの変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BlockSelectSyncPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only reacts to a reload request (block or display group switched); other changes are
			// ignored.
			if (BlockSelectSync.Status == SyncStatus.ReLoad)
			{
				// A reload refreshes the name, rows and sizes; the dates and brushes keep the
				// values set in Init.
				GetBlockName();

				GetData();

				// The new block may have a different row count, so the size section is chosen
				// again.
				SetSize(DetailList.Count);
			}
		}

		private void SetAction()
		{
			Log.Debug("");
		}

		/// <summary>
		/// コンテンツロード後に遷移先に指定された場合に遷移前にコールされる
		/// </summary>
		/// <param name="navigationContext"></param>
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			//ブロック指定変更を受け取る
			this.BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
			// Removing first keeps a single subscription if navigation to this view happens more
			// than once.
			this.BlockSelectSync.PropertyChanged += BlockSelectSyncPropertyChanged;
		}

		/// <summary>
		/// 遷移元が遷移先になれるかを決定するメソッド
		/// OnNavigatedFromがコールされる前にコールされる
		/// falseを返すとViewの再利用が行われなくなる
		/// </summary>
		/// <param name="navigationContext"></param>
		/// <returns>falseの場合は再利用されない、インスタンスをお処分する</returns>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Never reused: a new view and view model are created for each navigation.
			return false;
		}

		/// <summary>
		/// ナビゲートのたびにさようならをする
		/// </summary>
		/// <param name="navigationContext"></param>
		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			//ブロック指定変更受取をやめる
			this.BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
		}
	}
}
