// Match progress (LMAppUcResult) over a temporary data file with a started game: a match started from the
// schedule and stopped again, points entered and the game ended, the referee picked in the player select dialog,
// a result corrected and one cancelled, a stop and a cancel whose result can't be saved, and the spoken calls
// reaching the stand-in speech server.
// UcResultListViewModel holds WPF types (its win/lose brushes, a collection view), which Unity's property scan
// and its load can't touch here: it is built with the dependencies Unity gives it, without its Initialize.
using Grpc.Core;
using LMApp.Methods.IF;
using LMAppDialog.ViewModels;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using LMAppUcResult.ViewModels;
using log4net;
using Prism.Dialogs;
using Prism.Ioc;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using SpeakServer;
using Xunit;

namespace LMApp.Tests;

[Collection("SpeakServer")]
public class ResultTests
{
    /// <summary>
    /// An individual game, one block of 4 (players 1..4, each its own team: 佐藤/鈴木/高橋/田中 太郎, kana names),
    /// setsu 1-3, win point 11, started by the game start: 6 matches in the schedule.
    /// Besides AppContainer, what App.RegisterTypes and SpeakCtrlModule register for these screens (no view).
    /// </summary>
    static TestData StartedGame()
    {
        var d = new TestData();
        d.Container.Register<ICardPrint, CardPrint>();
        d.Container.Register<ISpeakCtrlSettingsMethod, SpeakCtrlSettingsMethod>();
        d.Container.RegisterSingleton<ISpeakCtrlSync, SpeakCtrlSync>();

        d.Confirm(1, 4, 3);
        var baseInfo = d.Resolve<IBaseInfo>();
        baseInfo.WinPoint = 11;
        d.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        d.EnterFourPlayers(1, 2, 3, 4);
        var appStatus = d.Resolve<IAppStatus>();
        appStatus.Settings = SettingType.Done;
        d.Resolve<IAppStatusMethod>().SetValue(appStatus);
        Assert.True(d.Resolve<IGameStart>().Proc());
        return d;
    }

    /// <summary>The schedule's start button on its row (the view selects the row whose button is pressed).</summary>
    static IVsList StartFromSchedule(TestData d, int index, string table)
    {
        var schedule = d.Resolve<UcScheduleListViewModel>();
        var match = schedule.VsLists[index];
        match.TableNo = table;
        schedule.SelectedItem = match;
        ((VsList)match).GameStartBtnCommand.Execute();
        return match;
    }

    /// <summary>The games in play as UcDuring hosts them: the list, then the block choice (its first block).</summary>
    static UcDuringListViewModel DuringList(TestData d)
    {
        var during = d.Resolve<UcDuringListViewModel>();
        d.Resolve<UcScheduleListBlockSelectViewModel>();
        return during;
    }

    static void EndGame(UcDuringListViewModel during, int gameNo, int left, int right)
    {
        var game = during.VsLists.Single(x => x.GameNo == gameNo);
        during.SelectedItem = game;
        (game.LeftResult.Point, game.RightResult.Point) = (left, right);
        ((VsList)game).GameEndBtnCommand.Execute();
    }

    [Fact]
    public void StartedFromSchedule_ShowsInPlayForItsBlock_AndStopPutsItBack()
    {
        using var d = StartedGame();
        var schedule = d.Resolve<UcScheduleListViewModel>();
        Assert.Equal(6, schedule.YoteiGameCount);

        var match = StartFromSchedule(d, 0, "2");
        schedule = d.Resolve<UcScheduleListViewModel>();
        Assert.Equal(5, schedule.YoteiGameCount);
        Assert.DoesNotContain(schedule.VsLists, x => x.GameNo == match.GameNo);

        // The list reads the block the block choice sets.
        var during = d.Resolve<UcDuringListViewModel>();
        Assert.Empty(during.VsLists);
        var blocks = d.Resolve<UcScheduleListBlockSelectViewModel>();
        Assert.Equal(1, Assert.Single(blocks.BlockNames).BlockID);
        var playing = Assert.Single(during.VsLists);
        Assert.Equal((match.GameNo, StatusType.GameStart, "2"), (playing.GameNo, playing.Status, playing.TableNo));
        Assert.NotNull(playing.GameStartDateTime);

        during.SelectedItem = playing;
        ((VsList)playing).GameStopBtnCommand.Execute();
        Assert.Empty(during.VsLists);
        var back = d.Resolve<UcScheduleListViewModel>().VsLists.Single(x => x.GameNo == match.GameNo);
        Assert.Equal((StatusType.NotStart, null), (back.Status, back.GameStartDateTime));
    }

