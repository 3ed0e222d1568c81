// Player setting (LMAppUcPlayerSetting): players, teams and members entered through the entry screens' view models as the
// module wires them, the refusal to delete a placed player after the start, CSV export and the reload after an
// import, and delete all. PlayerInfoMethod.CsvInput itself can't run here: it calls Consts.CursorsWait, which
// needs WPF's Application (PresentationFramework).
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcPlayerSetting.ViewModels;
using Prism.Dialogs;
using Prism.Ioc;
using System.Text;
using Xunit;

namespace LMApp.Tests;

/// <summary>
/// d.Dialogs collects each message shown, as a string, and answers from its Answers queue.
/// </summary>
public class PlayerSettingTests
{
    /// <summary>One block of `teams` slots, confirmed as the base settings job does (teams 1..n, 2 member slots in a team game).</summary>
    static TestData Game(GameType gameType, int teams)
    {
        // MemberNum 2 is saved for individual games too; only a team game uses the member slots.
        var d = new TestData();
        var baseInfo = d.Resolve<IBaseInfo>();
        (baseInfo.GameType, baseInfo.MemberNum) = (gameType, 2);
        d.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        d.Confirm(1, teams, 0);
        return d;
    }

    static void AddPlayer(UcIndividualPlayerRegistViewModel vm, string last, string first)
    {
        // NewPlayerInfo is cleared and then set to a freshly resolved IPlayerInfo, so each call
        // adds a new object.
        vm.NewPlayerInfo = null;
        vm.NewPlayerInfo = vm.Container.Resolve<IPlayerInfo>();
        (vm.NewPlayerInfo.LastNameJ, vm.NewPlayerInfo.FirstNameJ) = (last, first);
        // Asserting CanExecute makes a refused add fail the test instead of being skipped
        // silently.
        Assert.True(vm.PlayerAddCommand.CanExecute());
        vm.PlayerAddCommand.Execute();
    }

    static void Place(TestData d, int slotIndex, int teamId)
    {
        // slotIndex indexes the block's slot list as GetBlockInfo returns it.
        var slot = d.Resolve<IBlockInfoMethod>().GetBlockInfo()[slotIndex];
        slot.TeamID = teamId;
        d.Resolve<IBlockInfoMethod>().SaveValue(slot);
    }

    [Fact]
    public void IndividualPlayer_AddEditDelete_PlayerTeamAndMemberRowsFollow()
    {
        using var d = Game(GameType.Individual, 4);
        var vm = d.Resolve<UcIndividualPlayerRegistViewModel>();
        Assert.Equal((0, 4), (vm.RegisteredNumber, vm.RequiredNumber));

        AddPlayer(vm, "佐藤", "太郎");
        var player = Assert.Single(vm.PlayerInfos);
        Assert.Equal(1, vm.RegisteredNumber);
        // Adding an individual player also creates a team row named "last first" and one member
        // row for the player.
        Assert.Equal("佐藤 太郎", d.Resolve<ITeamInfoMethod>().GetTeamInfo(player.PlayerID).TeamName);
        Assert.Equal(player.PlayerID, Assert.Single(d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos(player.PlayerID)).PlayerID);

        vm.SelectedItem = player;
        player.LastNameJ = "鈴木";
        // Ending the row edit saves the player and renames its team to match.
        vm.RowEditEndingCommand.Execute();
        Assert.Equal("鈴木", d.Resolve<IPlayerInfoMethod>().GetPlayerInfo(player.PlayerID).LastNameJ);
        Assert.Equal("鈴木 太郎", d.Resolve<ITeamInfoMethod>().GetTeamInfo(player.PlayerID).TeamName);

        Place(d, 2, player.PlayerID);
        // Before the start, deleting a placed player removes its player, team and member rows and
        // resets the slot to TeamNotSet, as checked through 518.
        vm.DeleteKeyEvent.Execute();
        Assert.Empty(vm.PlayerInfos);
        Assert.Equal(0, d.Resolve<IPlayerInfoMethod>().PlayerCount());
        Assert.Null(d.Resolve<ITeamInfoMethod>().GetTeamInfo(player.PlayerID));
        Assert.Empty(d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos(player.PlayerID));
        Assert.All(d.Resolve<IBlockInfoMethod>().GetBlockInfo(), x => Assert.Equal(Consts.TeamNotSet, x.TeamID));
    }

