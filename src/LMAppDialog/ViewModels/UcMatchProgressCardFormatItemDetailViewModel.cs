/*
 * Shows one match card's details in a Prism dialog and reports which of the card's actions the
 * user picked, along with the announcement and referee settings. When the card arrives in
 * OnDialogOpened, ChangeAction saves each of the card's six action delegates and puts a wrapper in
 * its place. While the dialog is open, the card's own buttons therefore call these wrappers. Each
 * wrapper first calls RestoreAction to put the original delegates back on the card. It then closes
 * the dialog with OK and passes the restored delegate under "SelectAction" for the caller to run.
 */
using System.Collections.ObjectModel;

using log4net;

using LMAppModels.Models;

using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;

using Unity;

namespace LMAppDialog.ViewModels
{
    internal class UcMatchProgressCardFormatItemDetailViewModel : BindableBase, IDialogAware
    {
        #region 依存関係プロパティ

        /// <summary>
        /// ログ
        /// </summary>
        [Dependency]
        public ILog Log { get; set; } = null!;

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; } = null!;

        /// <summary>
        /// アプリケーション設定
        /// </summary>
        [Dependency]
        public AppSettings AppSettings { get; set; } = null!;

        /// <summary>
        /// アプリケーションステータス
        /// </summary>
        [Dependency]
        public IAppStatus AppStatus { get; set; } = null!;

        #endregion 依存関係プロパティ

        #region プロパティ

        private string title = string.Empty;
        /// <summary>
        /// タイトル
        /// </summary>
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        /// <summary>
        /// Card whose action delegates are swapped while the dialog is open; the six save fields
        /// below hold its originals until RestoreAction writes them back.
        /// </summary>
        private IVsList selectCard = null!;
        /// <summary>
        /// 選択カード
        /// </summary>
        public IVsList SelectCard
        {
            get { return selectCard; }
            set { SetProperty(ref selectCard, value); }
        }

        private string tablePrefix = string.Empty;
        /// <summary>
        /// テーブルプレフィックス
        /// </summary>
        public string TablePrefix
        {
            get { return tablePrefix; }
            set { SetProperty(ref tablePrefix, value); }
        }

        private StatusType gameType;
        /// <summary>
        /// 試合種別
        /// </summary>
        public StatusType GameType
        {
            get { return gameType; }
            set { SetProperty(ref gameType, value); }
        }

        private bool speakOnFlag;
        /// <summary>
        /// 自動読み上げフラグ
        /// </summary>
        public bool SpeakOnFlag
        {
            get { return speakOnFlag; }
            set { SetProperty(ref speakOnFlag, value); }
        }

        private string blockName = string.Empty;
        /// <summary>
        /// 試合場名
        /// </summary>
        public string BlockName
        {
            get { return blockName; }
            set { SetProperty(ref blockName, value); }
        }

        private ObservableCollection<string>? speakPatternNames = null;
        /// <summary>
        /// スピークパターン名称一覧
        /// </summary>
        public ObservableCollection<string>? SpeakPatternNames
        {
            get { return speakPatternNames; }
            set { SetProperty(ref speakPatternNames, value); }
        }

        /// <summary>
        /// Index into SpeakPatternNames; it is returned to the caller on every close path, so a
        /// selection made here outlives the dialog.
        /// </summary>
        private int speakPatternNamesIndex = 0;
        /// <summary>
        /// スピークパターン名称一覧の選択Index
        /// </summary>
        public int SpeakPatternNamesIndex
        {
            get { return speakPatternNamesIndex; }
            set { SetProperty(ref speakPatternNamesIndex, value); }
        }

        /// <summary>
        /// Returned only by the card-action paths through DefaultReturnParameters; the plain
        /// CloseCommand path does not include it.
        /// </summary>
        private bool autoSetReferee;
        /// <summary>
        /// 副審者設定有効
        /// </summary>
        public bool AutoSetReferee
        {
            get { return autoSetReferee; }
            set { SetProperty(ref autoSetReferee, value); }
        }

        /// <summary>
        /// 本ダイアログを閉じる際のリスト
        /// </summary>
        public DialogCloseListener RequestClose { get; }

        #endregion プロパティ

        #region コマンド

        private DelegateCommand<string>? closeCommand;
        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        public DelegateCommand<string> CloseCommand =>
            closeCommand ?? (closeCommand = new DelegateCommand<string>(ExecuteCloseCommand));

        /// <summary>
        /// ダイアログを閉じるコマンド
        /// </summary>
        /// <param name="btnName"></param>
        private void ExecuteCloseCommand(string btnName)
        {
            // Putting the original delegates back comes first, before the dialog closes; a close
            // through the window's own control gets them back in OnDialogClosed.
            RestoreAction();

            // Carries only the speak flag and pattern index: no "SelectAction" key and no
            // AutoSetReferee, unlike the card-action paths.
            var parameters = new DialogParameters
            {
                { "SpeakOnFlag", SpeakOnFlag },
                { "SpeakPatternNamesIndex", SpeakPatternNamesIndex },
            };
            RequestClose.Invoke(parameters, ButtonResult.OK);
        }

