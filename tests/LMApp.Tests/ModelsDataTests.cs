// Data jobs of LMAppModels on a data file made from the schema script.
using System.Collections.ObjectModel;
using LMApp.Models;
using LMAppModels;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Xunit;

namespace LMApp.Tests;

/// <summary>
/// Each test builds its own TestData in a using declaration, so the data it creates is disposed
/// when the test ends.
/// </summary>
public class ModelsDataTests
{
    [Fact]
    public void PlayerClassesAndHomes_AreSavedReadAndDeleted()
    {
        using var data = new TestData();
        var lankMethod = data.Resolve<IPlayerLankMethod>();
        // The classes go to SaveValue as one collection; the list read back at 277 goes the same
        // way.
        var lanks = new ObservableCollection<IPlayerLank>();
        foreach (var (name, point) in new[] { ("一般", 1), ("シニア", 2) })
        {
            var lank = data.Resolve<IPlayerLank>();
            lank.ClassName = name;
            lank.Point = point;
            lanks.Add(lank);
        }
        lankMethod.SaveValue(lanks);

        var read = lankMethod.GetPlayerLank();
        // The classes come back in the order saved, with IDs 1 and 2. Point reads as int?, so the
        // first tuple casts its Point to make the array's element type match.
        Assert.Equal(new[] { (1, "一般", (int?)1), (2, "シニア", 2) }, read.Select(x => (x.ID, x.ClassName, x.Point)));
        // DeleteValue reports success with true. The remaining class keeps ID 2 until the list is
        // saved again.
        Assert.True(lankMethod.DeleteValue(read[0]));
        Assert.Equal(new[] { 2 }, lankMethod.GetPlayerLank().Select(x => x.ID));
        // Saving the read list back numbers the classes from 1 again, so the surviving class ends
        // up with ID 1.
        lankMethod.SaveValue(lankMethod.GetPlayerLank());
        Assert.Equal(new[] { (1, "シニア") }, lankMethod.GetPlayerLank().Select(x => (x.ID, x.ClassName)));

        var homeMethod = data.Resolve<IHomeInfoMethod>();
        // A new data file already holds home 0, which every later read still returns.
        Assert.Equal(new[] { (0, "[不在の団体]") }, homeMethod.GetHomeInfo().Select(x => (x.HomeID, x.HomeName)));
        var home = data.Resolve<IHomeInfo>();
        home.HomeID = 1;
        home.HomeName = "東京クラブ";
        home.HomeNameKana = "とうきょうくらぶ";
        home.DispOrder = 2;
        homeMethod.SaveValue(home);
        home.HomeName = "東京";
        // A second SaveValue with the same HomeID updates the row instead of adding one. The
        // rename reads back at 292, and the count stays at 2: home 0 plus home 1.
        homeMethod.SaveValue(home);

        var saved = homeMethod.GetHomeInfo(1);
        Assert.Equal(("東京", "とうきょうくらぶ", (int?)2), (saved.HomeName, saved.HomeNameKana, saved.DispOrder));
        Assert.Equal(2, homeMethod.GetHomeInfo().Count);
        // Deleting home 1 leaves only home 0.
        homeMethod.DeleteValue(saved);
        Assert.Equal(new[] { 0 }, homeMethod.GetHomeInfo().Select(x => x.HomeID));
    }