    [Fact]
    public void DeletePlayer_AfterTheStart_IsRefusedForAPlacedPlayerOnly()
    {
        using var d = Game(GameType.Individual, 4);
        var messages = d.Dialogs;
        var vm = d.Resolve<UcIndividualPlayerRegistViewModel>();
        AddPlayer(vm, "佐藤", "太郎");
        AddPlayer(vm, "鈴木", "次郎");
        Place(d, 0, 1);
        // From here on, deletes are checked against the slots.
        d.Resolve<IAppStatus>().GameStart = GameStartType.Yes;

        vm.SelectedItem = vm.PlayerInfos[0];
        // The placed player is refused with an (E005) message, and the player and slot stay as
        // they were.
        vm.DeleteKeyEvent.Execute();
        Assert.StartsWith("(E005)", Assert.Single(messages));
        Assert.Equal(2, d.Resolve<IPlayerInfoMethod>().PlayerCount());
        Assert.Equal(1, d.Resolve<IBlockInfoMethod>().GetBlockInfo()[0].TeamID);

        vm.SelectedItem = vm.PlayerInfos[1];
        // The unplaced second player is deleted, leaving only ID 1.
        vm.DeleteKeyEvent.Execute();
        Assert.Equal(new[] { 1 }, d.Resolve<IPlayerInfoMethod>().GetPlayerInfos().Select(x => x.PlayerID));
    }

    [Fact]
    public void Team_AddChooseMembersDelete_MemberGridFollowsTheTeamGrid()
    {
        using var d = Game(GameType.Team, 2);
        var messages = d.Dialogs;
        d.Resolve<ITeamInfoSync>().TeamID = 1;   // as MainWindowViewModel does before showing the team screen
        var members = d.Resolve<UcTeamPlayerRegistViewModel>();
        var teams = d.Resolve<UcTeamRegistViewModel>();
        // Confirming 2 teams gives two team rows, and the member grid shows team 1's two order
        // slots.
        Assert.Equal(new[] { 1, 2 }, teams.TeamInfos.Select(x => x.TeamID));
        Assert.Equal(new[] { (1, 1), (1, 2) }, members.MemberInfos.Select(x => (x.TeamID, x.OrderNum)));

        teams.NewTeamInfo.TeamName = "東京";
        Assert.True(teams.TeamAddCommand.CanExecute());
        // The new team takes ID 3, and the member grid moves to its slots without a selection
        // change.
        teams.TeamAddCommand.Execute();
        Assert.Equal("東京", d.Resolve<ITeamInfoMethod>().GetTeamInfo(3).TeamName);
        Assert.Equal(new[] { (3, 1), (3, 2) }, members.MemberInfos.Select(x => (x.TeamID, x.OrderNum)));   // the new team's slots

        teams.SelectedItem = teams.TeamInfos.Single(x => x.TeamID == 3);
        teams.SelectTeamChange.Execute();
        Assert.Equal(new[] { (3, 1), (3, 2) }, members.MemberInfos.Select(x => (x.TeamID, x.OrderNum)));

        foreach (var (member, name) in members.MemberInfos.Zip(new[] { "佐藤", "鈴木" }))
        {
            members.SelectedItem = member;
            (member.PlayerInfo.LastNameJ, member.PlayerInfo.FirstNameJ) = (name, "太郎");
            // Each row edit saves that member's player under team 3.
            members.RowEditEndingCommand.Execute();
        }
        var saved = d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos(3, true);
        Assert.Equal(new[] { "佐藤", "鈴木" }, saved.Select(x => x.PlayerInfo.LastNameJ));

        members.SelectedItem = members.MemberInfos[1];
        // Deleting a member deletes its player and resets the slot to PlayerNotSet.
        members.DeleteKeyEvent.Execute();
        Assert.Equal(Consts.PlayerNotSet, d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos(3)[1].PlayerID);
        Assert.Equal(new[] { saved[0].PlayerID }, d.Resolve<IPlayerInfoMethod>().GetPlayerInfos().Select(x => x.PlayerID));

        Place(d, 0, 3);
        // The selected team is still team 3 from 560. After the one message, its row stays with an
        // empty name, its players are deleted, its slots are reset and the block slot is cleared.
        teams.DeleteKeyEvent.Execute();
        Assert.StartsWith("この位置に登録されているメンバーは削除されます", Assert.Single(messages));
        Assert.True(string.IsNullOrEmpty(d.Resolve<ITeamInfoMethod>().GetTeamInfo(3).TeamName));
        Assert.Equal(0, d.Resolve<IPlayerInfoMethod>().PlayerCount());
        Assert.All(d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos(3), x => Assert.Equal(Consts.PlayerNotSet, x.PlayerID));
        Assert.Empty(members.MemberInfos);
        Assert.Equal(Consts.TeamNotSet, d.Resolve<IBlockInfoMethod>().GetBlockInfo()[0].TeamID);
    }

