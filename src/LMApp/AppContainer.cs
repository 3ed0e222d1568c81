/*
 * The program's container registrations that need no WPF type: the shared state (one instance
 * each), the data file methods, the row models (one new object per resolve, as DataReaderConverter
 * resolves one per row) and the program's own methods. App.RegisterTypes calls RegisterTypes and
 * adds what needs WPF (ViewToPrint, views, dialogs); the tests register the container through the same method.
 */
using System.Collections.ObjectModel;
using LMApp.Methods;
using LMApp.Methods.IF;
using LMApp.Models;
using LMAppModels;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using log4net;
using Prism.Ioc;
using StepbarUserControl.Models;

namespace LMApp
{
    public static partial class AppContainer
    {
        /// <summary>
        /// Registers every non-view type the program resolves.
        /// </summary>
        /// <param name="containerRegistry">the program's container</param>
        /// <param name="appArgs">start-up arguments (filled by App's Startup handler)</param>
        /// <param name="log">the logger handed to every class</param>
        public static void RegisterTypes(IContainerRegistry containerRegistry, IAppArgs appArgs, ILog log)
        {
            // 共有する状態（1インスタンス）
            VsMatchInfo vsMatchInfo = ReadVsMatchInfo();
            // Instances registered this way are created here, before any resolve, and that exact
            // object is handed to every consumer.
            containerRegistry.RegisterInstance<ILog>(log);
            containerRegistry.RegisterInstance<IAppArgs>(appArgs);
            // The same object also supplies the database credentials for DbCommon below, so both
            // rest on the one read by ReadVsMatchInfo.
            containerRegistry.RegisterInstance<VsMatchInfo>(vsMatchInfo);
            // Settings are read once here, while registering; every resolve returns this object,
            // not a fresh read.
            containerRegistry.RegisterInstance<AppSettings>(Consts.ReadSettings(log));
            // AppName comes from the program's resources and LocalAppDirPath is computed now, so
            // both are filled in once, at registration.
            containerRegistry.RegisterInstance<IAppStatus>(new AppStatus
            {
                AppName = Properties.Resources.AppName,
                LocalAppDirPath = Consts.LocalAppDirPath(),
            });
            // RegisterSingleton differs from RegisterInstance: the container builds BaseInfo on
            // its first resolve, injecting its dependencies, and then reuses it.
            containerRegistry.RegisterSingleton<IBaseInfo, BaseInfo>();
            // When DbInfo is null, the null-conditional chain falls back to empty strings, so
            // UserId and Passwd are never null.
            containerRegistry.RegisterInstance<IDbCommon>(new DbCommon
            {
                UserId = vsMatchInfo.DbInfo?.UserId ?? "",
                Passwd = vsMatchInfo.DbInfo?.Passwd ?? "",
            });
            // One DbConnection is shared by every class that resolves IDbConnection, and it is
            // created on first resolve.
            containerRegistry.RegisterSingleton<IDbConnection, DbConnection>();
            // One shared list of the four step-bar steps in display order; only the first is given
            // a state here, and the rest take StepItem's default.
            containerRegistry.RegisterInstance<ObservableCollection<IStepItem>>(new ObservableCollection<IStepItem>
            {
                new StepItem("データファイル", StepStateType.Active),
                new StepItem("基本設定"),
                new StepItem("選手登録・配置"),
                new StepItem("試合"),
            });

            // 画面間の同期
            containerRegistry.RegisterSingleton<IBlockInfoSelectSync, BlockInfoSelectSync>();
            // Each sync interface, like the one above, maps to a singleton, so every screen that
            // resolves it gets the same object; that shared object is what keeps the screens in
            // step.
            containerRegistry.RegisterSingleton<IBlockSelectSync, BlockSelectSync>();
            containerRegistry.RegisterSingleton<IHomeInfoSync, HomeInfoSync>();
            containerRegistry.RegisterSingleton<IPlayerDataSync, PlayerDataSync>();
            containerRegistry.RegisterSingleton<IPlayerSelectSync, PlayerSelectSync>();
            containerRegistry.RegisterSingleton<IPrintSync, PrintSync>();
            containerRegistry.RegisterSingleton<ITeamInfoSync, TeamInfoSync>();
            containerRegistry.RegisterSingleton<ITotalRankListSync, TotalRankListSync>();
            containerRegistry.RegisterSingleton<IVsListSync, VsListSync>();

            // データファイルのメソッド
            containerRegistry.Register<IAppStatusMethod, AppStatusMethod>();
            // Plain Register is transient: each resolve, including one inside a constructor,
            // builds a new method object, and the shared singletons above are injected into it.
            containerRegistry.Register<IBaseInfoMethod, BaseInfoMethod>();
            containerRegistry.Register<IBlockInfoMethod, BlockInfoMethod>();
            containerRegistry.Register<IBlockNameInfoMethod, BlockNameInfoMethod>();
            containerRegistry.Register<IBlockSettingMethod, BlockSettingMethod>();
            containerRegistry.Register<IClassInfoMethod, ClassInfoMethod>();
            containerRegistry.Register<IHomeInfoMethod, HomeInfoMethod>();
            containerRegistry.Register<IPlayerInfoMethod, PlayerInfoMethod>();
            containerRegistry.Register<IPlayerLankMethod, PlayerLankMethod>();
            containerRegistry.Register<ISetsuInfoMethod, SetsuInfoMethod>();
            containerRegistry.Register<ITeamInfoMethod, TeamInfoMethod>();
            containerRegistry.Register<ITeamMemberInfoMethod, TeamMenberInfoMethod>();
            containerRegistry.Register<IVersionMethod, VersionMethod>();
            containerRegistry.Register<IVsListMethod, VsListMethod>();
            containerRegistry.Register<IVsResultMethod, VsResultMethod>();
            containerRegistry.Register<IGetLeagueTable, GetLeagueTable>();
            containerRegistry.Register<ICardPrint, CardPrint>();
            containerRegistry.Register<IGameInit, GameInit>();
            containerRegistry.Register<IGameStart, GameStart>();
            containerRegistry.Register<ILicenseMethod, LicenseMethod>();

            // 行モデル（1行ごとに新しいオブジェクト）
            containerRegistry.Register<IBlockInfo, BlockInfo>();
            // Row models stay transient so each resolve, one per row read, yields a distinct
            // object; a singleton here would make every row the same instance.
            containerRegistry.Register<IBlockNameInfo, BlockNameInfo>();
            containerRegistry.Register<IBlockSetting, BlockSetting>();
            containerRegistry.Register<IClassInfo, ClassInfo>();
            containerRegistry.Register<IHomeInfo, HomeInfo>();
            containerRegistry.Register<IPlayerInfo, PlayerInfo>();
            containerRegistry.Register<IPlayerLank, PlayerLank>();
            containerRegistry.Register<ISetsuInfoDisp, SetsuInfoDisp>();
            containerRegistry.Register<ITeamInfo, TeamInfo>();
            containerRegistry.Register<ITeamMemberInfo, TeamMemberInfo>();
            containerRegistry.Register<IVsList, VsList>();
            containerRegistry.Register<IVsResult, VsResult>();
            containerRegistry.Register<IVsCardBatchPrint, VsCardBatchPrint>();
            // Written with its full namespace because System.Version, brought in by the project's
            // implicit usings, would otherwise make the name ambiguous.
            containerRegistry.Register<IVersion, LMAppModels.Models.Version>();
            containerRegistry.Register<ILeagueTable, LeagueTable>();
            containerRegistry.Register<ILeagueTablePoint, LeagueTablePoint>();
        }
    }
}