    [Fact]
    public void PointsCheckedForTheEditedSide_GameEnded_ResultsSavedAndCounted_NextMatchGetsAReferee()
    {
        using var d = StartedGame();
        var match = StartFromSchedule(d, 0, "1");
        var during = DuringList(d);
        during.AutoSetReferee = true;
        var game = Assert.Single(during.VsLists);
        during.SelectedItem = game;

        // The side not edited takes the win point.
        game.LeftResult.Point = 3;
        during.PointLostFocusCommand.Execute("Left");
        Assert.Equal((3, 11), (game.LeftResult.Point, game.RightResult.Point));
        game.RightResult.Point = 6;
        during.PointLostFocusCommand.Execute("Right");
        Assert.Equal((11, 6), (game.LeftResult.Point, game.RightResult.Point));

        ((VsList)game).GameEndBtnCommand.Execute();
        Assert.Empty(during.VsLists);
        var saved = Assert.Single(d.Resolve<IVsListMethod>().GetVsListResult(1));
        Assert.Equal((match.GameNo, StatusType.GameEnd, 11, ResultType.Win, 6, ResultType.Lose),
            (saved.GameNo, saved.Status, saved.LeftResult.Point, saved.LeftResult.Result, saved.RightResult.Point, saved.RightResult.Result));
        Assert.NotNull(saved.GameEndDateTime);

        // An individual game's league table: order 1 in each team, as the main window asks for it.
        var league = d.Resolve<IGetLeagueTable>().GetDetail(1, 1);
        Assert.Equal((1, 0), league.Where(x => x.PlayerName == saved.LeftResult.PlayerInfo.NameJ).Select(x => (x.WinCount, x.LoseCount)).Single());
        Assert.Equal((0, 1), league.Where(x => x.PlayerName == saved.RightResult.PlayerInfo.NameJ).Select(x => (x.WinCount, x.LoseCount)).Single());

        // Auto referee: the first scheduled match without table and referee gets the table and the loser.
        var next = d.Resolve<IVsListMethod>().GetVsListSchedule<IVsList>()[0];
        Assert.Equal(("1", saved.RightResult.PlayerInfo.NameJ), (next.TableNo, next.RefreePlayerName));
    }

    [Fact]
    public void RefereePickedInPlayerSelect_IsSavedWithTheRow()
    {
        using var d = StartedGame();
        var ui = d.Dialogs;
        var playing = StartFromSchedule(d, 0, "1");
        var schedule = d.Resolve<UcScheduleListViewModel>();
        var row = schedule.VsLists[0];
        schedule.SelectedItem = row;

        // The referee cell gets focus, then the ribbon's player select button runs the pick.
        schedule.RefreeFocusCommand.Execute();
        ui.Open<UcPlayerSelectViewModel>("UcPlayerSelect", d, select =>
        {
            // Who plays now can't referee.
            Assert.DoesNotContain(select.PlayerDatas, p => p.PlayerID == playing.LeftResult.PlayerID || p.PlayerID == playing.RightResult.PlayerID);
            select.PlayerDatas.Single(p => p.PlayerID == 3).PlayerSelect = true;
            select.OkCommand.Execute();
        });
        d.Resolve<IAppStatus>().PlayerSelectAction.ActionProc!();
        Assert.Equal("高橋 太郎", row.RefreePlayerName);

        row.TableNo = "4";
        schedule.DgRowEditEnding.Execute();
        var saved = d.Resolve<IVsListMethod>().GetVsListSchedule<IVsList>().Single(x => x.GameNo == row.GameNo);
        Assert.Equal(("高橋 太郎", "4"), (saved.RefreePlayerName, saved.TableNo));
        schedule.RefreeLostFocusCommand.Execute();
        Assert.Null(d.Resolve<IAppStatus>().PlayerSelectAction.ActionProc);
    }

