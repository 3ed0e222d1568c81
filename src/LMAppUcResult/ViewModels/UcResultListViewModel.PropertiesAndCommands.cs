/*
 * Shows the selected block's finished-match results as cards, with counts and a completion rate,
 * and lets the user edit or cancel a result through a detail dialog. Unity sets the [Dependency]
 * properties and then calls Initialize, so Init can use BaseInfo, BlockSelectSync and the method
 * services. Init loads the list and subscribes to BlockSelectSync, and Dispose, which WindowClose
 * also runs, unsubscribes. A card click or a match-number search opens the detail dialog, and an
 * OK goes to the update or the cancellation path. Each path saves the match and both side results
 * in one database transaction, and the list is then reloaded.
 */
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using LMAppUcResult.Properties;
using log4net;
using MyLog4Net.Extentions;
using Prism.Commands;
using Prism.Common;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows.Media;
using Unity;

namespace LMAppUcResult.ViewModels;

/// <summary>
/// 試合結果一覧ViewModel
/// </summary>
public partial class UcResultListViewModel : BindableBase, IDisposable
{
    private ObservableCollection<IVsList> vsLists = [];
    /// <summary>
    /// Player ids returned by the last player-select dialog; only the first one is read.
    /// </summary>
    private List<int>? selectPlayers;
    private IVsList? selectedItem;
    private string? blockName;
    private Brush? resultWiner;
    private Brush? resultLoser;
    private string? searchMatchNumber;
    private int endGameCount;
    private int gameTotalCount;
    private double compRate;
    private DelegateCommand? refreeFocusCommand;
    private DelegateCommand? refreeLostFocusCommand;
    private DelegateCommand? windowClose;
    private DelegateCommand? searchMatchCommand;
    /// <summary>
    /// Set by ExecuteCardClickCommand and kept true until 300 ms after the dialog closes.
    /// </summary>
    private bool isDialogOpen;
    private DelegateCommand<IVsList>? cardClickCommand;

    [Dependency]
    public ILog Log { get; set; } = null!;

    [Dependency]
    public IContainerProvider Container { get; set; } = null!;

    [Dependency]
    public IDbConnection DbConnection { get; set; } = null!;

    [Dependency]
    public IDialogService DialogService { get; set; } = null!;

    [Dependency]
    public IBaseInfo BaseInfo { get; set; } = null!;

    [Dependency]
    public AppSettings AppSettings { get; set; } = null!;

    [Dependency]
    public IVsListMethod VsListMethod { get; set; } = null!;

    [Dependency]
    public IVsResultMethod VsResultMethod { get; set; } = null!;

    [Dependency]
    public IBlockNameInfoMethod BlockNameInfoMethod { get; set; } = null!;

    [Dependency]
    public IPlayerInfoMethod PlayerInfoMethod { get; set; } = null!;

    [Dependency]
    public IAppStatus AppStatus { get; set; } = null!;

    [Dependency]
    public IBlockSelectSync BlockSelectSync { get; set; } = null!;

    [InjectionMethod]
    public void Initialize()
    {
        Log.Debug("Method Call Injection : Initialize Called.");
        // Falls back to Individual when BaseInfo was not injected.
        GameType = BaseInfo?.GameType ?? GameType.Individual;
        Init();
    }

    public UcResultListViewModel()
    {
    }

    private void Init()
    {
        TablePrefix = BaseInfo.TablePrefix;
        // Team games show the order-in-team column, and every other game type hides it.
        OrderInTeamVisibility = BaseInfo.GameType == GameType.Team;
        GetBlockName();
        // GetVsList is async void, so Init goes on to the settings and the subscription before the
        // list has loaded.
        GetVsList();
        SetAction();
        // Replaces the injected AppSettings with the settings that are read here, so the two
        // brushes below use the stored colours.
        AppSettings = Consts.ReadSettings(Log);
        ResultWiner = AppSettings.ColorSettings.ResultWinerBackGroundColor.GetSolidColorBrush();
        ResultLoser = AppSettings.ColorSettings.ResultLoserBackGroundColor.GetSolidColorBrush();

        // Removing the handler before adding it keeps a single subscription if Init runs again.
        BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
        BlockSelectSync.PropertyChanged += BlockSelectSyncPropertyChanged;
    }

