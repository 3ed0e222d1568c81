/*
 * Supplies the data for one printed page of the overall ranking. Unity builds it through the
 * logger constructor, injects the dependency properties and then calls Initialize. Initialize
 * reads the date range, the ranking kind and the page numbers from the shared total-rank sync
 * object, then loads that page's slice of the ranking. The slice is the whole ranking sorted by
 * rank, skipping the rows of earlier pages and taking at most MaxLine rows. A separate
 * parameterless constructor fills three sample rows for the designer without any container.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;

namespace LMAppUcLeagueTable.ViewModels;

/// <summary>
/// 総合順位印刷 ViewModel
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcTotalRankListPrintViewModel : BindableBase
{
    /// <summary>
    /// Log4net ロガー
    /// </summary>
    private readonly ILog Log;

    /// <summary>
    /// プロパティ
    /// </summary>
    private string dayText;
    private int numberInBlock;
    private int pageCnt;
    private int totalPageCnt;
    private List<ILeagueTable> detailList = new List<ILeagueTable>();
    private string subTitle;
    private bool winRateVisibility;
    private string teamNameHeader;

    /// <summary>
    /// コマンド
    /// </summary>
    private DelegateCommand? windowClose;

    /// <summary>
    /// DI プロパティ
    /// </summary>
    [Dependency]
    public IContainerProvider Container { get; set; }
    [Dependency]
    public IDialogService DialogService { get; set; }
    [Dependency]
    public IGetLeagueTable GetLeagueTable { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IBlockSettingMethod BlockSettingMethod { get; set; }
    [Dependency]
    public ITotalRankListSync TotalRankListSync { get; set; }

    /// <summary>
    /// Unity用コンストラクタ
    /// </summary>
    /// <param name="log"></param>
    [InjectionConstructor]
    public UcTotalRankListPrintViewModel(ILog log)
    {
        // Log is readonly, so this constructor is its only assignment; Initialize and Dispose both
        // use it.
        Log = log;
    }

    /// <summary>
    /// 初期化
    /// ※ＤＩ終了後に実行させるため<br/>
    /// Unity.InjectionMethod属性を使用 
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {
        Log.Debug($"Method Call Injection : Initialize Called.");
        Init();
    }

    /// <summary>
    /// 初期化メソッド
    /// </summary>
    private void Init()
    {
        // The start day is always shown. When the end day differs, "～" and the end day are
        // appended, so a one-day event shows a single date.
        DayText = BaseInfo.FromDay.ToString("yyyy/MM/dd", CultureInfo.CurrentCulture);
        if (BaseInfo.FromDay != BaseInfo.ToDay)
        {
            DayText += "～" + BaseInfo.ToDay.ToString("yyyy/MM/dd", CultureInfo.CurrentCulture);
        }
        // Any type other than Individual is treated as the team ranking.
        SubTitle = TotalRankListSync.TotalRankDispType == TotalRankDispType.Individual ? "総合順位（個人）" : "総合順位（団体）";
        // The page being printed (ViewToPrint sets it before creating this page's view).
        PageCnt = TotalRankListSync.PageCnt;
        TotalPageCnt = TotalRankListSync.TotalPageCnt;
        // Decides whether the win-rate column is shown, from IsWinRate(true).
        WinRateVisibility = GetLeagueTable.IsWinRate(true);
        GetData();

        SetAction();
    }

    /// <summary>
    /// 印刷データ
    /// </summary>
    private void GetData()
    {
        // データ取得
        int skipCnt = 0;
        // Page 1 skips nothing. With MaxLine 25, page 3 skips (3 − 1) × 25 = 50 rows and takes the
        // next 25, which are positions 51–75 in rank order.
        if (TotalRankListSync.PageCnt > 1)
        {
            skipCnt = (TotalRankListSync.PageCnt - 1) * TotalRankListSync.MaxLine;
        }
        // 表示区分
        var IsTeam = TotalRankListSync.TotalRankDispType == TotalRankDispType.Team;
        // OrderBy is a stable sort, so rows with equal ranks keep the order GetDetailTotal
        // returned. Each page makes its own call and takes its own slice of that order.
        DetailList = GetLeagueTable.GetDetailTotal(IsTeam)
                                 .OrderBy(x => x.Rank)
                                 .Skip(skipCnt)
                                 .Take(TotalRankListSync.MaxLine)
                                 .ToList();
        // Individual games label the second column as affiliation, others as team name.
        TeamNameHeader = BaseInfo.GameType == GameType.Individual ? "所属" : "チーム名";
        Log.Debug($"TotalRnakList GetData End.");
    }


    /// <summary>
    /// 詳細データ（印刷データ）
    /// </summary>
    public List<ILeagueTable> DetailList { get => detailList; private set => SetProperty(ref detailList, value); }
    public string DayText { get => dayText; set => SetProperty(ref dayText, value); }
    public int NumberInBlock { get => numberInBlock; set => SetProperty(ref numberInBlock, value); }
    public int PageCnt { get => pageCnt; set => SetProperty(ref pageCnt, value); }
    public int TotalPageCnt { get => totalPageCnt; set => SetProperty(ref totalPageCnt, value); }
    public string SubTitle { get => subTitle; set => SetProperty(ref subTitle, value); }
    public bool WinRateVisibility { get => winRateVisibility; set => SetProperty(ref winRateVisibility, value); }
    public string TeamNameHeader { get => teamNameHeader; set => SetProperty(ref teamNameHeader, value); }

    /// <summary>
    /// 閉じるコマンド
    /// </summary>
    public DelegateCommand WindowClose => windowClose ??= new DelegateCommand(Dispose);
    /// <summary>
    /// Reached through WindowClose; the only work is the log entry in Dispose(bool).
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }
    /// <summary>
    /// 子Disposeメソッド
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info($"UcTotalRankListPrintViewModel Dispose Called!");
        }
    }

    private void SetAction()
    {
        Log.Debug("");
    }


    /// <summary>
    /// DEBUG:総合順位印刷View（デザイン用）
    /// </summary>
    public UcTotalRankListPrintViewModel()
    {
        // Design-time constructor: it assigns BaseInfo and TotalRankListSync directly, without the
        // container, and Log is never set.
        BaseInfo = new BaseInfo()
        {
            GameType = GameType.Individual,
            GameName = "テスト大会１２３４５"
        };
        TotalRankListSync = new TotalRankListSync()
        {
            TotalRankDispType = TotalRankDispType.Individual
        };
        // Fifteen labels, so listCnt can grow to 15 before name[i - 1] runs past the end.
        string[] name = { "１", "２", "３", "４", "５", "６", "７", "８", "９", "１０", "１１", "１２", "１３", "１４", "１５" };
        var listCnt = 3;
        DetailList = new List<ILeagueTable>();
        // Builds listCnt rows with ranks 1 to listCnt. Because BaseInfo is set to Individual
        // above, each row gets a player name and an affiliation.
        for (int i = 1; i <= listCnt; i++)
        {
            DetailList.Add(new LeagueTable()
            {
                PlayerName = BaseInfo.GameType == GameType.Individual ? "選手ＸＸ" + name[i - 1] + " 名" + name[i - 1] : "団体名ＸＸ" + name[i - 1],
                TeamName = BaseInfo.GameType == GameType.Individual ? "１２３４５６７" : "",
                WinCount = 1,
                LoseCount = 2,
                WinPoint = 9999,
                LosePoint = 9999,
                SumWinCount = 3,
                SumLoseCount = 4,
                Rank = i
            });
        }
    }
}
