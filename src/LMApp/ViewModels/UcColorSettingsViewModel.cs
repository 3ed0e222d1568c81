/*
 * Loads the result and league-table colours and labels into bindable properties when Unity
 * finishes injection. Buttons then change one item at a time, finding it by name through
 * reflection. Everything is written back and saved when the user navigates away from the view.
 * Each brush property X has a partner string XNotSetColor. The partner holds
 * Consts.NotSetColorString when the colour counts as unset, and an empty string otherwise. A
 * command parameter from the view must therefore exactly match a property name such as
 * "LeagueTableNo1". KeepAlive = false together with IsNavigationTarget returning false gives a new
 * instance on every visit.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System.Reflection;
using System.Windows.Media;
using Unity;

namespace LMApp.ViewModels
{
    /// <summary>
    /// リーグ表色設定のViewModelクラス
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcColorSettingsViewModel : BindableBase, IDisposable, INavigationAware, IRegionAware
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UcColorSettingsViewModel()
        {
        }

        #endregion

        #region バインディング

        /// <summary>
        /// DIコンテナを保持するプロパティ
        /// </summary>
        [Dependency]
        public IUnityContainer container { get; set; }

        /// <summary>
        /// ログ出力オブジェクトを保持するプロパティ
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// ダイアログサービスを保持するプロパティ
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// AppSettingsを保持するプロパティ
        /// </summary>
        [Dependency]
        public AppSettings AppSettings { get; set; }

        /// <summary>
        /// AppStatusを保持するプロパティ
        /// </summary>
        [Dependency]
        public IAppStatus AppStatus { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// UcColorSettingsViewModelの初期化
        /// Unityから呼び出されるメソッド
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            //画面の初期化
            Init();
        }

        /// <summary>
        /// ビューモデルの初期化
        /// </summary>
        private void Init()
        {
            //各項目にAppSettingから読みだした値を設定
            // AppSettings is the program's one instance (the one every other screen saves), so
            // the colours edited here are not overwritten by an older copy.
            ResultWiner = AppSettings.ColorSettings.ResultWinerBackGroundColor.GetSolidColorBrush();
            // Each stored colour text becomes a brush through GetSolidColorBrush, the same
            // conversion the commands use when a colour is chosen or reset.
            ResultLoser = AppSettings.ColorSettings.ResultLoserBackGroundColor.GetSolidColorBrush();
            LeagueTableNo1 = AppSettings.ColorSettings.LeagueTableNo1BackGroundColor.GetSolidColorBrush();
            LeagueTableNo2 = AppSettings.ColorSettings.LeagueTableNo2BackGroundColor.GetSolidColorBrush();
            LeagueTableNo3 = AppSettings.ColorSettings.LeagueTableNo3BackGroundColor.GetSolidColorBrush();
            // The win and lose labels are plain strings, copied as they are and saved back
            // unchanged.
            WinString = AppSettings.ColorSettings.LeaguTableWinString;
            LoseString = AppSettings.ColorSettings.LeaguTableLoseString;
            // The unset flags come from the brushes' ToString text, the same text OnNavigatedFrom
            // saves, so each flag matches the value that will be written back.
            ResultWinerNotSetColor = ResultWiner.ToString().IsNotSetColor() ? Consts.NotSetColorString : "";
            ResultLoserNotSetColor = ResultLoser.ToString().IsNotSetColor() ? Consts.NotSetColorString : "";
            LeagueTableNo1NotSetColor = LeagueTableNo1.ToString().IsNotSetColor() ? Consts.NotSetColorString : "";
            LeagueTableNo2NotSetColor = LeagueTableNo2.ToString().IsNotSetColor() ? Consts.NotSetColorString : "";
            LeagueTableNo3NotSetColor = LeagueTableNo3.ToString().IsNotSetColor() ? Consts.NotSetColorString : "";
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// ビューモデルが破棄される際に呼び出すメソッド
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed after the managed path runs, so the protected overload is
            // only ever entered with disposing true from here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IDisposeableインタフェース管理UnManagedオブジェクト戻し用
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するかどうか</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // No resource is released here; disposal only writes a log line, and the view
                // reaches it through the WindowClose command.
                Log.Info("Ucxxx Dispose Called!");
            }
        }

        #endregion

        #region IRegionAware

        /// <summary>
        /// ナビゲートしてきたときに
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// IsNavigationTarget 
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false stops Prism from reusing an existing instance, so each navigation
            // builds a fresh view model and Init reads the settings again.
            return false;
        }

        /// <summary>
        /// 他のViewに切り替わった場合
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // 設定値を更新し、設定情報を保存する
            ColorSettings c = AppSettings.ColorSettings;
            // Brushes are stored as their ToString text, which for a SolidColorBrush is its colour
            // as #AARRGGBB; Init later turns that text back into a brush with GetSolidColorBrush.
            c.ResultWinerBackGroundColor = ResultWiner.ToString();
            c.ResultLoserBackGroundColor = ResultLoser.ToString();
            c.LeagueTableNo1BackGroundColor = LeagueTableNo1.ToString();
            c.LeagueTableNo2BackGroundColor = LeagueTableNo2.ToString();
            c.LeagueTableNo3BackGroundColor = LeagueTableNo3.ToString();
            c.LeaguTableWinString = WinString;
            c.LeaguTableLoseString = LoseString;
            // Saving happens only here, so edits persist only when the view is navigated away
            // from; the object saved is the program's one AppSettings instance.
            Consts.SaveAppSettings(Log, AppSettings);
        }

        #endregion

        #region Binding 

        /// <summary>
        /// 成績LMAppUcResult::閲覧成績者背景色を保持するプロパティ
        /// </summary>
        private Brush resultWiner;
        /// <summary>
        /// Setting a brush goes through SetProperty, so a command that assigns it by reflection
        /// still raises change notification and the view repaints.
        /// </summary>
        public Brush ResultWiner
        {
            get { return resultWiner; }
            set { SetProperty(ref resultWiner, value); }
        }

        /// <summary>
        /// 成績LMAppUcResult::閲覧成績者背景色を保持するプロパティ
        /// </summary>
        private Brush resultLoser;
        public Brush ResultLoser
        {
            get { return resultLoser; }
            set { SetProperty(ref resultLoser, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表1位列背景色
        /// </summary>
        private Brush leagueTableNo1;
        public Brush LeagueTableNo1
        {
            get { return leagueTableNo1; }
            set { SetProperty(ref leagueTableNo1, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表2位列背景色を取得、設定するプロパティ
        /// </summary>
        private Brush leagueTableNo2;
        public Brush LeagueTableNo2
        {
            get { return leagueTableNo2; }
            set { SetProperty(ref leagueTableNo2, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表3位列背景色を取得、設定するプロパティ
        /// </summary>
        private Brush leagueTableNo3;
        public Brush LeagueTableNo3
        {
            get { return leagueTableNo3; }
            set { SetProperty(ref leagueTableNo3, value); }
        }

        /// <summary>
        /// リーグ表文字LMAppUcVersus::リーグ表勝利文字を取得、設定するプロパティ
        /// </summary>
        private string winString;
        /// <summary>
        /// The label is saved exactly as typed, and DispDefaultComannd resets it from the Consts
        /// field DefaultLeaguTableWinString.
        /// </summary>
        public string WinString
        {
            get { return winString; }
            set { SetProperty(ref winString, value); }
        }

        /// <summary>
        /// リーグ表文字LMAppUcVersus::リーグ表敗北文字を取得、設定するプロパティ
        /// </summary>
        private string loseString;
        public string LoseString
        {
            get { return loseString; }
            set { SetProperty(ref loseString, value); }
        }

        /// <summary>
        /// 成績LMAppUcResult::閲覧成績者背景色が未設定を保持するプロパティ
        /// </summary>
        private string resultWinerNotSetColor;
        /// <summary>
        /// The partner's name must be the brush property name plus "NotSetColor", because every
        /// colour command finds it by building that name.
        /// </summary>
        public string ResultWinerNotSetColor
        {
            get { return resultWinerNotSetColor; }
            set { SetProperty(ref resultWinerNotSetColor, value); }
        }

        /// <summary>
        /// 成績LMAppUcResult::閲覧成績者背景未設定を保持するプロパティ
        /// </summary>
        private string resultLoserNotSetColor;
        public string ResultLoserNotSetColor
        {
            get { return resultLoserNotSetColor; }
            set { SetProperty(ref resultLoserNotSetColor, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表1位列背景色が未設定を保持するプロパティ
        /// </summary>
        private string leagueTableNo1NotSetColor;
        public string LeagueTableNo1NotSetColor
        {
            get { return leagueTableNo1NotSetColor; }
            set { SetProperty(ref leagueTableNo1NotSetColor, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表2位列背景色が未設定を保持するプロパティ
        /// </summary>
        private string leagueTableNo2NotSetColor;
        public string LeagueTableNo2NotSetColor
        {
            get { return leagueTableNo2NotSetColor; }
            set { SetProperty(ref leagueTableNo2NotSetColor, value); }
        }

        /// <summary>
        /// リーグ表色LMAppUcVersus::リーグ表3位列背景色が未設定を保持するプロパティ
        /// </summary>
        private string leagueTableNo3NotSetColor;
        public string LeagueTableNo3NotSetColor
        {
            get { return leagueTableNo3NotSetColor; }
            set { SetProperty(ref leagueTableNo3NotSetColor, value); }
        }

        #endregion

        #region Command

        /// <summary>
        /// 色選択ボタン押下Commandを保持するプロパティ
        /// </summary>
        private DelegateCommand<string>? selectColorCommand;
        /// <summary>
        /// The command is created on first access and then reused; its parameter is the name of the
        /// brush property to change.
        /// </summary>
        public DelegateCommand<string> SelectColorCommand =>
            selectColorCommand ?? (selectColorCommand = new DelegateCommand<string>(ExecuteSelectColorCommand, CanExecuteSelectColorCommand));

        /// <summary>
        /// 色選択ボタン押下Command実行
        /// </summary>
        /// <param name="itemName">選択項目名</param>
        private void ExecuteSelectColorCommand(string itemName)
        {
            // Dialogパラメータ
            DialogParameters p = new()
            {
                {"Title", AppStatus.AppName},
            };
            // ShowDialog is modal and the callback stores the result, so a dialog that is closed
            // without OK leaves every value unchanged.
            IDialogResult? ret = null;
            DialogService.ShowDialog("UcColorSelect", p, (r) => ret = r);
            if (ret == null || ret.Result != ButtonResult.OK)
            {
                return;
            }
            // 選択された色を項目に設定する
            var aty = this.GetType().GetProperty(itemName)!;
            string color = ret.Parameters.GetValue<String>("SelectColor")!;
            PropertyInfo info = this.GetType().GetProperty(itemName + "NotSetColor")!;
            aty.SetValue(this, color.GetSolidColorBrush());
            // The flag becomes the unset text only when the dialog returned exactly
            // Consts.NotSetColorString; picking any real colour clears it to empty.
            info.SetValue(this, color == Consts.NotSetColorString ? color : "");
        }

        /// <summary>
        /// "色選択" コマンド実行可
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanExecuteSelectColorCommand(string param)
        {
            return true;
        }


        /// <summary>
        /// Resets a single colour to its built-in default; the parameter is the brush property
        /// name.
        /// </summary>
        private DelegateCommand<string>? colorDefaultCommand;
        public DelegateCommand<string> ColorDefaultCommand =>
            colorDefaultCommand ?? (colorDefaultCommand = new DelegateCommand<string>(ExecuteColorDefaultCommand, CanExecuteColorDefaultCommand));

        /// <summary>
        /// 項目ごとの初期化ボタン押下Command実行
        /// </summary>
        /// <param name="param">項目名</param>
        private void ExecuteColorDefaultCommand(string param)
        {
            var aty = this.GetType().GetProperty(param)!;
            // The default comes from a static Consts field named "Default" + param +
            // "BackGroundColor". For example, "ResultLoser" reads
            // DefaultResultLoserBackGroundColor. The argument passed to GetValue is ignored for a
            // static field.
            string color = (string)typeof(LMAppModels.Models.Consts).GetField("Default" + param + "BackGroundColor").GetValue(typeof(LMAppModels.Models.Consts));
            PropertyInfo info = this.GetType().GetProperty(param + "NotSetColor")!;
            aty.SetValue(this, color.GetSolidColorBrush());
            // The same flag rule as the select command applies, so a default that is itself the
            // unset text marks the item as unset.
            info.SetValue(this, color == Consts.NotSetColorString ? color : "");
        }

        /// <summary>
        /// "色初期化" コマンド実行可
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanExecuteColorDefaultCommand(string param)
        {
            return true;
        }

        /// <summary>
        /// Resets a label rather than a colour; the parameter is the string property's name, such
        /// as "WinString" or "LoseString".
        /// </summary>
        private DelegateCommand<string>? dispDefaultComannd;
        public DelegateCommand<string> DispDefaultComannd =>
            dispDefaultComannd ?? (dispDefaultComannd = new DelegateCommand<string>(ExecuteDispDefaultComannd, CanExecuteDispDefaultComannd));

        /// <summary>
        /// 表示項目初期化コマンド
        /// </summary>
        /// <param name="param"></param>
        private void ExecuteDispDefaultComannd(string param)
        {
            var aty = this.GetType().GetProperty(param)!;
            // The field name is "DefaultLeaguTable" + param, so "LoseString" reads
            // DefaultLeaguTableLoseString; the value is assigned as it is, with no unset flag
            // involved.
            var beh = typeof(LMAppModels.Models.Consts).GetField("DefaultLeaguTable" + param);
            aty.SetValue(this, beh.GetValue(typeof(LMAppModels.Models.Consts)));
        }

        /// <summary>
        /// "表示初期化" コマンド実行可
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanExecuteDispDefaultComannd(string param)
        {
            return true;
        }

        /// <summary>
        /// 色削除ボタン押下CommandCommandを保持するプロパティ
        /// </summary>
        private DelegateCommand<string>? notSetColorCommand;
        public DelegateCommand<string> NotSetColorCommand =>
            notSetColorCommand ?? (notSetColorCommand = new DelegateCommand<string>(ExecuteNotSetColorCommand, CanExecuteNotSetColorCommand));

        /// <summary>
        /// 色削除ボタン押下Command実行
        /// </summary>
        /// <param name="param">選択項目名 文字列</param>
        private void ExecuteNotSetColorCommand(string param)
        {
            // Clearing sets the brush to Consts.NotSetColorValue and writes the unset text to the
            // flag directly, without the comparison the other handlers make.
            var aty = this.GetType().GetProperty(param)!;
            aty.SetValue(this, Consts.NotSetColorValue.GetSolidColorBrush());
            PropertyInfo info = this.GetType().GetProperty(param + "NotSetColor")!;
            info.SetValue(this, Consts.NotSetColorString);
        }

        /// <summary>
        /// "色削除" コマンド実行可
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanExecuteNotSetColorCommand(string param)
        {
            return true;
        }

        private DelegateCommand? windowClose;
        /// <summary>
        /// Closing the window runs Dispose, which only logs; it does not save, because saving is
        /// left to OnNavigatedFrom.
        /// </summary>
        public DelegateCommand WindowClose => windowClose ?? (windowClose = new DelegateCommand(Dispose));

        #endregion
    }
}
