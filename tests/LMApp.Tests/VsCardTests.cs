// Vs cards (LMAppUcVsCard) over a temporary data file with a started game: the batch print list of the unplayed matches,
// its select one/all/none and the count the print button reads, the table and referee edit of a row, and the
// card view models reading the match handed to VsListSync.
// The printed page itself is WPF (CardPrint -> ViewToPrint builds UcVsCard[UseClass] by type name and sets
// VsListSync.VsList before each page), so the pages are followed here by setting the sync as ViewToPrint does
// and resolving the card's view model as the view's AutoWire does.
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcVsCard.ViewModels;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Navigation.Regions;
using Xunit;

namespace LMApp.Tests;

public class VsCardTests
{
    /// <summary>Setsu 1: 1-2, 3-4; setsu 2: 1-3, 2-4.</summary>
    static VsMatchInfo FourInTwoSetsu() => new()
    {
        VsMatch = new VsMatch
        {
            NumPeople = [new NumberOfPeople
            {
                Num = 4,
                SetsuList = [
                    new Setsu { ID = 1, NoList = [new No { Player1 = 1, Player2 = 2 }, new No { Player1 = 3, Player2 = 4 }] },
                    new Setsu { ID = 2, NoList = [new No { Player1 = 1, Player2 = 3 }, new No { Player1 = 2, Player2 = 4 }] }],
            }],
        },
    };

    /// <summary>
    /// An individual game "カード大会" of one block of 4 (players 1..4 佐藤/鈴木/高橋/田中 太郎, each its own team, from
    /// 東京/大阪/京都/福岡), started as GameStart starts it; the first game by number is playing, the second finished,
    /// the third on standby. Printing registered as App.RegisterTypes registers it.
    /// </summary>
    static (TestData data, List<IVsList> games) StartedGame()
    {
        var d = new TestData(FourInTwoSetsu());
        d.Container.Register<ICardPrint, CardPrint>();
        var baseInfo = d.Resolve<IBaseInfo>();
        (baseInfo.GameName, baseInfo.GameType, baseInfo.MemberNum, baseInfo.TablePrefix, baseInfo.BlockNameType) = ("カード大会", GameType.Individual, 1, "卓", BlockNameType.Alphabet);
        d.Resolve<IBaseInfoMethod>().SaveValue(baseInfo);
        d.Confirm(1, 4, 2);
        d.EnterFourPlayers(1, 2, 3, 4);

        var vsListMethod = d.MakeMatches();
        var games = vsListMethod.GetVsList().OrderBy(x => x.GameNo).ToList();
        Assert.Equal(4, games.Count);
        (games[0].Status, games[1].Status, games[2].Status) = (StatusType.GameStart, StatusType.GameEnd, StatusType.Standby);
        foreach (var game in games.Take(3)) vsListMethod.SaveValue(game);
        return (d, games);
    }

    [Fact]
    public void BatchPrint_ListsTheUnplayedMatches_AndThePrintButtonFollowsEverySelectChange()
    {
        var (d, games) = StartedGame();
        using var _d = d;
        var vm = d.Resolve<UcVsCardBatchPrintViewModel>();
        vm.OnNavigatedTo(new NavigationContext());

        Assert.Equal([games[2].GameNo, games[3].GameNo], vm.VsCardBatchPrints.Select(x => x.GameNo));
        Assert.Equal((2, 0, false), (vm.AllPrintCnt, vm.PrintCnt, vm.VsCardBatchPrintCommand.CanExecute()));
        int changed = 0;
        vm.VsCardBatchPrintCommand.CanExecuteChanged += (_, _) => changed++;

        // One row pressed on (and off again), then all, then none.
        var row = vm.VsCardBatchPrints[1];
        vm.MouseLeftButtonDown.Execute(row);
        Assert.Equal((true, 1, true, 1), (row.Select, vm.PrintCnt, vm.VsCardBatchPrintCommand.CanExecute(), changed));
        vm.MouseLeftButtonDown.Execute(row);
        Assert.Equal((false, 0, false, 2), (row.Select, vm.PrintCnt, vm.VsCardBatchPrintCommand.CanExecute(), changed));
        vm.AllSelectCommand.Execute("Select");
        Assert.Equal((2, true), (vm.PrintCnt, vm.VsCardBatchPrintCommand.CanExecute()));
        vm.AllSelectCommand.Execute("Clear");
        Assert.Equal((0, false), (vm.PrintCnt, vm.VsCardBatchPrintCommand.CanExecute()));

        // A block chosen (as the block select writes it): the list is read again; the game on standby has
        // started meanwhile. Once navigated away it no longer listens.
        games[2].Status = StatusType.GameStart;
        d.Resolve<IVsListMethod>().SaveValue(games[2]);
        var blockSync = d.Resolve<IBlockSelectSync>();
        (blockSync.BlockID, blockSync.Status) = (1, SyncStatus.Update);
        Assert.Equal([games[3].GameNo], vm.VsCardBatchPrints.Select(x => x.GameNo));
        vm.OnNavigatedFrom(new NavigationContext());
        games[3].Status = StatusType.GameStart;
        d.Resolve<IVsListMethod>().SaveValue(games[3]);
        blockSync.Status = SyncStatus.Update;
        Assert.Single(vm.VsCardBatchPrints);
    }

