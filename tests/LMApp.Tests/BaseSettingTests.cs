// Base settings screen (LMAppUcBaseSetting): base info saved and shown again on reopen, player classes, default classes,
// block settings and setsu with the licence limits, and the confirm that GameInit follows.
using LMApp.Methods.IF;
using LMApp.Models;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppUcBaseSetting.ViewModels;
using log4net;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Unity;
using Xunit;

namespace LMApp.Tests;

/// <summary>
/// Each test resolves the screen's view models from its own TestData container and changes
/// IBaseInfo and IAppStatus through the same container; the asserts show the view models see those
/// changes without a reload.
/// </summary>
public class BaseSettingTests
{
    /// <summary>
    /// Adds one class row the way the user does. It fills the new-row fields, runs both editing
    /// commands, and only then presses add. The CanExecute assert fails the test if the add button
    /// is still disabled after the edits.
    /// </summary>
    static void AddClass(UcBaseSettingViewModel vm, string name, int point)
    {
        // The view's TextChanged events run the two editing commands.
        vm.PlayerLankNew!.ClassName = name;
        vm.PlayerLankNew.Point = point;
        vm.PlayerLankClassNameEditing.Execute();
        vm.PlayerLankPointEditing.Execute();
        Assert.True(vm.PlayerLankNewAdd.CanExecute());
        vm.PlayerLankNewAdd.Execute();
    }

    /// <summary>
    /// Saves a full set of base info, then reads it through a second container pointed at the same
    /// file, as a new program run would.
    /// </summary>
    [Fact]
    public void BaseInfoIsSavedAndShownAgainWhenTheFileIsReopened()
    {
        using var d = new TestData();
        var vm = d.Resolve<UcBaseSettingViewModel>();
        // The screen is editable on a new file, whose status is Setting. The last test shows Done
        // turning it off.
        Assert.True(vm.IsEnabled);
        var b = vm.BaseInfo!;
        (b.GameName, b.HoleName, b.GameType, b.MemberNum, b.Ptn2UseFlag, b.WinPoint, b.TablePrefix, b.PlaceName) =
            ("春季大会", "第一ホール", GameType.Team, 5, Ptn2UseType.Use, 2, "T", "市民体育館");
        (b.FromDay, b.BlockNameType, b.UseClass, b.RankingPtn, b.Playoff) =
            (new DateTime(2024, 4, 1), BlockNameType.Numeric, UseClassType.Use, RankingType.WinRate, PlayoffType.Yes);
        vm.DataSaveCommand.Execute();
        Assert.True(vm.MemberNumIsEnabled);
        // A negative win point is an error: it is not saved.
        b.WinPoint = -1;
        // HasErrors is checked before the second save to prove the value fails validation. The
        // reopened values below still hold WinPoint 2, so the -1 was never written.
        Assert.True(b.HasErrors);
        vm.DataSaveCommand.Execute();

        // DataFileOpenRtn in a new program: point at the file, read the status and the base info.
        var reopened = new UnityContainerExtension();
        AppContainer.RegisterTypes(reopened, new AppArgs(), LogManager.GetLogger(typeof(BaseSettingTests)));
        reopened.RegisterInstance<IDialogService>(new TestDialogs());
        // DataSource is set first, so the status and base info reads that follow go to the file
        // the first container saved.
        reopened.Resolve<IDbCommon>().DataSource = d.DataFile;
        reopened.Resolve<IAppStatusMethod>().GetValue(reopened.Resolve<IAppStatus>());
        reopened.Resolve<IBaseInfoMethod>().GetBaseInfo(reopened.Resolve<IBaseInfo>());
        // The view model is resolved only after GetBaseInfo has filled IBaseInfo, so its BaseInfo
        // holds the saved values.
        var shown = reopened.Resolve<UcBaseSettingViewModel>().BaseInfo!;
        Assert.Equal(("春季大会", "第一ホール", GameType.Team, 5, Ptn2UseType.Use, (int?)2, "T", "市民体育館"),
            (shown.GameName, shown.HoleName, shown.GameType, shown.MemberNum, shown.Ptn2UseFlag, shown.WinPoint, shown.TablePrefix, shown.PlaceName));
        Assert.Equal((new DateTime(2024, 4, 1), BlockNameType.Numeric, UseClassType.Use, RankingType.WinRate, PlayoffType.Yes),
            (shown.FromDay, shown.BlockNameType, shown.UseClass, shown.RankingPtn, shown.Playoff));
        // TestData does not own this container, so its connection is closed and the container is
        // disposed here.
        reopened.Resolve<IDbConnection>().Close();
        reopened.Instance.Dispose();
    }

