/*
 * Bootstraps the Prism/Unity application: it registers the feature modules, resolves the main
 * ribbon window from the container as the shell, and on startup records the positional
 * command-line arguments into appArgs. Unhandled exceptions on the UI dispatcher and on other
 * threads are both logged through log4net, reported with a message box and end the process with
 * exit code -1. Every call to GetLogger points the root "FileAppender" at LM-App.log in the local
 * app directory before returning the logger. ReadVsMatchInfo loads a VsMatchInfo object from an
 * XML resource embedded in the assembly.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Windows;

using log4net;
using log4net.Appender;
using LMApp.Properties;
using LMAppModels.Models;

using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;

namespace LMApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : PrismApplication
    {
        /// <summary>
        ///  起動時コマンドパラメーター
        /// </summary>
        private readonly IAppArgs appArgs = new AppArgs();

        /// <summary>
        /// Resolving through the container lets Unity inject the window's dependencies.
        /// </summary>
        protected override Window CreateShell()
                        => Container.Resolve<Views.MainWindow>();

        /// <summary>
        /// Registers the program's types (AppContainer, which needs no WPF), printing and LMApp's views.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            AppContainer.RegisterTypes(containerRegistry, appArgs, GetLogger());

            // 印刷（ViewToPrint holds WPF print settings and keeps its pages, so each print gets a new one）
            containerRegistry.Register<LMAppModels.Methods.Print.IViewToPrint, LMAppModels.Methods.Print.ViewToPrint>();

            containerRegistry.RegisterForNavigation<Views.UcBlank>();
            containerRegistry.RegisterForNavigation<Views.UcColorSettings>();
            containerRegistry.RegisterDialog<Views.UcLicense, ViewModels.UcLicenseViewModel>();
        }
    }

    public static partial class AppContainer
    {
        private static VsMatchInfo ReadVsMatchInfo()
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Xml.XmlReaderSettings xmlsettings = new System.Xml.XmlReaderSettings { CheckCharacters = false };  // 特殊文字 されると .NET 側でエラーになるので チェックを無効にします

                // The resource is read as UTF-8; if no resource has this exact name, the stream is
                // null and the StreamReader constructor throws.
                using (StreamReader st = new StreamReader(assembly.GetManifestResourceStream("LMApp.Resources.vsMatch.xml"), System.Text.Encoding.GetEncoding("utf-8")))
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(st, xmlsettings))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(VsMatchInfo));
                    // The whole resource becomes one VsMatchInfo; if the XML does not match that
                    // type, XmlSerializer throws and the exception reaches the caller.
                    return (VsMatchInfo)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    public partial class App
    {
        private void PrismApplication_Startup(object sender, StartupEventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppContext.BaseDirectory, "log4net.config")));

            // This handler catches exceptions from non-UI threads, which the dispatcher handler
            // never sees, and always exits the process after logging.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((o, eh) =>
            {
                GetLogger().Error(eh.ExceptionObject);
                MessageBox.Show(LMApp.Properties.Resources.AbortMessage_001, LMApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(-1);
            });

            ILog log = GetLogger();

            log.Info($"start up Args count :{e.Args.Length}");
            // Arguments are positional and any extras are ignored; for example, "a b" sets
            // DataFileName to "a" and StartType to "b", while no arguments leave both unset.
            if (e.Args.Length >= 1)
            {
                appArgs.DataFileName = e.Args[0];
                log.Info($"Args[0] : {e.Args[0]}");
            }
            if (e.Args.Length >= 2)
            {
                appArgs.StartType = e.Args[1];
                log.Info($"Args[1] : {e.Args[1]}");
            }
        }

        private void PrismApplication_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            GetLogger().Error(e.Exception);
            MessageBox.Show(LMApp.Properties.Resources.AbortMessage_002, LMApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking the exception handled stops WPF's default crash handling, so the process
            // ends through Exit(-1) after the message.
            e.Handled = true;
            Environment.Exit(-1);
        }

        private static ILog GetLogger()
        {
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            // The log path is redirected on every call, and ActivateOptions makes the appender
            // reopen its file at the new location.
            var fileAppender = ((log4net.Repository.Hierarchy.Hierarchy)log.Logger.Repository).Root.GetAppender("FileAppender") as FileAppender;
            fileAppender.File = System.IO.Path.Combine(Consts.LocalAppDirPath(), "LM-App.log");
            fileAppender.ActivateOptions();

            return log;
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            base.ConfigureModuleCatalog(moduleCatalog);

            // WhenAvailable modules load at startup; the OnDemand screen modules load only when
            // the module manager is asked for them.
            moduleCatalog.AddModule<LMAppModels.LMAppModelsModule>(InitializationMode.WhenAvailable);
            moduleCatalog.AddModule<LMAppDialog.LMAppDialogModule>(InitializationMode.WhenAvailable);
            moduleCatalog.AddModule<LMAppStyles.LMAppStylesModule>(InitializationMode.WhenAvailable);
            moduleCatalog.AddModule<LMAppUcBaseSetting.LMAppUcBaseSettingModule>(InitializationMode.OnDemand);
            moduleCatalog.AddModule<LMAppUcBlockSetting.LMAppUcBlockSettingModule>(InitializationMode.OnDemand);
            moduleCatalog.AddModule<LMAppUcLeagueTable.LMAppUcLeagueTableModule>(InitializationMode.OnDemand);
            moduleCatalog.AddModule<LMAppUcPlayerSetting.LMAppUcPlayerSettingModule>(InitializationMode.OnDemand);
            moduleCatalog.AddModule<LMAppUcResult.LMAppUcResultModule>(InitializationMode.OnDemand);
            moduleCatalog.AddModule<LMAppUcVsCard.LMAppUcVsCardModule>(InitializationMode.OnDemand);

            moduleCatalog.AddModule<SpeakCtrl.SpeakCtrlModule>(InitializationMode.WhenAvailable);
        }
    }
}
