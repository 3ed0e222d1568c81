/*
 * Main window view model for a tournament desktop app: it opens, creates, upgrades and closes the
 * tournament data file, and checks the licence. It picks which step view is shown in the "UcArea"
 * region and keeps ribbon buttons and the step bar in line with the shared AppStatus. Unity
 * injects the services as properties and then calls Initialize, which runs Init. Init checks the
 * licence, subscribes to AppStatus events and, if a file was given at start-up, opens or creates
 * it. After that, ribbon commands drive SetMainFrame. Most commands re-check their CanExecute when
 * AppStatus.DataSource, Settings or GameStart change, so these three values act as the program's
 * state machine.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using LMApp.Models;
using LMApp.Views;
using Prism.Commands;
using Prism.Common;
using Prism.Dialogs;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using log4net;
using Unity;
using LMApp.Methods.IF;
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Syncs;
using SpeakCtrl.Models;
using StepbarUserControl.Models;
using System.Windows.Controls;

namespace LMApp.ViewModels
{
    /// <summary>
    /// Holds no state of its own beyond view flags; all tournament state lives in the injected
    /// AppStatus and BaseInfo objects and in the data file reached through DbConnection and
    /// DbCommon, so other views see the same values this class changes.
    /// </summary>
    public class MainWindowViewModel : BindableBase, IDisposable
    {
        #region "コンストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindowViewModel()
        {
        }

        #endregion

        #region "Injectionコンストラクタ"

        /// <summary>
        /// Used to resolve short-lived helpers (game init, game start, team and member records,
        /// speak settings) at the moment they are needed rather than holding them as fields.
        /// </summary>
        [Dependency]
        public IUnityContainer Container
        { get; set; }

        [Dependency]
        public IDbConnection DbConnection
        { get; set; }

        [Dependency]
        public IDbCommon DbCommon
        { get; set; }

        [Dependency]
        public IRegionManager RegionManager
        { get; set; }

        [Dependency]
        public IDialogService DialogService
        { get; set; }

        [Dependency]
        public IBlockInfoMethod BlockInfoMethod
        { get; set; }

        [Dependency]
        public IBlockInfoSelectSync BlockInfoSelectSync
        { get; set; }

        [Dependency]
        public IAppArgs AppArgs
        { get; set; }

        [Dependency]
        public ILog Log
        { get; set; }

        [Dependency]
        public IAppStatus AppStatus
        { get; set; }

        [Dependency]
        public IAppStatusMethod AppStatusMethod
        { get; set; }

        [Dependency]
        public AppSettings AppSettings
        { get; set; }

        [Dependency]
        public IBaseInfo BaseInfo
        { get; set; }

        [Dependency]
        public IBaseInfoMethod BaseInfoMethod
        { get; set; }

        [Dependency]
        public IVersionMethod VersionMethod
        { get; set; }

        [Dependency]
        public IBlockSettingMethod BlockSettingMethod
        { get; set; }

        [Dependency]
        public ISetsuInfoMethod SetsuInfoMethod
        { get; set; }

        [Dependency]
        public IHomeInfoMethod HomeInfoMethod
        { get; set; }

        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod
        { get; set; }

        [Dependency]
        public ITeamInfoMethod TeamInfoMethod
        { get; set; }

        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod
        { get; set; }

        [Dependency]
        public IClassInfoMethod ClassInfoMethod
        { get; set; }

        [Dependency]
        public ICardPrint CardPrint
        { get; set; }

        [Dependency]
        public IModuleManager ModuleManager
        { get; set; }

        [Dependency]
        public IHomeInfoSync HomeInfoSync
        { get; set; }

        [Dependency]
        public IPrintSync PrintSync
        { get; set; }

        [Dependency]
        public IPlayerDataSync PlayerDataSync
        { get; set; }

        [Dependency]
        public IBlockSelectSync BlockSelectSync
        { get; set; }

        [Dependency]
        public ITotalRankListSync TotalRankListSync
        { get; set; }

        [Dependency]
        public ITeamInfoSync TeamInfoSync
        { get; set; }

        [Dependency]
        public ILicenseMethod LicenseMethod
        { get; set; }

        /// <summary>
        /// Step bar items, indexed 0 to 3 by AppStatus_PropertyChange; the collection must hold at
        /// least four items or that handler throws.
        /// </summary>
        [Dependency]
        public ObservableCollection<IStepItem> Steps
        { get; set; }

        /// <summary>
        /// Unity calls injection methods after the [Dependency] properties are set, so Init can use
        /// every injected service here; the empty public constructor does no setup.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");
            Init();
        }

        #endregion

        #region "プロパティ"

        //File使用履歴
        public ObservableCollection<string> FilePathList
        { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Source and visibility fields for two frames; the visible page is chosen by region
        /// navigation in SetMainFrame rather than by these sources.
        /// </summary>
        private string mainFrameSource = "/Views/UcBlank.xaml";
        private bool mainFrameVisibility = true;
        private string mainFrameSource2 = "/Views/UcBlank.xaml";
        private bool mainFrame2Visibility;
        private string title;
        private ScrollBarVisibility vsbVisibility;
        private ScrollBarVisibility hsbVisibility;
        private bool dataOperationVisibility;
        private bool playerOperationsVisibility;
        private bool dispositionOperationsVisibility;
        private bool cardPrintEnabled;
        private bool printCheckBoxEnabled;
        private bool ribbonHomeVisibility;
        /// <summary>
        /// Minimum width starts at 800 and is raised per view by SetMainFrame; views that don't set
        /// it keep the width of the view shown before.
        /// </summary>
        private int windowMinWidth = 800;
        private int windowMaxWidth = 800;
        private int windowWidth;
        private int windowHeight = 500;
        private string mainFrameIndex;
        private bool isOpenPopupInfo;
        private bool isBtnSettingOkVisibility;
        private bool isBtnPlayerSettingOkVisibility;
        private bool isBtnGameStartVisibility;
        private RibbonTabType ribbonTabIdx;

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { SetProperty(ref this.title, value); }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        public Brush BackColor
        {
            // Set once in Init and raises no change notification, so a binding reads it only when
            // it first binds.
            get;
            private set;
        }

        /// <summary>
        /// mainFrame.Source
        /// </summary>
        public string MainFrameSource
        {
            get { return this.mainFrameSource; }
            set { SetProperty(ref this.mainFrameSource, value); }
        }

        /// <summary>
        /// mainFrame.Visibility
        /// </summary>
        public bool MainFrameVisibility
        {
            get { return this.mainFrameVisibility; }
            set { SetProperty(ref this.mainFrameVisibility, value); }
        }

        /// <summary>
        /// mainFrame2.Source
        /// </summary>
        public string MainFrameSource2
        {
            get { return this.mainFrameSource2; }
            set { SetProperty(ref this.mainFrameSource2, value); }
        }

        /// <summary>
        /// mainFrame2.Visibility
        /// </summary>
        public bool MainFrame2Visibility
        {
            get { return this.mainFrame2Visibility; }
            set { SetProperty(ref this.mainFrame2Visibility, value); }
        }

        public ScrollBarVisibility VsbVisibility
        {
            get { return this.vsbVisibility; }
            set { SetProperty(ref this.vsbVisibility, value); }
        }

        public ScrollBarVisibility HsbVisibility
        {
            get { return this.hsbVisibility; }
            set { SetProperty(ref this.hsbVisibility, value); }
        }

        /// <summary>
        /// DataOperationVisibility
        /// </summary>
        public bool DataOperationVisibility
        {
            get { return this.dataOperationVisibility; }
            set { SetProperty(ref this.dataOperationVisibility, value); }
        }

        /// <summary>
        /// PlayerOperationsVisibility
        /// </summary>
        public bool PlayerOperationsVisibility
        {
            get { return this.playerOperationsVisibility; }
            set { SetProperty(ref this.playerOperationsVisibility, value); }
        }

        /// <summary>
        /// DispositionOperationsVisibility
        /// </summary>
        public bool DispositionOperationsVisibility
        {
            get { return this.dispositionOperationsVisibility; }
            set { SetProperty(ref this.dispositionOperationsVisibility, value); }
        }

        /// <summary>
        /// CardPrintEnabled
        /// </summary>
        public bool CardPrintEnabled
        {
            get { return this.cardPrintEnabled; }
            set { SetProperty(ref this.cardPrintEnabled, value); }
        }

        /// <summary>
        /// PrintCheckBoxEnabled
        /// </summary>
        public bool PrintCheckBoxEnabled
        {
            get { return this.printCheckBoxEnabled; }
            set { SetProperty(ref this.printCheckBoxEnabled, value); }
        }

        public bool RibbonHomeVisibility
        {
            get { return this.ribbonHomeVisibility; }
            set { SetProperty(ref this.ribbonHomeVisibility, value); }
        }

        /// <summary>
        /// WindowWidth
        /// </summary>
        public int WindowWidth
        {
            get { return this.windowWidth; }
            set { SetProperty(ref this.windowWidth, value); }
        }

        public int WindowMinWidth
        {
            get { return this.windowMinWidth; }
            set { SetProperty(ref this.windowMinWidth, value); }
        }

        public int WindowMaxWidth
        {
            get { return this.windowMaxWidth; }
            set { SetProperty(ref this.windowMaxWidth, value); }
        }

        public int WindowHeight
        {
            get { return this.windowHeight; }
            set { SetProperty(ref this.windowHeight, value); }
        }

        /// <summary>
        /// MainFrameIndex
        /// </summary>
        public string MainFrameIndex
        {
            get { return this.mainFrameIndex; }
            set { SetProperty(ref this.mainFrameIndex, value); }
        }

        /// <summary>
        /// ポップアップ情報、情報ボタン
        /// </summary>
        public bool IsOpenPopupInfo
        {
            get { return this.isOpenPopupInfo; }
            // The field is cleared right after SetProperty, so each set to true raises a change
            // with true while the stored value goes back to false, and the next set to true
            // differs again and raises again.
            set
            {
                SetProperty(ref this.isOpenPopupInfo, value);
                this.isOpenPopupInfo = false;
            }
        }

        /// <summary>
        /// 基本設定の決定ボタン表示フラグ
        /// </summary>
        public bool IsBtnSettingOkVisibility
        {
            get { return this.isBtnSettingOkVisibility; }
            set { SetProperty(ref this.isBtnSettingOkVisibility, value); }
        }

        /// <summary>
        /// 選手割当の決定ボタン表示フラグ
        /// </summary>
        public bool IsBtnPlayerSettingOkVisibility
        {
            get { return this.isBtnPlayerSettingOkVisibility; }
            set { SetProperty(ref this.isBtnPlayerSettingOkVisibility, value); }
        }

        /// <summary>
        /// 配置設定のスタートボタン表示フラグ
        /// </summary>
        public bool IsBtnGameStartVisibility
        {
            get { return this.isBtnGameStartVisibility; }
            set { SetProperty(ref this.isBtnGameStartVisibility, value); }
        }

        /// <summary>
        /// The numeric values are what RibbonTabIdx hands to the ribbon as the tab to select;
        /// InitMainFrame uses Home and MatchProgress.
        /// </summary>
        public enum RibbonTabType
        {
            /// <summary>
            /// Home
            /// </summary>
            Home = 0,
            /// <summary>
            /// 対戦進行
            /// </summary>
            MatchProgress = 1,
            /// <summary>
            /// 履歴
            /// </summary>
            History = 2
        }

        public RibbonTabType RibbonTabIdx
        {
            get { return this.ribbonTabIdx; }
            set { SetProperty(ref this.ribbonTabIdx, value); }
        }

        #endregion

        #region "Method"

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // Init order matters: the licence status must be known before a start-up file is
            // opened, because DataFileOpenRtn refuses large tournaments when AuthenticationStatus
            // is false.
            Title = AppStatus?.AppName;

            BackColor = new SolidColorBrush(Colors.Azure);

            //File使用履歴
            foreach (string filePath in AppSettings?.UsedFiles.FilePath)
            {
                // Copies the saved recent-file paths in stored order, newest first as kept by
                // UsedFilesUpdate, into the list bound to the ribbon's recent-file menu.
                FilePathList.Add(filePath);
            }

            //認証確認
            AppStatus.AuthenticationStatus = LicenseMethod.Check();

            //メインフレーム表示 対象を初期化
            MainFrameIndex = "blank";

            //イベント処理登録
            SetEventHandler();

            // Handlers are registered before the start-up file is opened so that the step bar and
            // command states react to the DataSource and Settings changes the open makes.
            // The open waits until start-up has finished (modules loaded, so the dialogs exist,
            // and the "UcArea" region shown), so its messages and navigation work.
            if (AppArgs?.DataFileName.IsNullOrEmpty() == false)
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, () =>
            {
                // StartType "1" opens an existing file; any other value creates a new data file at
                // the given path, overwriting through DbCreate.
                Log?.Info("args file : " + AppArgs?.DataFileName);
                //起動方法によりメソッドをかえる。
                if (AppArgs.StartType == "1")
                    DataFileOpenRtn(AppArgs?.DataFileName);
                else
                    DataFileNewRtn(AppArgs?.DataFileName);
            });

            // Registers the blank view as the initial content of "UcArea"; later changes go
            // through RequestNavigate in SetMainFrame.
            RegionManager.RegisterViewWithRegion("UcArea", typeof(UcBlank));

        }

        /// <summary>
        /// Detaching before attaching keeps each action handler subscribed once even if this method
        /// runs again.
        /// </summary>
        private void SetEventHandler()
        {
            // These three commands don't observe AppStatus properties, so the action objects' own
            // PropertyChanged events are the only thing that refreshes their enabled state when an
            // ActionProc is set or cleared.
            AppStatus.PlayerSelectAction.PropertyChanged -= AppStatus_PlayerSelectAction_PropertyChanged;
            AppStatus.PlayerSelectAction.PropertyChanged += AppStatus_PlayerSelectAction_PropertyChanged;

            AppStatus.PlayerAutoPositionAction.PropertyChanged -= AppStatus_PlayerAutoPositionAction_PropertyChanged;
            AppStatus.PlayerAutoPositionAction.PropertyChanged += AppStatus_PlayerAutoPositionAction_PropertyChanged;

            AppStatus.PlayerPositionAllClearAction.PropertyChanged -= AppStatus_PlayerPositionAllClearAction_PropertyChanged;
            AppStatus.PlayerPositionAllClearAction.PropertyChanged += AppStatus_PlayerPositionAllClearAction_PropertyChanged;

            // Any AppStatus property change recomputes the whole step bar.
            AppStatus.PropertyChanged += AppStatus_PropertyChange;
        }

        /// <summary>
        /// Re-queries CanExecutePlayerPositionAllClearCommand, which depends on whether the current
        /// view has supplied an ActionProc.
        /// </summary>
        private void AppStatus_PlayerPositionAllClearAction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PlayerPositionAllClearCommand.RaiseCanExecuteChanged();
        }

        private void AppStatus_PlayerAutoPositionAction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PlayerAutoPositionCommand.RaiseCanExecuteChanged();
        }

        private void AppStatus_PlayerSelectAction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PlayerSelectCommand.RaiseCanExecuteChanged();
        }

        private void GameResultMethod_GameResultChange(object sender, EventArgs e)
        {
            PlayoffCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Resets the step bar from scratch on each change, then walks the states in order and
        /// stops at the first unfinished step, which becomes Active. Example: DataSource set,
        /// Settings InSetting, GameStart NoGameSet gives steps 0 and 1 Worked, step 2 Active, step
        /// 3 Unworked.
        /// </summary>
        private void AppStatus_PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // All steps go back to Unworked first so that closing a file or resetting settings
            // also rolls later steps back.
            Steps.ToList().ForEach(x => x.State = StepStateType.Unworked);

            Steps[0].State = StepStateType.Active;

            // With no data file, only step 0 stays Active and the rest stay Unworked.
            if (AppStatus.DataSource.IsNullOrEmpty()) return;
            Steps[0].State = StepStateType.Worked;

            if (AppStatus.Settings == SettingType.Setting)
            {
                Steps[1].State = StepStateType.Active;
                return;
            }
            Steps[1].State = StepStateType.Worked;

            // Once the game has started, steps 2 and 3 are both marked Worked.
            if (AppStatus.GameStart == GameStartType.No)
            {
                Steps[2].State = StepStateType.Active;
                return;
            }
            Steps[2].State = StepStateType.Worked;

            Steps[3].State = StepStateType.Worked;
        }

        /// <summary>
        /// 処理状態に応じてメインフレームを初期表示する
        /// </summary>
        private void InitMainFrame()
        {
            //　データファイルが開かれていない
            if (AppStatus.DataSource.IsNullOrEmpty())
            {
                // Picks the view in the same order as the step bar: no file gives blank,
                // unfinished base settings give base, a started game gives the match progress list
                // on the MatchProgress tab, and otherwise player entry.
                SetMainFrame("blank");
                RibbonTabIdx = RibbonTabType.Home;
                return;
            }

            //　基本設定が未決定
            if (AppStatus.Settings == SettingType.Setting)
            {
                SetMainFrame("base");
                RibbonTabIdx = RibbonTabType.Home;
                return;
            }

            //　試合開始済み
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                SetMainFrame("gameSchedule");
                RibbonTabIdx = RibbonTabType.MatchProgress;
                return;
            }

            SetMainFrame("player");
            RibbonTabIdx = RibbonTabType.Home;
        }

        #endregion

        #region "Commands"

        #region "MainWindow.xaml"

        private DelegateCommand mailStartCommand;
        /// <summary>
        /// Opens a mailto link through the shell so the user's default mail program starts; any
        /// failure is only logged.
        /// </summary>
        public DelegateCommand MailStartCommand => mailStartCommand ?? (mailStartCommand = new DelegateCommand(ExecuteMailStartCommand));

        private void ExecuteMailStartCommand()
        {
            try
            {
                // UseShellExecute is needed because a mailto URI is not a program path and only
                // the shell can hand it to the registered handler.
                var process = new Process();
                process.StartInfo = new ProcessStartInfo("mailto:support@mail.example");
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private DelegateCommand licenseCommand;
        public DelegateCommand LicenseCommand => licenseCommand ?? (licenseCommand = new DelegateCommand(ExecuteLicenseCommand));

        /// <summary>
        /// When already licensed it shows the activated message and, only while no data file is
        /// open, offers to clear the licence. Clearing registers an empty string and then reopens
        /// the licence dialog loop.
        /// </summary>
        private void ExecuteLicenseCommand()
        {
            //ライセンス認証済みの場合
            if (LicenseMethod.Check())
            {
                DialogService.ShowMessageInfo(Properties.Resources.License_Activated);

                //データファイルが開かれていない
                if (AppStatus.DataSource == "" && DialogService.ShowMessageQuestion(Properties.Resources.License_Clear).Result == ButtonResult.OK)
                {
                    // The file-open guard keeps the licence from being cleared while a large
                    // tournament that needed it is loaded.
                    LicenseMethod.Regist("");
                    LicenseCheck();
                }
            }
            else
                //認証がNGの場合
                LicenseCheck();
        }

        /// <summary>
        /// Shows the licence dialog repeatedly until the user cancels or enters a key that
        /// LicenseMethod.Check accepts. A valid key is registered and sets AuthenticationStatus
        /// true; a cancel or an invalid key leaves it false.
        /// </summary>
        private void LicenseCheck()
        {
            while (true)
            {
                IDialogResult result = null;
                // The callback sets result when the modal dialog closes, so result is read only
                // after ShowDialog returns; a dialog closed without a result leaves it null and
                // ends the loop.
                DialogService.ShowDialog("UcLicense", null, r => result = r);

                if (result == null || result.Result != ButtonResult.OK)
                {
                    AppStatus.AuthenticationStatus = false;
                    break;
                }

                // The dialog returns the entered key under the "lic" parameter name.
                var strLic = result.Parameters.GetValue<string>("lic");
                Log.Info("check License : " + strLic);

                if(LicenseMethod.Check(strLic))
                {
                    LicenseMethod.Regist(strLic);
                    DialogService.ShowMessageInfo(Properties.Resources.LicenseOk);
                    AppStatus.AuthenticationStatus = true;
                    break;
                }

                // An invalid key shows an error and loops back to the dialog rather than
                // returning.
                DialogService.ShowMessageErr(Properties.Resources.LicenseError);
                AppStatus.AuthenticationStatus = false;
            }
        }

        private DelegateCommand speakSettingCommand;
        /// <summary>
        /// The command is always enabled; observing DataSource only makes it re-query that answer
        /// when a file opens or closes.
        /// </summary>
        public DelegateCommand SpeakSettingCommand => speakSettingCommand ?? (speakSettingCommand = new DelegateCommand(ExecuteSpeakSettingCommand, CanExecuteSpeakSettingCommand)
                                                        .ObservesProperty(() => AppStatus.DataSource));

        private void ExecuteSpeakSettingCommand()
        {
            ISpeakCtrlInfo speakCtrlInfo = Container.Resolve<ISpeakCtrlInfo>();
            // Speech settings are kept under the local application folder, not in the tournament
            // file, so they apply to every data file.
            speakCtrlInfo.SettingPath = Consts.LocalAppDirPath();
            DialogService.ShowSpeakInfo(speakCtrlInfo);
        }

        private bool CanExecuteSpeakSettingCommand()
        {
            return true;
        }

        private DelegateCommand<string> _mainFrameChange;
        /// <summary>
        /// Bound to the ribbon's view buttons with the view key as parameter; observing the three
        /// AppStatus values re-runs CanSetMainFrame so buttons enable as the tournament advances.
        /// </summary>
        public DelegateCommand<string> MainFrameChange =>
            _mainFrameChange ?? (_mainFrameChange = new DelegateCommand<string>(SetMainFrame, CanSetMainFrame)
                                                        .ObservesProperty(() => AppStatus.DataSource)
                                                        .ObservesProperty(() => AppStatus.Settings)
                                                        .ObservesProperty(() => AppStatus.GameStart));

        /// <summary>
        /// Switches "UcArea" to the view for the key idx, loading that view's Prism module first so
        /// its views are registered before navigation. It then sets the window width and the ribbon
        /// and button flags for that view. Every key except "blank" and "colorSetting" needs an
        /// open data file.
        /// </summary>
        private void SetMainFrame(string idx)
        {
            // This guard matters because the commands also call this method directly, for example
            // BtnPlaceOk and ReSetting, without going through CanSetMainFrame.
            if (idx != "blank" && idx != "colorSetting" && string.IsNullOrEmpty(AppStatus.DataSource))
            {
                DialogService.ShowMessageExclamation(Properties.Resources.MainWindow_E002, AppStatus.AppName);
                return;
            }

            // MainFrameIndex is stored before navigating; BtnSettingOk and BtnPlaceOk observe it,
            // so their buttons update as soon as the view key changes.
            MainFrameIndex = idx;

            switch (idx)
            {
                // 空表示
                case "blank":
                    RegionManager.RequestNavigate("UcArea", "UcBlank");
                    break;
                //　プレイヤー設定
                case "player":
                    // Individual games use the single-player entry view; team games use team entry
                    // and start on team 1 through TeamInfoSync.
                    ModuleManager.LoadModule("LMAppUcPlayerSettingModule");
                    if (BaseInfo.GameType == GameType.Individual)
                        RegionManager.RequestNavigate("UcArea", "UcIndividualPlayerRegist");
                    else
                    {
                        TeamInfoSync.TeamID = 1;
                        RegionManager.RequestNavigate("UcArea", "UcTeamPlayerRegist");
                    }

                    WindowMinWidth = 850;
                    break;
                //　ブロック設定
                case "block":
                    // The placement lists every block (0), whichever block another screen chose last.
                    BlockSelectSync.BlockID = 0;
                    ModuleManager.LoadModule("LMAppUcBlockSettingModule");
                    if (BaseInfo.GameType == GameType.Individual)
                        RegionManager.RequestNavigate("UcArea", "UcIndividualBlockSetting");
                    else
                        RegionManager.RequestNavigate("UcArea", "UcTeamBlockSetting");

                    WindowMinWidth = 1050;
                    break;
                //　基本設定
                case "base":
                    ModuleManager.LoadModule("LMAppUcBaseSettingModule");
                    RegionManager.RequestNavigate("UcArea", "UcBaseSetting");
                    CardPrintEnabled = true;
                    break;
                //　対戦進行
                case "gameSchedule":
                    ModuleManager.LoadModule("LMAppUcResultModule");
                    RegionManager.RequestNavigate("UcArea", "UcScheduleList");
                    WindowMinWidth = 1100;
                    WindowHeight = 800;
                    CardPrintEnabled = true;
                    break;
                //　試合中
                case "duringGame":
                    ModuleManager.LoadModule("LMAppUcResultModule");
                    RegionManager.RequestNavigate("UcArea", "UcDuring");
                    WindowMinWidth = 1350;
                    break;
                //　試合結果
                case "result":
                    ModuleManager.LoadModule("LMAppUcResultModule");
                    RegionManager.RequestNavigate("UcArea", "UcResult");
                    WindowMinWidth = 1150;
                    break;
                //　順位表
                case "leagueTable":
                    // Individual games show the league table for order 1 within each team, since
                    // each player is a one-member team; team games pass 0.
                    BlockSelectSync.OrderInTeam = BaseInfo.GameType == GameType.Individual ? 1 : 0;
                    ModuleManager.LoadModule("LMAppUcLeagueTableModule");
                    RegionManager.RequestNavigate("UcArea", "UcLeagueTable");
                    break;
                //　通算順位表
                case "TotalRank":
                    // The total ranking view always starts ranking each player on their own.
                    TotalRankListSync.TotalRankDispType = TotalRankDispType.Individual;
                    ModuleManager.LoadModule("LMAppUcLeagueTableModule");
                    RegionManager.RequestNavigate("UcArea", "UcTotalRank");
                    WindowMinWidth = 800;
                    break;
                //　対戦カード一括印刷
                case "vsCardBatchPrint":
                    ModuleManager.LoadModule("LMAppUcVsCardModule");
                    RegionManager.RequestNavigate("UcArea", "UcVsCardBatchPrint");
                    break;
                //　カラー設定
                case "colorSetting":
                    // Colour settings need no module load and no open file.
                    RegionManager.RequestNavigate("UcArea", "UcColorSettings");
                    break;
                // Unknown keys still update MainFrameIndex and the flags below but navigate
                // nowhere.
                default:
                    CardPrintEnabled = true;
                    break;
            }

            // Each flag is recomputed on every switch from the new key, so leaving a view always
            // hides that view's ribbon groups and buttons. Example: switching from "player" to
            // "block" in an individual game turns the player operations off and the disposition
            // operations on.
            DataOperationVisibility = (idx == "player" && BaseInfo.GameType == GameType.Individual);
            PlayerOperationsVisibility = (idx == "player" && BaseInfo.GameType == GameType.Individual);
            DispositionOperationsVisibility = (idx == "block");
            PrintCheckBoxEnabled = (idx == "gameSchedule" || idx == "duringGame" || idx == "leagueTable" ||
                                    idx == "TotalRank" || idx == "vsCardBatchPrint");
            RibbonHomeVisibility = idx == "player" && BaseInfo.GameType == GameType.Individual;

            // The confirm and start buttons show only while their step is still open: base
            // settings not yet confirmed, or the game not yet started.
            IsBtnSettingOkVisibility = idx == "base" && AppStatus.Settings == SettingType.Setting;
            IsBtnPlayerSettingOkVisibility = idx == "player" && AppStatus.GameStart == GameStartType.No;
            IsBtnGameStartVisibility = idx == "block" && AppStatus.GameStart == GameStartType.No;
        }

        /// <summary>
        /// メインフレームの切り替え制御
        /// 各メニューの有効状態によって制御を行う
        /// 基本設定はデータファイルが指定されていれば有効
        /// その他は、データファイルが開かれて、さらに設定が正常に終了していれば有効
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanSetMainFrame(string param)
        {
            // Example: after confirming settings but before starting, "block" and "player" are
            // enabled (default case) while "result" stays disabled until GameStart is GameSet.
            // "base" needs only an open file, so settings can be viewed at any stage.
            switch (param)
            {
                case "base":
                    return !string.IsNullOrEmpty(AppStatus.DataSource);
                case "gameSchedule":
                case "duringGame":
                case "result":
                case "leagueTable":
                case "TotalRank":
                    return AppStatus.Settings == SettingType.Done &&
                           AppStatus.GameStart == GameStartType.Yes;
                case "colorSetting":
                    return true;
                default:
                    return AppStatus.Settings == SettingType.Done;
            }
        }

        private DelegateCommand btnSettingOkCommand;
        /// <summary>
        /// Re-queried when the view key or the settings state changes; a BaseInfo.HasErrors change
        /// alone does not re-query it.
        /// </summary>
        public DelegateCommand BtnSettingOkCommand => btnSettingOkCommand ?? (btnSettingOkCommand = new DelegateCommand(ExecuteBtnSettingOkCommand, CanExecuteBtnSettingOkCommand)
                                                        .ObservesProperty(() => MainFrameIndex)
                                                        .ObservesProperty(() => AppStatus.Settings));
        /// <summary>
        /// Carries the result of SetBaseInfo out of the running dialog, because the delegate given
        /// to ShowDialogRunning returns nothing.
        /// </summary>
        private bool SetBaseSettingsReturn;
        /// <summary>
        /// Confirms the base settings. It checks the options, that at least one set is used in
        /// pattern 1 (and in pattern 2 when pattern 2 is on), and that no block setting has errors,
        /// then asks for confirmation. It then runs the game setup and marks the settings as set in
        /// the data file. Each failed check shows a message and leaves Settings at Setting.
        /// </summary>
        private void ExecuteBtnSettingOkCommand()
        {
            // Execute repeats and adds to the CanExecute checks, such as IsBlockSettingError and
            // the set and block checks, which CanExecute does not evaluate.
            if (MainFrameIndex != "base")
                return;

            //　オプション設定値チェック
            if (BaseInfo.HasErrors || BaseInfo.IsBlockSettingError)
            {
                DialogService.ShowMessageExclamation(Properties.Resources.MainWindow_E010, AppStatus.AppName);
                return;
            }

            //　使用セット情報の使用フラグが１つも”１”が無い場合(パターン１)
            if (SetsuInfoMethod.GetSetsuInfo().Any(x => x.Ptn == 1 && x.UseFlag == SetsuUseFlagType.Use) == false)
            {
                DialogService.ShowMessageExclamation(Properties.Resources.NotSetsuSelect.StrFormat("パターン１"), AppStatus.AppName);
                return;
            }

            //　使用セット情報の使用フラグが１つも”１”が無い場合（パターン２）
            if (BaseInfo.Ptn2UseFlag == Ptn2UseType.Use)
                if (SetsuInfoMethod.GetSetsuInfo().Any(x => x.Ptn == 2 && x.UseFlag == SetsuUseFlagType.Use) == false)
                {
                    DialogService.ShowMessageExclamation(Properties.Resources.NotSetsuSelect.StrFormat("パターン２"), AppStatus.AppName);
                    return;
                }


            //　配置設定情報の確認
            if (BlockSettingMethod.GetBlockSettings().Any(x => x.HasErrors))
            {
                // Every block setting row is checked, so one row with errors blocks the whole
                // confirmation.
                DialogService.ShowMessageExclamation(Properties.Resources.BlockSettingError, AppStatus.AppName);
                return;
            }

            //　決定しますか？
            if (DialogService.ShowMessageQuestion(Properties.Resources.MainWindow_Q001, AppStatus.AppName)
                    .Result != ButtonResult.OK)
                return;

            //　基本情報を保存する
            SetBaseSettingsReturn = false;
            DialogService.ShowDialogRunning(SetBaseInfo);
            // SetBaseInfo has finished here, so the field holds the result of this run.
            if (SetBaseSettingsReturn)
            {
                try
                {
                    //　処理状態を”設定済み”に
                    AppStatus.Settings = SettingType.Done;
                    // Writes the new state to the file's AppStatus table; a SQLiteException from
                    // this or the next steps shows E012 instead of the completion message.
                    AppStatusMethod.SetValue(AppStatus);

                    //　カード印刷を有効にする
                    CardPrintEnabled = true;
                    // Resets this BaseInfo flag once settings are fixed.
                    BaseInfo.PlayerInfoLeave = false;

                    //　決定完了
                    DialogService.ShowMessageInfo(Properties.Resources.MainWindow_I001, AppStatus.AppName);

                    // With Settings now Done and the game not started, this moves to the
                    // player entry view.
                    InitMainFrame();
                }
                catch (SQLiteException)
                {
                    // Settings go back to Setting, as the file still holds when its write fails, so
                    // they can be confirmed again.
                    AppStatus.Settings = SettingType.Setting;
                    DialogService.ShowMessageErr(Properties.Resources.MainWindow_E012, AppStatus.AppName);
                }
            }
            else
            {
                DialogService.ShowMessageErr(Properties.Resources.MainWindow_E013, AppStatus.AppName);
            }
        }

        private bool CanExecuteBtnSettingOkCommand()
        {
            return BaseInfo.HasErrors == false && AppStatus.Settings == SettingType.Setting &&
                   MainFrameIndex == "base";
        }

        /// <summary>
        /// 戻り値は SetBaseSettingsReturn に設定する
        /// </summary>
        private void SetBaseInfo()
        {
            // Resolved per run so each confirmation gets a fresh game setup helper.
            SetBaseSettingsReturn = Container.Resolve<IGameInit>().GameInitRtn();
        }

        /// <summary>
        /// The Status of BlockInfoSelectSync is observed so the start button re-queries as blocks
        /// get filled in during placement.
        /// </summary>
        private DelegateCommand btnPlaceOkCommand;
        public DelegateCommand BtnPlaceOkCommand => btnPlaceOkCommand ?? (btnPlaceOkCommand = new DelegateCommand(ExecuteBtnPlaceOkCommand, CanExecuteBtnPlaceOkCommand)
                                                        .ObservesProperty(() => AppStatus.GameStart)
                                                        .ObservesProperty(() => MainFrameIndex)
                                                        .ObservesProperty(() => BlockInfoSelectSync.Status));

        /// <summary>
        /// Starts the game through IGameStart; only a true result from Proc moves to the match
        /// progress view, and a false result leaves the current view.
        /// </summary>
        private void ExecuteBtnPlaceOkCommand()
        {
            if (Container.Resolve<IGameStart>().Proc())
            {
                SetMainFrame("gameSchedule");
            }
        }

        /// <summary>
        /// Enabled only after settings are confirmed, before the game starts, and once no block
        /// slot still holds the Consts.TeamNotSet marker.
        /// </summary>
        private bool CanExecuteBtnPlaceOkCommand()
        {
            if (AppStatus.Settings != SettingType.Done)
                return false;
            if (AppStatus.GameStart != GameStartType.No)
                return false;

            return BlockInfoMethod.GetBlockInfo().Any(x => x.TeamID == Consts.TeamNotSet) == false;
        }

        private DelegateCommand btnReSettingCommand;
        public DelegateCommand BtnReSettingCommand => btnReSettingCommand ?? (btnReSettingCommand = new DelegateCommand(ExecuteBtnReSettingCommand, CanExecuteBtnReSettingCommand)
                                                        .ObservesProperty(() => AppStatus.Settings)
                                                        .ObservesProperty(() => AppStatus.GameStart));

        /// <summary>
        /// Reopens base settings for editing; allowed only before the game starts, and it writes
        /// the Setting state to the file first so that state survives a restart.
        /// </summary>
        private void ExecuteBtnReSettingCommand()
        {
            AppStatus.Settings = SettingType.Setting;
            AppStatusMethod.SetValue(AppStatus);
            SetMainFrame("base");
        }

        private bool CanExecuteBtnReSettingCommand()
        {
            return AppStatus.Settings == SettingType.Done &&
                   AppStatus.GameStart == GameStartType.No;
        }

        private DelegateCommand playerDataCsvOutput;
        public DelegateCommand PlayerDataCsvOutput => playerDataCsvOutput ?? (playerDataCsvOutput = new DelegateCommand(ExecutePlayerDataCsvOutput));

        /// <summary>
        /// Exports player data to a CSV path the user picks; the result of
        /// PlayerInfoMethod.CsvOutput chooses between the success and error messages.
        /// </summary>
        private void ExecutePlayerDataCsvOutput()
        {
            using (CommonSaveFileDialog cofd = new CommonSaveFileDialog())
            {
                cofd.RestoreDirectory = true;
                cofd.Filters.Add(new CommonFileDialogFilter(Properties.Resources.CsvFillterName, Properties.Resources.CsvFillter.Split('|').Last()));

                cofd.Title = Properties.Resources.CsvFileSelectText;

                if (cofd.ShowDialog() != CommonFileDialogResult.Ok)
                    return;

                var file = cofd.FileName;

                // Forces the .csv extension, compared without case. Example: "players.txt" becomes
                // "players.csv", a name with no extension gets ".csv" added, and "players.CSV" is
                // kept as is.
                if (!string.Equals(Path.GetExtension(file), ".csv", StringComparison.OrdinalIgnoreCase))
                {
                    file = Path.ChangeExtension(file, ".csv");
                }

                Log.Info("PlayerData Output Csv File : " + file);

                if (PlayerInfoMethod.CsvOutput(file))
                    DialogService.ShowMessageInfo(Properties.Resources.PlayerDataExportMsg, AppStatus.AppName);
                else
                    DialogService.ShowMessageErr(Properties.Resources.PlayerDataExportErrorMsg, AppStatus.AppName);
            }
        }

        private DelegateCommand playerDataCsvInput;
        public DelegateCommand PlayerDataCsvInput => playerDataCsvInput ?? (playerDataCsvInput = new DelegateCommand(ExecutePlayerDataCsvInput));

        /// <summary>
        /// Imports player data from a CSV file. After a successful import in an individual game it
        /// makes one team per player so later steps that work on teams also work for players.
        /// </summary>
        private void ExecutePlayerDataCsvInput()
        {
            using (CommonOpenFileDialog cofd = new CommonOpenFileDialog())
            {
                cofd.RestoreDirectory = true;
                cofd.Filters.Add(new CommonFileDialogFilter(Properties.Resources.CsvFillterName, Properties.Resources.CsvFillter.Split('|').Last()));

                cofd.Title = Properties.Resources.CsvFileSelectText;

                if (cofd.ShowDialog() != CommonFileDialogResult.Ok)
                    return;

                var file = cofd.FileName;

                // CsvInput can fill strMsg with its own reason on failure; an empty reason falls
                // back to the generic import error text.
                var strMsg = "";
                if (PlayerInfoMethod.CsvInput(file, ref strMsg))
                {
                    if(BaseInfo.GameType == GameType.Individual)
                    {
                        // Each player becomes a team with the same ID and the name "last first"
                        // joined by a space, plus a member record with order 1. Example: player 7
                        // gives team 7 and member (team 7, order 1, player 7).
                        foreach (var playerInfo in PlayerInfoMethod.GetPlayerInfos())
                        {
                            var teamInfo = Container.Resolve<ITeamInfo>();
                            teamInfo.TeamID = playerInfo.PlayerID;
                            teamInfo.TeamName = playerInfo.LastNameJ + " " + playerInfo.FirstNameJ;
                            TeamInfoMethod.SaveValue(teamInfo);

                            var teamMemberInfo = Container.Resolve<ITeamMemberInfo>();
                            teamMemberInfo.TeamID = playerInfo.PlayerID;
                            teamMemberInfo.OrderNum = 1;
                            teamMemberInfo.PlayerID = playerInfo.PlayerID;
                            TeamMemberInfoMethod.SaveValue(teamMemberInfo);
                        }
                    }

                    // Setting DataSync tells views that share PlayerDataSync to reload player data
                    // after the import.
                    PlayerDataSync.DataSync = true;
                    DialogService.ShowMessageInfo(Properties.Resources.CsvInputSuccessful);
                }
                else
                {
                    if(strMsg.IsNullOrEmpty())
                        strMsg = Properties.Resources.CsvInputError;
                    DialogService.ShowMessageErr(strMsg);
                }
            }
        }

        private DelegateCommand windowClose;
        /// <summary>
        /// Window close runs Dispose, which closes the database connection.
        /// </summary>
        public DelegateCommand WindowClose => windowClose ?? (windowClose = new DelegateCommand(Dispose));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path closes and disposes the connection; the finalizer path does
        /// nothing besides logging.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Log.Info("MainWindow Dispose Called!");
            if (disposing)
            {
                DbConnection.Close();
                DbConnection.Dispose();
            }
        }

        #endregion

        #region "Ribbon"

        #region "File"

        private DelegateCommand fileOpen;
        public DelegateCommand FileOpen => fileOpen ?? (fileOpen = new DelegateCommand(DataFileOpen));

        /// <summary>
        /// The selected path is passed to DataFileOpenRtn, the same routine used for recent files
        /// and start-up arguments.
        /// </summary>
        private void DataFileOpen()
        {
            using (CommonOpenFileDialog cofd = new CommonOpenFileDialog())
            {
                cofd.RestoreDirectory = true;
                cofd.Filters.Add(new CommonFileDialogFilter(Properties.Resources.OpenFileDialog_Title, Properties.Resources.OpenFileDialog_Filter.Split('|').Last() + ";" + Properties.Resources.DefaultExtention));
                cofd.Title = Properties.Resources.OpenFileDialog_Title;

                if (cofd.ShowDialog() != CommonFileDialogResult.Ok)
                {
                    return;
                }

                DataFileOpenRtn(cofd.FileName);
            }
        }

        /// <summary>
        /// Opens an existing data file in order. It checks the file exists, points AppStatus and
        /// DbCommon at it, and refuses large tournaments without a licence. It then upgrades older
        /// schema versions and refuses files newer than the app. Last it loads state and base
        /// settings, updates the recent list, saves the settings and shows the view for the file's
        /// stage. It returns false on each failed check.
        /// </summary>
        private bool DataFileOpenRtn(string filePath)
        {
            try
            {

                Log.Info("select file : " + filePath);

                //　ファイル存在チェック
                if (System.IO.File.Exists(filePath) == false)
                {
                    DialogService.ShowMessageErr(Properties.Resources.MainWindow_E007, AppStatus.AppName);
                    return false;
                }

                //　ファイルオープン前に、データベースに接続している場合は切断する
                DbConnection.Close();

                //　「データファイル」にファイルパスを設定
                AppStatus.DataSource = filePath;
                // The connection is closed just before this, and both the status and the
                // connection string now point at the new file before any query runs.
                DbCommon.DataSource = filePath;

                //　メインフレームは「空表示」にしておく
                SetMainFrame("blank");

                //　認証されていないときは、
                //　ブロック数(3以上)、チーム数(6以上)を
                //　設定していたらエラーにする
                var bList = BlockSettingMethod.GetBlockSettings();
                // Without a licence, files with more than 2 blocks or more than 5 teams are
                // refused. Example: BlockNum 3 fails, while BlockNum 2 with TeamNum 5 opens. On
                // refusal the data source, settings state, game name and title are cleared.
                if (AppStatus.AuthenticationStatus == false &&
                    (bList.Any(x => x.BlockNum > 2) || bList.Any(x => x.TeamNum > 5)))
                {
                    DialogService.ShowMessageErr(Properties.Resources.LicenseNoOpenFile, AppStatus.AppName);

                    //　「データファイル」をクリア
                    DbCommon.DataSource = "";
                    AppStatus.DataSource = "";
                    AppStatus.Settings = SettingType.Setting;

                    BaseInfo.GameName = "";
                    Title = AppStatus.AppName + " ";
                    return false;
                }

                //　ファイル情報の確認
                if (VersionMethod.GetVersion().DbVersion.ToDouble() <= Consts.DbVersion.ToDouble())
                {
                    //　ファイルのバージョンに差があるかどうか
                    if (VersionMethod.DbVersionCheckBefore(Consts.DbVersion))
                    {
                        //　ファイルのバージョンが古い場合はアップデートを行う
                        using (var st = new StreamReader(
                            Assembly.GetExecutingAssembly().GetManifestResourceStream("LMApp.Resources.LM-App-TableAlter.sql"),
                            Encoding.GetEncoding("UTF-8")))
                        {
                            // The alter script is read from an embedded resource as UTF-8. It runs
                            // only when the file's version is not above the app's and
                            // DbVersionCheckBefore returns true.
                            var strSql = st.ReadToEnd();

                            try
                            {
                                // A failed alter shows its error and returns before AppStatus and
                                // BaseInfo are loaded, and the data source is cleared so no view
                                // reads the un-upgraded file.
                                var ret = DbConnection.DbAlter(strSql);
                                if (!ret.Result)
                                {
                                    Log.Error(ret.ErrMsg);
                                    AppStatus.DataSource = "";
                                    DbCommon.DataSource = "";
                                    DialogService.ShowMessageErr(ret.ErrMsg);
                                    return false;
                                }
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // Raised when the file's folder can't be written, for example when
                                // the alter needs to write next to the file.
                                AppStatus.DataSource = "";
                                DbCommon.DataSource = "";
                                DialogService.ShowMessageErr("アクセス権限の無いフォルダです。別のフォルダを指定してください。");
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    //　アプリのバージョンが古いとき
                    DialogService.ShowMessageErr(Properties.Resources.MainWindow_E008, AppStatus.AppName);
                    // A file from a newer app version is refused and the data source is cleared so
                    // no view reads it.
                    AppStatus.DataSource = "";
                    DbCommon.DataSource = "";
                    return false;
                }

                // State and base settings are loaded only after any upgrade, so they are read from
                // the upgraded schema.
                AppStatusMethod.GetValue(AppStatus);

                BaseInfoMethod.GetBaseInfo(BaseInfo);

                // The path moves to the top of the recent list, and the list is written at once so
                // a crash later still keeps it.
                UsedFilesUpdate(filePath);

                Consts.SaveAppSettings(Log, AppSettings);

                // Example title: the app name followed by " [ cup.db ]" for a file at any folder
                // named cup.db.
                Title = AppStatus.AppName + " [ " + Path.GetFileName(filePath) + " ]";

                // Must follow loading AppStatus, because the view chosen depends on the file's
                // Settings and GameStart values.
                InitMainFrame();

                Log.Info("DataFileOpenRtn End." + "(" + filePath + ")");

                return true;
            }
            catch (SQLiteException e)
            {
                Log.Error(e);
                AppStatus.DataSource = "";
                DbCommon.DataSource = "";
                DialogService.ShowMessageErr(Properties.Resources.MainWindow_E009, AppStatus.AppName);
                return false;
            }
            finally
            {
                // The connection is closed on every way out, including success and each early
                // return.
                DbConnection.Close();
            }
        }

        private DelegateCommand fileClose;
        public DelegateCommand FileClose => fileClose ?? (fileClose = new DelegateCommand(ExecuteFileClose));

        /// <summary>
        /// Only an explicit Cancel keeps the file open; any other answer closes it, clears
        /// DataSource (which rolls the step bar back) and shows the blank view.
        /// </summary>
        private void ExecuteFileClose()
        {
            //　“データファイルを閉じますので保存されていない情報は破棄されます。”
            //　を表示してキャンセルの場合処理終了
            if (DialogService.ShowMessageQuestion(Properties.Resources.DataFileClose).Result == ButtonResult.Cancel)
                return;

            DbConnection.Close();
            DbCommon.DataSource = "";
            AppStatus.DataSource = "";
            AppStatus.Settings = SettingType.Setting;
            AppStatus.GameStart = GameStartType.No;
            SetMainFrame("blank");
            Title = AppStatus.AppName ?? "";
        }

        private DelegateCommand fileNew;
        public DelegateCommand FileNew => fileNew ?? (fileNew = new DelegateCommand(DataFileNew).ObservesProperty(() => AppStatus.DataSource));

        /// <summary>
        /// コモンダイアログを利用する
        /// </summary>
        private void DataFileNew()
        {
            using (CommonSaveFileDialog cofd = new CommonSaveFileDialog())
            {
                cofd.RestoreDirectory = true;
                cofd.Title = Properties.Resources.SaveFileDialog_Title;
                cofd.DefaultExtension = Properties.Resources.DefaultExtention;

                if (cofd.ShowDialog() != CommonFileDialogResult.Ok)
                {
                    return;
                }
                //　「ファイル新規作成」実行メソッド
                DataFileNewRtn(cofd.FileName);
            }
        }

        /// <summary>
        /// Creates a new data file at filePath from the embedded create script, then fills the
        /// start rows of each table in turn. It loads those values back, updates the recent list
        /// and shows the view for a fresh file, which is base settings.
        /// </summary>
        private void DataFileNewRtn(string filePath)
        {
            // The old file is closed and the blank view shown before the connection string
            // changes, so no view keeps reading the previous file.
            AppStatusMethod.DbClose();

            var path = filePath;
            Log.Info(Properties.Resources.Log001);
            Log.Info("File Path : " + path);
            //　表示を初期化
            SetMainFrame("blank");

            //　接続先を変更
            DbCommon.DataSource = path;

            using (StreamReader st = new StreamReader(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("LMApp.Resources.LM-App-TableCreate.sql"),
                Encoding.GetEncoding("UTF-8")))
            {
                // The whole create script is passed to DbCreate together with the path; a false
                // result or a folder without write access ends here with DataSource unchanged.
                string sqlText = st.ReadToEnd();

                (bool Result, string ErrMsg) retVal;
                try
                {
                    // retVal is kept for the end of the method, where its message text is shown as
                    // the final info message.
                    retVal = DbConnection.DbCreate(path, sqlText);
                    if (!retVal.Result)
                    {
                        Log.Error(retVal.ErrMsg);
                        DbCommon.DataSource = AppStatus.DataSource;
                        DialogService.ShowMessageErr(retVal.ErrMsg);
                        return;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    DbCommon.DataSource = AppStatus.DataSource;
                    DialogService.ShowMessageErr("アクセス権限の無いフォルダです。別のフォルダを指定してください。");
                    return;
                }

                //　ファイル名セット
                AppStatus.DataSource = path;

                //　"AppStatus"テーブルの初期化
                AppStatusMethod.Init();

                //　"BaseInfo"テーブルの初期化
                BaseInfoMethod.Init();

                //　"BlockSetting"テーブルの初期化
                BlockSettingMethod.Init();

                //　"SetsuInfo"テーブルの初期化
                SetsuInfoMethod.Init();

                //　"VersionInfo"テーブルの初期化
                VersionMethod.Init();

                //　"HomeInfo"テーブルの初期化
                HomeInfoMethod.Init();

                // The table Init calls above must run first, since this reads the AppStatus row
                // they write and BaseInfo reads the BaseInfo row.
                AppStatusMethod.GetValue(AppStatus);

                BaseInfoMethod.GetBaseInfo(BaseInfo);

                UsedFilesUpdate(path);

                Consts.SaveAppSettings(Log, AppSettings);

                //　表示を初期化
                InitMainFrame();

                Title = AppStatus.AppName + " [ " + Path.GetFileName(path) + " ]";

                Log.Info(Properties.Resources.Log002);

                // The dialog module is loaded after creation, before the closing message is shown.
                ModuleManager.LoadModule("LMAppDialogModule");

                DialogService.ShowMessageInfo(retVal.ErrMsg);
            }
        }
        /// <summary>
        /// Moves filePath to the front of the recent-file list. An existing copy is removed first
        /// so the path appears only once; when the list already holds Consts.UsedFilesMax paths, the
        /// oldest entry at the end is dropped before inserting. Example: [a, b, c] opened with b
        /// gives [b, a, c].
        /// </summary>
        private void UsedFilesUpdate(string filePath)
        {
            //　ファイル名を先頭に表示する
            var orgFile = AppSettings.UsedFiles.FilePath.FirstOrDefault(x => x == filePath);
            // The match is an exact string comparison, so the same file reached through a
            // different path spelling is stored as a separate entry.
            if (orgFile != null)
                AppSettings.UsedFiles.FilePath.Remove(orgFile);
            orgFile = filePath;

            if (AppSettings.UsedFiles.FilePath.Count >= Consts.UsedFilesMax)
                AppSettings.UsedFiles.FilePath.RemoveAt(AppSettings.UsedFiles.FilePath.Count - 1);
            AppSettings.UsedFiles.FilePath.Insert(0, orgFile);

            // The menu list follows the saved list.
            FilePathList.Clear();
            AppSettings.UsedFiles.FilePath.ForEach(FilePathList.Add);
        }

        private DelegateCommand shutDown;
        public DelegateCommand AppShutDown => shutDown ?? (shutDown = new DelegateCommand(ExecuteAppShutDown));

        private void ExecuteAppShutDown()
        {
            // Shutting down the application lets the window close run WindowClose and Dispose
            // through the view's close binding, if one is set.
            Application.Current.Shutdown();
        }

        #endregion

        #region "現場/印刷"

        private DelegateCommand cardPrintCommand;
        public DelegateCommand CardPrintCommand => cardPrintCommand ?? (cardPrintCommand = new DelegateCommand(ExecuteCardPrintCommand));

        /// <summary>
        /// Prints match cards with preview forced on for this call. The previous PrintPreview value
        /// is saved and put back in finally, so a failed print never leaves preview switched on.
        /// Only argument, not-supported and type-load errors are shown to the user; other
        /// exceptions propagate.
        /// </summary>
        private void ExecuteCardPrintCommand()
        {
            var printPreview = AppStatus.PrintPreview;
            try
            {
                Log.Info("対戦カード印刷ボタン　コマンド実行");
                AppStatus.PrintPreview = true;
                CardPrint.CardPrintStart();
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is TypeLoadException)
            {
                Log.Error(Properties.Resources.VsCardPrintError);
                DialogService.ShowMessageErr(Properties.Resources.VsCardPrintError);
            }
            finally
            {
                AppStatus.PrintPreview = printPreview;
            }
        }

        #region プレイヤー操作

        private DelegateCommand playerSelectCommand;
        /// <summary>
        /// Selecting players runs whatever ActionProc the current view has placed on AppStatus. It
        /// is enabled only after the game starts and while a view has supplied that action.
        /// </summary>
        public DelegateCommand PlayerSelectCommand => playerSelectCommand ?? (playerSelectCommand = new DelegateCommand(ExecutePlayerSelectCommand, CanExecutePlayerSelectCommand));

        private void ExecutePlayerSelectCommand()
        {
            AppStatus.PlayerSelectAction.ActionProc.Invoke();
        }

        /// <summary>
        /// Re-queried through the PlayerSelectAction PropertyChanged handler, not through
        /// ObservesProperty, so a change to Settings or GameStart alone does not refresh it.
        /// </summary>
        private bool CanExecutePlayerSelectCommand()
        {
            return (AppStatus.Settings == SettingType.Done &&
                    AppStatus.GameStart == GameStartType.Yes &&
                    AppStatus.PlayerSelectAction.ActionProc != null);
        }

        private DelegateCommand playerAllDeleteCommand;
        /// <summary>
        /// Unlike the other player commands, this one watches the ActionProc property path itself,
        /// so it needs no handler in SetEventHandler.
        /// </summary>
        public DelegateCommand PlayerAllDeleteCommand => playerAllDeleteCommand ?? (playerAllDeleteCommand =
            new DelegateCommand(ExecutePlayerAllDeleteCommand, CanExecutePlayerAllDeleteCommand)
                .ObservesProperty(() => AppStatus.Settings)
                .ObservesProperty(() => AppStatus.PlayerAllDeleteAction.ActionProc));

        private void ExecutePlayerAllDeleteCommand()
        {
            AppStatus.PlayerAllDeleteAction.ActionProc.Invoke();
        }

        private bool CanExecutePlayerAllDeleteCommand()
        {
            return (AppStatus.Settings == SettingType.Done &&
                    AppStatus.PlayerAllDeleteAction.ActionProc != null);
        }

        private DelegateCommand playerAutoPositionCommand;
        /// <summary>
        /// Runs the automatic placement supplied by the current view; enabled only after settings
        /// are confirmed and while that view has set an ActionProc.
        /// </summary>
        public DelegateCommand PlayerAutoPositionCommand => playerAutoPositionCommand ?? (playerAutoPositionCommand = new DelegateCommand(ExecutePlayerAutoPositionCommand, CanExecutePlayerAutoPositionCommand));
        private void ExecutePlayerAutoPositionCommand()
        {
            AppStatus.PlayerAutoPositionAction.ActionProc.Invoke();
        }

        private bool CanExecutePlayerAutoPositionCommand()
        {
            return (AppStatus.Settings == SettingType.Done &&
                    AppStatus.PlayerAutoPositionAction.ActionProc != null);
        }

        private DelegateCommand playerPositionAllClearCommand;
        /// <summary>
        /// Clears all placements through the current view's action; enabled under the same
        /// conditions as automatic placement.
        /// </summary>
        public DelegateCommand PlayerPositionAllClearCommand => playerPositionAllClearCommand ?? (playerPositionAllClearCommand = new DelegateCommand(ExecutePlayerPositionAllClearCommand, CanExecutePlayerPositionAllClearCommand));

        private void ExecutePlayerPositionAllClearCommand()
        {
            AppStatus.PlayerPositionAllClearAction.ActionProc.Invoke();
        }

        private bool CanExecutePlayerPositionAllClearCommand()
        {
            return (AppStatus.Settings == SettingType.Done &&
                    AppStatus.PlayerPositionAllClearAction.ActionProc != null);
        }



        #endregion

        #region 試合操作

        private DelegateCommand playoffCommand;
        public DelegateCommand PlayoffCommand => playoffCommand ?? (playoffCommand = new DelegateCommand(ExecutePlayoffCommand, CanExecutePlayoffCommand).ObservesProperty(() => AppStatus.Settings));

        private void ExecutePlayoffCommand()
        {

        }

        private bool CanExecutePlayoffCommand()
        {
            try
            {
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        #endregion

        #endregion

        #region "ホーム"

        private DelegateCommand<string> usedFileSelectCommand;
        public DelegateCommand<string> UsedFileSelectCommand => usedFileSelectCommand ?? (usedFileSelectCommand = new DelegateCommand<string>(ExecuteUsedFileSelectCommand));

        /// <summary>
        /// A recent-file entry goes through the full open routine, so a missing file gives the
        /// not-found message rather than a stale state.
        /// </summary>
        private void ExecuteUsedFileSelectCommand(string path)
        {
            DataFileOpenRtn(path);
        }

        #endregion

        #region "大会管理-データ"

        /// <summary>
        /// "新規作成ボタン
        /// </summary>
        private DelegateCommand newCopyCommand;
        /// <summary>
        /// Enabled only while a data file is open; observing DataSource re-queries it on open and
        /// close.
        /// </summary>
        public DelegateCommand NewCopyCommand =>
            newCopyCommand ?? (newCopyCommand = new DelegateCommand(ExecuteNewCopyCommand, CanExecuteNewCopyCommand).ObservesProperty(() => AppStatus.DataSource));

        private void ExecuteNewCopyCommand()
        {
        }

        private bool CanExecuteNewCopyCommand()
        {
            try
            {
                return !AppStatus.DataSource.IsNullOrEmpty();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }


        private DelegateCommand appInfoDialog;
        public DelegateCommand AppInfoDialog => appInfoDialog ?? (appInfoDialog = new DelegateCommand(ExecuteAppInfoDialog));

        /// <summary>
        /// Setting true raises the change that opens the info popup, and the setter clears the
        /// field again so the next click opens it again.
        /// </summary>
        private void ExecuteAppInfoDialog()
        {
            IsOpenPopupInfo = true;
        }

        #endregion

        #endregion

        #endregion

    }
}
