// League tables and total ranking (LMAppUcLeagueTable): the league table of a block and its switch of block and display group,
// the Excel files of a block and of the total ranking (read back with ClosedXML), the total ranking of
// individual and team games, over a temporary data file whose games are all finished.
// The league table control's view model holds WPF brushes, so its path is followed through the sync it
// listens to and the GetLeagueTable calls it makes.
using ClosedXML.Excel;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcLeagueTable;
using LMAppUcLeagueTable.Models;
using LMAppUcLeagueTable.ViewModels;
using Prism.Ioc;
using Prism.Navigation.Regions;
using Xunit;

namespace LMApp.Tests;

public class LeagueTableTests
{
    /// <summary>Takes the place of the WPF region manager: notes each navigation.</summary>
    sealed class Shell : List<(string, string)>, IRegionManager
    {
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType) => this;
        public void RequestNavigate(string regionName, string source) => Add((regionName, source));
    }

    /// <summary>
    /// Two blocks of 3 (teams T1-T3, T4-T6; players "T{team} m{order}", 2 a team in a team game), every game
    /// finished: in block 1 the lower slot wins, in block 2 the higher, 11 to (loser's slot + order in team).
    /// The module's non-view types registered as its RegisterTypes does; no dialog is shown here (every one throws).
    /// </summary>
    static TestData League(GameType gameType)
    {
        var data = new TestData(TestData.RoundRobinOfThree());
        LMAppUcLeagueTableModule.RegisterModels(data.Container);
        data.Container.RegisterInstance<IRegionManager>(new Shell());
        data.Dialogs.On.Clear();
        int members = gameType == GameType.Team ? 2 : 1;
        var baseInfo = data.Resolve<IBaseInfo>();
        (baseInfo.GameType, baseInfo.MemberNum, baseInfo.GameName) = (gameType, members, "リーグ大会");
        data.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        data.Confirm(2, 3, 3);
        data.EnterTeams(6, members);
        foreach (var slot in data.Resolve<IBlockInfoMethod>().GetBlockInfo())
        {
            slot.TeamID = (slot.BlockID - 1) * 3 + slot.OrderNum;
            data.Resolve<IBlockInfoMethod>().SaveValue(slot);
        }

        var vsListMethod = data.MakeMatches();
        foreach (var game in vsListMethod.GetVsList())
        {
            int left = (game.LeftTeamID - 1) % 3 + 1, right = (game.RightTeamID - 1) % 3 + 1;
            bool leftWins = game.BlockID == 1 ? left < right : left > right;
            int loser = (leftWins ? right : left) + game.OrderInTeam;
            game.Status = StatusType.GameEnd;
            vsListMethod.SaveValue(game);
            (game.LeftResult.Point, game.RightResult.Point) = leftWins ? (11, loser) : (loser, 11);
            (game.LeftResult.Result, game.RightResult.Result) = leftWins ? (ResultType.Win, ResultType.Lose) : (ResultType.Lose, ResultType.Win);
            data.Resolve<IVsResultMethod>().SaveValue(game.LeftResult);
            data.Resolve<IVsResultMethod>().SaveValue(game.RightResult);
        }
        return data;
    }

    static string TempXlsx() => Path.Combine(Path.GetTempPath(), $"lmapp-test-{Guid.NewGuid():N}.xlsx");

    [Fact]
    public void LeagueTable_OfABlock_SwitchesBlockAndDisplayGroup()
    {
        using var data = League(GameType.Team);
        var sync = data.Resolve<IBlockSelectSync>();
        var reloads = new List<(int, int)>();
        // The control's handler: it reloads on SyncStatus.ReLoad, for the sync's block and order.
        sync.PropertyChanged += (_, _) => { if (sync.Status == SyncStatus.ReLoad) reloads.Add((sync.BlockID, sync.OrderInTeam)); };
        var league = data.Resolve<IGetLeagueTable>();

        var vm = data.Resolve<UcLeagueTableViewModel>();
        vm.OnNavigatedTo(new NavigationContext());
        Assert.Equal([("LeagueTableControlRegion", "UcLeagueTableControl")], (Shell)data.Resolve<IRegionManager>());
        Assert.Equal(["団体総合", "1組", "2組"], vm.DispKbnList);
        Assert.Equal([1, 2], vm.BlockNameInfos.Select(x => x.BlockID));
        Assert.Equal([(1, 0)], reloads);
        Assert.Equal(["T1", "T2", "T3"], league.GetHeaderList(sync.BlockID, sync.OrderInTeam));
        Assert.Equal([("T1", 1, 2, 0, 4, 0, 44, 16), ("T2", 2, 1, 1, 2, 2, 29, 31), ("T3", 3, 0, 2, 0, 4, 18, 44)],
            league.GetDetail(sync.BlockID, sync.OrderInTeam).Select(x => (x.PlayerName, x.Rank, x.WinCount, x.LoseCount, x.SumWinCount, x.SumLoseCount, x.WinPoint, x.LosePoint)));

        vm.BlockID = 2;
        vm.DispKbnIdx = 2;
        vm.DispKbnChangeCommand.Execute();
        Assert.Equal([(1, 0), (2, 0), (2, 2)], reloads);
        Assert.Equal(["T4", "T5", "T6"], league.GetHeaderList(sync.BlockID, sync.OrderInTeam));
        Assert.Equal([("T4 m2", 3, 0, 2, 6, 22), ("T5 m2", 2, 1, 1, 15, 14), ("T6 m2", 1, 2, 0, 22, 7)],
            league.GetDetail(sync.BlockID, sync.OrderInTeam).Select(x => (x.PlayerName, x.Rank, x.WinCount, x.LoseCount, x.WinPoint, x.LosePoint)));
    }

    [Fact]
    public void LeagueTableExcel_OfABlock_IsFilledFromTheTemplate()
    {
        using var data = League(GameType.Team);
        var vm = data.Resolve<UcLeagueTableViewModel>();
        string blockName = data.Resolve<IBlockNameInfoMethod>().GetBlockName(1).BlockNameTextDisp;
        Assert.Equal([["リーグ大会"], [blockName + "（団体）"], ["T1", "T2", "T3"],
                      ["T1", "", "2 - 0", "2 - 0", "2", "0", "4", "0", "44", "16", "1"],
                      ["T2", "0 - 2", "", "2 - 0", "1", "1", "2", "2", "29", "31", "2"],
                      ["T3", "0 - 2", "0 - 2", "", "0", "2", "0", "4", "18", "44", "3"],
                      ["", "", "", "", "", "", "", "", "", "", ""]], Excel(data, blockName, 11));

        // Display group 2: the players at order 2, on the individual sheet.
        vm.DispKbnIdx = 2;
        vm.DispKbnChangeCommand.Execute();
        Assert.Equal([["リーグ大会"], [blockName + "（個人：第2組）"], ["T1", "T2", "T3"],
                      ["T1 m2", "", "11 - 4", "11 - 5", "2", "0", "22", "9", "1"],
                      ["T2 m2", "4 - 11", "", "11 - 5", "1", "1", "15", "16", "2"],
                      ["T3 m2", "5 - 11", "5 - 11", "", "0", "2", "10", "22", "3"],
                      ["", "", "", "", "", "", "", "", ""]], Excel(data, blockName, 9));
    }

    /// <summary>
    /// The Excel job of UcLeagueTableViewModel.LeagueTablePrint for the current block, to a chosen file, read back:
    /// A1, A4, the header row and rows 7-10 (first lines of the cells), after checking that only the block's sheet is left.
    /// </summary>
    static string[][] Excel(TestData data, string sheetName, int columns)
    {
        var method = data.Resolve<ILmExcelPrintMethod>();
        method.LmExcelParam = data.Resolve<ILmExcelParam>();
        method.LmExcelParam.BlockItems.Add(data.Resolve<IBlockSelectSync>().BlockID);
        method.OutputPath = TempXlsx();
        try
        {
            method.ExcelPrint();
            using var wb = new XLWorkbook(method.OutputPath);
            var sheet = Assert.Single(wb.Worksheets);
            Assert.Equal(sheetName, sheet.Name);
            Assert.Empty(sheet.CellsUsed(x => x.HasComment));
            return [[sheet.Cell("A1").GetText()], [sheet.Cell("A4").GetText()], sheet.Range("B6:D6").Cells().Select(x => x.GetText()).ToArray(),
                    .. Enumerable.Range(7, 4).Select(row => sheet.Range(row, 1, row, columns).Cells().Select(x => x.GetFormattedString().Split('\n')[0]).ToArray())];
        }
        finally
        {
            File.Delete(method.OutputPath);
        }
    }

    [Fact]
    public void TotalRanking_OfATeamGame_ForPlayersAndTeams_OnScreenAndInExcel()
    {
        using var data = League(GameType.Team);
        var sync = data.Resolve<ITotalRankListSync>();
        sync.TotalRankDispType = TotalRankDispType.Individual;  // as the main window sets it
        var vm = data.Resolve<UcTotalRankViewModel>();
        Assert.Equal(["個人総合", "団体総合"], vm.DispKbnList);
        Assert.Equal(("チーム名", true, false), (vm.TeamNameHeader, vm.TeamNameVisibility, vm.TeamPointVisibility));
        Assert.Equal([("T6 m1", 1), ("T1 m1", 2), ("T6 m2", 2), ("T1 m2", 4), ("T5 m2", 5), ("T2 m2", 6),
                      ("T5 m1", 7), ("T2 m1", 8), ("T3 m2", 9), ("T3 m1", 10), ("T4 m2", 11), ("T4 m1", 12)],
            vm.DetailList.Select(x => (x.PlayerName, x.Rank)));
        AssertExcel(vm, ["順位", "選手名", "チーム名", "勝数", "負数", "得点", "失点"], ["1", "T6 m1", "T6", "2", "0", "22", "5"], 12);

        vm.DispKbnIdx = 1;
        vm.DispKbnChangeCommand.Execute();
        Assert.Equal(TotalRankDispType.Team, sync.TotalRankDispType);
        Assert.Equal(("チーム名", false, true), (vm.PlayerNameHeader, vm.TeamNameVisibility, vm.TeamPointVisibility));
        Assert.Equal([("T6", 1, 4), ("T1", 2, 4), ("T5", 3, 2), ("T2", 4, 2), ("T3", 5, 0), ("T4", 6, 0)],
            vm.DetailList.Select(x => (x.PlayerName, x.Rank, x.SumWinCount)));
        AssertExcel(vm, ["順位", "チーム名", "勝数", "負数", "個人勝数", "個人負数", "得点", "失点"], ["1", "T6", "2", "0", "4", "0", "44", "12"], 6);
    }

    /// <summary>The Excel job of UcTotalRankViewModel.TotalRankPrint, to a chosen file: header row 5, one row per entry from row 6.</summary>
    static void AssertExcel(UcTotalRankViewModel vm, string[] header, string[] first, int rows, string[]? last = null)
    {
        var method = vm.LmExcelTotalPrintMethod;
        (method.TeamNameHeader, method.DetailList, method.WinRateVisibility, method.OutputPath) = (vm.TeamNameHeader, vm.DetailList, vm.WinRateVisibility, TempXlsx());
        try
        {
            method.ExcelTotalPrint();
            using var wb = new XLWorkbook(method.OutputPath);
            var sheet = wb.Worksheet(1);
            string[] Row(int row) => sheet.Range(row, 1, row, header.Length).Cells().Select(x => x.GetFormattedString()).ToArray();
            Assert.Equal("リーグ大会", sheet.Cell("A1").GetText());
            Assert.Equal(header, Row(5));
            Assert.Equal(first, Row(6));
            if (last != null) Assert.Equal(last, Row(5 + rows));
            Assert.Equal(vm.DetailList.Select(x => x.PlayerName), Enumerable.Range(6, rows).Select(row => sheet.Cell(row, 2).GetText()));
            Assert.True(sheet.Row(6 + rows).IsEmpty());
        }
        finally
        {
            File.Delete(method.OutputPath);
        }
    }

    [Fact]
    public void TotalRanking_Closed_NoLongerFollowsTheSync()
    {
        using var data = League(GameType.Team);
        var sync = data.Resolve<ITotalRankListSync>();
        sync.TotalRankDispType = TotalRankDispType.Individual;
        var vm = data.Resolve<UcTotalRankViewModel>();
        var shown = vm.DetailList;
        vm.WindowClose.Execute();   // the view's Unloaded
        sync.TotalRankDispType = TotalRankDispType.Team;
        Assert.Same(shown, vm.DetailList);
    }

    [Fact]
    public void TotalRanking_Excel_ShowsAnEntrantWithNoGamesUnranked()
    {
        using var data = League(GameType.Individual);
        var vsListMethod = data.Resolve<IVsListMethod>();
        foreach (var game in vsListMethod.GetVsList().Where(g => g.BlockID == 2))
        {
            game.Status = StatusType.NotStart;
            vsListMethod.SaveValue(game);
        }
        data.Resolve<ITotalRankListSync>().TotalRankDispType = TotalRankDispType.Individual;
        var vm = data.Resolve<UcTotalRankViewModel>();
        var unranked = vm.DetailList.Last();
        Assert.Equal(int.MaxValue, unranked.Rank);
        AssertExcel(vm, ["順位", "選手名", "所属", "勝数", "負数", "得点", "失点"], ["1", "T1 m1", "", "2", "0", "22", "7"], 6,
            ["-", unranked.PlayerName, "", "0", "0", "0", "0"]);
    }

    [Fact]
    public void TotalRanking_OfAnIndividualGame_AndItsPrintedPage()
    {
        using var data = League(GameType.Individual);
        var sync = data.Resolve<ITotalRankListSync>();
        sync.TotalRankDispType = TotalRankDispType.Individual;
        var vm = data.Resolve<UcTotalRankViewModel>();
        Assert.Equal(["個人総合"], vm.DispKbnList);
        Assert.Equal("所属", vm.TeamNameHeader);
        Assert.Equal([("T6 m1", 1, 2, 22, 5), ("T1 m1", 2, 2, 22, 7), ("T5 m1", 3, 1, 14, 13), ("T2 m1", 4, 1, 14, 15), ("T3 m1", 5, 0, 8, 22), ("T4 m1", 6, 0, 4, 22)],
            vm.DetailList.Select(x => (x.PlayerName, x.Rank, x.WinCount, x.WinPoint, x.LosePoint)));

        // Page 1 of 1 as ViewToPrint.PrintTotalRankList creates it.
        (sync.TotalPageCnt, sync.PageCnt) = (1, 1);
        var page = data.Resolve<UcTotalRankListPrintViewModel>();
        Assert.Equal(("総合順位（個人）", 1, 1), (page.SubTitle, page.PageCnt, page.TotalPageCnt));
        Assert.Equal(vm.DetailList.Select(x => x.PlayerName), page.DetailList.Select(x => x.PlayerName));
    }
}
