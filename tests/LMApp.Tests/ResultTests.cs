using LMAppUcResult.ViewModels;
using Prism.Dialogs;
using Prism.Ioc;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using Xunit;

namespace LMApp.Tests;

public class ResultTests
{
    sealed class Answers : List<string>, IDialogService
    {
        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            Add(parameters.GetValue<string>("Text"));
            callback(new DialogResult(ButtonResult.OK));
        }
    }

    [Fact]
    public void Probe()
    {
        using var d = new TestData();
        d.Container.RegisterInstance<IDialogService>(new Answers());
        d.Container.Register<ISpeakCtrlSettingsMethod, SpeakCtrlSettingsMethod>();
        d.Container.RegisterSingleton<ISpeakCtrlSync, SpeakCtrlSync>();
        d.Container.Register<LMAppModels.Methods.Print.ICardPrint, LMAppModels.Methods.Print.CardPrint>();
        var during = d.Resolve<UcDuringListViewModel>();
        var sched = d.Resolve<UcScheduleListViewModel>();
        var res = d.Resolve<UcResultListViewModel>();
    }
}
