using log4net;
using LMAppDialog.Extentions;
using LMAppModels.Methods;
using LMAppModels.Methods.Print;
using LMAppModels.Models;
using MyLog4Net.Extentions;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using SpeakCtrl.Extentions;
using SpeakCtrlRpcService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Windows;
using Unity;
using LMAppModels.Extentions;
using System.Threading.Tasks;
using SpeakType = SpeakCtrl.Models.SpeakType;

namespace LMAppUcResult.ViewModels
{
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcScheduleListViewModel : BindableBase, IDisposable
    {
        [Dependency]
        public ILog Log { get; set; }

        [Dependency]
        public IContainerProvider Container { get; set; }

        [Dependency]
        public IDialogService DialogService { get; set; }

        [Dependency]
        public AppSettings AppSettings { get; set; } = default!;

        [Dependency]
        public IVsListMethod VsListMethod { get; set; } = default!;

        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; } = default!;

        [Dependency]
        public ICardPrint CardPrint { get; set; } = default!;

        [Dependency]
        public ISpeakCtrlSettingsMethod SpeakCtrlSettingsMethod { get; set; } = default!;

        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }

        [Dependency]
        public IAppStatus? AppStatus { get; set; }
        [Dependency]
        public ISpeakCtrlSync? SpeakCtrlSync { get; set; }

        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");
            // 様々りる必要な初期化処理をこっちに移動。
            // The field, not the property: the property's setter saves the settings file.
            speakOnFlag = AppSettings.SpeakInfo.SpeakOnFlag;
            BlockNameTextVisibility = BaseInfo?.BlockNameType == BlockNameType.Alphabet;
            BlockNameNumericVisibility = BaseInfo?.BlockNameType == BlockNameType.Numeric;
            GameType = BaseInfo?.GameType ?? GameType.Individual;
            TablePrefix = BaseInfo!.TablePrefix!;
            OrderInTeamVisibility = BaseInfo.GameType == GameType.Team;
            AppStatus!.PlayerSelectAction.ActionProc = null;
            Init();
        }
        private List<int> selectPlayers = default!;
        private int selectIdx;
        private ObservableCollection<IVsList> vsLists = new();
        private IVsList selectedItem = default!;

        private GameType gameType;
        private bool speakOnFlag;

        private int yoteiGameCount;

        private ObservableCollection<string> speakPatternNames = default!;

        private int speakPatternNamesIndex;

        /// <summary>
        /// 対戦予定表示リスト
        /// </summary>
        public ObservableCollection<IVsList> VsLists
        {
            get { return vsLists; }
            private set
            {
                SetProperty(ref vsLists, value);
            }
        }

        public int SelectIdx
        {
            get { return selectIdx; }
            set
            {
                SetProperty(ref selectIdx, value);
            }
        }


        public IVsList SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }

        public GameType GameType
        {
            get { return gameType; }
            set { SetProperty(ref gameType, value); }
        }

        public string? TablePrefix { get; set; }

        public bool OrderInTeamVisibility { get; set; }

        public bool BlockNameTextVisibility { get; set; }

        public bool BlockNameNumericVisibility { get; set; }

        /// <summary>
        /// 音声発声オン／オフ
        /// </summary>
        public bool SpeakOnFlag
        {
            get { return speakOnFlag; }
            set
            {
                SetProperty(ref speakOnFlag, value);
                AppSettings.SpeakInfo.SpeakOnFlag = value;
                Consts.SaveAppSettings(Log, AppSettings);
            }
        }

        /// <summary>
        /// 対戦予定試合数
        /// </summary>
        public int YoteiGameCount
        {
            get
            {
                return yoteiGameCount;
            }
            set
            {
                SetProperty(ref yoteiGameCount, value);
            }
        }

        /// <summary>
        /// Native Speack Pattern No List
        /// </summary>
        public ObservableCollection<string> SpeakPatternNames
        {
            get
            {
                return speakPatternNames;
            }
            set
            {
                SetProperty(ref speakPatternNames, value);
            }
        }

        /// <summary>
        /// Native Speack Pattern No Index
        /// </summary>
        public int SpeakPatternNamesIndex
        {
            get
            {
                return speakPatternNamesIndex;
            }
            set
            {
                AppSettings.SpeakInfo.PatternNamesIndex = value;
                SetProperty(ref speakPatternNamesIndex, value);
            }
        }


        private DelegateCommand? dgRowEditEnding;
        public DelegateCommand DgRowEditEnding => dgRowEditEnding ?? (dgRowEditEnding = new DelegateCommand(ExecuteDgRowEditEnding));
        void ExecuteDgRowEditEnding()
        {
            // DBのTUPDDATEを更新
            VsListMethod.SaveValue(SelectedItem);
        }

        private DelegateCommand? refreeFocusCommand;
        public DelegateCommand RefreeFocusCommand =>
            refreeFocusCommand ?? (refreeFocusCommand = new DelegateCommand(ExecuteRefreeFocusCommand));

        void ExecuteRefreeFocusCommand()
        {
            AppStatus!.PlayerSelectAction.ActionProc = RefreeSelect;
        }

        private DelegateCommand? refreeLostFocusCommand;
        public DelegateCommand RefreeLostFocusCommand =>
            refreeLostFocusCommand ?? (refreeLostFocusCommand = new DelegateCommand(ExecuteRefreeLostFocusCommand));

        void ExecuteRefreeLostFocusCommand()
        {
            AppStatus!.PlayerSelectAction.ActionProc = null;
        }

        // 主審名をドロップダウン
        private void RefreeSelect()
        {
            IDialogParameters parameters = new DialogParameters
            {
                { "Title", AppStatus!.AppName },
                { "SelectMode", PlayerSelectType.One }
            };

            IDialogResult? ret = null;
            DialogService.ShowDialog("UcPlayerSelect", parameters, r => ret = r);

            if (ret == null || ret.Result != ButtonResult.OK)
            {
                return;
            }

            selectPlayers = ret.Parameters.GetValue<List<int>>("selectPlayers");
            try
            {
                var playerInfo = PlayerInfoMethod.GetPlayerInfo(selectPlayers[0]);
                SelectedItem.RefreePlayerName = (playerInfo.LastNameJ + " " + playerInfo.FirstNameJ).Trim();
                SelectedItem.RefreeTeamName = playerInfo.HomeName;
            }
            catch (SQLiteException ex)
            {
#if DEBUG
                Log.Error(ex);
#endif
                DialogService.ShowMessageErr(Properties.Resources.GetPlayerInfoError);
            }
        }

        private void ExecuteGameStartBtnCommand()
        {
            // 音声発声処理
            if (AppSettings.SpeakInfo.SpeakOnFlag)
            {
                if (string.IsNullOrEmpty(SelectedItem.TableNo))
                {
                    if (DialogService.ShowMessageQuestion(Properties.Resources.AutoSpeakNullPlaceQuestion.StrFormat(BaseInfo!.TablePrefix)).Result == ButtonResult.Cancel)
                    {
                        return;
                    }
                }
                else
                    SpeakStart(SpeakType.GameStart);
            }

            SelectedItem.Status = StatusType.GameStart;
            SelectedItem.GameStartDateTime = DateTime.Now.ToString();
            VsListMethod.SaveValue(SelectedItem);

            GetVsList();
        }

        private void ExecutePrintBtnCommand()
        {
            Log.MethodStartLog(nameof(ExecutePrintBtnCommand));
            try
            {
                CardPrint.CardPrintStart(SelectedItem.CopyData(Container));
            }
            catch (Exception ex) when (ex is ArgumentException
                                        || ex is NotSupportedException || ex is TypeLoadException)
            {
                Log.Error(ex);
                DialogService.ShowMessageErr(Properties.Resources.VsCardPrintError);
            }

            Log.MethodEndLog(nameof(ExecutePrintBtnCommand));
        }

        private DelegateCommand? speakStandbyCall;
        public DelegateCommand SpeakStandbyCall => speakStandbyCall ?? (speakStandbyCall = new DelegateCommand(ExecuteSpeakStandbyCall));
        void ExecuteSpeakStandbyCall()
        {
            if (!AppSettings.SpeakInfo.SpeakOnFlag)
                return;

            if (!SelectedItem.StandbyCall)
                return;
            SpeakStart(SpeakType.StandbyCall);
        }

        void SpeakStart(SpeakType speakType)
        {
            SpeakCtrl.Models.ISpeakCtrlSetting speakCtrlSetting =
                SpeakCtrlSettingsMethod.GetVoiceInfo(Consts.LocalAppDirPath(), SpeakPatternNamesIndex,
                                speakType == SpeakType.StandbyCall ? SpeakWordType.StandbyCall : SpeakWordType.GameStart);

            SpeakItem speakitem = new SpeakItem
            {
                SpeakType = speakType == SpeakType.StandbyCall ? SpeakCtrlRpcService.SpeakType.StandbyCall : SpeakCtrlRpcService.SpeakType.GameStart,
                GameNo = SelectedItem.GameNo,
                Place = SelectedItem.TableNo ?? "",
                PlaceName = BaseInfo!.PlaceName ?? "",
                Wording = speakCtrlSetting.TextFormat
            };

            if (speakType == SpeakType.GameStart && string.IsNullOrEmpty(speakitem.Place))
            {
                DialogService.ShowMessageExclamation(Properties.Resources.AutoSpeakNullPlaceError.Format(BaseInfo?.TablePrefix));
                return;
            }

            if (string.IsNullOrEmpty(speakitem.Wording))
            {
                DialogService.ShowMessageExclamation(Properties.Resources.UnplayableSpeakCtrl);
                return;
            }

            for (int i = 0; i < 2; i++)
            {
                string? familyName, lastName, firstName;
                if (i == 0)
                {
                    familyName = BaseInfo!.GameType == GameType.Individual ?
                                (string.IsNullOrEmpty(SelectedItem.LeftResult.PlayerInfo.HomeNameKana) ? SelectedItem.LeftResult.PlayerInfo.HomeName : SelectedItem.LeftResult.PlayerInfo.HomeNameKana) :
                                (string.IsNullOrEmpty(SelectedItem.LeftResult.TeamInfo.TeamNameKana) ? SelectedItem.LeftResult.TeamInfo.TeamName : SelectedItem.LeftResult.TeamInfo.TeamNameKana);
                    lastName = SelectedItem.LeftResult.PlayerInfo.LastNameK;
                    firstName = SelectedItem.LeftResult.PlayerInfo.FirstNameK;
                }
                else
                {
                    familyName = BaseInfo!.GameType == GameType.Individual ?
                                (string.IsNullOrEmpty(SelectedItem.RightResult.PlayerInfo.HomeNameKana) ? SelectedItem.RightResult.PlayerInfo.HomeName : SelectedItem.RightResult.PlayerInfo.HomeNameKana) :
                                (string.IsNullOrEmpty(SelectedItem.RightResult.TeamInfo.TeamNameKana) ? SelectedItem.RightResult.TeamInfo.TeamName : SelectedItem.RightResult.TeamInfo.TeamNameKana);
                    lastName = SelectedItem.RightResult.PlayerInfo.LastNameK;
                    firstName = SelectedItem.RightResult.PlayerInfo.FirstNameK;
                }

                speakitem.TeamName.Add(familyName ?? "");
                speakitem.LastName.Add(lastName ?? "");

                if (string.IsNullOrEmpty(lastName))
                {
                    DialogService.ShowMessageErr(Properties.Resources.AutoSpeakNullNameError);
                    return;
                }

                speakitem.FirstName.Add(firstName ?? "");
            }

            // gPRCにて送信。
            var channel = new Grpc.Core.Channel("localhost", 55001, Grpc.Core.ChannelCredentials.Insecure);
            try
            {
                var client = new SpeakCtrlRpc.SpeakCtrlRpcClient(channel);
                AddSpeakRtn res = client.AddSpeak(speakitem);
                Log.Info($"SpeakCtrlRpcService AddSpeak Call rtn : {res.ReturnCode}");
            }
            catch (Grpc.Core.RpcException ex)
            {
                Log.Error(ex);
                DialogService.ShowMessageErr(Properties.Resources.AutoSpeakError.Format(ex.Status.Detail));
            }
            finally
            {
                channel.ShutdownAsync().Wait();
            }
        }

        private DelegateCommand? windowClose;
        public DelegateCommand WindowClose => windowClose ?? (windowClose = new DelegateCommand(Dispose));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Info("UcIndividualScheduleListViewModel Dispose Called!");
            }
        }

        #region Private

        void Init()
        {
            GetVsList();
            var patternNames = SpeakCtrlSettingsMethod.GetPatternNames(Consts.LocalAppDirPath());
            SpeakPatternNames = new ObservableCollection<string>(patternNames);
            SpeakPatternNamesIndex = AppSettings.SpeakInfo.PatternNamesIndex;

            SetAction();
        }

        /// <summary>
        ///  Get VsList Schedule
        /// </summary>
        private async void GetVsList()
        {
            Log.MethodStartLog();
            VsLists = new ObservableCollection<IVsList>(await GetVsListSchedule());
            YoteiGameCount = VsLists.Count;
            Log.MethodEndLog();
        }

        private Task<List<IVsList>> GetVsListSchedule()
        {
            return Task.FromResult(VsListMethod.GetVsListSchedule<IVsList>(
                                        ExecutePrintBtnCommand,
                                        ExecuteGameStartBtnCommand
                                   ));
        }
        #endregion


        #region log

        private void SetAction()
        {
            Log.Debug("");
        }
        #endregion
    }
}