    private async void GetVsList()
    {
        // Copies the query result into a new collection; assigning VsLists raises PropertyChanged,
        // so bound views pick up the new list.
        VsLists = new(await GetVsListResult());
        EndGameCount = VsLists.Count;
        // The total counts every match of the block, while EndGameCount counts only the result list.
        // Both are taken on every load, so the rate follows corrections, cancellations and block changes.
        GameTotalCount = VsListMethod.GetVsList(BlockSelectSync.BlockID).Count;
        // For example, 12 results out of 40 matches give 0.3; with no matches the rate is 0 rather
        // than the NaN that 0/0 would give.
        CompRate = (GameTotalCount > 0) ? ((double)EndGameCount / GameTotalCount) : 0;
    }

    /// <summary>
    /// 試合結果リストビュー
    /// </summary>
    public ICollectionView? VlistsView { get; set; }

    /// <summary>
    /// 試合結果リスト
    /// </summary>
    public ObservableCollection<IVsList> VsLists
    {
        get => vsLists;
        // Only GetVsList replaces the collection, and it replaces it as a whole.
        private set => SetProperty(ref vsLists, value);
    }

    /// <summary>
    /// 選択Item
    /// </summary>
    public IVsList? SelectedItem
    {
        get => selectedItem;
        set => SetProperty(ref selectedItem, value);
    }

    public GameType GameType { get; set; }

    /// <summary>
    /// ブロック名
    /// </summary>
    public string? BlockName
    {
        get => blockName;
        set => SetProperty(ref blockName, value);
    }

    public string? TablePrefix { get; set; }

    public bool OrderInTeamVisibility { get; set; }

    public Brush? ResultWiner
    {
        get => resultWiner;
        set => SetProperty(ref resultWiner, value);
    }

    public Brush? ResultLoser
    {
        get => resultLoser;
        set => SetProperty(ref resultLoser, value);
    }

    /// <summary>
    /// 検索対象の試合番号
    /// </summary>
    public string? SearchMatchNumber
    {
        get => searchMatchNumber;
        set => SetProperty(ref searchMatchNumber, value);
    }

    /// <summary>
    /// 終了試合数
    /// </summary>
    public int EndGameCount
    {
        get => endGameCount;
        set => SetProperty(ref endGameCount, value);
    }

    /// <summary>
    /// 試合総数
    /// </summary>
    public int GameTotalCount
    {
        get => gameTotalCount;
        set => SetProperty(ref gameTotalCount, value);
    }

    /// <summary>
    /// 終了試合と試合数の割合
    /// </summary>
    public double CompRate
    {
        get => compRate;
        set => SetProperty(ref compRate, value);
    }

    /// <summary>
    /// 試合情報と試合結果の更新処理
    /// </summary>
    private bool ExecuteRowEditEndingCommand(IVsList? vsList)
    {
        if (vsList is null) return false;

        List<IVsResult> vsResults =
        [
            vsList.LeftResult,
            vsList.RightResult,
        ];

        if (vsResults.Any(x => x.HasErrors)) return false;

        try
        {
            DbConnection.BeginTransaction();

            // 試合データ更新
            VsListMethod.SaveValue(vsList);
            Log.Info(Resources.LogVsListSaveOK);

            IVsResult left = vsList.LeftResult;
            IVsResult right = vsList.RightResult;

            // チーム情報の場合は対戦結果更新
            if (BaseInfo.UseClass == UseClassType.Use)
            {
                // Each side is judged alone: it wins only when its points equal its WinPoint, so
                // both can be Win or both Lose; for example, 11 of 11 is Win and 9 of 11 is Lose.
                left.Result =  (left.Point == left.WinPoint) ? ResultType.Win : ResultType.Lose;
                right.Result = (right.Point == right.WinPoint) ? ResultType.Win : ResultType.Lose;
            }
            else
            {
                // Higher points win; a tie such as 3 to 3 falls to the else branch and makes the
                // right side the winner.
                if (left.Point > right.Point)
                {
                    left.Result = ResultType.Win;
                    right.Result = ResultType.Lose;
                }
                else
                {
                    left.Result = ResultType.Lose;
                    right.Result = ResultType.Win;
                }
            }

            // 試合結果更新
            vsResults.ForEach(x =>
            {
                // The outcomes are set after the match row is saved and before the results are
                // saved, so the stored results carry the outcome decided above.
                VsResultMethod.SaveValue(x);
            });
            Log.Info(Resources.LogVsResultSaveOk);

            DbConnection.Commit();
            return true;
        }
        catch (SQLiteException ex) 
        {
            Log.Error(ex);

            // Also undoes the match save, since both were written in the same transaction; only
            // SQLite errors are caught here.
            DbConnection.RollBack();

            DialogService.ShowMessageErr(Resources.SaveError);
            return false;
        }
    }