    /// <summary>The result list with the dependencies Unity gives it, without its Initialize (see the top).</summary>
    static UcResultListViewModel ResultList(TestData d) => new()
    {
        Log = d.Resolve<ILog>(), Container = d.Resolve<IContainerProvider>(), DbConnection = d.Resolve<IDbConnection>(),
        DialogService = d.Dialogs, BaseInfo = d.Resolve<IBaseInfo>(), AppSettings = d.Resolve<AppSettings>(),
        VsListMethod = d.Resolve<IVsListMethod>(), VsResultMethod = d.Resolve<IVsResultMethod>(),
        BlockNameInfoMethod = d.Resolve<IBlockNameInfoMethod>(), PlayerInfoMethod = d.Resolve<IPlayerInfoMethod>(),
        AppStatus = d.Resolve<IAppStatus>(), BlockSelectSync = d.Resolve<IBlockSelectSync>(),
    };

    [Fact]
    public async Task ResultCorrectedInItsCard_SearchedByNumber_CancelledOnlyOnOK()
    {
        using var d = StartedGame();
        var ui = d.Dialogs;
        var first = StartFromSchedule(d, 0, "1");
        var second = StartFromSchedule(d, 0, "2");
        var during = DuringList(d);
        EndGame(during, first.GameNo, 11, 4);
        EndGame(during, second.GameNo, 11, 7);
        var results = ResultList(d);

        // Corrected in the card detail dialog: the right side wins 11 - 9.
        ui.Open<UcResultCardFormatItemDetailViewModel>("UcResultCardFormatItemDetail", d, card =>
        {
            card.GameResult!.LeftResult.Point = 9;
            card.PointLostFocusCommand.Execute("Left");
            card.UpdateCommand.Execute();
        });
        results.CardClickCommand.Execute(d.Resolve<IVsListMethod>().GetVsListResult(1).Single(x => x.GameNo == first.GameNo));
        var corrected = d.Resolve<IVsListMethod>().GetVsListResult(1).Single(x => x.GameNo == first.GameNo);
        Assert.Equal((9, ResultType.Lose, 11, ResultType.Win), (corrected.LeftResult.Point, corrected.LeftResult.Result, corrected.RightResult.Point, corrected.RightResult.Result));
        Assert.Equal((2, 6), (results.EndGameCount, results.GameTotalCount));

        // Search by match number: none, then the second match's card; its cancel asks first, and Cancel keeps the result.
        results.SearchMatchNumber = "99";
        results.SearchMatchCommand.Execute();
        Assert.Equal("検索対象の試合がありません", ui.Last());
        await Task.Delay(400); // the list takes no card click for 300 ms after a dialog
        IVsList? shown = null;
        ui.Open<UcResultCardFormatItemDetailViewModel>("UcResultCardFormatItemDetail", d, card => { shown = card.GameResult; card.TorikeshiCommand.Execute(); });
        ui.Answers.Enqueue(ButtonResult.Cancel);
        results.SearchMatchNumber = second.GameNo.ToString();
        results.SearchMatchCommand.Execute();
        Assert.Equal(second.GameNo, shown!.GameNo);
        Assert.Equal("結果の取消を行いますか？", ui.Last());
        Assert.Equal(2, d.Resolve<IVsListMethod>().GetVsListResult(1).Count);

        // The row's cancel button, answered OK: back to the schedule with table, referee, points and results cleared.
        var row = results.VsLists.Single(x => x.GameNo == second.GameNo);
        results.SelectedItem = row;
        ((VsList)row).GameTorikeshiBtnCommand.Execute();
        Assert.DoesNotContain(results.VsLists, x => x.GameNo == second.GameNo);
        Assert.Equal(1, results.EndGameCount);
        var back = d.Resolve<IVsListMethod>().GetVsListSchedule<IVsList>().Single(x => x.GameNo == second.GameNo);
        Assert.Equal((StatusType.NotStart, null, null, ResultType.Invalid, null, ResultType.Invalid),
            (back.Status, back.TableNo, back.LeftResult.Point, back.LeftResult.Result, back.RightResult.Point, back.RightResult.Result));
    }

