// The program's own jobs (LMApp) that run without WPF. MainWindowViewModel can't be built without WPF (it
// holds WPF types), so its file jobs are followed through the methods it calls, in its order, with the
// program's embedded resources and registrations (AppContainer.RegisterTypes).
using LMApp.Methods.IF;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Xunit;
using AppResources = LMApp.Properties.Resources;

// BlockSetting's validators read a static AppStatus (set by the last BlockSetting built), so tests whose containers
// run side by side would read each other's licence state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMApp.Tests;

public class AppTests
{
    [Fact]
    public void NewDataFile_IsMadeFromTheProgramsSchemaAndReadBack()
    {
        // DataFileNewRtn, as the fixture runs it.
        using var data = new TestData();
        var appStatus = data.Resolve<IAppStatus>();
        var baseInfo = data.Resolve<IBaseInfo>();

        Assert.Equal($"データベースを新規作成しました。{data.DataFile}", data.CreateMessage);
        Assert.Equal("団体戦王座決定戦ＬＭ", appStatus.AppName);
        Assert.Equal((SettingType.Setting, GameStartType.No), (appStatus.Settings, appStatus.GameStart));
        Assert.Equal((GameType.Individual, 1, "TNo", (int?)0), (baseInfo.GameType, baseInfo.MemberNum, baseInfo.TablePrefix, baseInfo.WinPoint));
        Assert.Equal(Consts.DbVersion, data.Resolve<IVersionMethod>().GetVersion().DbVersion);
        Assert.Equal(new[] { 1, 2 }, data.Resolve<IBlockSettingMethod>().GetBlockSettings().Select(x => x.Ptn));
        Assert.Equal(26, data.Resolve<ISetsuInfoMethod>().GetSetsuInfo().Count);
    }

    [Fact]
    public void OlderDataFile_IsUpgradedByTheProgramsAlterScript()
    {
        using var data = new TestData();
        var db = data.Resolve<IDbConnection>();
        db.ExecQuery("drop table PlayerLank; alter table BaseInfo drop column PlaceName; update Version set DbVersion = '2.0';");
        var version = data.Resolve<IVersionMethod>();

        // DataFileOpenRtn: a file not newer than the program, and older, gets the alter script.
        Assert.True(version.GetVersion().DbVersion.ToDouble() <= Consts.DbVersion.ToDouble());
        Assert.True(version.DbVersionCheckBefore(Consts.DbVersion));
        var ret = db.DbAlter(TestData.ProgramResource("LMApp.Resources.LM-App-TableAlter.sql"));

        Assert.True(ret.Result, ret.ErrMsg);
        Assert.EndsWith($"（{data.DataFile}）", ret.ErrMsg);
        Assert.Equal(Consts.DbVersion, version.GetVersion().DbVersion);
        Assert.False(version.DbVersionCheckBefore(Consts.DbVersion));
        Assert.Empty(data.Resolve<IPlayerLankMethod>().GetPlayerLank());
        data.Resolve<IAppStatusMethod>().GetValue(data.Resolve<IAppStatus>());
        Assert.Equal(SettingType.Setting, data.Resolve<IAppStatus>().Settings);
        // The place name column is back: a select of a missing column throws.
        db.SelectData("select PlaceName from BaseInfo").Dispose();
    }

    [Fact]
    public void VsMatchTable_HoldsARoundRobinForEveryTeamCount()
    {
        using var data = new TestData();
        var vsMatchInfo = data.Resolve<VsMatchInfo>();

        Assert.Equal(Enumerable.Range(Consts.TeamNumMin, Consts.TeamNumMax - Consts.TeamNumMin + 1), vsMatchInfo.VsMatch.NumPeople.Select(x => x.Num));
        foreach (var people in vsMatchInfo.VsMatch.NumPeople)
        {
            int n = people.Num;
            // VsListMethod takes setsu k at index k-1 and the first setsu's size for all of them; SetsuInfo offers 13.
            Assert.Equal(Enumerable.Range(1, people.SetsuList.Count), people.SetsuList.Select(x => x.ID));
            Assert.InRange(people.SetsuList.Count, 1, 13);
            Assert.All(people.SetsuList, s => Assert.Equal(people.SetsuList[0].NoList.Count, s.NoList.Count));
            // In one setsu every team plays once (even count) or twice (odd count: GamesPerPlayer's 2 per setsu).
            foreach (var setsu in people.SetsuList)
            {
                var plays = setsu.NoList.SelectMany(x => new[] { x.Player1, x.Player2 }).GroupBy(x => x);
                Assert.Equal(Enumerable.Range(1, n), plays.Select(g => g.Key).Order());
                Assert.All(plays, g => Assert.Equal(n % 2 == 0 ? 1 : 2, g.Count()));
            }
            // All setsu together: every pair exactly once.
            var pairs = people.SetsuList.SelectMany(s => s.NoList).Select(x => (Math.Min(x.Player1, x.Player2), Math.Max(x.Player1, x.Player2))).ToList();
            Assert.Equal(n * (n - 1) / 2, pairs.Distinct().Count());
            Assert.Equal(pairs.Count, pairs.Distinct().Count());
        }
        Assert.Equal(("", ""), (data.Resolve<IDbCommon>().UserId, data.Resolve<IDbCommon>().Passwd));
    }

    [Fact]
    public void Licence_IsRefusedByTheChecker()
    {
        using var data = new TestData();
        var licence = data.Resolve<ILicenseMethod>();
        Assert.False(licence.Check("0123-4567-89AB-CDEF"));
        Assert.False(licence.Check());
    }
}
