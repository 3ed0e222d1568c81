// Dialogs (LMAppDialog): the select dialogs' modes over a temporary data file, their refusal past SelectMax and their
// playoff filter, their close on a database error while opening, and the running dialog's result.
using LMAppDialog.ViewModels;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Prism.Dialogs;
using Xunit;

namespace LMApp.Tests;

public class DialogTests
{
    /// <summary>A UI thread busy in a Wait: what it is posted never runs.</summary>
    sealed class BusyUiContext : SynchronizationContext
    {
        /// <summary>
        /// Post drops its callback, so nothing the opener posts here ever runs. The team dialog's
        /// open below must still finish under this context.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) { }
    }

    /// <summary>
    /// An individual game of one block of 4, confirmed as the base settings job does, with players 1..4
    /// (each its own team, 姓 in kanji 佐藤/鈴木/高橋/田中) placed at the given slots.
    /// </summary>
    static TestData Tournament(params int[] placed)
    {
        var d = new TestData();
        // One block of 4 with no setsu in use; StartFirstMatch switches on the setsu it needs.
        d.Confirm(1, 4, 0);
        d.EnterFourPlayers(placed);
        return d;
    }

    /// <summary>The match list of setsu 1 (1-2, 3-4) made as the game start makes it, with 1-2 started.</summary>
    static void StartFirstMatch(TestData d)
    {
        // Confirm left every setsu unused, so setsu 1 of pattern 1 is switched on before Init
        // builds the list.
        var setsu = d.Resolve<ISetsuInfoMethod>().GetSetsuInfo().First(s => s.Ptn == 1 && s.Setsu == 1);
        setsu.UseFlag = SetsuUseFlagType.Use;
        d.Resolve<ISetsuInfoMethod>().SaveValue(setsu);
        // A one-setsu table for 4 teams stands in place of the program's table, so the list holds
        // just 1-2 and 3-4.
        var vsMatch = new VsMatch
        {
            NumPeople = [new NumberOfPeople { Num = 4, SetsuList = [new Setsu { ID = 1, NoList = [new No { Player1 = 1, Player2 = 2 }, new No { Player1 = 3, Player2 = 4 }] }] }],
        };
        var vsListMethod = d.Resolve<IVsListMethod>();
        vsListMethod.Init(d.Resolve<IBaseInfo>(), d.Resolve<IBlockSettingMethod>().GetBlockSettings(), vsMatch, d.Resolve<ISetsuInfoMethod>().GetSetsuInfo());
        // The match with team 1 on the left is the 1-2 pairing. Saving it as GameStart marks
        // players 1 and 2 as playing.
        var match = vsListMethod.GetVsList().Single(v => v.LeftTeamID == 1);
        match.Status = StatusType.GameStart;
        vsListMethod.SaveValue(match);
    }

    /// <summary>
    /// Each open passes a title and the mode. closed.Add collects every result the dialog closes
    /// with, so an empty list means it stayed open.
    /// </summary>
    static T Open<T>(TestData d, PlayerSelectType mode, List<IDialogResult> closed) where T : IDialogAware =>
        d.OpenDialog<T>(new DialogParameters { { "Title", "LM" }, { "SelectMode", mode } }, closed.Add);

