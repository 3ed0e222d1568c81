// Shared fixture: a Unity container registered as the program registers it, and a temporary data
// file made by DbConnection.DbCreate from the schema file and filled as MainWindowViewModel.DataFileNewRtn fills it.
using LMApp.Models;
using LMAppModels;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using log4net;
using Prism.Ioc;
using Prism.Unity;

namespace LMApp.Tests;

public sealed class TestData : IDisposable
{
    public UnityContainerExtension Container { get; } = new();

    public string DataFile { get; } = Path.Combine(Path.GetTempPath(), $"lmapp-test-{Guid.NewGuid():N}.db");

    /// <summary>The message DbCreate returned.</summary>
    public string CreateMessage { get; }

    public static string ScriptPath(string name) => Path.Combine(AppContext.BaseDirectory, "Resources", name);

    public TestData(VsMatchInfo? vsMatchInfo = null)
    {
        // The program's own registrations (LMApp.AppContainer, also called by App.RegisterTypes).
        AppContainer.RegisterTypes(Container, new AppArgs(), LogManager.GetLogger(typeof(TestData)));
        if (vsMatchInfo != null) Container.RegisterInstance<VsMatchInfo>(vsMatchInfo);

        // DataFileNewRtn: point DbCommon at the file, create it from the script, then fill the start rows.
        Resolve<IDbCommon>().DataSource = DataFile;
        (bool ok, string? msg) = Resolve<IDbConnection>().DbCreate(DataFile, File.ReadAllText(ScriptPath("LM-App-TableCreate.sql")));
        if (!ok) throw new InvalidOperationException(msg);
        CreateMessage = msg!;
        Resolve<IAppStatusMethod>().Init();
        Resolve<IBaseInfoMethod>().Init();
        Resolve<IBlockSettingMethod>().Init();
        Resolve<ISetsuInfoMethod>().Init();
        Resolve<IVersionMethod>().Init();
        Resolve<IHomeInfoMethod>().Init();
        Resolve<IAppStatusMethod>().GetValue(Resolve<IAppStatus>());
        Resolve<IBaseInfoMethod>().GetBaseInfo(Resolve<IBaseInfo>());
    }

    public T Resolve<T>() => Container.Resolve<T>();

    public void Dispose()
    {
        Resolve<IDbConnection>().Close();
        Container.Instance.Dispose();
        File.Delete(DataFile);
    }
}
