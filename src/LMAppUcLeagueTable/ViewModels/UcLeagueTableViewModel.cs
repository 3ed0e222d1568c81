/*
 * Drives the single league-table screen by writing the chosen block, and for team games the chosen
 * order in the team, to a shared block-select sync object. After each change it sets that object's
 * status to ReLoad so its listeners rebuild the table. Unity injects the dependency properties
 * first and then calls Initialize, which fills the block list and the display-category list. The
 * print command either exports to Excel through a resolved export method or renders the table view
 * for print preview, for the current block or for every block. The scale commands step the zoom
 * between fixed bounds, and arriving at this screen loads the table control into its own region.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using log4net;
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcLeagueTable.Models;
using LMAppUcLeagueTable.Properties;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;

namespace LMAppUcLeagueTable.ViewModels;

/// <summary>
/// 個別リーグ表表示 ViewModel
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcLeagueTableViewModel : BindableBase, INavigationAware, IRegionAware, IDisposable
{
    /// <summary>
    /// 画面用ブロック番号List
    /// </summary>
    private List<int> BlockList;

    /// <summary>
    /// プロパティ
    /// </summary>
    private bool dispKbnVisibility;
    private string dispKbn;
    private int dispKbnIdx;
    /// <summary>
    /// Initial zoom; ScaleUp and ScaleDown move it in steps of 0.1 within the bounds their
    /// CanExecute methods check.
    /// </summary>
    private double scaleValue = 0.8;
    private bool excelPrintFlg;

    /// <summary>
    /// コマンド
    /// </summary>
    private DelegateCommand? dispKbnChangeCommand;
    private DelegateCommand<string>? leagueTablePrint;
    private DelegateCommand? scaleUp;
    private DelegateCommand? scaleDown;
    private DelegateCommand? windowClose;

    /// <summary>
    /// DI プロパティ
    /// </summary>
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IAppStatus AppStatus { get; set; }
    [Dependency]
    public IContainerProvider Container { get; set; }
    [Dependency]
    public IRegionManager RegionManager { get; set; }
    [Dependency]
    public IDialogService DialogService { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }
    [Dependency]
    public IBlockSelectSync BlockSelectSync { get; set; }
    [Dependency]
    public IPrintSync PrintSync { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UcLeagueTableViewModel()
    {
        // Init replaces this text from resources only for team games, so in other games this
        // literal stays.
        DispKbn = "表示区分";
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
        // Init runs here rather than in the constructor, because it reads Log, BaseInfo and the
        // sync objects, which are still null while the constructor runs.
        Init();
    }

    /// <summary>
    /// Index 0 is the team total and index n is the nth group, because Init adds them in that
    /// order. DispKbnChangeCommand copies the selected index into OrderInTeam, so this order must
    /// stay. With MemberNum 3 the list has four entries.
    /// </summary>
    public ObservableCollection<string> DispKbnList { get; private set; } = new ObservableCollection<string>();

    /// <summary>
    /// 初期化メソッド
    /// </summary>
    private void Init()
    {
        // Resets the shared sync's all-block flag before this screen loads its first table.
        BlockSelectSync.AllBlockDispFlag = false;

        BlockNameInfos = BlockNameInfoMethod.GetBlockNames();
        // Keeps only the block IDs, in the order GetBlockNames returned them; printing or
        // exporting all blocks walks this list.
        BlockList = BlockNameInfos.Select(x => x.BlockID).ToList();

        // Only team games show the display-category selector; otherwise DispKbnVisibility stays
        // false and DispKbnList stays empty.
        if (BaseInfo.GameType == GameType.Team)
        {
            DispKbnVisibility = true;
            DispKbn = Resources.DispKbn;
            DispKbnList.Add(Resources.DispKbnTeam);
            for (int i = 1; i <= BaseInfo.MemberNum; i++)
            {
                DispKbnList.Add(Resources.DispKbnKumi.StrFormat(i));
            }
            // 0 matches index 0 of DispKbnList (the team total) and the default DispKbnIdx, so the
            // first load and the selector agree.
            BlockSelectSync.OrderInTeam = 0;
        }

        // Start on block 1; setting Status to ReLoad afterwards tells listeners to reload everything
        // with these values.
        BlockSelectSync.BlockID = 1;
        BlockSelectSync.Status = SyncStatus.ReLoad;

        SetAction();
    }

    public bool DispKbnVisibility { get => dispKbnVisibility; set => SetProperty(ref dispKbnVisibility, value); }
    public string DispKbn { get => dispKbn; set => SetProperty(ref dispKbn, value); }
    public int DispKbnIdx { get => dispKbnIdx; set => SetProperty(ref dispKbnIdx, value); }
    public double ScaleValue { get => scaleValue; set => SetProperty(ref scaleValue, value); }
    public bool ExcelPrintFlg { get => excelPrintFlg; set => SetProperty(ref excelPrintFlg, value); }

    /// <summary>
    /// ブロック切替用のブロック名List（表示はBlockNameTypeの名称："A" / "1"）
    /// </summary>
    public List<IBlockNameInfo> BlockNameInfos { get; private set; } = [];
    /// <summary>
    /// Returns a property name, not a value. Alphabet block names use BlockNameText, and any other
    /// BlockNameType uses BlockNameNumeric.
    /// </summary>
    public string BlockNameMember => BaseInfo.BlockNameType == BlockNameType.Alphabet ? nameof(IBlockNameInfo.BlockNameText) : nameof(IBlockNameInfo.BlockNameNumeric);
    /// <summary>
    /// 表示ブロック：変更すると表示中のリーグ表がそのブロックに切り替わる
    /// </summary>
    public int BlockID
    {
        // There is no backing field: reads and writes go straight to the shared sync, and this
        // view model raises no PropertyChanged for BlockID.
        get => BlockSelectSync.BlockID;
        set
        {
            BlockSelectSync.BlockID = value;
            // Every assignment triggers ReLoad, even when the value is unchanged.
            BlockSelectSync.Status = SyncStatus.ReLoad;
        }
    }

    /// <summary>
    /// 表示区分・変更コマンド
    /// </summary>
    public DelegateCommand DispKbnChangeCommand => dispKbnChangeCommand ??= new DelegateCommand(ExecuteDispKbnChangeCommand);
    private void ExecuteDispKbnChangeCommand()
    {
        // Relies on the order of DispKbnList: index 0 is the team total and index n is the nth
        // group.
        BlockSelectSync.OrderInTeam = DispKbnIdx;
        BlockSelectSync.Status = SyncStatus.ReLoad;
    }

    /// <summary>
    /// リーグ表・印刷コマンド
    /// </summary>
    public DelegateCommand<string> LeagueTablePrint => leagueTablePrint ??= new DelegateCommand<string>(ExecuteLeagueTablePrint);
    private void ExecuteLeagueTablePrint(string param)
    {
        if (ExcelPrintFlg)
        {
            // Excel印刷
            var method = Container.Resolve<ILmExcelPrintMethod>();
            var excelParam = Container.Resolve<ILmExcelParam>();
            // A null or empty command parameter means only the block on screen, and any non-empty
            // value means every block in BlockList. The print branch below uses the same rule.
            if (string.IsNullOrEmpty(param))
            {
                excelParam.BlockItems.Add(BlockSelectSync.BlockID);
            }
            else
            {
                excelParam.BlockItems.AddRange(BlockList);
            }
            method.LmExcelParam = excelParam;
            method.OutputPath = method.GetOutputPath();
            // An empty output path ends the command with no export and no message.
            if (method.OutputPath.IsNullOrEmpty()) return;
            // The bool result of running ExcelPrint through ShowDialogRunning picks the info
            // message or the error message.
            if (DialogService.ShowDialogRunning(method.ExcelPrint))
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
            var method = Container.Resolve<IViewToPrint>();
            method.PageMediaSizeName = PageMediaSizeName.ISOA4;
            method.PageOrientation = PageOrientation.Landscape;
            // An assembly-qualified type name ("type, assembly") naming the view that the print
            // service renders for each page.
            method.PrintViewClassName = "LMAppUcLeagueTable.Views.UcLeagueTableControl, LMAppUcLeagueTable";
            // Set before printing so the view being rendered can tell it is in print preview.
            // The user's setting is put back afterwards.
            var printPreview = AppStatus.PrintPreview;
            AppStatus.PrintPreview = true;
            // The tables built for the pages read it (枠印刷).
            PrintSync.Print = true;
            if (string.IsNullOrEmpty(param))
            {
                method.PrintLeagueTable();
            }
            else
            {
                // Printing all blocks can leave the sync on another block, so the block shown
                // before printing is written back afterwards. The write-back does not set ReLoad.
                var blockid = BlockSelectSync.BlockID;
                method.PrintLeagueTable(BlockList);
                BlockSelectSync.BlockID = blockid;
            }
            // Both flags are put back in reverse order once printing returns, on either path.
            PrintSync.Print = false;
            AppStatus.PrintPreview = printPreview;
        }
    }

    /// <summary>
    /// ObservesProperty re-checks CanExecuteScaleUp whenever ScaleValue changes, so the button
    /// disables itself once the limit is reached. From the initial 0.8, two steps reach about 1.0.
    /// </summary>
    public DelegateCommand ScaleUp => scaleUp ??= new DelegateCommand(ExecuteScaleUp, CanExecuteScaleUp).ObservesProperty(() => ScaleValue);
    private void ExecuteScaleUp()
    {
        Log.Info($"ScaleUp Start.");
        ScaleValue += 0.1;
    }
    private bool CanExecuteScaleUp()
    {
        return ScaleValue < 1.0;
    }

    public DelegateCommand ScaleDown => scaleDown ??= new DelegateCommand(ExecuteScaleDown, CanExecuteScaleDown).ObservesProperty(() => ScaleValue);
    private void ExecuteScaleDown()
    {
        Log.Info($"ScaleDown Start.");
        ScaleValue -= 0.1;
    }
    private bool CanExecuteScaleDown()
    {
        // From the initial 0.8, about six steps reach 0.2, after which ScaleDown is disabled.
        return ScaleValue > 0.2;
    }

    /// <summary>
    /// 閉じるコマンド
    /// </summary>
    public DelegateCommand WindowClose => windowClose ??= new DelegateCommand(Dispose);

    public void Dispose()
    {
        Dispose(true);
        // Dispose(true) only writes a log entry, and there is no finalizer work to skip.
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// 子Disposeメソッド
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info($"UcLeagueTableViewModel Dispose Called!");
        }
    }

    private void SetAction()
    {
        Log.Debug("");
    }

    /// <summary>
    /// ナビゲートしたリージョンに来たとき
    /// </summary>
    /// <param name="navigationContext">ナビゲートのコンテキスト</param>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Each arrival at this screen loads UcLeagueTableControl into the region named
        // "LeagueTableControlRegion".
        RegionManager.RequestNavigate("LeagueTableControlRegion", "UcLeagueTableControl");
    }

    /// <summary>
    /// このインスタンスをナビゲーション先として再利用するかどうか
    /// </summary>
    /// <param name="navigationContext">ナビゲートのコンテキスト</param>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning false makes Prism create a new instance for every navigation instead of
        // reusing this one.
        return false;
    }

    /// <summary>
    /// 他のリージョンに移動した時
    /// </summary>
    /// <param name="navigationContext">ナビゲートのコンテキスト</param>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }
}