    [Fact]
    public void ClassesAreAddedEditedAndTheDeletedRowIsTheOneSelected()
    {
        using var d = new TestData();
        // Classes are switched on before the view model is resolved, and IsHandyEnabled then reads
        // true.
        d.Resolve<IBaseInfo>().UseClass = UseClassType.Use;
        var vm = d.Resolve<UcBaseSettingViewModel>();
        Assert.True(vm.IsHandyEnabled);
        AddClass(vm, "A", 10);
        AddClass(vm, "B", 20);
        AddClass(vm, "C", 30);

        // An edited cell saves the list.
        vm.SelectPlayerLank = vm.PlayerLanks!.Single(x => x.ClassName == "B");
        vm.SelectPlayerLank.ClassName = "B2";
        // SavePlayerLanks stands for the end of the cell edit that writes the renamed row.
        vm.SavePlayerLanks.Execute();

        // Delete B2, add D (the save numbers the rows again), then delete C: C must go, not D.
        vm.SelectPlayerLank = vm.PlayerLanks!.Single(x => x.ClassName == "B2");
        // LankDeleteKeyEvent removes the row held in SelectPlayerLank.
        vm.LankDeleteKeyEvent.Execute();
        AddClass(vm, "D", 40);
        vm.SelectPlayerLank = vm.PlayerLanks!.Single(x => x.ClassName == "C");
        vm.LankDeleteKeyEvent.Execute();

        // Both the saved rows and the view's list are compared, so a list that was not reloaded
        // after the deletes would also fail.
        Assert.Equal(["A", "D"], d.Resolve<IPlayerLankMethod>().GetPlayerLank().Select(x => x.ClassName));
        Assert.Equal(["A", "D"], vm.PlayerLanks!.Select(x => x.ClassName));
    }

    [Fact]
    public void DefaultClassesAreSavedToTheSettingsFileAndLoadedIntoAnotherDataFile()
    {
        // XDG_DATA_HOME is pointed at a fresh temp folder so the default-class settings written
        // here land under it. The old value is kept for the finally block.
        var saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        var home = Path.Combine(Path.GetTempPath(), $"lmapp-settings-{Guid.NewGuid():N}");
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        try
        {
            // The settings directory is made first so the save has a folder to write into.
            Directory.CreateDirectory(Consts.LocalAppDirPath());
            using (var d = new TestData())
            {
                d.Resolve<IBaseInfo>().UseClass = UseClassType.Use;
                var vm = d.Resolve<UcBaseSettingViewModel>();
                // No default classes are saved in the fresh folder yet, so loading them is
                // disabled.
                Assert.False(vm.SetDefaultClass.CanExecute());
                AddClass(vm, "初級", 1);
                AddClass(vm, "上級", 3);
                vm.SaveDefaultClass.Execute();
                // The only message shown is the save's confirmation.
                Assert.Equal(["保存しました。"], d.Dialogs);
            }

            // A second data file with no rows of its own; only the settings file links it to the
            // first.
            using var other = new TestData();
            other.Resolve<IBaseInfo>().UseClass = UseClassType.Use;
            var vm2 = other.Resolve<UcBaseSettingViewModel>();
            // Enabled now, because the first file's save left default classes behind.
            Assert.True(vm2.SetDefaultClass.CanExecute());
            vm2.SetDefaultClass.Execute();
            // The rows come back in their saved order, each with its point.
            Assert.Equal([("初級", 1), ("上級", 3)], other.Resolve<IPlayerLankMethod>().GetPlayerLank().Select(x => (x.ClassName, x.Point!.Value)));
            // Loaded rows carry their saved IDs, so a delete removes the selected one.
            vm2.SelectPlayerLank = vm2.PlayerLanks!.Single(x => x.ClassName == "上級");
            vm2.LankDeleteKeyEvent.Execute();
            Assert.Equal(["初級"], other.Resolve<IPlayerLankMethod>().GetPlayerLank().Select(x => x.ClassName));
        }
        finally
        {
            // Restored even when an assert fails; the temp folder and everything under it is then
            // removed.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
            Directory.Delete(home, true);
        }
    }