    [Fact]
    public void BatchPrint_RowEdit_TableAndRefereePickedFromThePlayerSelect_IsShownAndSaved()
    {
        var (d, games) = StartedGame();
        using var _d = d;
        var appStatus = d.Resolve<IAppStatus>();
        var vm = d.Resolve<UcVsCardBatchPrintViewModel>();
        var row = vm.SelectedItem = vm.VsCardBatchPrints[0];
        var shown = new List<string?>();
        row.PropertyChanged += (_, e) => shown.Add(e.PropertyName);

        // The referee cell takes focus; the ribbon's player select runs what it set.
        vm.RefreeFocusCommand.Execute();
        var answer = new DialogResult(ButtonResult.OK);
        answer.Parameters.Add("selectPlayers", new List<int> { 4 });
        IDialogParameters? asked = null;
        d.Dialogs.On["UcPlayerSelect"] = (parameters, callback) => { asked = parameters; callback(answer); };
        appStatus.PlayerSelectAction.ActionProc();
        Assert.Equal(("UcPlayerSelect", PlayerSelectType.One), (d.Dialogs[0], asked!.GetValue<PlayerSelectType>("SelectMode")));
        Assert.Equal(("田中 太郎", "福岡"), (row.RefreePlayerName, row.RefreeTeamName));
        Assert.Contains(nameof(IVsList.RefreePlayerName), shown);
        Assert.Contains(nameof(IVsList.RefreeTeamName), shown);
        vm.RefreeLostFocusCommand.Execute();
        Assert.Null(appStatus.PlayerSelectAction.ActionProc);

        // Cancelled: the row keeps its referee.
        vm.RefreeFocusCommand.Execute();
        answer = new DialogResult(ButtonResult.Cancel);
        appStatus.PlayerSelectAction.ActionProc();
        Assert.Equal("田中 太郎", row.RefreePlayerName);

        row.TableNo = "3";
        vm.DgRowEditEnding.Execute();
        var saved = d.Resolve<IVsListMethod>().GetVsList().Single(x => x.GameNo == row.GameNo);
        Assert.Equal(("3", "田中 太郎", "福岡"), (saved.TableNo, saved.RefreePlayerName, saved.RefreeTeamName));
    }

    /// <summary>Notes each card a print is started for.</summary>
    sealed class PrintedCards : List<IVsList>, ICardPrint
    {
        public void CardPrintStart() { }
        public void CardPrintStart(IVsList vsList) => Add(vsList);
        public void CardPrintStart(List<IVsList> vsLists) => AddRange(vsLists);
    }

    [Fact]
    public void BatchPrint_ARowsPrintButton_PrintsThatRow_SelectedOrNot()
    {
        var (d, _) = StartedGame();
        using var _d = d;
        var printed = new PrintedCards();
        d.Container.RegisterInstance<ICardPrint>(printed);
        var vm = d.Resolve<UcVsCardBatchPrintViewModel>();
        var (first, second) = ((VsCardBatchPrint)vm.VsCardBatchPrints[0], (VsCardBatchPrint)vm.VsCardBatchPrints[1]);

        first.PrintBtnCommand.Execute();   // no row selected
        vm.SelectedItem = first;
        second.PrintBtnCommand.Execute();
        Assert.Equal([first.GameNo, second.GameNo], printed.Select(x => x.GameNo));
        Assert.DoesNotContain(printed, x => x == first || x == second);   // copies
    }

    [Fact]
    public void Cards_ReadTheMatchHandedToVsListSync_OrPrintBlank()
    {
        var (d, _) = StartedGame();
        using var _d = d;
        var sync = d.Resolve<IVsListSync>();
        var baseInfo = d.Resolve<IBaseInfo>();
        var batch = d.Resolve<UcVsCardBatchPrintViewModel>();
        batch.AllSelectCommand.Execute("Select");

        // ViewToPrint.PrintVsCard(list): the sync holds each selected card while its page is built.
        foreach (var card in batch.VsCardBatchPrints.Where(x => x.Select))
        {
            sync.VsList = card;
            var page = d.Resolve<UcVsCardViewModel>();
            var classPage = d.Resolve<UcVsCardUseClassViewModel>();
            Assert.Same(card, page.VsListSync);
            Assert.Same(card, classPage.VsListSync);
            Assert.Equal(("A", "A"), (page.BlockName, classPage.BlockName));
            Assert.Equal(("カード大会", "卓"), (page.BaseInfo.GameName, page.BaseInfo.TablePrefix));
        }
        var last = batch.VsCardBatchPrints[^1];
        Assert.Equal(("鈴木", "田中 太郎"), (last.LeftResult.TeamInfo!.TeamName, last.RightResult.PlayerInfo!.NameJ));

        // A row's print button: a copy of its row, here the selected one (CardPrintStart(IVsList)); numeric block names.
        batch.SelectedItem = last;
        sync.VsList = batch.SelectedItem.CopyData(d.Resolve<IContainerProvider>());
        baseInfo.BlockNameType = BlockNameType.Numeric;
        var copy = d.Resolve<UcVsCardUseClassViewModel>();
        Assert.Equal((last.GameNo, "1"), (copy.VsListSync.GameNo, copy.BlockName));

        // The ribbon's card print (CardPrintStart()): no match, a blank card.
        sync.VsList = null!;
        var blank = d.Resolve<UcVsCardViewModel>();
        Assert.Equal((null, null), (blank.VsListSync, blank.BlockName));
    }
}