    [Fact]
    public void OneMode_LeavesOutWhoIsPlaying_AndTakesOnlyOne()
    {
        using var d = Tournament(1, 2, 3, 4);
        var messages = d.Dialogs;
        StartFirstMatch(d);

        // The referee pickers of LMAppUcResult and LMAppUcVsCard.
        var closed = new List<IDialogResult>();
        var players = Open<UcPlayerSelectViewModel>(d, PlayerSelectType.One, closed);
        // Only 3 and 4 are offered, because 1 and 2 are in the started match.
        Assert.Equal([3, 4], players.PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal(1, players.SelectMax);
        foreach (var p in players.PlayerDatas) p.PlayerSelect = true;
        players.OkCommand.Execute();
        // Ticking both rows with SelectMax 1 shows the message and leaves the dialog open.
        Assert.Empty(closed);
        Assert.Equal("選択可能人数を超えています。", messages.Last());

        // The kanji family-name filter reads the kanji field.
        players.FillterItemSelectedIndex = players.FillterItemList.IndexOf("姓（漢字）");
        players.FillterValue = "高";
        players.FillterCommand.Execute();
        // Of 佐藤, 鈴木, 高橋 and 田中, only 高橋 contains 高, so the single row left is player 3.
        var chosen = Assert.Single(players.PlayerDatas);
        chosen.PlayerSelect = true;
        players.OkCommand.Execute();
        Assert.Equal(ButtonResult.OK, Assert.Single(closed).Result);
        // The chosen IDs come back under "selectPlayers".
        Assert.Equal([3], closed[0].Parameters.GetValue<List<int>>("selectPlayers"));

        // The team dialog opens from the UI thread, which waits for it.
        UcTeamSelectViewModel teams = null!;
        Exception? error = null;
        // The open runs on a background thread with BusyUiContext installed. A failed join after
        // 30 seconds means the open waited on a posted callback. Exceptions are kept and asserted
        // on the test thread.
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
        // Only player 1 is placed, leaving three open slots.
        using var d = Tournament(1);

        // The auto-position of LMAppUcBlockSetting and LMAppUcPlayerSetting.
        var players = Open<UcPlayerSelectViewModel>(d, PlayerSelectType.AutoSet, []);
        var teams = Open<UcTeamSelectViewModel>(d, PlayerSelectType.AutoSet, []);
        Assert.Equal([2, 3, 4], players.PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal([2, 3, 4], teams.TeamDatas.Select(t => t.TeamID));
        // SelectMax equals the open slots: 4 - 1 = 3.
        Assert.Equal(3, players.SelectMax);
        Assert.Equal(3, teams.SelectMax);

        // Team 3 becomes a playoff target. With Playoff Yes on the in-memory base info, both
        // dialogs then offer it alone.
        var target = d.Resolve<ITeamInfoMethod>().GetTeamInfo(3);
        target.Playoff = PlayoffTarget.Target;
        d.Resolve<ITeamInfoMethod>().SaveValue(target);
        d.Resolve<IBaseInfo>().Playoff = PlayoffType.Yes;
        Assert.Equal([3], Open<UcPlayerSelectViewModel>(d, PlayerSelectType.AutoSet, []).PlayerDatas.Select(p => p.PlayerID));
        Assert.Equal([3], Open<UcTeamSelectViewModel>(d, PlayerSelectType.AutoSet, []).TeamDatas.Select(t => t.TeamID));
    }

    [Fact]
    public void NoTypeMode_OffersEveryone_AndTakesAnyNumber()
    {
        using var d = Tournament(1, 2, 3, 4);
        var closed = new List<IDialogResult>();
        var players = Open<UcPlayerSelectViewModel>(d, PlayerSelectType.NoType, closed);
        Assert.Equal([1, 2, 3, 4], players.PlayerDatas.Select(p => p.PlayerID));
        // "Select" ticks every row.
        players.AllSelectCommand.Execute("Select");
        players.OkCommand.Execute();
        // All four are taken, since this mode sets no limit that refuses them.
        Assert.Equal([1, 2, 3, 4], Assert.Single(closed).Parameters.GetValue<List<int>>("selectPlayers"));
    }

    [Fact]
    public void CardDetail_ClosedThroughTheWindow_GivesTheCardItsOwnActionsBack()
    {
        using var d = new TestData();
        var card = d.Resolve<IVsList>();
        Action print = () => { };
        card.PrintAction = print;
        // The detail view model is found by name in LMAppDialog's assembly and built by the
        // container.
        var type = typeof(UcPlayerSelectViewModel).Assembly.GetType("LMAppDialog.ViewModels.UcMatchProgressCardFormatItemDetailViewModel")!;
        var detail = (IDialogAware)d.Container.Resolve(type);
        // The dialog gets a close listener that ignores whatever it is given.
        DialogUtilities.InitializeListener(detail, _ => { });
        detail.OnDialogOpened(new DialogParameters { { "SelectCard", card } });
        // Opening on a card replaces the card's PrintAction.
        Assert.NotSame(print, card.PrintAction);

        // The window's close control closes the window; the dialog service then calls OnDialogClosed.
        detail.OnDialogClosed();
        // OnDialogClosed puts the card's original PrintAction back and leaves GameStartAction
        // null.
        Assert.Same(print, card.PrintAction);
        Assert.Null(card.GameStartAction);
    }

    [Fact]
    public void SelectDialogs_DataErrorWhileOpening_ShowTheErrorAndCloseWithAbort()
    {
        using var d = Tournament(1, 2, 3, 4);
        // With VsList dropped, the reads each dialog makes while opening fail.
        d.Resolve<IDbConnection>().ExecQuery("drop table VsList");

        var closed = new List<IDialogResult>();
        Open<UcPlayerSelectViewModel>(d, PlayerSelectType.One, closed);
        Open<UcTeamSelectViewModel>(d, PlayerSelectType.One, closed);
        Assert.Equal([ButtonResult.Abort, ButtonResult.Abort], closed.Select(r => r.Result));
        // Each of the two dialogs shows the error once.
        Assert.Equal(2, d.Dialogs.Count(m => m == "データの読み込み中にエラーが発生しました。"));
    }

    [Fact]
    public void Running_ClosesWithOkWhenTheActionEnds_AndNoWhenItThrows()
    {
        using var d = new TestData();
        // Opens the running dialog with the action, waits up to 30 seconds for its close callback,
        // and returns the result.
        IDialogResult Run(Action action)
        {
            var done = new TaskCompletionSource<IDialogResult>();
            d.OpenDialog<UcRunningViewModel>(new DialogParameters { { "Title", "" }, { "Action", action } }, r => done.TrySetResult(r));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
            return done.Task.Result;
        }

        bool ran = false;
        Assert.Equal(ButtonResult.OK, Run(() => ran = true).Result);
        Assert.True(ran);
        // A throwing action closes the dialog with No, and the exception does not reach the test.
        Assert.Equal(ButtonResult.No, Run(() => throw new InvalidOperationException()).Result);
    }
}