    [Fact]
    public void GameStopAndResultCancel_FailingToSaveAResult_KeepTheMatchAsItWas_AndSaySo()
    {
        using var d = StartedGame();
        var ui = d.Dialogs;
        var first = StartFromSchedule(d, 0, "1");
        var second = StartFromSchedule(d, 0, "2");
        var during = DuringList(d);
        EndGame(during, second.GameNo, 11, 7);
        // From here on the data file takes no change to a result row (as when the disk is full).
        d.Resolve<IDbConnection>().ExecQuery("CREATE TRIGGER KeepResults BEFORE UPDATE ON VsResult BEGIN SELECT RAISE(ABORT, 'disk full'); END");

        // Game stop: the match stays in play, in the file and in the list.
        var playing = Assert.Single(during.VsLists);
        during.SelectedItem = playing;
        ((VsList)playing).GameStopBtnCommand.Execute();
        Assert.StartsWith("登録に失敗しました。", ui.Last());
        Assert.Equal(first.GameNo, Assert.Single(d.Resolve<IVsListMethod>().GetVsListDuring(1)).GameNo);
        Assert.Same(playing, Assert.Single(during.VsLists));

        // The result's cancel in its card, answered OK: the match stays ended with its points, in the file and in the list.
        var results = ResultList(d);
        results.SelectedItem = Assert.Single(d.Resolve<IVsListMethod>().GetVsListResult(1));
        ui.Open<UcResultCardFormatItemDetailViewModel>("UcResultCardFormatItemDetail", d, card => card.TorikeshiCommand.Execute());
        results.CardClickCommand.Execute(results.SelectedItem);
        Assert.StartsWith("登録に失敗しました。", ui.Last());
        foreach (var kept in new[] { Assert.Single(d.Resolve<IVsListMethod>().GetVsListResult(1)), Assert.Single(results.VsLists) })
            Assert.Equal((second.GameNo, StatusType.GameEnd, "2", 11, 7), (kept.GameNo, kept.Status, kept.TableNo, kept.LeftResult.Point, kept.RightResult.Point));
    }

    [Fact]
    public void SpokenCalls_ReachTheStandInSpeechServer()
    {
        using var d = StartedGame();
        var ui = d.Dialogs;
        d.Resolve<AppSettings>().SpeakInfo.SpeakOnFlag = true;
        var schedule = d.Resolve<UcScheduleListViewModel>();
        var match = schedule.VsLists[0];
        schedule.SelectedItem = match;

        // No table: the question; Cancel leaves the match in the schedule.
        ui.Answers.Enqueue(ButtonResult.Cancel);
        ((VsList)match).GameStartBtnCommand.Execute();
        Assert.StartsWith("試合場所が未定です", ui.Last());
        Assert.Equal(6, schedule.YoteiGameCount);

        var output = new StringWriter();
        Server server = SpeakCtrlRpcServer.Start(output);
        try
        {
            match.StandbyCall = true;
            schedule.SpeakStandbyCall.Execute();
            match.TableNo = "3";
            ((VsList)match).GameStartBtnCommand.Execute();
        }
        finally
        {
            server.ShutdownAsync().Wait();
        }
        string printed = output.ToString();
        Assert.Contains($"StandbyCall  game {match.GameNo}  place  ()", printed);
        Assert.Contains($"GameStart  game {match.GameNo}  place 3 ()", printed);
        Assert.Contains($"{match.LeftResult.PlayerInfo.LastNameK} たろう", printed);
        Assert.Equal(5, schedule.YoteiGameCount);
    }
}
