// Shared fixture: a Unity container registered as the program registers it, and a temporary data
// file made by DbConnection.DbCreate from the program's embedded schema and filled as MainWindowViewModel.DataFileNewRtn
// fills it; the dialog service double and the setup steps several tests share.
using System.Text;
using LMApp.Models;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using log4net;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Unity;
using Xunit;

namespace LMApp.Tests;

public sealed class TestData : IDisposable
{
    public UnityContainerExtension Container { get; } = new();

    public string DataFile { get; } = Path.Combine(Path.GetTempPath(), $"lmapp-test-{Guid.NewGuid():N}.db");

    /// <summary>The message DbCreate returned.</summary>
    public string CreateMessage { get; }

    /// <summary>The dialog service the container hands out.</summary>
    public TestDialogs Dialogs { get; } = new();

    /// <summary>An embedded resource of the program, read as DataFileNewRtn / DataFileOpenRtn read it.</summary>
    public static string ProgramResource(string name)
    {
        using var st = new StreamReader(typeof(AppContainer).Assembly.GetManifestResourceStream(name)!, Encoding.UTF8);
        return st.ReadToEnd();
    }

    public TestData(VsMatchInfo? vsMatchInfo = null)
    {
        // The program's own registrations (LMApp.AppContainer, also called by App.RegisterTypes).
        AppContainer.RegisterTypes(Container, new AppArgs(), LogManager.GetLogger(typeof(TestData)));
        if (vsMatchInfo != null) Container.RegisterInstance<VsMatchInfo>(vsMatchInfo);
        Container.RegisterInstance<IDialogService>(Dialogs);

        // DataFileNewRtn: point DbCommon at the file, create it from the script, then fill the start rows.
        Resolve<IDbCommon>().DataSource = DataFile;
        (bool ok, string? msg) = Resolve<IDbConnection>().DbCreate(DataFile, ProgramResource("LMApp.Resources.LM-App-TableCreate.sql"));
        if (!ok) throw new InvalidOperationException(msg);
        CreateMessage = msg!;
        Resolve<IAppStatus>().DataSource = DataFile;
        Resolve<IAppStatusMethod>().Init();
        Resolve<IBaseInfoMethod>().Init();
        Resolve<IBlockSettingMethod>().Init();
        Resolve<ISetsuInfoMethod>().Init();
        Resolve<IVersionMethod>().Init();
        Resolve<IHomeInfoMethod>().Init();
        Resolve<IAppStatusMethod>().GetValue(Resolve<IAppStatus>());
        Resolve<IBaseInfoMethod>().GetBaseInfo(Resolve<IBaseInfo>());
    }

    public T Resolve<T>() => Container.Resolve<T>();

    /// <summary>Opens a dialog's view model as the dialog service opens it; its close goes to callback.</summary>
    public T OpenDialog<T>(IDialogParameters parameters, Action<IDialogResult> callback) where T : IDialogAware
    {
        var vm = Resolve<T>();
        DialogUtilities.InitializeListener(vm, callback);
        vm.OnDialogOpened(parameters);
        return vm;
    }

    /// <summary>
    /// Pattern 1 set to `blocks` blocks of `teams`, its setsu 1..`setsu` used, and the settings confirmed as
    /// the base settings job confirms them (GameInit).
    /// </summary>
    public void Confirm(int blocks, int teams, int setsu)
    {
        var setting = Resolve<IBlockSettingMethod>().GetBlockSettings()[0];
        (setting.BlockNum, setting.TeamNum) = (blocks, teams);
        Resolve<IBlockSettingMethod>().SaveValue(setting);
        foreach (var s in Resolve<ISetsuInfoMethod>().GetSetsuInfo().Where(x => x.Ptn == 1 && x.Setsu <= setsu))
        {
            s.UseFlag = SetsuUseFlagType.Use;
            Resolve<ISetsuInfoMethod>().SaveValue(s);
        }
        Assert.True(Resolve<IGameInit>().GameInitRtn());
    }

    /// <summary>
    /// Players 1..4 (佐藤/鈴木/高橋/田中 太郎, kana names, from 東京/大阪/京都/福岡), each its own team named by the family
    /// name, placed at the slots given (team n at slot n).
    /// </summary>
    public void EnterFourPlayers(params int[] placed)
    {
        string[] kanji = ["佐藤", "鈴木", "高橋", "田中"], kana = ["さとう", "すずき", "たかはし", "たなか"], home = ["東京", "大阪", "京都", "福岡"];
        for (int id = 1; id <= 4; id++)
        {
            var player = Resolve<IPlayerInfo>();
            (player.PlayerID, player.LastNameJ, player.FirstNameJ, player.LastNameK, player.FirstNameK, player.HomeName) = (id, kanji[id - 1], "太郎", kana[id - 1], "たろう", home[id - 1]);
            Resolve<IPlayerInfoMethod>().SaveValue(player);
            var member = Resolve<ITeamMemberInfo>();
            (member.TeamID, member.OrderNum, member.PlayerID) = (id, 1, id);
            Resolve<ITeamMemberInfoMethod>().SaveValue(member);
            var team = Resolve<ITeamInfoMethod>().GetTeamInfo(id);
            team.TeamName = kanji[id - 1];
            Resolve<ITeamInfoMethod>().SaveValue(team);
        }
        Place(placed);
    }

