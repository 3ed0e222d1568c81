/*
 * Backs a Prism screen for editing a list of classes (name and point pairs), copying that list to
 * and from the default classes in AppSettings, and saving BaseInfo. Unity fills the [Dependency]
 * properties, then calls Initialize. Initialize derives the enabled flags from AppStatus.Settings
 * and BaseInfo, subscribes to both objects' PropertyChanged, and loads PlayerLanks through
 * PlayerLankMethod, passing the two duplicate-check delegates. IsEnabled and IsHandyEnabled gate
 * the add and default-class commands through ObservesProperty, and most edits persist the whole
 * list through PlayerLankMethod.SaveValue. WindowClose runs Dispose, which detaches the event
 * handlers that Initialize attached.
 */
using LMAppDialog.Extentions;
using LMAppModels;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppUcBaseSetting.Properties;
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;

namespace LMAppUcBaseSetting.ViewModels
{
    /// <summary>
    /// ベース設定コンテンツViewModelクラス。
    /// </summary>
    /// <remarks>このクラスが有効になるタイミングは記録者、記録員（管理者）のみ。</remarks>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcBaseSettingViewModel_org : BindableBase, IDisposable, INavigationAware, IRegionAware
{
        private bool isEnabled;
        private bool memberNumIsEnabled;
        private ObservableCollection<IPlayerLank> playerLanks;
        private IPlayerLank selectPlayerLank;
        private IPlayerLank playerLankNew;
        private DelegateCommand playerLankClassNameEditing;
        private string classNameNew;
        private DelegateCommand playerLankPointEditing;
        private int pointNew;
        private bool isHandyEnabled;
        private DelegateCommand playerLankNewAdd;
        private DelegateCommand savePlayerLanks;
        private DelegateCommand setDefaultClass;
        private DelegateCommand saveDefaultClass;
        private DelegateCommand lankDeleteKeyEvent;
        private DelegateCommand dataSaveCommand;
        private DelegateCommand windowClose;

        #region 公開プロパティ定義

        /// <summary>
        /// アプリケーション情報インスタンスのプロパティ。
        /// </summary>
        [Dependency]
        public IAppStatus AppStatus { get; set; }

        /// <summary>
        /// 基本情報インスタンスのプロパティ。
        /// </summary>
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }

        /// <summary>
        /// ログ操作のプロパティ。
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// <see cref="IDialogService"/>
        /// のインスタンスを取得、設定するプロパティ。
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// <see cref="IBaseInfoMethod"/>
        /// のインスタンスを取得、設定するプロパティ。
        /// </summary>
        [Dependency]
        public IBaseInfoMethod BaseInfoMethod { get; set; }

        /// <summary>
        /// <see cref="IPlayerLankMethod"/>
        /// のインスタンスを取得、設定するプロパティ。
        /// </summary>
        [Dependency]
        public IPlayerLankMethod PlayerLankMethod { get; set; }

        /// <summary>
        /// <see cref="AppSettings"/>
        /// のインスタンスを取得、設定するプロパティ。
        /// </summary>
        [Dependency]
        public AppSettings AppSettings { get; set; }

        /// <summary>
        /// <see cref="IContainerProvider"/>
        /// のインスタンスを取得、設定するプロパティ。
        /// </summary>
        [Dependency]
        public IContainerProvider Container { get; set; }

        #endregion

        #region ライフサイクルの動作定義

        /// <summary>
        /// メソッドインジェクション手法によりプロパティからインジェクションしたインスタンスを
        /// 受け取れる初期化専用メソッド。
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // This runs after property injection, so Log, AppStatus, BaseInfo and the other
            // injected members are usable here, unlike in the constructor.
            Log.Debug("Method Call Injection : Initialize Called.");

            // IsEnabled must be set before SetIsHandyEnabled, because IsHandyEnabled is computed
            // from IsEnabled and would otherwise use the previous value.
            IsEnabled = AppStatus?.Settings == SettingType.Setting;
            // ハンデの可否
            SetIsHandyEnabled();