    [Fact]
    public void Csv_ExportIsShiftJis_AndTheListReloadsAfterAnImport()
    {
        using var d = Game(GameType.Individual, 4);
        var vm = d.Resolve<UcIndividualPlayerRegistViewModel>();
        AddPlayer(vm, "佐藤", "太郎");
        var file = Path.Combine(Path.GetTempPath(), $"lmapp-players-{Guid.NewGuid():N}.csv");
        try
        {
            Assert.True(d.Resolve<IPlayerInfoMethod>().CsvOutput(file));
            // .NET needs the code-pages provider registered before GetEncoding("shift_jis") can
            // return that encoding.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Assert.Contains("佐藤", File.ReadAllText(file, Encoding.GetEncoding("shift_jis")));
        }
        finally { File.Delete(file); }

        // What an import leaves (a new player row), then MainWindowViewModel's PlayerDataSync.DataSync = true.
        var imported = d.Resolve<IPlayerInfo>();
        (imported.PlayerID, imported.LastNameJ, imported.FirstNameJ) = (2, "高橋", "三郎");
        // The new row is saved past the view model, which sees it only after DataSync triggers a
        // reload.
        d.Resolve<IPlayerInfoMethod>().SaveValue(imported);
        d.Resolve<IPlayerDataSync>().DataSync = true;
        Assert.Equal(new[] { "佐藤", "高橋" }, vm.PlayerInfos.Select(x => x.LastNameJ));
        Assert.Equal(2, vm.RegisteredNumber);
    }

    [Fact]
    public void DeleteAll_FromTheRibbonAction_AsksFirstThenClearsPlayersTeamsMembersAndSlots()
    {
        using var d = Game(GameType.Individual, 4);
        var messages = d.Dialogs;
        var vm = d.Resolve<UcIndividualPlayerRegistViewModel>();
        var action = d.Resolve<IAppStatus>().PlayerAllDeleteAction;
        // The action has no procedure until a player exists.
        Assert.Null(action.ActionProc);
        AddPlayer(vm, "佐藤", "太郎");
        Place(d, 0, 1);

        // With Cancel queued, the first run deletes nothing.
        messages.Answers.Enqueue(ButtonResult.Cancel);
        action.ActionProc!.Invoke();
        Assert.Equal(1, d.Resolve<IPlayerInfoMethod>().PlayerCount());

        // Nothing is queued this time, and the run goes ahead. Each run asked once, so two
        // messages are recorded.
        action.ActionProc!.Invoke();
        Assert.Equal(2, messages.Count);
        Assert.Equal(0, d.Resolve<IPlayerInfoMethod>().PlayerCount());
        Assert.Empty(d.Resolve<ITeamInfoMethod>().GetTeamInfos());
        Assert.Empty(d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos());
        Assert.All(d.Resolve<IBlockInfoMethod>().GetBlockInfo(), x => Assert.Equal(Consts.TeamNotSet, x.TeamID));
        Assert.Equal(0, vm.RegisteredNumber);
        // With no players left, the procedure is removed again.
        Assert.Null(action.ActionProc);
    }
}