    /// <summary>Team n at slot n (OrderNum) for each slot given.</summary>
    public void Place(params int[] placed)
    {
        foreach (var slot in Resolve<IBlockInfoMethod>().GetBlockInfo().Where(b => placed.Contains(b.OrderNum)))
        {
            slot.TeamID = slot.OrderNum;
            Resolve<IBlockInfoMethod>().SaveValue(slot);
        }
    }

    /// <summary>Teams 1..`teams` named T{team}, each with `members` players (team-1)*members+order named "T{team} m{order}".</summary>
    public void EnterTeams(int teams, int members)
    {
        for (int team = 1; team <= teams; team++)
        {
            var teamInfo = Resolve<ITeamInfoMethod>().GetTeamInfo(team);
            teamInfo.TeamName = $"T{team}";
            Resolve<ITeamInfoMethod>().SaveValue(teamInfo);
            for (int order = 1; order <= members; order++)
            {
                var player = Resolve<IPlayerInfo>();
                (player.PlayerID, player.LastNameJ, player.FirstNameJ) = ((team - 1) * members + order, $"T{team}", $"m{order}");
                Resolve<IPlayerInfoMethod>().SaveValue(player);
                var member = Resolve<ITeamMemberInfo>();
                (member.TeamID, member.OrderNum, member.PlayerID) = (team, order, player.PlayerID);
                Resolve<ITeamMemberInfoMethod>().SaveValue(member);
            }
        }
    }

    /// <summary>As GameStart does: the match list from the VsMatchInfo registered, then two result rows per game.</summary>
    public IVsListMethod MakeMatches()
    {
        var vsListMethod = Resolve<IVsListMethod>();
        vsListMethod.Init(Resolve<IBaseInfo>(), Resolve<IBlockSettingMethod>().GetBlockSettings(), Resolve<VsMatchInfo>().VsMatch, Resolve<ISetsuInfoMethod>().GetSetsuInfo());
        Resolve<IVsResultMethod>().Init(vsListMethod.GetVsList());
        return vsListMethod;
    }

    /// <summary>Round robin of 3: each setsu has one pairing of block slots, the third slot rests.</summary>
    public static VsMatchInfo RoundRobinOfThree() => new()
    {
        VsMatch = new VsMatch
        {
            NumPeople = [new NumberOfPeople
            {
                Num = 3,
                SetsuList = [
                    new Setsu { ID = 1, NoList = [new No { Player1 = 1, Player2 = 2 }] },
                    new Setsu { ID = 2, NoList = [new No { Player1 = 2, Player2 = 3 }] },
                    new Setsu { ID = 3, NoList = [new No { Player1 = 3, Player2 = 1 }] }],
            }],
        },
    };

    public void Dispose()
    {
        Resolve<IDbConnection>().Close();
        Container.Instance.Dispose();
        File.Delete(DataFile);
    }
}

/// <summary>
/// Takes the place of the WPF dialog service: a message box notes its text and is answered from Answers (else OK);
/// any other dialog notes its name and runs what On holds for that name (with none, it throws).
/// </summary>
public sealed class TestDialogs : List<string>, IDialogService
{
    public Queue<ButtonResult> Answers { get; } = new();

    /// <summary>What each dialog does, by name: gets the parameters and the close callback.</summary>
    public Dictionary<string, Action<IDialogParameters, Action<IDialogResult>>> On { get; } = [];

    public TestDialogs() => On["UcMessage"] = (parameters, callback) =>
    {
        Add(parameters.GetValue<string>("Text"));
        callback(new DialogResult(Answers.Count > 0 ? Answers.Dequeue() : ButtonResult.OK));
    };

    /// <summary>Opens the dialog's real view model as the dialog service opens it; press then pushes its buttons.</summary>
    public void Open<T>(string name, TestData d, Action<T> press) where T : IDialogAware =>
        On[name] = (parameters, callback) => press(d.OpenDialog<T>(parameters, callback));

    public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        if (name != "UcMessage") Add(name);
        On[name](parameters, callback);
    }
}