    public DelegateCommand RefreeFocusCommand =>
        refreeFocusCommand ??= new DelegateCommand(ExecuteRefreeFocusCommand);

    private void ExecuteRefreeFocusCommand()
    {
        // While the referee field has focus, the shared player-select action runs RefreeSelect;
        // the lost-focus command clears it again.
        AppStatus.PlayerSelectAction.ActionProc = RefreeSelect;
    }

    private void RefreeSelect()
    {
        // SelectMode One asks the dialog for a single player.
        DialogParameters parameters = new()
        {
            { "Title", AppStatus.AppName },
            { "SelectMode", PlayerSelectType.One },

        };

        IDialogResult? ret = null;
        DialogService.ShowDialog("UcPlayerSelect", parameters, r => { ret = r; });

        // A cancelled dialog, or no callback result, leaves the referee unchanged.
        if (ret is null || ret.Result != ButtonResult.OK) return;

        selectPlayers = ret.Parameters.GetValue<List<int>>("selectPlayers");
        try
        {
            // Only the first selected player is used. The name is family name first, as the other
            // lists build it, and trimmed so a missing part leaves no stray space, e.g. "A" and "" give "A".
            var playerInfo = PlayerInfoMethod.GetPlayerInfo(selectPlayers[0]);
            SelectedItem!.RefreePlayerName = $"{playerInfo.LastNameJ} {playerInfo.FirstNameJ}".Trim();
            SelectedItem.RefreeTeamName = playerInfo.HomeName;
        }
        catch (SQLiteException)
        {
            // The error comes from GetPlayerInfo before either assignment, so the referee fields
            // keep their old values.
            DialogService.ShowMessageErr(Resources.GetPlayerInfoError);
            return;
        }
    }

    public DelegateCommand RefreeLostFocusCommand =>
        refreeLostFocusCommand ??= new DelegateCommand(ExecuteRefreeLostFocusCommand);

    private void ExecuteRefreeLostFocusCommand()
    {
        // Clearing the action stops player selection from writing into this view model's row.
        AppStatus.PlayerSelectAction.ActionProc = null;
    }


    private void ExecuteGameTorikeshiBtnCommand()
    {
        // Works on SelectedItem; the detail dialog's OK path calls this without passing its card,
        // so the row cancelled is whichever one is selected then.
        if (SelectedItem is null) return;

        // 結果をキャンセルしますか？
        var btnRet = DialogService.ShowMessageQuestion(Resources.CancellationOfResults);
        // The question offers OK and Cancel: anything but OK stops here.
        if(btnRet.Result != ButtonResult.OK) return;    // [Cancelの場合]

        // The match goes back to the schedule, not started.
        SelectedItem.Status = StatusType.NotStart;

        // 台番号、主審などをクリア
        SelectedItem.TableNo = null;
        SelectedItem.RefreePlayerName = null;
        SelectedItem.RefreeTeamName = null;

        try
        {
            // The match and both results are saved in one transaction, so a database error leaves
            // none of them saved; the reload below then shows the stored result again.
            DbConnection.BeginTransaction();

            // Saves the match.
            VsListMethod.SaveValue(SelectedItem);

            List<IVsResult> vsResults =
            [
                SelectedItem.LeftResult, 
                SelectedItem.RightResult, 
            ];

            // Both sides get the same reset, with no points and an Invalid result.
            foreach (var vsResult in vsResults)
            {
                // 対戦結果から得点を初期化（DBはNullにならないため）
                vsResult.Point = null;

                // 勝者情報を初期化
                vsResult.Result = ResultType.Invalid;

                // 試合結果データを保存
                VsResultMethod.SaveValue(vsResult);
            }

            DbConnection.Commit();
        }
        catch (SQLiteException ex)
        {
            Log.Error(ex);
            DbConnection.RollBack();
            DialogService.ShowMessageErr(Resources.SaveError);
        }

        // 試合結果リスト更新
        GetVsList();
    }

