/*
 * Lets the user tick teams in a dialog and returns their IDs. When the dialog opens,
 * OnDialogOpened reads the title and select mode, then Init loads teams, drops those already in
 * use and sets SelectMax. Selection flags live on each ITeamInfo in TeamDatas. Toggle and
 * select-all commands change them, and only TeamSelectChangeCommand and AllSelectCommand recompute
 * SelectCounts. The filter command reloads through Init before narrowing the list by name, so each
 * filter run starts from the full set. OK checks the count against SelectMax and closes through
 * RequestClose with a List<int> under "selectTeams".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using LMAppDialog;
using LMAppDialog.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Unity;
using LMAppDialog.Properties;  

namespace LMAppDialog.ViewModels;

/// <summary>
/// Implements IDialogAware, so the dialog service calls OnDialogOpened on open and closes the
/// dialog when RequestClose is invoked.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcTeamSelectViewModel : BindableBase, IDialogAware
{
    /// <summary>
    /// Unity fills these [Dependency] properties after construction, so they can be used from
    /// OnDialogOpened onward.
    /// </summary>
    [Dependency] public IDialogService DialogService { get; set; }
    [Dependency] public ILog Log { get; set; }
    [Dependency] public IAppStatus AppStatus { get; set; }
    [Dependency] public IBaseInfo BaseInfo { get; set; }
    [Dependency] public IPlayerInfoMethod PlayerInfoMethod { get; set; }
    [Dependency] public IBlockInfoMethod BlockInfoMethod { get; set; }
    [Dependency] public IVsListMethod VsListMethod { get; set; }
    [Dependency] public ITeamInfoMethod TeamInfoMethod { get; set; }
    [Dependency] public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }

    private string title;
    public string Title
    {
        get { return title; }
        set { SetProperty(ref title, value); }
    }

    /// <summary>
    /// Upper bound on checked teams that OK enforces: 1 when choosing a team to start a match, and
    /// the number of open block slots in block mode.
    /// </summary>
    private int selectMax;
    public int SelectMax
    {
        get { return selectMax; }
        set { SetProperty(ref selectMax, value); }
    }

    /// <summary>
    /// Count of checked teams for display; the single-row mouse and space toggles do not refresh
    /// it.
    /// </summary>
    private int selectCounts;
    public int SelectCounts
    {
        get { return selectCounts; }
        set { SetProperty(ref selectCounts, value); }
    }

    private ObservableCollection<ITeamInfo> teamData;
    public ObservableCollection<ITeamInfo> TeamDatas
    {
        get { return teamData; }
        private set { SetProperty(ref teamData, value); }
    }

    /// <summary>
    /// Current row that the mouse and space toggles flip; when it is null, both toggles do nothing.
    /// </summary>
    private ITeamInfo selectTeamData;
    public ITeamInfo SelectTeamData
    {
        get { return selectTeamData; }
        set { SetProperty(ref selectTeamData, value); }
    }


    private int selectidx;
    public int SelectIdx
    {
        get { return selectidx; }
        set { SetProperty(ref selectidx, value); }
    }

    private bool isAllSelectVisible;
    public bool IsAllSelectVisible
    {
        get { return isAllSelectVisible; }
        set { SetProperty(ref isAllSelectVisible, value); }
    }

    private bool fillterVisibility;
    public bool FillterVisibility
    {
        get { return fillterVisibility; }
        set { SetProperty(ref fillterVisibility, value); }
    }

    /// <summary>
    /// Index 0 keeps the whole list with name input disabled; index 1 enables the name filter that
    /// FillterCommand applies.
    /// </summary>
    public List<string> FillterItemList { get; } = new List<string>
    {
        "（全て）",
        "チーム名",
    };

    private int fillterItemSelectedIndex;
    public int FillterItemSelectedIndex
    {
        get { return fillterItemSelectedIndex; }
        set
        {
            // Any change clears the filter text. Index 0 also resets the match type to prefix
            // (FillterType 1) and disables text input.
            SetProperty(ref fillterItemSelectedIndex, value);
            FillterValue = "";
            if (value == 0)
            {
                FillterType1 = true;
                FillterType2 = false;
                FillterValueEnabled = false;
            }
            else
            {
                FillterValueEnabled = true;
            }
        }
    }

    private string fillterValue;
    public string FillterValue
    {
        get { return fillterValue; }
        set { SetProperty(ref fillterValue, value); }
    }

    private bool fillterValueEnabled;
    public bool FillterValueEnabled
    {
        get { return fillterValueEnabled; }
        set { SetProperty(ref fillterValueEnabled, value); }
    }

    /// <summary>
    /// 1 means prefix match in StringJudg and any other value means substring match. It changes
    /// only when FillterType1 or FillterType2 is set true, so clearing one of them keeps the old
    /// value.
    /// </summary>
    public int FillterType { get; set; }

    public bool FillterType1
    {
        get
        {
            return fillterType1;
        }
        set
        {
            SetProperty(ref fillterType1, value);
            if (value) FillterType = 1;
        }
    }

    public bool FillterType2
    {
        get
        {
            return fillterType2;
        }
        set
        {
            SetProperty(ref fillterType2, value);
            if (value) FillterType = 2;
        }
    }

    public DialogCloseListener RequestClose { get; }

    private PlayerSelectType SelectMode { get; set; }
    private bool fillterType1;
    private bool fillterType2;

    public bool CanCloseDialog() { return true; }

    public void OnDialogClosed()
    {
    }

    public void OnDialogOpened(IDialogParameters parameters)
    {
        // Both parameters are optional; without SelectMode the property keeps its default value.
        Log.Info("UcTeamSelect Open.");
        if (parameters != null && parameters.ContainsKey("Title"))
        {
            Title = parameters.GetValue<string>("Title");
        }
        if (parameters != null && parameters.ContainsKey("SelectMode"))
        {
            SelectMode = parameters.GetValue<PlayerSelectType>("SelectMode");
        }

        Init();

        // Select-all is hidden in match mode, where only one team may be returned.
        IsAllSelectVisible = SelectMode != PlayerSelectType.One; 
    }

    private void Init()
    {
        try
        {
            switch (SelectMode)
            {
                case PlayerSelectType.One:
                    {
                        TeamDatas = new(TeamInfoMethod.GetTeamInfos());
                        FillterVisibility = true;
                        SelectMax = 1;
                        var ret = GetVsListGameStart();
                        // GetResult blocks until the started-game list is read. Every team on either
                        // side of a started match is then removed, so a team already playing
                        // cannot be picked.
                        ret.GetAwaiter().GetResult();
                        foreach (var vslist in ret.Result)
                        {
                            TeamDatas.Remove(TeamDatas.FirstOrDefault(x => x.TeamID == vslist.LeftTeamID));
                            TeamDatas.Remove(TeamDatas.FirstOrDefault(x => x.TeamID == vslist.RightTeamID));
                        }
                        break;
                    }
                case PlayerSelectType.AutoSet:
                    {
                        TeamDatas = new(TeamInfoMethod.GetTeamInfos());
                        // Teams already assigned to a block are removed. The block list is kept
                        // because its unassigned entries give SelectMax.
                        var blocks = BlockInfoMethod.GetBlockInfo().OrderBy(x => x.TeamID).ToList();
                        foreach (var blockInfo in blocks)
                        {
                            TeamDatas.Remove(TeamDatas.FirstOrDefault(x => x.TeamID == blockInfo.TeamID));
                        }
                        // When the league has a playoff, only teams flagged as playoff targets
                        // stay in the list.
                        if (BaseInfo.Playoff == PlayoffType.Yes)
                        {
                            foreach (var teamData in TeamDatas.ToArray())
                            {
                                if (teamData.Playoff != PlayoffTarget.Target)
                                {
                                    TeamDatas.Remove(teamData);
                                }
                            }
                        }

                        // Example: block entries with TeamIDs TeamNotSet, TeamNotSet and 5 give
                        // SelectMax 2, so at most two teams can fill the open slots.
                        SelectMax = blocks.Count(x => x.TeamID == Consts.TeamNotSet);
                        break;
                    }
            }
        }
        catch (SQLiteException)
        {
            // A database error during loading shows the data-error message and closes with Abort.
            // FillterCommand also runs Init, so the same can happen while filtering.
            DialogService.ShowMessage(Resources.DataError, AppStatus.AppName, MsgIconType.Error, MsgButtonType.OK);
            RequestClose.Invoke(new DialogResult(ButtonResult.Abort));
        }
    }

    private DelegateCommand cancelCommand;
    public DelegateCommand CancelCommand => cancelCommand ??= new DelegateCommand(ExecuteCancelCommand);

    private void ExecuteCancelCommand()
    {
        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
    }

    private DelegateCommand okCommand;
    public DelegateCommand OkCommand =>
        okCommand ??= new DelegateCommand(ExecuteOkCommand, CanExecuteOkCommand);

    void ExecuteOkCommand()
    {
        // Example: with SelectMax 2, three checked rows stop at the second message and the dialog
        // stays open; zero checked rows stop at the first.
        var selCounts = TeamDatas.Count(x => x.TeamSelect);
        if (selCounts == 0)
        {
            DialogService.ShowMessage("選択されていません。", AppStatus.AppName, MsgIconType.Exclamation, MsgButtonType.OK);
            return;
        }
        else if (selCounts > SelectMax)
        {
            DialogService.ShowMessage("選択可能人数を超えています。", AppStatus.AppName, MsgIconType.Exclamation, MsgButtonType.OK);
            return;
        }

        var dialogResult = new DialogResult(ButtonResult.OK);
        // IDs are added in list order, which is the order in which TeamDatas was loaded and
        // filtered.
        List<int> SelectTeamids = new();
        foreach (var teamData in TeamDatas)
        {
            if (teamData.TeamSelect)
            {
                SelectTeamids.Add(teamData.TeamID);
            }
        }
        dialogResult.Parameters.Add("selectTeams", SelectTeamids);
        RequestClose.Invoke(dialogResult);
    }

    private bool CanExecuteOkCommand()
    {
        return true;
    }

    private DelegateCommand<string> allSelectCommand;
    public DelegateCommand<string> AllSelectCommand =>
        allSelectCommand ??= new DelegateCommand<string>(ExecuteAllSelectCommand);

    void ExecuteAllSelectCommand(string param)
    {
        foreach (var teamData in TeamDatas)
        {
            // The parameter "Select" checks every row and any other string clears them all; the
            // count is refreshed afterwards.
            teamData.TeamSelect = param == "Select";
        }
        ExecuteTeamSelectChangeCommand();
    }


    private DelegateCommand mouseLeftButtonDown;
    public DelegateCommand MouseLeftButtonDown =>
        mouseLeftButtonDown ??= new DelegateCommand(ExecuteMouseLeftButtonDown);

    void ExecuteMouseLeftButtonDown()
    {
        if (SelectTeamData == null) { return; }

        // Flips only this row's flag; SelectCounts is not recounted here.
        SelectTeamData.TeamSelect = !SelectTeamData.TeamSelect;
    }


    private DelegateCommand spaceKeyEvents;
    public DelegateCommand SpaceKeyEvents =>
        spaceKeyEvents ??= new DelegateCommand(ExecuteSpaceKeyInputEvent);

    void ExecuteSpaceKeyInputEvent()
    {
        if (SelectTeamData == null) { return; }
        SelectTeamData.TeamSelect = !SelectTeamData.TeamSelect;
    }

    private DelegateCommand teamSelectChangeCommand;
    public DelegateCommand TeamSelectChangeCommand =>
        teamSelectChangeCommand ??= new DelegateCommand(ExecuteTeamSelectChangeCommand);

    void ExecuteTeamSelectChangeCommand()
    {
        SelectCounts = TeamDatas.Count(x => x.TeamSelect);
    }

    private DelegateCommand fillterCommand;
    public DelegateCommand FillterCommand =>
        fillterCommand ??= new DelegateCommand(ExecuteFillterCommand);

    private void ExecuteFillterCommand()
    {
        // Init replaces TeamDatas with a fresh list, which restores rows an earlier filter
        // removed. Index 1 then removes names that fail StringJudg. ToArray materialises the lazy
        // query, so the collection is not changed while it is being enumerated.
        Init();
        IEnumerable<ITeamInfo> fillteredTeamInfo = null;
        switch (FillterItemSelectedIndex)
        {
            case 1:
                fillteredTeamInfo = TeamDatas.Where(x => !StringJudg(FillterType, x.TeamName));
                break;
            default:
                break;
        }

        if (fillteredTeamInfo == null) return;

        foreach (var data in fillteredTeamInfo.ToArray())
        {
            TeamDatas.Remove(data);
        }
    }

    private bool StringJudg(int fillterCase, string val)
    {
        var ret = false;
        // Matching is ordinal and case-sensitive. Example: with the text "ta", type 1 keeps
        // "tango" and drops "Beta", while type 2 keeps both. With empty text only null or empty
        // names match, so filtering on empty text removes every named team.
        if (!string.IsNullOrEmpty(FillterValue))
        {
            switch (fillterCase)
            {
                case 1:
                    ret = val?.StartsWith(FillterValue, StringComparison.Ordinal) ?? false;
                    break;
                default:
                    ret = val?.Contains(FillterValue, StringComparison.Ordinal) ?? false;
                    break;
            }
        }
        else
        {
            ret = string.IsNullOrEmpty(val);
        }
        return ret;
    }
    /// <summary>
    /// Reads the match list on a thread-pool thread and keeps matches with status GameStart; it
    /// does not resume on the UI thread, which Init's GetResult blocks. Failures are logged and rethrown.
    /// </summary>
    private async Task<ObservableCollection<IVsList>> GetVsListGameStart()
    {
        try
        {
            return new ObservableCollection<IVsList>(
                await Task.Run(() => VsListMethod.GetVsList()
                    .Where(x => x.Status == StatusType.GameStart)
                    .ToList())
                .ConfigureAwait(false));
        }
        catch (Exception e)
        {
            Log.Error(e);
            throw;
        }
    }
}
