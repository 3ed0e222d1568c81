// Dialogs (007): the select dialogs' modes over a temporary data file, their refusal past SelectMax and their
// playoff filter, their close on a database error while opening, and the running dialog's result.
using LMApp.Models;
using LMAppDialog.ViewModels;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Prism.Dialogs;
using Prism.Ioc;
using Xunit;

namespace LMApp.Tests;

public class DialogTests
{
    /// <summary>Takes the place of the WPF dialog service for the message boxes the select dialogs show.</summary>
    sealed class ShownMessages : List<string>, IDialogService
    {
        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            Add(parameters.GetValue<string>("Text"));
            callback(new DialogResult(ButtonResult.OK));
        }
    }

    /// <summary>A UI thread busy in a Wait: what it is posted never runs.</summary>
    sealed class BusyUiContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) { }
    }

    /// <summary>
    /// An individual game of one block of 4, confirmed as the base settings job does, with players 1..4
    /// (each its own team, 姓 in kanji 佐藤/鈴木/高橋/田中) placed at the given slots.
    /// </summary>
    static (TestData data, ShownMessages messages) Tournament(params int[] placed)
    {
        var d = new TestData();
        var messages = new ShownMessages();
        d.Container.RegisterInstance<IDialogService>(messages);
        var setting = d.Resolve<IBlockSettingMethod>().GetBlockSettings()[0];
        setting.BlockNum = 1;
        setting.TeamNum = 4;
        d.Resolve<IBlockSettingMethod>().SaveValue(setting);
        Assert.True(d.Resolve<IGameInit>().GameInitRtn());

        string[] kanji = ["佐藤", "鈴木", "高橋", "田中"], kana = ["さとう", "すずき", "たかはし", "たなか"];
        for (int id = 1; id <= 4; id++)
        {
            var player = d.Resolve<IPlayerInfo>();
            (player.PlayerID, player.LastNameJ, player.FirstNameJ, player.LastNameK, player.FirstNameK) = (id, kanji[id - 1], "太郎", kana[id - 1], "たろう");
            d.Resolve<IPlayerInfoMethod>().SaveValue(player);
            var member = d.Resolve<ITeamMemberInfo>();
            (member.TeamID, member.OrderNum, member.PlayerID) = (id, 1, id);
            d.Resolve<ITeamMemberInfoMethod>().SaveValue(member);
            var team = d.Resolve<ITeamInfoMethod>().GetTeamInfo(id);
            team.TeamName = kanji[id - 1];
            d.Resolve<ITeamInfoMethod>().SaveValue(team);
        }
        foreach (var slot in d.Resolve<IBlockInfoMethod>().GetBlockInfo().Where(b => placed.Contains(b.OrderNum)))
        {
            slot.TeamID = slot.OrderNum;
            d.Resolve<IBlockInfoMethod>().SaveValue(slot);
        }
        return (d, messages);
    }

    /// <summary>The match list of setsu 1 (1-2, 3-4) made as the game start makes it, with 1-2 started.</summary>
    static void StartFirstMatch(TestData d)
    {
        var setsu = d.Resolve<ISetsuInfoMethod>().GetSetsuInfo().First(s => s.Ptn == 1 && s.Setsu == 1);
        setsu.UseFlag = SetsuUseFlagType.Use;
        d.Resolve<ISetsuInfoMethod>().SaveValue(setsu);
        var vsMatch = new VsMatch
        {
            NumPeople = [new NumberOfPeople { Num = 4, SetsuList = [new Setsu { ID = 1, NoList = [new No { Player1 = 1, Player2 = 2 }, new No { Player1 = 3, Player2 = 4 }] }] }],
        };
        var vsListMethod = d.Resolve<IVsListMethod>();
        vsListMethod.Init(d.Resolve<IBaseInfo>(), d.Resolve<IBlockSettingMethod>().GetBlockSettings(), vsMatch, d.Resolve<ISetsuInfoMethod>().GetSetsuInfo());
        var match = vsListMethod.GetVsList().Single(v => v.LeftTeamID == 1);
        match.Status = StatusType.GameStart;
        vsListMethod.SaveValue(match);
    }

    static T Open<T>(TestData d, PlayerSelectType mode, List<IDialogResult> closed) where T : IDialogAware
    {
        var vm = d.Resolve<T>();
        DialogUtilities.InitializeListener(vm, closed.Add);
        vm.OnDialogOpened(new DialogParameters { { "Title", "LM" }, { "SelectMode", mode } });
        return vm;
    }

    [Fact]
    public void OneMode_LeavesOutWhoIsPlaying_AndTakesOnlyOne()
    {
        var (d, messages) = Tournament(1, 2, 3, 4);
        using var _ = d;
        StartFirstMatch(d);

        // The referee pickers of 003 and 005.
        var closed = new List<IDialogResult>();
        var players = Open<UcPlayerSelectViewModel>(d, PlayerSelectType.One, closed);
        Assert.Equal([3, 4], players.PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal(1, players.SelectMax);
        foreach (var p in players.PlayerDatas) p.PlayerSelect = true;
        players.OkCommand.Execute();
        Assert.Empty(closed);
        Assert.Equal("選択可能人数を超えています。", messages.Last());

        // The kanji family-name filter reads the kanji field.
        players.FillterItemSelectedIndex = players.FillterItemList.IndexOf("姓（漢字）");
        players.FillterValue = "高";
        players.FillterCommand.Execute();
        var chosen = Assert.Single(players.PlayerDatas);
        chosen.PlayerSelect = true;
        players.OkCommand.Execute();
        Assert.Equal(ButtonResult.OK, Assert.Single(closed).Result);
        Assert.Equal([3], closed[0].Parameters.GetValue<List<int>>("selectPlayers"));

        // The team dialog opens from the UI thread, which waits for it.
        UcTeamSelectViewModel teams = null!;
        Exception? error = null;
        var opener = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new BusyUiContext());
            try { teams = Open<UcTeamSelectViewModel>(d, PlayerSelectType.One, []); } catch (Exception e) { error = e; }
        }) { IsBackground = true };
        opener.Start();
        Assert.True(opener.Join(TimeSpan.FromSeconds(30)), "UcTeamSelect never finished opening");
        Assert.Null(error);
        Assert.Equal([3, 4], teams.TeamDatas.Select(t => t.TeamID));
        Assert.Equal(1, teams.SelectMax);
    }

    [Fact]
    public void AutoSetMode_OffersTheUnplaced_UpToTheOpenSlots_OnlyPlayoffTargetsWithAPlayoff()
    {
        var (d, _) = Tournament(1);
        using var __ = d;

        // The auto-position of 001 and 006.
        var players = Open<UcPlayerSelectViewModel>(d, PlayerSelectType.AutoSet, []);
        var teams = Open<UcTeamSelectViewModel>(d, PlayerSelectType.AutoSet, []);
        Assert.Equal([2, 3, 4], players.PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal([2, 3, 4], teams.TeamDatas.Select(t => t.TeamID));
        Assert.Equal(3, players.SelectMax);
        Assert.Equal(3, teams.SelectMax);

        var target = d.Resolve<ITeamInfoMethod>().GetTeamInfo(3);
        target.Playoff = PlayoffTarget.Target;
        d.Resolve<ITeamInfoMethod>().SaveValue(target);
        d.Resolve<IBaseInfo>().Playoff = PlayoffType.Yes;
        Assert.Equal([3], Open<UcPlayerSelectViewModel>(d, PlayerSelectType.AutoSet, []).PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal([3], Open<UcTeamSelectViewModel>(d, PlayerSelectType.AutoSet, []).TeamDatas.Select(t => t.TeamID));
    }

    [Fact]
    public void SelectDialogs_DataErrorWhileOpening_ShowTheErrorAndCloseWithAbort()
    {
        var (d, messages) = Tournament(1, 2, 3, 4);
        using var _ = d;
        d.Resolve<IDbConnection>().ExecQuery("drop table VsList");

        var closed = new List<IDialogResult>();
        Open<UcPlayerSelectViewModel>(d, PlayerSelectType.One, closed);
        Open<UcTeamSelectViewModel>(d, PlayerSelectType.One, closed);
        Assert.Equal([ButtonResult.Abort, ButtonResult.Abort], closed.Select(r => r.Result));
        Assert.Equal(2, messages.Count(m => m == "データの読み込み中にエラーが発生しました。"));
    }

    [Fact]
    public void Running_ClosesWithOkWhenTheActionEnds_AndNoWhenItThrows()
    {
        using var d = new TestData();
        IDialogResult Run(Action action)
        {
            var done = new TaskCompletionSource<IDialogResult>();
            var vm = d.Resolve<UcRunningViewModel>();
            DialogUtilities.InitializeListener(vm, r => done.TrySetResult(r));
            vm.OnDialogOpened(new DialogParameters { { "Title", "" }, { "Action", action } });
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
            return done.Task.Result;
        }

        bool ran = false;
        Assert.Equal(ButtonResult.OK, Run(() => ran = true).Result);
        Assert.True(ran);
        Assert.Equal(ButtonResult.No, Run(() => throw new InvalidOperationException()).Result);
    }
}