    public DelegateCommand WindowClose =>
        windowClose ??= new DelegateCommand(Dispose);

    /// <summary>
    /// Disposing only detaches the BlockSelectSync handler; the WindowClose command runs this same
    /// method.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info("UcResultListViewModel Dispose Called!");
            BlockSelectSync.PropertyChanged -= BlockSelectSyncPropertyChanged;
        }
    }

    /// <summary>
    /// 試合番号検索コマンド
    /// </summary>
    public DelegateCommand SearchMatchCommand =>
        searchMatchCommand ??= new DelegateCommand(ExecuteSearchMatchCommand);

    /// <summary>
    /// 試合番号検索処理
    /// </summary>
    void ExecuteSearchMatchCommand()
    {
        Log.MethodStartLog(nameof(ExecuteSearchMatchCommand));

        // Blank or whitespace-only text does nothing.
        if (string.IsNullOrWhiteSpace(SearchMatchNumber)) return;

        // 検索対象の試合を検索
        var item = VsLists.FirstOrDefault(x => x.GameNo.ToString() == SearchMatchNumber);
        // The text must equal GameNo.ToString() exactly, and only loaded results are searched, so
        // "07" or " 7" does not find match 7, and neither does a match missing from the result
        // list.
        if(item is not null)
        {
            // The found card is selected first because a cancellation from the dialog works on
            // SelectedItem.
            SelectedItem = item;

            // 詳細ダイアログ表示
            ExecuteCardClickCommand(SelectedItem);
            return;
        }

        // 検索対象が無い場合、Dialog表示
        DialogService.ShowMessageExclamation(Resources.NoSearchMatch);
    }

    /// <summary>
    /// 試合行情報Click処理Command
    /// </summary>
    public DelegateCommand<IVsList> CardClickCommand =>
        cardClickCommand ??= new DelegateCommand<IVsList>(ExecuteCardClickCommand);

    /// <summary>
    /// 試合情報ダイアログ表示Command
    /// </summary>
    void ExecuteCardClickCommand(IVsList? gameResult)
    {
        Log.MethodStartLog(nameof(ExecuteCardClickCommand));

        // Repeated clicks are ignored while a dialog is open. The flag is cleared inside the
        // dialog callback, or in the catch when the dialog fails to open.
        if (isDialogOpen) return;
        // A null card is ignored before the flag is set, so it cannot block later clicks.
        if (gameResult is null) return;

        isDialogOpen = true;

        Log.Info("ExecuteGameResultDetail via MouseUp Start.");
        try
        {
            DialogParameters parameters = new()
            {
                { "Title", "試合情報詳細画面" },
                { "TablePrefix", BaseInfo.TablePrefix },
                { "GameResult", gameResult },
            };

            // 表示
            DialogService.ShowDialog("UcResultCardFormatItemDetail", parameters, async dgRet =>
            {
                // Runs when the dialog closes; whatever button was pressed, the list is reloaded
                // and the flag is cleared.
                Log.Info($"Result : {dgRet.Result}");
                if (dgRet.Result == ButtonResult.OK)
                {
                    // Any OK whose MethodType is not Update is handled as a cancellation.
                    var methodType = dgRet.Parameters.GetValue<GameResultMethodType>("MethodType");
                    Log.Info($"methodType : {methodType}");

                    // 試合情報更新実行
                    if (methodType == GameResultMethodType.Update) ExecuteRowEditEndingCommand(gameResult);
                    // 試合結果取消情報更新実行
                    else ExecuteGameTorikeshiBtnCommand();
                }

                // 試合結果リスト更新
                GetVsList();

                // Keeps the flag set for 300 ms after the close, so clicks that arrive right then
                // are still ignored.
                await Task.Delay(300);

                // ダイアログ起動可能
                isDialogOpen = false;
            });
        }
        catch (Exception ex)
        {
            Log.Error("試合結果詳細ダイアログの起動に失敗しました。", ex);
            // The callback never runs, so the flag is cleared here or no card opens again.
            isDialogOpen = false;
        }
    }

    private void SetAction()
    {
        // Writes an empty debug log entry and nothing else.
        Log.Debug(string.Empty);
    }
}
