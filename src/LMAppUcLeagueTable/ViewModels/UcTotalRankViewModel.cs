/*
 * Shows the overall-ranking screen, which lists individual totals and, in team games, can switch
 * to team totals. The chosen kind is written to the shared total-rank sync object. This view model
 * listens to that object's PropertyChanged and reloads the ranking on every notification, so the
 * same object carries the choice and triggers the reload. Printing either hands the loaded list
 * and headers to the Excel total export, or stores a page count on the sync object and passes it
 * to the print service, whose page views read it. Dispose detaches the handler.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Printing;
using log4net;
using LMAppDialog.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcLeagueTable.Models;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;

namespace LMAppUcLeagueTable.ViewModels;

[RegionMemberLifetime(KeepAlive = false)]
public class UcTotalRankViewModel: BindableBase
{
    /// <summary>
    /// プロパティ
    /// </summary>
    private int dispKbnIdx;
    private string dispKbnItem;
    private List<ILeagueTable> detailList = new List<ILeagueTable>();
    private bool winRateVisibility;
    private bool teamNameVisibility;
    private bool teamPointVisibility;
    private string playerNameHeader;
    private string teamNameHeader;
    private bool excelPrintFlg;

    /// <summary>
    /// コマンド
    /// </summary>
    private DelegateCommand? dispKbnChangeCommand;
    private DelegateCommand? totalRankPrint;
    private DelegateCommand? windowClose;

    /// <summary>
    /// 表示区分（個人／団体で）
    /// </summary>
    public ObservableCollection<string> DispKbnList { get; private set; } = new ObservableCollection<string>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UcTotalRankViewModel()
    {
    }

    /// <summary>
    /// DI プロパティ
    /// </summary>
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IUnityContainer Container { get; set; }
    [Dependency]
    public IDialogService DialogService { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IBlockInfoMethod BlockInfoMethod { get; set; }
    [Dependency]
    public IGetLeagueTable GetLeagueTable { get; set; }
    [Dependency]
    public ILmExcelTotalPrintMethod LmExcelTotalPrintMethod { get; set; }
    [Dependency]
    public ITotalRankListSync TotalRankListSync { get; set; }

    /// <summary>
    /// 初期化
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {
        // Index 0 is always the individual total, and index 1 exists only in team games.
        // ExecuteDispKbnChangeCommand maps index 0 to Individual and any other index to Team.
        DispKbnList.Add("個人総合");
        if (BaseInfo.GameType == GameType.Team)
        {
            DispKbnList.Add("団体総合");
        }
        WinRateVisibility = GetLeagueTable.IsWinRate(true);
        DispKbnItem = DispKbnList[0];
        // GetData reads the ranking kind from the sync object, not from DispKbnItem.
        GetData();

        // Removing the handler before adding it keeps a single subscription even if Initialize
        // runs twice on the same instance, so each change reloads only once.
        TotalRankListSync.PropertyChanged -= TotalRankListSyncPropertyChanged;
        TotalRankListSync.PropertyChanged += TotalRankListSyncPropertyChanged;
    }

    /// <summary>
    /// データ取得
    /// </summary>
    private void GetData()
    {
        // An individual ranking shows the team-name column with the header "選手名". A team ranking
        // shows team points with the header "チーム名".
        TeamNameVisibility = TotalRankListSync.TotalRankDispType == TotalRankDispType.Individual;
        TeamPointVisibility = !TeamNameVisibility;
        PlayerNameHeader = TeamPointVisibility ? "チーム名" : "選手名";
        TeamNameHeader = BaseInfo.GameType == GameType.Individual ? "所属" : "チーム名";
        // 表示区分
        var IsTeam = TotalRankListSync.TotalRankDispType == TotalRankDispType.Team;
        // Unlike the print page, there is no paging: the whole ranking is loaded, sorted by rank.
        DetailList = GetLeagueTable.GetDetailTotal(IsTeam)
                                   .OrderBy(x => x.Rank).ToList();
        Log.Debug($"TotalRnakList GetData End.");
    }

    private void TotalRankListSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Reloads on any property the sync reports, not only TotalRankDispType.
        GetData();
    }

    public int DispKbnIdx { get => dispKbnIdx; set => SetProperty(ref dispKbnIdx, value); }
    public string DispKbnItem { get => dispKbnItem; set => SetProperty(ref dispKbnItem, value); }
    public List<ILeagueTable> DetailList { get => detailList; private set => SetProperty(ref detailList, value); }
    public bool WinRateVisibility { get => winRateVisibility; set => SetProperty(ref winRateVisibility, value); }
    public bool TeamNameVisibility { get => teamNameVisibility; set => SetProperty(ref teamNameVisibility, value); }
    public bool TeamPointVisibility { get => teamPointVisibility; set => SetProperty(ref teamPointVisibility, value); }
    public string PlayerNameHeader { get => playerNameHeader; set => SetProperty(ref playerNameHeader, value); }
    public string TeamNameHeader { get => teamNameHeader; set => SetProperty(ref teamNameHeader, value); }
    public bool ExcelPrintFlg { get => excelPrintFlg; set => SetProperty(ref excelPrintFlg, value); }

    /// <summary>
    /// 表示区分・変更コマンド
    /// </summary>
    public DelegateCommand DispKbnChangeCommand => dispKbnChangeCommand ??= new DelegateCommand(ExecuteDispKbnChangeCommand);
    private void ExecuteDispKbnChangeCommand()
    {
        // Only writes the sync object. The reload happens through the PropertyChanged handler, if
        // the sync raises it.
        TotalRankListSync.TotalRankDispType = DispKbnIdx == 0 ? TotalRankDispType.Individual : TotalRankDispType.Team;
    }

    /// <summary>
    /// 総合順位・印刷コマンド
    /// </summary>
    public DelegateCommand TotalRankPrint => totalRankPrint ??= new DelegateCommand(ExecuteTotalRankPrint);
    private void ExecuteTotalRankPrint()
    {
        if (ExcelPrintFlg)
        {
            // Excel印刷
            LmExcelTotalPrintMethod.TeamNameHeader = TeamNameHeader;
            // The export gets the list already loaded, so the file holds what the screen shows.
            LmExcelTotalPrintMethod.DetailList = DetailList;
            LmExcelTotalPrintMethod.WinRateVisibility = WinRateVisibility;
            LmExcelTotalPrintMethod.OutputPath = LmExcelTotalPrintMethod.GetOutputPath();
            // An empty output path ends the command with no export and no message.
            if (string.IsNullOrEmpty(LmExcelTotalPrintMethod.OutputPath)) return;
            if (DialogService.ShowDialogRunning(LmExcelTotalPrintMethod.ExcelTotalPrint))
            {
                DialogService.ShowMessageInfo("Excel出力が終わりました。");
            }
            else
            {
                DialogService.ShowMessageErr("Excel出力で異常が発生しました。");
            }
        }
        else
        {
            // 印刷・プレビュー
            // 印刷用のページ数計算
            var rowCnt = 0;
            // Individual rows are the block count times 1 in individual games or times MemberNum
            // in team games; for example, 10 blocks with MemberNum 3 give 30 rows. Team rows are
            // just the block count.
            if (TotalRankListSync.TotalRankDispType == TotalRankDispType.Individual)
            {
                // 個人
                rowCnt = BlockInfoMethod.GetBlockInfo(false, false).Count * (BaseInfo.GameType == GameType.Individual ? 1 : BaseInfo.MemberNum);
            }
            else
            {
                // 団体
                rowCnt = BlockInfoMethod.GetBlockInfo(false, false).Count;
            }
            // ページ数計算
            // 25 rows make one page, 26 make two.
            TotalRankListSync.TotalPageCnt = ((rowCnt - 1) / TotalRankListSync.MaxLine) + 1;

            var method = Container.Resolve<IViewToPrint>();
            method.PageMediaSizeName = PageMediaSizeName.ISOA4;
            // Portrait A4, unlike the league table, which prints landscape.
            method.PageOrientation = PageOrientation.Portrait;
            method.PrintViewClassName = "LMAppUcLeagueTable.Views.UcTotalRankListPrint, LMAppUcLeagueTable";
            // The print service gets the sync object itself. Each page's view model reads PageCnt,
            // TotalPageCnt and MaxLine from it to pick its rows.
            method.PrintTotalRankList(TotalRankListSync);
        }
    }

    public DelegateCommand WindowClose => windowClose ??= new DelegateCommand(Dispose);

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
        // Only the managed path does work: it logs the call and detaches the handler.
        if (disposing)
        {
            Log.Info($"Ucxxx Dispose Called!");
            // The sync outlives this screen: detached, it no longer reloads a closed screen.
            TotalRankListSync.PropertyChanged -= TotalRankListSyncPropertyChanged;
        }
    }
}