    [Fact]
    public void MatchListResultsAndLeagueTable_ForATeamGame()
    {
        using var data = new TestData(TestData.RoundRobinOfThree());
        var baseInfo = data.Resolve<IBaseInfo>();
        baseInfo.GameType = GameType.Team;
        baseInfo.MemberNum = 2;
        data.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        // The new file's one block of 3.
        data.Confirm(1, 3, 3);

        // Teams T1..T3 with players (team-1)*2+order; block slot k holds team k%3+1.
        data.EnterTeams(3, 2);
        foreach (var slot in data.Resolve<IBlockInfoMethod>().GetBlockInfo())
        {
            // OrderNum runs 1 to 3, so slots 1, 2 and 3 hold teams 2, 3 and 1. Round 1 is
            // therefore team 2 against team 3, as asserted next.
            slot.TeamID = slot.OrderNum % 3 + 1;
            data.Resolve<IBlockInfoMethod>().SaveValue(slot);
        }

        var vsListMethod = data.MakeMatches();

        var games = vsListMethod.GetVsList(1);
        // Each round has one game per member order, and GameNo runs 1 to 6 across rounds.
        Assert.Equal(new[] { (1, 1, 2, 3, 1), (1, 2, 2, 3, 2), (2, 3, 3, 1, 1), (2, 4, 3, 1, 2), (3, 5, 1, 2, 1), (3, 6, 1, 2, 2) },
            games.Select(x => (x.SetsuNo, x.GameNo, x.LeftTeamID, x.RightTeamID, x.OrderInTeam)));
        // games[1] is T2 against T3 at order 2, so the player IDs are (2-1)*2+2 = 4 and (3-1)*2+2
        // = 6.
        Assert.Equal((4, 6), (games[1].LeftResult.PlayerID, games[1].RightResult.PlayerID));

        // T2 beats T3 2-0, T3 and T1 split 1-1, T1 beats T2 2-0.
        int[][] points = [[11, 5], [11, 7], [11, 9], [8, 11], [11, 3], [11, 6]];
        // Zip pairs the games with the scores in list order.
        foreach (var (game, score) in games.Zip(points))
        {
            // The game's status is saved before its two results.
            game.Status = StatusType.GameEnd;
            vsListMethod.SaveValue(game);
            (game.LeftResult.Point, game.RightResult.Point) = (score[0], score[1]);
            (game.LeftResult.Result, game.RightResult.Result) = score[0] > score[1] ? (ResultType.Win, ResultType.Lose) : (ResultType.Lose, ResultType.Win);
            data.Resolve<IVsResultMethod>().SaveValue(game.LeftResult);
            data.Resolve<IVsResultMethod>().SaveValue(game.RightResult);
        }

        var league = data.Resolve<IGetLeagueTable>();
        var teams = league.GetDetail(1).OrderBy(x => x.Rank);
        // A 1-1 split counts as neither a win nor a loss for either team, so T1 is 1-0 and T3 is
        // 0-1. T1 scores 9+11 against T3 and 11+11 against T2, which gives 42.
        Assert.Equal(new[] { ("T1", 1, 1, 0, 42, 28), ("T2", 2, 1, 1, 31, 34), ("T3", 3, 0, 1, 31, 42) },
            teams.Select(x => (x.PlayerName, x.Rank, x.WinCount, x.LoseCount, x.WinPoint, x.LosePoint)));

        // First members: one win each, so points decide.
        var firsts = league.GetDetail(1, 1).OrderBy(x => x.Rank);
        // T1 m1 scores 9+11 = 20, T3 m1 scores 5+11 = 16 and T2 m1 scores 11+3 = 14.
        Assert.Equal(new[] { ("T1 m1", 1, 20), ("T3 m1", 2, 16), ("T2 m1", 3, 14) },
            firsts.Select(x => (x.PlayerName, x.Rank, x.WinPoint)));
    }

    [Fact]
    public void Validation_OfBaseInfoBlockSettingAndClasses()
    {
        using var data = new TestData();
        var baseInfo = data.Resolve<IBaseInfo>();
        // HasErrors updates as each value is set. 0 and 15 pass; -1 and null fail.
        foreach (var (winPoint, valid) in new[] { ((int?)0, true), (-1, false), (null, false), (15, true) })
        {
            baseInfo.WinPoint = winPoint;
            Assert.Equal(!valid, baseInfo.HasErrors);
        }

        // Blocks 1 to 26, teams 3 to 15.
        var setting = data.Resolve<IBlockSetting>();
        // This gives the property's one message, or "" when there is none.
        string Error(string property) => setting.GetErrors(property).Cast<string>().SingleOrDefault() ?? "";
        foreach (var (blocks, error) in new[] { (2, ""), (0, "ブロック名を入力してください。"), (27, "チームメンバーの～の項目の入力に誤りがあります。入力値は～までで指定してください。") })
        {
            setting.BlockNum = blocks;
            Assert.Equal(error, Error(nameof(IBlockSetting.BlockNum)));
        }
        foreach (var (teams, error) in new[] { (5, ""), (2, "チームメンバーの～の項目の入力に誤りがあります。入力値は～までで指定してください。"), (16, "チームメンバーの～の項目の入力に誤りがあります。入力値は～までで指定してください。") })
        {
            setting.TeamNum = teams;
            Assert.Equal(error, Error(nameof(IBlockSetting.TeamNum)));
        }

        // The concrete ClassInfo is used because the test sets its check functions and calls
        // ValidateProperties.
        var classInfo = (ClassInfo)data.Resolve<IClassInfo>();
        // A check that returns false marks the name as a duplicate, which is why "一般" is reported
        // at 382.
        classInfo.LankCheckFunc = (name, id) => name != "一般";
        classInfo.ClassName = "一般";
        // Point's rules run when it is entered: a duplicate, then zero.
        classInfo.PointCheckFunc = (point, id) => point != 2;
        classInfo.Point = 2;
        Assert.Equal(new[] { "ポイントが重複しています。" }, classInfo.GetErrors(nameof(ClassInfo.Point)).Cast<string>());
        // Entering 0 replaces the duplicate message, so Point holds one message at a time.
        classInfo.Point = 0;
        Assert.Equal(new[] { "1以上の値を入力してください。" }, classInfo.GetErrors(nameof(ClassInfo.Point)).Cast<string>());
        // When the checks run again, ClassName reports the duplicate and Point still reports only
        // the zero error.
        classInfo.ValidateProperties();
        Assert.Equal(new[] { "クラスが重複しています。" }, classInfo.GetErrors(nameof(ClassInfo.ClassName)).Cast<string>());
        Assert.Equal(new[] { "1以上の値を入力してください。" }, classInfo.GetErrors(nameof(ClassInfo.Point)).Cast<string>());
    }

