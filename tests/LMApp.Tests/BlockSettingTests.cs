// Block placement (LMAppUcBlockSetting) and the game start (LMApp GameStart) over a temporary data file with the settings confirmed
// and the players entered: the screen's view models as the module wires them, the ribbon's auto position and
// clear all, and GameStart.Proc.
using LMApp.Methods.IF;
using LMAppDialog.ViewModels;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppUcBlockSetting;
using LMAppUcBlockSetting.ViewModels;
using Prism.Ioc;
using Xunit;

namespace LMApp.Tests;

public class BlockSettingTests
{
    /// <summary>
    /// One block of 4, setsu 1-3 used, settings confirmed (GameInit, Settings Done) and entries 1..4 entered as the
    /// player screens enter them: an individual game's player n is team n; a team game's team n has players
    /// 2n-1, 2n. No slot is placed yet. The user of the dialogs: in a select dialog (LMAppDialog's own view model, opened in
    /// the mode the caller asks for) ticks as many of the offered rows as it allows and presses OK; answers every
    /// message box with OK and notes its text.
    /// </summary>
    static TestData Tournament(GameType gameType)
    {
        var d = new TestData();
        LMAppUcBlockSettingModule.RegisterNonViewTypes(d.Container);
        d.Dialogs.Open<UcPlayerSelectViewModel>("UcPlayerSelect", d, dialog =>
        {
            foreach (var p in dialog.PlayerDatas.Take(dialog.SelectMax)) p.PlayerSelect = true;
            dialog.OkCommand.Execute();
        });
        d.Dialogs.Open<UcTeamSelectViewModel>("UcTeamSelect", d, dialog =>
        {
            foreach (var t in dialog.TeamDatas.Take(dialog.SelectMax)) t.TeamSelect = true;
            dialog.OkCommand.Execute();
        });

        var baseInfo = d.Resolve<IBaseInfo>();
        (baseInfo.GameType, baseInfo.MemberNum) = (gameType, 2);
        d.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        d.Confirm(1, 4, 3);
        d.Resolve<IAppStatus>().Settings = SettingType.Done;
        d.Resolve<IAppStatusMethod>().SetValue(d.Resolve<IAppStatus>());
        d.EnterTeams(4, gameType == GameType.Team ? 2 : 1);
        return d;
    }

    static int[] Slots(TestData d) => d.Resolve<IBlockInfoMethod>().GetBlockInfo().OrderBy(s => s.OrderNum).Select(s => s.TeamID).ToArray();

    [Fact]
    public void Individual_PlacesAPlayer_SwapsWithTheSlotsOccupant_AndClearsASlot()
    {
        using var d = Tournament(GameType.Individual);
        // As UcIndividualBlockSetting builds them: the host, then the slot list and the player list.
        var screen = d.Resolve<UcIndividualBlockSettingViewModel>();
        var slots = d.Resolve<UcBlockInfoListViewModel>();
        var players = d.Resolve<UcPlayerInfoListViewModel>();
        Assert.Equal(("全ブロック", 4), (slots.BlockName, slots.BlockInfoList.Count));

        void Place(int orderNum, int playerId)
        {
            slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == orderNum);
            players.SelectedItem = players.PlayerInfoList!.Single(p => p.PlayerID == playerId);
            Assert.True(screen.PlayerSetCommand.CanExecute());
            screen.PlayerSetCommand.Execute();
        }
        Place(1, 1);
        Assert.NotNull(d.Resolve<IAppStatus>().PlayerPositionAllClearAction.ActionProc);   // the ribbon's clear all follows
        Place(2, 2);
        Assert.Equal([1, 2, 0, 0], Slots(d));
        // Both lists reloaded, and the choice is cleared.
        Assert.Equal([1, 2, 0, 0], slots.BlockInfoList.Select(s => s.TeamID));
        Assert.Equal((1, 2), (players.PlayerInfoList!.Single(p => p.PlayerID == 2).BlockId, players.PlayerInfoList!.Single(p => p.PlayerID == 2).BlockOrderNum));
        Assert.False(screen.PlayerSetCommand.CanExecute());

        // Player 2 (slot 2) into slot 1 (player 1): the two change places.
        Place(1, 2);
        Assert.Equal([2, 1, 0, 0], Slots(d));

        slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == 2);
        Assert.True(screen.PlayerUnsetCommand.CanExecute());
        screen.PlayerUnsetCommand.Execute();
        Assert.Equal([2, 0, 0, 0], Slots(d));
        Assert.Equal("", players.PlayerInfoList!.Single(p => p.PlayerID == 1).BlockPosition);
        slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == 2);
        Assert.False(screen.PlayerUnsetCommand.CanExecute());
    }

    [Fact]
    public void Team_PlacesATeam_SwapsWithTheSlotsOccupant_AndClearsASlot()
    {
        using var d = Tournament(GameType.Team);
        var screen = d.Resolve<UcTeamBlockSettingViewModel>();
        var slots = d.Resolve<UcBlockInfoListViewModel>();
        var teams = d.Resolve<UcTeamInfoListViewModel>();

        void Place(int orderNum, int teamId)
        {
            slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == orderNum);
            teams.SelectedItem = teams.TeamInfoList!.Single(t => t.TeamID == teamId);
            Assert.True(screen.TeamSetCommand.CanExecute());
            screen.TeamSetCommand.Execute();
        }
        Place(3, 4);
        Place(4, 1);
        Place(3, 1);
        Assert.Equal([0, 0, 1, 4], Slots(d));
        Assert.Equal([0, 0, 1, 4], slots.BlockInfoList.Select(s => s.TeamID));

        slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == 4);
        Assert.True(screen.TeamUnSetCommand.CanExecute());
        screen.TeamUnSetCommand.Execute();
        Assert.Equal([0, 0, 1, 0], Slots(d));
        Assert.Null(teams.TeamInfoList!.Single(t => t.TeamID == 4).BlockId);

        // A block reader whose caller set no notification action: editing a loaded entry does nothing.
        d.Resolve<LMAppUcBlockSetting.Methods.IGetBlockInfo>().GetValue(0)[0].TeamID = 2;
    }

    [Fact]
    public void AutoPosition_FillsEveryFreeSlotWithDistinctUnplacedPlayers_AndClearAllEmptiesThem()
    {
        using var d = Tournament(GameType.Individual);
        var slot = d.Resolve<IBlockInfoMethod>().GetBlockInfo().Single(s => s.OrderNum == 3);
        slot.TeamID = 1;
        d.Resolve<IBlockInfoMethod>().SaveValue(slot);
        var screen = d.Resolve<UcIndividualBlockSettingViewModel>();
        var slots = d.Resolve<UcBlockInfoListViewModel>();
        var players = d.Resolve<UcPlayerInfoListViewModel>();
        var appStatus = d.Resolve<IAppStatus>();

        // The ribbon's buttons run what the slot list set.
        appStatus.PlayerAutoPositionAction.ActionProc!.Invoke();
        int[] placed = Slots(d);
        Assert.Equal(1, placed[2]);
        Assert.Equal([1, 2, 3, 4], placed.Order());
        Assert.All(players.PlayerInfoList!, p => Assert.NotNull(p.BlockId));
        Assert.Null(appStatus.PlayerAutoPositionAction.ActionProc);
        slots.SelectedItem = slots.BlockInfoList.Single(s => s.OrderNum == 1);
        screen.PlayerUnsetCommand.Execute();
        Assert.NotNull(appStatus.PlayerAutoPositionAction.ActionProc);   // a slot emptied by hand offers it again

        appStatus.PlayerPositionAllClearAction.ActionProc!.Invoke();
        Assert.Equal([0, 0, 0, 0], Slots(d));
        Assert.All(slots.BlockInfoList, s => Assert.Null(s.TeamInfo));
        Assert.All(players.PlayerInfoList!, p => Assert.Null(p.BlockId));
    }

    [Theory]
    [InlineData(GameType.Individual, 1)]
    [InlineData(GameType.Team, 2)]
    public void GameStart_RefusesWhileASlotIsEmpty_ThenBuildsTheMatchesAndResults(GameType gameType, int rowsPerGame)
    {
        using var d = Tournament(gameType);
        var user = d.Dialogs;
        var appStatus = d.Resolve<IAppStatus>();
        var vsList = d.Resolve<IVsListMethod>();

        // Settings not confirmed: refused.
        appStatus.Settings = SettingType.Setting;
        Assert.False(d.Resolve<IGameStart>().Proc());
        appStatus.Settings = SettingType.Done;
        Assert.False(d.Resolve<IGameStart>().Proc());
        Assert.Equal(["[ERROR]未設定があります", "ブロックへチーム割当が終了していません"], user);
        Assert.Empty(vsList.GetVsList());
        Assert.Equal(GameStartType.No, appStatus.GameStart);

        d.Resolve<UcBlockInfoListViewModel>();
        appStatus.PlayerAutoPositionAction.ActionProc!.Invoke();
        Assert.True(d.Resolve<IGameStart>().Proc());
        Assert.Equal("試合を開始しますか？", user.Last());

        // 3 setsu of 2 pairings from vsMatch.xml's table for 4, one row per member pairing; two results a row.
        var games = vsList.GetVsList();
        Assert.Equal(6 * rowsPerGame, games.Count);
        Assert.Equal(Enumerable.Range(1, 6 * rowsPerGame), games.Select(g => g.GameNo).Order());
        var slots = d.Resolve<IBlockInfoMethod>().GetBlockInfo();
        Assert.All(games, g => Assert.Equal((slots.Single(s => s.OrderNum == g.MatchLeft).TeamID, slots.Single(s => s.OrderNum == g.MatchRight).TeamID), (g.LeftTeamID, g.RightTeamID)));
        var results = d.Resolve<IVsResultMethod>().GetVsResult();
        Assert.Equal(12 * rowsPerGame, results.Count);
        var members = d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos();
        Assert.All(games, g => Assert.Equal(members.Single(m => m.TeamID == g.LeftTeamID && m.OrderNum == g.OrderInTeam).PlayerID,
            results.Single(r => r.GameNo == g.GameNo && r.TeamID == g.LeftTeamID).PlayerID));

        // The started state is saved.
        appStatus.GameStart = GameStartType.No;
        d.Resolve<IAppStatusMethod>().GetValue(appStatus);
        Assert.Equal(GameStartType.Yes, appStatus.GameStart);
        // Started already: nothing more, no message.
        int shown = user.Count;
        Assert.False(d.Resolve<IGameStart>().Proc());
        Assert.Equal(shown, user.Count);
    }
}