    [Fact]
    public void BlockSettingsAndSetsuAreSavedAndPastTheLimitsTheErrorIsRaised()
    {
        using var d = new TestData();
        var baseInfo = d.Resolve<IBaseInfo>();
        var vm = d.Resolve<UcBlockSettingViewModel>();
        Assert.False(vm.Ptn2Enabled);
        baseInfo.Ptn2UseFlag = Ptn2UseType.Use;
        // Ptn2Enabled follows the flag at once, with no save or reload.
        Assert.True(vm.Ptn2Enabled);

        (vm.BlockSettingPtn1!.BlockNum, vm.BlockSettingPtn1.TeamNum) = (2, 4);
        vm.BlockSettingSave.Execute();
        Assert.False(baseInfo.IsBlockSettingError);
        // 4 teams play 3 setsu.
        Assert.Equal(3, vm.SetsuInfos1!.Count(x => x.Visible));
        // The argument is "pattern_setsu": "1_2" and "2_1" show up in the saved rows as (Ptn 1,
        // Setsu 2) and (Ptn 2, Setsu 1).
        vm.SetsuUseChange.Execute("1_2");
        vm.SetsuUseChange.Execute("2_1");
        var setsu = d.Resolve<ISetsuInfoMethod>().GetSetsuInfo();
        Assert.Equal([(1, 2), (2, 1)], setsu.Where(x => x.UseFlag == SetsuUseFlagType.Use).Select(x => (x.Ptn, x.Setsu)));

        // Without a licence (the program's start sets AuthenticationStatus from the checker): 3 blocks or 6 teams is
        // refused and not saved.
        d.Resolve<IAppStatus>().AuthenticationStatus = d.Resolve<ILicenseMethod>().Check();
        vm.BlockSettingPtn1.BlockNum = 3;
        vm.BlockSettingSave.Execute();
        Assert.True(baseInfo.IsBlockSettingError);
        // The refusal carries the code E010 and sits on BlockNum alone.
        Assert.Equal(["E010"], vm.BlockSettingPtn1.GetErrors(nameof(IBlockSetting.BlockNum)).Cast<string>());
        // BlockNum goes back to 2 first, so the next error comes from pattern 2's team count only.
        vm.BlockSettingPtn1.BlockNum = 2;
        vm.BlockSettingPtn2!.TeamNum = 6;
        vm.BlockSettingSave.Execute();
        Assert.True(baseInfo.IsBlockSettingError);
        // Six teams gives E011 on TeamNum.
        Assert.Equal(["E011"], vm.BlockSettingPtn2.GetErrors(nameof(IBlockSetting.TeamNum)).Cast<string>());
        // Pattern 2 counts only while it is used.
        baseInfo.Ptn2UseFlag = Ptn2UseType.NotUse;
        // Switching pattern 2 off clears the error flag at once, with no save.
        Assert.False(baseInfo.IsBlockSettingError);
        // The saved rows still hold the last accepted values, 2 blocks of 4 and 1 block of 3.
        // Neither the refused 3 nor the refused 6 reached the file.
        Assert.Equal([(1, 2, 4), (2, 1, 3)], d.Resolve<IBlockSettingMethod>().GetBlockSettings().Select(x => (x.Ptn, x.BlockNum!.Value, x.TeamNum!.Value)));

        // With a licence: up to 26 blocks and 15 teams.
        d.Resolve<IAppStatus>().AuthenticationStatus = true;
        (vm.BlockSettingPtn1.BlockNum, vm.BlockSettingPtn1.TeamNum) = (26, 15);
        // Validation reads AuthenticationStatus when the values change, so 26 and 15 pass with no
        // save.
        Assert.False(vm.BlockSettingPtn1.HasErrors);
    }