    [Fact]
    public void GameEnd_IsRefusedAsSoonAsAScoreIsOutOfRange()
    {
        using var data = new TestData();
        data.Resolve<IBaseInfo>().WinPoint = 11;
        var game = (VsList)data.Resolve<IVsList>();
        // A button asks CanExecute again each time the command reports a change.
        var canEnd = new List<bool>();
        // One entry is recorded for each change notification.
        game.GameEndBtnCommand.CanExecuteChanged += (_, _) => canEnd.Add(game.GameEndBtnCommand.CanExecute());
        // Four point changes give four entries. The command is refused while the right score is 12
        // or -1, and allowed only at 5 to 11, against the win point of 11.
        game.LeftResult.Point = 5;
        game.RightResult.Point = 12;
        game.RightResult.Point = -1;
        game.RightResult.Point = 11;
        Assert.Equal(new[] { false, false, false, true }, canEnd);
    }

    [Fact]
    public void LeagueTable_RowAfterATieAndAnUnplayedRow_SkipsTheTiedPlace()
    {
        using var data = new TestData();
        data.Confirm(1, 4, 3);
        data.EnterFourPlayers(1, 2, 3, 4);
        var vsListMethod = data.MakeMatches();
        // 佐藤 and 鈴木 each beat 田中 11 to 5; 高橋 has played no game.
        foreach (var game in vsListMethod.GetVsList(1).Where(g => (g.LeftTeamID, g.RightTeamID) is (4, 1 or 2) or (1 or 2, 4)))
        {
            game.Status = StatusType.GameEnd;
            vsListMethod.SaveValue(game);
            (game.LeftResult.Point, game.RightResult.Point) = game.LeftTeamID == 4 ? (5, 11) : (11, 5);
            data.Resolve<IVsResultMethod>().SaveValue(game.LeftResult);
            data.Resolve<IVsResultMethod>().SaveValue(game.RightResult);
        }

        var table = data.Resolve<IGetLeagueTable>().GetDetail(1, 1);
        // The two players tied on one win both rank 1, so the next ranked row is 3 and place 2 is
        // skipped. The player with no games gets int.MaxValue and sits in third position in the
        // list.
        Assert.Equal(new[] { ("佐藤 太郎", 1), ("鈴木 太郎", 1), ("高橋 太郎", int.MaxValue), ("田中 太郎", 3) }, table.Select(x => (x.PlayerName, x.Rank)));
    }

    [Fact]
    public void Close_ReleasesTheDataFile_AfterTheClassesAreRead()
    {
        using var data = new TestData();
        // Reading the classes opens the data file before Close is called.
        data.Resolve<IPlayerLankMethod>().GetPlayerLank();
        data.Resolve<IDbConnection>().Close();
        // Linux lists the files the process holds open under /proc/self/fd.
        Assert.DoesNotContain(data.DataFile, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
    }

    [Fact]
    public void SaveAppSettings_BeforeTheDataFolderExists_ReturnsFalse()
    {
        var saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        // XDG_DATA_HOME points at a new path under the temp folder that nothing creates.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), $"lmapp-settings-{Guid.NewGuid():N}"));
        try
        {
            Assert.False(Consts.SaveAppSettings(null, new AppSettings()));
        }
        finally
        {
            // The variable is restored even if the assertion fails, so later tests see the
            // original value.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
        }
    }
}