        /// <summary>
        /// ダイアログが閉じるかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        public void OnDialogClosed()
        {
            // A close through the window's own control runs no wrapper, so the card gets its own
            // delegates back here; with no card, nothing was swapped.
            if (SelectCard != null) RestoreAction();
        }

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Every key is optional; a missing key leaves the property at its field initializer or
            // its previous value.
            if (parameters.ContainsKey("Title"))
            {
                Title = parameters.GetValue<string>("Title");
            }
            if (parameters.ContainsKey("SelectCard"))
            {
                SelectCard = parameters.GetValue<IVsList>("SelectCard");

                // Runs right after SelectCard is assigned because it reads and replaces that
                // card's delegates; with no "SelectCard" key, no delegates are swapped.
                ChangeAction();
            }

            if (parameters.ContainsKey("BlockName"))
            {
                BlockName = parameters.GetValue<string>("BlockName");
            }
            if (parameters.ContainsKey("TablePrefix"))
            {
                TablePrefix = parameters.GetValue<string>("TablePrefix");
            }
            if (parameters.ContainsKey("GameType"))
            {
                GameType = parameters.GetValue<StatusType>("GameType");
            }

            if (parameters.ContainsKey("SpeakOnFlag"))
            {
                SpeakOnFlag = parameters.GetValue<bool>("SpeakOnFlag");
            }
            if (parameters.ContainsKey("SpeakPatternNames"))
            {
                SpeakPatternNames = parameters.GetValue<ObservableCollection<string>>("SpeakPatternNames");
            }
            if (parameters.ContainsKey("SpeakPatternNamesIndex"))
            {
                SpeakPatternNamesIndex = parameters.GetValue<int>("SpeakPatternNamesIndex");
            }

            if (parameters.ContainsKey("AutoSetReferee"))
            {
                AutoSetReferee = parameters.GetValue<bool>("AutoSetReferee");
            }
        }

        #region 既存のアクション変更

        /// <summary>
        /// 退避アクション01
        /// </summary>
        private Action? savePrintAction;

        /// <summary>
        /// 退避アクション02
        /// </summary>
        private Action? saveGameStartAction;

        /// <summary>
        /// 退避アクション03
        /// </summary>
        private Action? saveGameEndAction;

        /// <summary>
        /// 退避アクション04
        /// </summary>
        private Action? saveGameStopAction;

        /// <summary>
        /// 退避アクション05
        /// </summary>
        private Action? saveGameTorikeshiAction;

        /// <summary>
        /// 退避アクション06
        /// </summary>
        private Action? saveAutoSpeakAction;

        /// <summary>
        /// アクション差し替え
        /// </summary>
        private void ChangeAction()
        {
            // 【戻る】
            savePrintAction = SelectCard.PrintAction;
            // The original is saved before it is overwritten. Inside the wrapper, RestoreAction
            // runs first, so the read of SelectCard.PrintAction returns the saved original and not
            // this wrapper; the caller receives the card's own delegate to invoke.
            SelectCard.PrintAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.PrintAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);
            });

            // 【試技開始】
            saveGameStartAction = SelectCard.GameStartAction;
            // Same pattern for GameStartAction: save, replace, and on call restore and then return
            // the restored original as "SelectAction".
            SelectCard.GameStartAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.GameStartAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);

            });

            // 【試技終了】
            saveGameEndAction = SelectCard.GameEndAction;
            // Same pattern for GameEndAction.
            SelectCard.GameEndAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.GameEndAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);
            });

            // 【一時中断】
            saveGameStopAction = SelectCard.GameStopAction;
            // Same pattern for GameStopAction.
            SelectCard.GameStopAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.GameStopAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);
            });

            // 【取り消し】
            saveGameTorikeshiAction = SelectCard.GameTorikeshiAction;
            // Same pattern for GameTorikeshiAction.
            SelectCard.GameTorikeshiAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.GameTorikeshiAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);
            });

            // 【自動読み上げ切り替え】
            saveAutoSpeakAction = SelectCard.AutoSpeakAction;
            // Same pattern for AutoSpeakAction; like the others, it closes with ButtonResult.OK,
            // and the chosen delegate tells the caller which action was picked.
            SelectCard.AutoSpeakAction = new Action(() =>
            {
                RestoreAction();

                var parameters = DefaultReturnParameters();
                parameters.Add("SelectAction", SelectCard.AutoSpeakAction);
                RequestClose.Invoke(parameters, ButtonResult.OK);
            });
        }

        /// <summary>
        /// アクション退避
        /// </summary>
        private void RestoreAction()
        {
            // Writes all six saved delegates back in one step, so picking any one action also puts
            // back the other five; every close path calls this before it reads a slot or closes.
            SelectCard.PrintAction = savePrintAction;
            SelectCard.GameStartAction = saveGameStartAction;
            SelectCard.GameEndAction = saveGameEndAction;
            SelectCard.GameStopAction = saveGameStopAction;
            SelectCard.GameTorikeshiAction = saveGameTorikeshiAction;
            SelectCard.AutoSpeakAction = saveAutoSpeakAction;
        }

        private DialogParameters DefaultReturnParameters()
        {
            // A new instance on each call, so the "SelectAction" key added by each wrapper never
            // clashes with an earlier close; holds the three settings the user may have changed
            // here.
            return new DialogParameters
            {
                { "SpeakOnFlag", SpeakOnFlag },
                { "AutoSetReferee", AutoSetReferee },
                { "SpeakPatternNamesIndex", SpeakPatternNamesIndex },
            };
        }

        #endregion 既存のアクション変更

        #endregion コマンド
    }
}