            // The member count is editable only in Setting mode with a Team game type, and the
            // same rule is recomputed in AppStatusPropertyChanged and ExecuteDataSaveCommand.
            MemberNumIsEnabled = AppStatus.Settings == SettingType.Setting && BaseInfo.GameType == GameType.Team;

            if (AppStatus != null)
            {
                // Removing before adding keeps the handler attached once if Initialize runs twice
                // on the same instance, so each change recomputes the flags only once.
                AppStatus.PropertyChanged -= AppStatusPropertyChanged;
                AppStatus.PropertyChanged += AppStatusPropertyChanged;
            }

            // ハンデの可否
            BaseInfo.PropertyChanged -= BaseInfoChange;
            // Any BaseInfo property change, not only UseClass, re-runs SetIsHandyEnabled; the
            // value changes only when UseClass or IsEnabled differ.
            BaseInfo.PropertyChanged += BaseInfoChange;

            // クラス一覧を取得する。
            PlayerLanks = PlayerLankMethod.GetPlayerLank(LankDoubleCheck, PointDoubleCheck);
            // PlayerLankNew is an input buffer for a new row and is never added to the list
            // itself; ExecutePlayerLankNewAdd copies its name and point into a new PlayerLank.
            PlayerLankNew = Container.Resolve<IPlayerLank>();
        }

        #endregion

        #region コンストラクタ定義

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UcBaseSettingViewModel_org()
        {
            // メンバー数の初期化。
            MemberNumList = new List<int> { 3, 5, 7 };
            // Starting at 1 instead of 0 keeps the zero check in CanExecutePlayerLankNewAdd from
            // failing before the point editing command has run.
            pointNew = 1;
        }

        #endregion

        #region プロパティ通知の変更定義

        /// <summary>
        /// アプリケーション情報インスタンスプロパティの変更で発生するイベントハンドラ。
        /// </summary>
        /// <param name="sender">オブジェクト。</param>
        /// <param name="e">引数情報。</param>
        private void AppStatusPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 編集状態の変更。
            IsEnabled = AppStatus.Settings == SettingType.Setting;
            // ハンデの可否
            SetIsHandyEnabled();

            // メンバー数の可否
            MemberNumIsEnabled = AppStatus.Settings == SettingType.Setting && BaseInfo.GameType == GameType.Team;
        }

        /// <summary>
        /// 基本情報プロパティで発生するイベントハンドラ。（ハンデの有効切り替え用）
        /// </summary>
        /// <param name="sender">オブジェクト。</param>
        /// <param name="e">引数情報。</param>
        private void BaseInfoChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            => SetIsHandyEnabled();

        /// <summary>
        /// ハンデ使用くくりを切り替える。
        /// </summary>
        private void SetIsHandyEnabled()
            => IsHandyEnabled = IsEnabled && BaseInfo.UseClass == UseClassType.NotUse;

        #endregion

        #region バインディング通知用の表示名宣言

        /// <summary>
        /// 編集状態の取得、設定するプロパティ。
        /// </summary>
        /// <remarks>
        /// このプロパティは<see cref="AppStatus"/>が設定状態のとき有効にします。
        /// </remarks>
        public bool IsEnabled
        {
            get => isEnabled;
            // SetProperty raises PropertyChanged only when the value actually changes, and that
            // notification is what makes the observing commands re-query CanExecute.
            set => SetProperty(ref isEnabled, value);
        }

        /// <summary>
        /// メンバー数の編集状態を取得、設定するプロパティ。
        /// </summary>
        /// <remarks>
        /// このプロパティは<see cref="AppStatus"/>が設定状態とボーリングが選択されているとき有効にします。
        /// </remarks>
        public bool MemberNumIsEnabled
        {
            get => memberNumIsEnabled;
            set => SetProperty(ref memberNumIsEnabled, value);
        }

        /// <summary>
        /// メンバー数合計値の一覧を取得するプロパティ。
        /// </summary>
        public List<int> MemberNumList { get; }

        /// <summary>
        /// クラス情報の一覧を取得、設定するプロパティ。
        /// </summary>
        public ObservableCollection<IPlayerLank> PlayerLanks
        {
            get => playerLanks;
            // Replacing the whole collection through this setter notifies the view, which is how
            // the reload in ExecuteSavePlayerLanks reaches the bindings.
            private set => SetProperty(ref playerLanks, value);
        }

        /// <summary>
        /// 現在選択したクラスインスタンスを取得、設定するプロパティ。
        /// </summary>
        public IPlayerLank SelectPlayerLank
        {
            get => selectPlayerLank;
            set => SetProperty(ref selectPlayerLank, value);
        }

        /// <summary>
        /// クラス名の重複チェック処理のデリゲートメソッド。
        /// </summary>
        /// <param name="value">対象の値。</param>
        /// <param name="id">対象のID値。</param>
        /// <returns>判定結果。（<see langword="true"/>:なし　<see langword="false"/>:あり）</returns>
        private bool LankDoubleCheck(string value, int id)
        {
            // アイテムが無いかそもそもnullならtrue
            if (PlayerLanks == null) return true;

            // The row with the same ID is excluded so a row never clashes with itself; with rows
            // {ID 1 "A", ID 2 "B"}, ("A", 1) returns true and ("A", 2) returns false.
            return !PlayerLanks.Any(p => (p.ID != id && p.ClassName == value));
        }

        /// <summary>
        /// ポイントの重複チェック処理のデリゲートメソッド。
        /// </summary>
        /// <param name="value">対象の値。</param>
        /// <param name="id">対象のID値。</param>
        /// <returns>判定結果。（<see langword="true"/>:なし　<see langword="false"/>:あり）</returns>
        private bool PointDoubleCheck(int value, int id)
        {
            // アイテムが無いかそもそもnullならtrue
            if (PlayerLanks == null) return true;

            // This follows the same rule for points; with rows {ID 1 point 10, ID 2 point 20},
            // (20, 2) returns true and (20, 1) returns false.
            return !PlayerLanks.Any(p => (p.ID != id && p.Point == value));
        }

        /// <summary>
        /// クラス新規の取得、設定するプロパティ。
        /// </summary>
        public IPlayerLank PlayerLankNew
        {
            get => playerLankNew;
            set => SetProperty(ref playerLankNew, value);
        }

        /// <summary>
        /// クラスクレスの新規入力処理のコマンド。
        /// </summary>
        public DelegateCommand PlayerLankClassNameEditing
            => playerLankClassNameEditing ?? (playerLankClassNameEditing
                = new DelegateCommand(ExecutePlayerLankClassNameEditing));

        /// <summary>
        /// クラスクレスの新規入力処理を実行する。
        /// </summary>
        private void ExecutePlayerLankClassNameEditing()
        {
            // PlayerLankNew itself is not observed by the add command, so copying its name into
            // ClassNameNew is what triggers the command's CanExecute to be re-evaluated.
            ClassNameNew = PlayerLankNew.ClassName;
        }

        /// <summary>
        /// クラスクレスの新規入力を取得、設定するプロパティ。
        /// </summary>
        public string ClassNameNew
        {
            get => classNameNew;
            set => SetProperty(ref classNameNew, value);
        }

        /// <summary>
        /// ポイントの新規入力処理のコマンド。
        /// </summary>
        public DelegateCommand PlayerLankPointEditing
            => playerLankPointEditing ?? (playerLankPointEditing
                = new DelegateCommand(ExecutePlayerLankPointEditing));

        /// <summary>
        /// ポイントの新規入力処理を実行する。
        /// </summary>
        private void ExecutePlayerLankPointEditing()
        {
            // Point is nullable, and an empty value becomes 0, which CanExecutePlayerLankNewAdd
            // treats as not addable.
            PointNew = PlayerLankNew.Point.GetValueOrDefault();
        }

        /// <summary>
        /// ポイントの新規入力を取得、設定するプロパティ。
        /// </summary>
        public int PointNew
        {
            get => pointNew;
            set => SetProperty(ref pointNew, value);
        }

        /// <summary>
        /// ハンデチャージ項目使用有効を取得、設定するプロパティ。
        /// </summary>
        public bool IsHandyEnabled
        {
            get => isHandyEnabled;
            set => SetProperty(ref isHandyEnabled, value);
        }

        /// <summary>
        /// クラス新規追加処理のコマンド。
        /// </summary>
        public DelegateCommand PlayerLankNewAdd
            => playerLankNewAdd ?? (playerLankNewAdd
                = new DelegateCommand(ExecutePlayerLankNewAdd, CanExecutePlayerLankNewAdd)
            .ObservesProperty(() => ClassNameNew).ObservesProperty(() => PointNew)
            .ObservesProperty(() => IsEnabled).ObservesProperty(() => IsHandyEnabled));

        /// <summary>
        /// クラス新規追加処理を実行する。
        /// </summary>
        private void ExecutePlayerLankNewAdd()
        {
            // The new row gets the same check delegates as the loaded rows, so its own validation
            // compares against the live PlayerLanks list.
            var lank = new PlayerLank()
            {
                LankCheckFunc = LankDoubleCheck,
                PointCheckFunc = PointDoubleCheck,
                ClassName = PlayerLankNew.ClassName,
                Point = PlayerLankNew.Point
            };
            PlayerLanks.Add(lank);
            // The whole list is saved after each add, not only the new row.
            PlayerLankMethod.SaveValue(PlayerLanks);
        }

        /// <summary>
        /// クラス新規追加の可否状態を取得するメソッド。
        /// </summary>
        /// <returns>
        /// 可否状態。
        /// （<see langword="true"/>：可<see langword="false"/>：否）
        /// </returns>
        private bool CanExecutePlayerLankNewAdd()
        {
            // ClassNameNew, PointNew, IsEnabled and IsHandyEnabled are the observed properties that re-evaluate this command.
            // An empty name or a zero point always disables adding.
            if (string.IsNullOrEmpty(ClassNameNew)) return false;
            if (PointNew == 0) return false;
            // This reads PlayerLankNew directly and blocks when either the name or the point
            // matches an existing row; with an existing row {"A", 10}, a new row {"B", 10} stays
            // disabled.
            if (PlayerLanks.Any(x => x.ClassName == PlayerLankNew.ClassName || x.Point == PlayerLankNew.Point)) return false;

            // Besides the duplicate checks, the buffer must have no validation errors, and the
            // screen must be in edit mode with the handicap items usable.
            return !PlayerLankNew.HasErrors && IsEnabled && IsHandyEnabled;
        }

        /// <summary>
        /// クラス情報保存処理のコマンド。
        /// </summary>
        public DelegateCommand SavePlayerLanks
            => savePlayerLanks ?? (savePlayerLanks
                = new DelegateCommand(ExecuteSavePlayerLanks));

        /// <summary>
        /// クラス情報保存処理を実行する。
        /// </summary>
        private void ExecuteSavePlayerLanks()
        {
            try
            {
                // With nothing selected, nothing is saved and ClassHasError is left unchanged.
                if (SelectPlayerLank == null) return;
                if (SelectPlayerLank.HasErrors)
                {
                    // Only the selected row's errors are checked; the flag is set on BaseInfo and
                    // the save is skipped.
                    BaseInfo.ClassHasError = true;
                    return;
                }

                BaseInfo.ClassHasError = false;
                // The whole list is written before the reload, so all rows are stored, including
                // rows that are not selected.
                PlayerLankMethod.SaveValue(PlayerLanks);

                // 保存後に再取得しなおす。
                PlayerLanks.Clear();
                // The old collection is cleared and then replaced by a freshly loaded one, so
                // anything still holding the old instance sees it empty.
                PlayerLanks = PlayerLankMethod.GetPlayerLank(LankDoubleCheck,
                    PointDoubleCheck);
            }
            catch (System.Data.SQLite.SQLiteException)
            {
                // Only SQLiteException is caught here, so any other exception from the save or the
                // reload propagates to the caller.
                DialogService.ShowMessageErr("クラスの保存で異常が発生しました。", AppStatus.AppName);
            }
        }

        /// <summary>
        /// デフォルトクラスセット処理のコマンド。
        /// </summary>
        public DelegateCommand SetDefaultClass
            => setDefaultClass ?? (setDefaultClass
                = new DelegateCommand(ExecuteSetDefaultClass, CanExecuteSetDefaultClass)
                .ObservesProperty(() => IsEnabled).ObservesProperty(() => IsHandyEnabled));

        /// <summary>
        /// デフォルトクラスセット処理を実行する。
        /// </summary>
        private void ExecuteSetDefaultClass()
        {
            // The current rows are discarded and replaced entirely by the default classes, which
            // are then saved.
            PlayerLanks.Clear();
            foreach (var c in AppSettings.DefaultClass.ClassItem)
            {
                // A new IPlayerLank is resolved for each default item, so no instance is shared
                // between rows.
                var lank = Container.Resolve<IPlayerLank>();
                lank.ClassName = c.ClassName;
                lank.Point = c.ClassPoint;
                PlayerLanks.Add(lank);
            }

            // Saving the whole list stores the replacement; an empty default list is prevented by
            // CanExecuteSetDefaultClass.
            PlayerLankMethod.SaveValue(PlayerLanks);
        }

        /// <summary>
        /// デフォルトクラスセットの可否状態を取得するメソッド。
        /// </summary>
        /// <returns>
        /// 可否状態。
        /// （<see langword="true"/>：可<see langword="false"/>：否）
        /// </returns>
        private bool CanExecuteSetDefaultClass()
        {
            // 編集中でハンデが使用できてデフォルトクラスのアイテムが1件は有効とする。
            return IsEnabled && IsHandyEnabled && AppSettings.DefaultClass.ClassItem.Count > 0;
        }

        /// <summary>
        /// デフォルトクラス保存処理のコマンド。
        /// </summary>
        public DelegateCommand SaveDefaultClass
            => saveDefaultClass ?? (saveDefaultClass
                = new DelegateCommand(ExecuteSaveDefaultClass, CanExecuteSaveDefaultClass)
                .ObservesProperty(() => IsEnabled).ObservesProperty(() => IsHandyEnabled));

        /// <summary>
        /// デフォルトクラス保存処理を実行する。
        /// </summary>
        private void ExecuteSaveDefaultClass()
        {
            // The defaults are rebuilt from scratch, and rows with errors or without a point are
            // dropped; three rows with one null point yield two default items.
            AppSettings.DefaultClass.ClassItem.Clear();
            foreach (var l in PlayerLanks)
            {
                if (!l.HasErrors)
                {
                    if (l.Point.HasValue)
                    {
                        var item = Container.Resolve<ClassItem>();
                        item.ClassName = l.ClassName;
                        item.ClassPoint = l.Point.Value;
                        AppSettings.DefaultClass.ClassItem.Add(item);
                    }
                }
            }

            // SaveAppSettings reports success as a bool instead of throwing, and the two outcomes
            // show different messages.
            if (Consts.SaveAppSettings(Log, AppSettings))
            {
                // SetDefaultClass depends on ClassItem.Count, which no ObservesProperty watches,
                // so it must be refreshed by hand after the defaults change.
                SetDefaultClass.RaiseCanExecuteChanged();
                DialogService.ShowMessageInfo("保存しました。", AppStatus.AppName);
            }
            else
                DialogService.ShowMessageErr("保存で異常が発生しました。", AppStatus.AppName);
        }

        /// <summary>
        /// デフォルトクラス保存の可否状態を取得するメソッド。
        /// </summary>
        /// <returns>
        /// 可否状態。
        /// （<see langword="true"/>：可<see langword="false"/>：否）
        /// </returns>
        private bool CanExecuteSaveDefaultClass()
        {
            // 編集中でハンデが使用できるとき実行可能。
            return IsEnabled && IsHandyEnabled;
        }

        /// <summary>
        /// クラス項目削除を行うコマンド。
        /// </summary>
        public DelegateCommand LankDeleteKeyEvent
            => lankDeleteKeyEvent ?? (lankDeleteKeyEvent
                = new DelegateCommand(ExecuteLankDeleteKeyEvent));

        /// <summary>
        /// クラス項目削除処理を実行する。
        /// </summary>
        private void ExecuteLankDeleteKeyEvent()
        {
            try
            {
                // The row is deleted from storage before it is removed from the list, so if
                // DeleteValue throws, the row stays visible.
                PlayerLankMethod.DeleteValue(selectPlayerLank);
                PlayerLanks.Remove(selectPlayerLank);
            }
            catch (System.Exception)
            {
                // Any exception is reported here, with a null caption, and unlike the other error
                // messages it does not use AppStatus.AppName.
                DialogService.ShowMessageErr(Resources.BaseSetting_SaveError, null);
            }
        }

        /// <summary>
        /// 試合日時の設定の処理を行うコマンド。
        /// </summary>
        public DelegateCommand DataSaveCommand
            => dataSaveCommand ?? (dataSaveCommand
                = new DelegateCommand(ExecuteDataSaveCommand));

        /// <summary>
        /// 試合日時の設定の処理コマンドの処理を実施する。
        /// </summary>
        private void ExecuteDataSaveCommand()
        {
            try
            {
                // メンバー数の可否
                MemberNumIsEnabled = AppStatus.Settings == SettingType.Setting && BaseInfo.GameType == GameType.Team;

                // When BaseInfo has validation errors, the method returns without saving or
                // showing a message.
                if (BaseInfo.HasErrors) return;

                BaseInfoMethod.SaveValue(BaseInfo);
            }
            catch (System.Data.SQLite.SQLiteException)
            {
                // Only SQLite failures show this message; other exceptions propagate.
                DialogService.ShowMessageErr(Resources.E002, AppStatus.AppName);
            }
        }

        /// <summary>
        /// 登録者選択用のWindowを閉じるコマンド。
        /// </summary>
        public DelegateCommand WindowClose
            => windowClose ?? (windowClose
                = new DelegateCommand(Dispose));

        #endregion
        
        #region 廃棄パターン定義

        /// <summary>
        /// 解放処理を行う。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization skips a finalizer pass for this object, since the handlers
            // have already been detached.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 解放処理を行うDisposeパターンの実装。
        /// </summary>
        /// <param name="disposing">
        /// マネージドとアンマネージドのどちらも解放する場合は<see langword="true"/>。
        /// （<see langword="false"/>はアンマネージド解放のみ実施）
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The managed cleanup runs only when called through the public Dispose, not from a
            // finalizer.
            if (disposing)
            {
                // Detaching stops AppStatus and BaseInfo from calling into this instance after it is disposed.
                AppStatus.PropertyChanged -= AppStatusPropertyChanged;
                BaseInfo.PropertyChanged -= BaseInfoChange;

                Log.Info("UcBaseSetting Dispose Called!");
            }
        }

        #endregion

        #region IRegionメンバーの実装

        /// <summary>移動先に移動する直前に実行される処理。</summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>現在の移動を通して、移動先が遷移をサポートするか判断する。</summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view and view model on each navigation
            // instead of reusing this instance.
            return false;
        }

        /// <summary>移動元から離れる直前に実行される処理</summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion
    }
}
