/*
 * Lists scheduled matches as rows that can be ticked and printed as cards, one row at a time or as
 * a batch. After injection, Initialize sets the display flags from the base info, turns on the
 * all-blocks flag and loads the list. While the view is navigated to, any change on the block sync
 * reloads it. Ticking rows through the cell click, the all-select command or the select-change
 * command recomputes PrintCnt, and that re-evaluates whether batch printing is allowed. While the
 * referee field has focus, the app's player-select action points at RefreeSelect, which opens a
 * player select dialog and writes the chosen player's name and team into the selected row. Row
 * edits are saved through the list method.
 */
using log4net;
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcVsCard.Properties;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using Unity;

namespace LMAppUcVsCard.ViewModels;

/// <summary>
/// KeepAlive false removes the view from the region when it is navigated away from, so each visit
/// builds a new view model and reloads the list.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcVsCardBatchPrintViewModel : BindableBase, IDisposable, INavigationAware, IRegionAware
{
    /// <summary>
    /// Player IDs returned by the last player select dialog; only the first one is used.
    /// </summary>
    private List<int> selectPlayers;
    private GameType _gameType;
    private IVsCardBatchPrint _selectedItem;
    private ObservableCollection<IVsCardBatchPrint> _vsCardBatchPrints;
    private int _allPrintCnt;
    private int _printCnt;
    private bool _isAllSelected;
    private int _orderInTeamWidth;
    private DelegateCommand<IVsCardBatchPrint> _mouseLeftButtonDown;
    private DelegateCommand _dgRowEditEnding;
    private DelegateCommand _vsCardBatchPrintCommand;
    private DelegateCommand<string> _allSelectCommand;
    private DelegateCommand _selectChangeCommand;
    private DelegateCommand _refreeFocusCommand;
    private DelegateCommand _refreeLostFocusCommand;
    private DelegateCommand windowClose;

    #region Dependency Injection
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IContainerProvider Container { get; set; }
    [Dependency]
    public IDialogService DialogService { get; set; }
    [Dependency]
    public IAppStatus AppStatus { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IVsListMethod VsListMethod { get; set; }
    [Dependency]
    public IPlayerInfoMethod PlayerInfoMethod { get; set; }
    [Dependency]
    public ICardPrint CardPrint { get; set; }
    [Dependency]
    public IBlockSelectSync BlockSelectSync { get; set; }

    /// <summary>
    /// Unity runs this after it has set the [Dependency] properties, so every injected service is
    /// available here.
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {
        Log.Debug("Method Call Injection : Initialize Called.");
        BlockNameTextVisibility = BaseInfo?.BlockNameType == BlockNameType.Alphabet;
        BlockNameNumericVisibility = BaseInfo?.BlockNameType == BlockNameType.Numeric;

        GameType = BaseInfo?.GameType ?? GameType.Individual;
        TablePrefix = BaseInfo.TablePrefix;
        OrderInTeamVisibility = BaseInfo.GameType == GameType.Team;

        // Setting the all-blocks flag before Init makes GetVsList keep every row instead of
        // filtering by BlockSelectSync.BlockID.
        BlockSelectSync.AllBlockDispFlag = true;
        Init();
    }

    private void Init()
    {
        GetVsList();
        // A width of 0 hides the order-in-team column for individual games; every other game type gets 50.
        OrderInTeamWidth = BaseInfo.GameType == GameType.Individual ? 0 : 50;
    }

    /// <summary>
    /// Rebuilds the whole collection rather than editing it, so the grid gets a new ItemsSource and
    /// the counts reset; e.g. 12 scheduled matches give AllPrintCnt 12 and PrintCnt 0.
    /// </summary>
    private void GetVsList()
    {
        // Each row's print action runs ExecutePrintBtnCommand for that row, selected or not.
        List<IVsCardBatchPrint> vsCardBatchPrints = VsListMethod.GetVsListSchedule<IVsCardBatchPrint>();
        vsCardBatchPrints.ForEach(x => x.PrintAction = () => ExecutePrintBtnCommand(x));

        // With a single block shown, rows whose BlockID differs from the sync's BlockID are
        // dropped; e.g. rows in blocks 1, 2 and 1 with BlockID 1 leave two rows.
        if (!BlockSelectSync.AllBlockDispFlag)
        {
            vsCardBatchPrints = vsCardBatchPrints.Where(x => x.BlockID == BlockSelectSync.BlockID).ToList();
        }

        VsCardBatchPrints = new ObservableCollection<IVsCardBatchPrint>(vsCardBatchPrints);
        AllPrintCnt = VsCardBatchPrints.Count;
        PrintCnt = 0;
        // PrintCnt and IsAllSelected are reset whatever Select values the list method returned on
        // the rows.
        IsAllSelected = false;
    }

    /// <summary>
    /// Any property change on the sync, not only a block change, triggers a full reload.
    /// </summary>
    private void BlockSelectSyncPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // 選択競技ブロック変更後の一覧再取得
        GetVsList();
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// These plain properties raise no change notification, so only their values at Initialize
    /// reach bound views.
    /// </summary>
    public string TablePrefix { get; set; }
    public bool OrderInTeamVisibility { get; set; }
    public bool BlockNameTextVisibility { get; set; }
    public bool BlockNameNumericVisibility { get; set; }
    public GameType GameType
    {
        get => _gameType;
        set => SetProperty(ref _gameType, value);
    }
    public IVsCardBatchPrint SelectedItem
    {
        get => _selectedItem;
        set => SetProperty(ref _selectedItem, value);
    }
    public ObservableCollection<IVsCardBatchPrint> VsCardBatchPrints
    {
        get => _vsCardBatchPrints;
        set => SetProperty(ref _vsCardBatchPrints, value);
    }
    public int AllPrintCnt
    {
        get => _allPrintCnt;
        set => SetProperty(ref _allPrintCnt, value);
    }
    public int PrintCnt
    {
        get => _printCnt;
        set => SetProperty(ref _printCnt, value);
    }
    public bool IsAllSelected
    {
        get => _isAllSelected;
        set => SetProperty(ref _isAllSelected, value);
    }
    public int OrderInTeamWidth
    {
        get => _orderInTeamWidth;
        set => SetProperty(ref _orderInTeamWidth, value);
    }
    #endregion;

    #region コマンド
    #region 1セルドラッグ時のIsSelected制御
    public DelegateCommand<IVsCardBatchPrint> MouseLeftButtonDown => _mouseLeftButtonDown ??= new(ExecuteMouseLeftButtonDown);
    /// <summary>
    /// Toggles the row's Select flag on a click in the select cell and then recounts; a null row is
    /// ignored.
    /// </summary>
    private void ExecuteMouseLeftButtonDown(IVsCardBatchPrint vsCard)
    {
        if (vsCard is null)
        {
            return;
        }
        vsCard.Select = !vsCard.Select;
        ExecuteSelectChangeCommand();
    }
    #endregion

    #region RowEdit終了時の処理
    /// <summary>
    /// Saves SelectedItem rather than the edited row, so it depends on the view selecting a row
    /// when it is clicked.
    /// </summary>
    public DelegateCommand DgRowEditEnding => _dgRowEditEnding ??= new(ExecuteDgRowEditEnding);
    private void ExecuteDgRowEditEnding()
    {
        VsListMethod.SaveValue(SelectedItem);
    }
    #endregion

    #region 印刷ボタンクリック時の処理
    /// <summary>
    /// Prints one row from a copy made with the container. Only argument, not-supported and
    /// type-load exceptions become an error dialog; any other exception propagates.
    /// </summary>
    private void ExecutePrintBtnCommand(IVsCardBatchPrint vsCard)
    {
        try
        {
            CardPrint.CardPrintStart(vsCard.CopyData(Container));
        }
        catch (Exception ex) when (ex is ArgumentException
                                      or NotSupportedException
                                      or TypeLoadException)
        {
            DialogService.ShowMessageErr(Resources.VsCardPrintError);
        }
    }
    #endregion

    #region VsCard 一括印刷
    /// <summary>
    /// ObservesProperty re-queries CanExecute whenever PrintCnt changes, so a selection change
    /// reaches the button state only through a path that updates PrintCnt.
    /// </summary>
    public DelegateCommand VsCardBatchPrintCommand => _vsCardBatchPrintCommand ??= new DelegateCommand(ExecuteVsCardBatchPrintCommand, CanVsCardBatchPrintCommand)
                                                                                                   .ObservesProperty(() => PrintCnt);
    private void ExecuteVsCardBatchPrintCommand()
    {
        try
        {
            // Sends every ticked row in list order as a single batch; e.g. 3 ticked rows out of 10
            // pass a list of 3.
            CardPrint.CardPrintStart(VsCardBatchPrints.Where(x => x.Select).Cast<IVsList>().ToList());
        }
        catch (Exception ex) when (ex is ArgumentException
                                      or NotSupportedException
                                      or TypeLoadException)
        {
            DialogService.ShowMessageErr(Resources.VsCardPrintError);
        }
    }
    private bool CanVsCardBatchPrintCommand()
    {
        // Checks Select on the rows directly instead of reading PrintCnt.
        return VsCardBatchPrints.Any(x => x.Select);
    }
    #endregion

    #region 一括選択コマンド
    public DelegateCommand<string> AllSelectCommand => _allSelectCommand ??= new(ExecuteAllSelectCommand);
    /// <summary>
    /// Any parameter other than the exact string "Select", such as "Clear" or null, clears every
    /// row.
    /// </summary>
    private void ExecuteAllSelectCommand(string param)
    {
        foreach (var item in VsCardBatchPrints)
        {
            item.Select = param == "Select";
        }
        ExecuteSelectChangeCommand();
    }
    #endregion

    #region 選択件数変更時の処理
    public DelegateCommand SelectChangeCommand => _selectChangeCommand ??= new(ExecuteSelectChangeCommand);

    private void ExecuteSelectChangeCommand()
    {
        // Recounts from the rows each time instead of incrementing, so the count stays correct
        // however many rows changed.
        PrintCnt = VsCardBatchPrints.Count(x => x.Select);
    }
    #endregion

    #region RefreeFocus Command
    /// <summary>
    /// Focus on the referee cell routes the app-wide player select action here, and losing focus
    /// clears it, so outside that cell the action is null.
    /// </summary>
    public DelegateCommand RefreeFocusCommand => _refreeFocusCommand ??= new(ExecuteRefreeFocusCommand);

    private void ExecuteRefreeFocusCommand()
    {
        // センサーからの選手選択の場合の動作再定義
        AppStatus.PlayerSelectAction.ActionProc = RefreeSelect;
    }

    public DelegateCommand RefreeLostFocusCommand => _refreeLostFocusCommand ??= new(ExecuteRefreeLostFocusCommand);
    private void ExecuteRefreeLostFocusCommand()
    {
        // センサーからの選手選択の場合の動作クリア
        AppStatus.PlayerSelectAction.ActionProc = null;
    }

    /// <summary>
    /// ShowDialog is modal, so the callback has set ret before the check below runs.
    /// </summary>
    private void RefreeSelect()
    {
        DialogParameters parameters = new()
        {
            { "Title", AppStatus.AppName },
            { "SelectMode", PlayerSelectType.One}
        };

        IDialogResult ret = null;
        DialogService.ShowDialog("UcPlayerSelect", parameters,
                 (result) => { ret = result; }
        );
        // Cancel, closing the dialog, or no result at all leaves the row unchanged.
        if (ret == null || ret.Result != ButtonResult.OK)
        {
            return;
        }

        // 結果取得
        selectPlayers = ret.Parameters.GetValue<List<int>>("selectPlayers");
        try
        {
            // Only the first returned ID is looked up, which matches the single-selection mode. A
            // database error shows a message and leaves the row as it was.
            var player = PlayerInfoMethod.GetPlayerInfo(selectPlayers[0]);
            // Trim removes the joining space when a name part is empty; e.g. "" + " " + "A" gives
            // "A".
            SelectedItem.RefreePlayerName = (player.LastNameJ + " " + player.FirstNameJ).Trim();
            SelectedItem.RefreeTeamName = player.HomeName;
        }
        catch (SQLiteException)
        {
            DialogService.ShowMessageErr(Resources.GetPlayerInfoError);
        }
    }
    #endregion

    #region Close Command

    /// <summary>
    /// The view's Unloaded handler executes this command, so Dispose runs when the view is
    /// unloaded; here it only logs.
    /// </summary>
    public DelegateCommand WindowClose => windowClose ??= new DelegateCommand(Dispose);
    public void Dispose()
    {
        // dispose managed resources
        Dispose(true);
        // dispose unmanaged resources
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info("Ucxxx Dispose Called!");
        }
    }
    #endregion

    #region ViewModelBase Members
    /// <summary>
    /// Removing the handler before adding it keeps a single subscription if navigation reaches this
    /// view model more than once.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // 選択競技ブロック変更のイベントハンドラ追加
        BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
        BlockSelectSync.PropertyChanged += BlockSelectSyncPropertyChanged;
    }

    /// <summary>
    /// Returning false makes Prism create a new view for each navigation instead of reusing this
    /// one.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // 選択競技ブロック変更のイベントハンドラ削除
        BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
    }
    #endregion
    #endregion

    public UcVsCardBatchPrintViewModel()
    {
    }
}