    [Theory]
    [InlineData(GameType.Individual, 1)]
    [InlineData(GameType.Team, 3)]
    public void ConfirmingTheSettingsWritesTheBlocksAndTheScreenTurnsReadOnlyUntilReopened(GameType gameType, int slotsPerTeam)
    {
        using var d = new TestData();
        var baseInfo = d.Resolve<IBaseInfo>();
        var appStatus = d.Resolve<IAppStatus>();
        var screen = d.Resolve<UcBaseSettingViewModel>();
        var block = d.Resolve<UcBlockSettingViewModel>();
        (baseInfo.GameType, baseInfo.MemberNum, baseInfo.Ptn2UseFlag) = (gameType, 3, Ptn2UseType.Use);
        screen.DataSaveCommand.Execute();
        var player = d.Resolve<IPlayerInfo>();
        // A player row is saved before the confirm, so the PlayerCount of 0 at the end shows the
        // confirm removed it.
        player.PlayerID = 1;
        d.Resolve<IPlayerInfoMethod>().SaveValue(player);
        (block.BlockSettingPtn1!.BlockNum, block.BlockSettingPtn1.TeamNum) = (2, 4);
        block.BlockSettingSave.Execute();
        block.SetsuUseChange.Execute("1_1");
        block.SetsuUseChange.Execute("2_1");

        // MainWindowViewModel.ExecuteBtnSettingOkCommand: its checks, then GameInit in the running dialog.
        var setsu = d.Resolve<ISetsuInfoMethod>().GetSetsuInfo();
        // These asserts mirror the button's checks: no base info errors, a used setsu in each
        // pattern, and no block setting errors.
        Assert.False(baseInfo.HasErrors || baseInfo.IsBlockSettingError);
        Assert.Contains(setsu, x => x.Ptn == 1 && x.UseFlag == SetsuUseFlagType.Use);
        Assert.Contains(setsu, x => x.Ptn == 2 && x.UseFlag == SetsuUseFlagType.Use);
        Assert.DoesNotContain(d.Resolve<IBlockSettingMethod>().GetBlockSettings(), x => x.HasErrors);
        // GameInitRtn is called directly, and Settings is then set to Done by hand, as the button
        // does after it.
        Assert.True(d.Resolve<IGameInit>().GameInitRtn());
        appStatus.Settings = SettingType.Done;

        // Pattern 1: blocks 1 and 2 of 4 teams; pattern 2: block 3 of 3 teams.
        Assert.Equal([(1, 1, 4), (2, 1, 4), (3, 2, 3)], d.Resolve<IBlockInfoMethod>().GetBlockInfo()
            .GroupBy(x => x.BlockID).Select(g => (g.Key, g.First().Ptn, g.Count())));
        // One name per block, A to C, for the three blocks.
        Assert.Equal(["A", "B", "C"], d.Resolve<IBlockNameInfoMethod>().GetBlockNames().Select(x => x.BlockNameText));
        // Teams 1..11 with their member slots (one in an individual game, whatever MemberNum says); no player is left.
        Assert.Equal(Enumerable.Range(1, 11), d.Resolve<ITeamInfoMethod>().GetTeamInfos().Select(x => x.TeamID));
        var members = d.Resolve<ITeamMemberInfoMethod>().GetTeamMemberInfos();
        // 11 teams times slotsPerTeam: 11 for the individual game, 33 for the team game.
        Assert.Equal(11 * slotsPerTeam, members.Count);
        Assert.Equal(Enumerable.Range(1, slotsPerTeam), members.Where(x => x.TeamID == 11).Select(x => x.OrderNum));
        Assert.Equal(0, d.Resolve<IPlayerInfoMethod>().PlayerCount());
        // With Settings Done the screen is read-only.
        Assert.False(screen.IsEnabled);

        // btnReSetting: back to Setting, the screen can be edited again.
        appStatus.Settings = SettingType.Setting;
        Assert.True(screen.IsEnabled);
    }
}
