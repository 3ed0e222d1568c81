// Spoken calls: the SpeakCtrl settings written by its settings dialog and read back as 003 reads them,
// and an AddSpeak sent by the generated client to the stand-in speech server on localhost.
using Grpc.Core;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Unity;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using SpeakCtrl.ViewModels;
using SpeakCtrlRpcService;
using SpeakServer;
using Xunit;
using static SpeakCtrlRpcService.SpeakCtrlRpc;

namespace LMApp.Tests;

// Shares the collection with ResultTests: both start the stand-in server on localhost:55001.
[Collection("SpeakServer")]
public class SpeakTests
{
    /// <summary>A container with SpeakCtrlModule's non-view registrations (its dialogs are WPF views).</summary>
    static UnityContainerExtension SpeakContainer()
    {
        var container = new UnityContainerExtension();
        container.Register<ISpeakCtrlInfo, SpeakCtrlInfo>();
        container.Register<ISpeakCtrlSettingsMethod, SpeakCtrlSettingsMethod>();
        container.RegisterSingleton<ISpeakCtrlSync, SpeakCtrlSync>();
        return container;
    }

    /// <summary>Opens the settings dialog's view model as ShowSpeakInfo does; the close result goes to onClose.</summary>
    static UcSpeakSettingViewModel OpenSetting(UnityContainerExtension container, string dir, Action<IDialogResult> onClose)
    {
        // MainWindowViewModel's speak settings button: resolve ISpeakCtrlInfo, set SettingPath, ShowSpeakInfo.
        var info = container.Resolve<ISpeakCtrlInfo>();
        info.SettingPath = dir;
        var vm = container.Resolve<UcSpeakSettingViewModel>();
        DialogUtilities.InitializeListener(vm, onClose);
        vm.OnDialogOpened(new DialogParameters { { "Title", "呼び出し設定" }, { "Info", info } });
        return vm;
    }

    [Fact]
    public void SettingsDialogSaves_PatternNamesAndVoiceInfoReadTheFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), $"lmapp-speak-{Guid.NewGuid():N}");
        try
        {
            var container = SpeakContainer();
            var method = container.Resolve<ISpeakCtrlSettingsMethod>();

            // No file yet: the first pattern comes from the defaults.
            Assert.Equal(["標準"], method.GetPatternNames(dir));
            Assert.NotEqual("", method.GetVoiceInfo(dir, 0, SpeakWordType.VsDuring).TextFormat);

            IDialogResult? result = null;
            var vm = OpenSetting(container, dir, r => result = r);
            Assert.Equal("標準", Assert.Single(vm.Patterns).Name);
            vm.AddPatternCommand.Execute();
            vm.SelectedPattern!.Name = "午後の部";
            vm.GameStartText = "{0}番卓 試合開始";
            vm.OkCommand.Execute();
            Assert.Equal(ButtonResult.OK, result!.Result);
            Assert.True(File.Exists(Path.Combine(dir, SpeakCtrlSettingsMethod.FileName)));

            Assert.Equal(["標準", "午後の部"], method.GetPatternNames(dir));
            Assert.Equal("{0}番卓 試合開始", method.GetVoiceInfo(dir, 1, SpeakWordType.GameStart).TextFormat);
            Assert.Equal(method.GetVoiceInfo(dir, 0, SpeakWordType.StandbyCall).TextFormat,
                         method.GetVoiceInfo(dir, 1, SpeakWordType.StandbyCall).TextFormat);
            // An index with no pattern gives an empty wording (the callers then report UnplayableSpeakCtrl).
            Assert.Equal("", method.GetVoiceInfo(dir, 2, SpeakWordType.VsDuring).TextFormat);
            Assert.Equal("", method.GetVoiceInfo(dir, -1, SpeakWordType.VsDuring).TextFormat);

            // Cancel leaves the file as it was.
            vm = OpenSetting(container, dir, r => result = r);
            vm.SelectedPattern = vm.Patterns[1];
            vm.DeletePatternCommand.Execute();
            vm.CancelCommand.Execute();
            Assert.Equal(ButtonResult.Cancel, result!.Result);
            Assert.Equal(["標準", "午後の部"], method.GetPatternNames(dir));
        }
        finally
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }

    [Fact]
    public async Task AddSpeak_ReachesStandInServerOnLocalhost_AndAnswersZero()
    {
        var output = new StringWriter();
        Server server;
        try
        {
            server = SpeakCtrlRpcServer.Start(output);
        }
        catch (IOException ex)
        {
            throw new InvalidOperationException(
                $"localhost:{SpeakCtrlRpcServer.Port} is in use (is stubs/SpeakServer running?): {ex.Message}", ex);
        }
        try
        {
            // As 003 UcDuringListViewModel.AutoSpeak sends it.
            var channel = new Channel("localhost", 55001, ChannelCredentials.Insecure);
            SpeakCtrlRpcClient client = new(channel);
            var item = new SpeakItem { SpeakType = SpeakCtrlRpcService.SpeakType.Match, GameNo = 7, Place = "3", PlaceName = "市民体育館", Wording = "試合を開始してください。" };
            item.TeamName.Add("東高"); item.LastName.Add("やまだ"); item.FirstName.Add("たろう");
            item.TeamName.Add("西高"); item.LastName.Add("すずき"); item.FirstName.Add("じろう");

            AddSpeakRtn ret = client.AddSpeak(item, deadline: DateTime.UtcNow.AddSeconds(20));
            await channel.ShutdownAsync();

            Assert.Equal(0, ret.ReturnCode);
            string printed = output.ToString();
            Assert.Contains("Match  game 7  place 3 (市民体育館)", printed);
            Assert.Contains("試合を開始してください。", printed);
            Assert.Contains("東高 やまだ たろう", printed);
            Assert.Contains("西高 すずき じろう", printed);
        }
        finally
        {
            await server.ShutdownAsync();
        }
    }
}
