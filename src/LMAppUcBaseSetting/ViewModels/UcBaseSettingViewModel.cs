/*
 * Backs the base-setting screen with enable flags, a list of player classes (a name and a point
 * each) read and written through PlayerLankMethod, and commands to add, edit, delete and reset
 * those classes. Dependencies arrive by property injection, so the constructor only sets defaults
 * and Initialize, run after injection, subscribes to AppStatus and BaseInfo changes and loads the
 * list. Adding, committing an edit and resetting to defaults each save the whole list and then
 * reload it. The view's Unloaded handler runs WindowClose, which disposes the view model and
 * detaches the change handlers.
 */
using System.Runtime.CompilerServices;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using Prism.Commands;
using Unity;
using System;
using Prism.Ioc;
using System.Collections.ObjectModel;
using LMAppModels;
using LMAppModels.Models;
using System.Collections.Generic;
using System.Linq;
using LMAppModels.Methods;
using System.Data.SQLite;
using log4net;
using LMAppDialog.Extentions;


namespace LMAppUcBaseSetting.ViewModels
{
    /// <summary>
    /// KeepAlive = false lets Prism drop the view from the region when it is navigated away, and
    /// IsNavigationTarget returning false makes Prism build a new view and view model on each
    /// navigation instead of reusing one.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcBaseSettingViewModel : BindableBase, IDisposable, INavigationAware, IRegionAware
    {
        /// <summary>
        /// Unity fills the [Dependency] properties after construction, so they are still null
        /// inside the constructor.
        /// </summary>
        [Dependency]
        public IAppStatus? AppStatus { get; set; }
        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }
        [Dependency]
        public ILog? Log { get; set; }
        [Dependency]
        public Prism.Dialogs.IDialogService? DialogService { get; set; }
        [Dependency]
        public IBaseInfoMethod? BaseInfoMethod { get; set; }
        [Dependency]
        public IPlayerLankMethod? PlayerLankMethod { get; set; }
        [Dependency]
        public AppSettings? AppSettings { get; set; }
        [Dependency]
        public IContainerProvider? Container { get; set; }

        /// <summary>
        /// Unity calls this [InjectionMethod] after the dependency properties are set. Each handler
        /// is removed before it is added, so a second call does not subscribe twice.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Log!.Debug("Method Call Injection : Initialize Called.");
            // A missing status counts as Done (settings confirmed), so editing stays off.
            IsEnabled = (AppStatus?.Settings ?? SettingType.Done) == SettingType.Setting;
            // SetIsHandyEnabled reads IsEnabled, so it has to run after IsEnabled is assigned.
            SetIsHandyEnabled();
            // The member count can be chosen only in setting mode and only for team games.
            MemberNumIsEnabled = AppStatus!.Settings == SettingType.Setting && BaseInfo!.GameType == GameType.Team;
            if (AppStatus is not null)
            {
                AppStatus.PropertyChanged -= AppStatusPropertyChanged;
                AppStatus.PropertyChanged += AppStatusPropertyChanged;
            }
            BaseInfo.PropertyChanged -= BaseInfoChange;
            BaseInfo.PropertyChanged += BaseInfoChange;

            // The two checks read the PlayerLanks property each time they run, so they always test
            // against whichever list is current, including after a reload.
            PlayerLanks = PlayerLankMethod!.GetPlayerLank(LankDoubleCheck, PointDoubleCheck);
            // Blank entry bound to the add row; its ClassName and Point are what the add command
            // copies.
            PlayerLankNew = Container!.Resolve<IPlayerLank>();
        }


        /// <summary>
        /// Offers member counts of 3, 5 and 7. PointNew starts at 1, which the add check accepts,
        /// rather than 0, which it rejects.
        /// </summary>
        public UcBaseSettingViewModel()
        {
            MemberNumList = [3, 5, 7];
            PointNew = 1;
        }
        /// <summary>
        /// Any AppStatus property change recomputes all three flags, and the commands that observe
        /// IsEnabled and IsHandyEnabled then re-evaluate CanExecute.
        /// </summary>
        private void AppStatusPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsEnabled = AppStatus!.Settings == SettingType.Setting;
            SetIsHandyEnabled();
            MemberNumIsEnabled = AppStatus!.Settings == SettingType.Setting && BaseInfo!.GameType == GameType.Team;
        }

        private bool isEnabled = false;
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }
        private bool memberNumIsEnabled = false;
        public bool MemberNumIsEnabled
        {
            get => memberNumIsEnabled;
            set => SetProperty(ref memberNumIsEnabled, value);
        }

        public List<int> MemberNumList { get; }
        
        /// <summary>
        /// A BaseInfo change refreshes only IsHandyEnabled. MemberNumIsEnabled, which also depends
        /// on GameType, is recomputed only on a status change or in the data save command.
        /// </summary>
        private void BaseInfoChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetIsHandyEnabled();
        }

        /// <summary>
        /// Class editing needs setting mode and UseClass set to Use. For example, IsEnabled true
        /// with UseClass not Use gives false, which disables adding and both default commands.
        /// </summary>
        private void SetIsHandyEnabled()
        {
            IsHandyEnabled = IsEnabled && BaseInfo!.UseClass == UseClassType.Use;
        }

        private ObservableCollection<IPlayerLank>? playerLanks;
        public ObservableCollection<IPlayerLank>? PlayerLanks
        {
            get => playerLanks;
            private set => SetProperty(ref playerLanks, value);
        }

        private IPlayerLank? selectPlayerLank;
        public IPlayerLank? SelectPlayerLank
        {
            get => selectPlayerLank;
            set => SetProperty(ref selectPlayerLank, value);
        }

        /// <summary>
        /// このメソッドは PlayerLank => ObservableCollection<IPlayerLank>という構成なのでここに配置。
        /// 1文で値が確認できるので、この関数を作る意味はないのですが、閉じ込めた方がよいと判断して作りました。
        /// </summary>
        private bool LankDoubleCheck(string value, int id)
        {
            // Returns true when the name is free, meaning no row with a different ID has the same
            // ClassName. The ID test lets a row keep its own name: with rows {1,"A"} and {2,"B"},
            // "A" checked for ID 1 is true and for ID 2 is false. A null list counts as free.
            return !(PlayerLanks?.Any(p => p.ID != id && p.ClassName == value) ?? false);
        }
        /// <summary>
        /// このメソッドは PlayerLank => ObservableCollection<IPlayerLank>という構成なのでここに配置。
        /// 1文で値が確認できるので、この関数を作る意味はないのですが、閉じ込めた方がよいと判断して作りました。
        /// </summary>
        private bool PointDoubleCheck(int value, int id)
        {
            // Same rule for Point: with rows {1,10} and {2,20}, point 20 checked for ID 1 is
            // false.
            return !(PlayerLanks?.Any(p => p.ID != id && p.Point == value) ?? false);
        }

        private IPlayerLank? playerLankNew;
        public IPlayerLank? PlayerLankNew
        {
            get => playerLankNew;
            set => SetProperty(ref playerLankNew, value);
        }

        private DelegateCommand? playerLankClassNameEditing;
        public DelegateCommand PlayerLankClassNameEditing =>
            playerLankClassNameEditing ?? (playerLankClassNameEditing = new DelegateCommand(ExecutePlayerLankClassNameEditing));

        /// <summary>
        /// Runs on each keystroke in the class name box and copies the add row's name into
        /// ClassNameNew, which the add command observes, so its CanExecute re-runs.
        /// </summary>
        private void ExecutePlayerLankClassNameEditing()
        {
            ClassNameNew = PlayerLankNew!.ClassName;
        }
        private string? classNameNew;
        public string? ClassNameNew
        {
            get => classNameNew;
            set => SetProperty(ref classNameNew, value);
        }

        private DelegateCommand? playerLankPointEditing;
        public DelegateCommand PlayerLankPointEditing =>
            playerLankPointEditing ?? (playerLankPointEditing = new DelegateCommand(ExecutePlayerLankPointEditing));

        private void ExecutePlayerLankPointEditing()
        {
            // A null Point becomes 0, which keeps the add command disabled.
            PointNew = PlayerLankNew!.Point ?? 0;
        }

        private int pointNew;
        public int PointNew
        {
            get => pointNew;
            set => SetProperty(ref pointNew, value);
        }
        private bool isHandyEnabled = false;
        public bool IsHandyEnabled
        {
            get => isHandyEnabled;
            set => SetProperty(ref isHandyEnabled, value);
        }

        private DelegateCommand? playerLankNewAdd;
        public DelegateCommand PlayerLankNewAdd =>
            playerLankNewAdd ?? (playerLankNewAdd = new DelegateCommand(ExecutePlayerLankNewAdd, CanExecutePlayerLankNewAdd).ObservesProperty(() => ClassNameNew).ObservesProperty(() => PointNew).ObservesProperty(() => IsEnabled).ObservesProperty(() => IsHandyEnabled));

        /// <summary>
        /// The new item gets the same two checks, so its own validation compares against the live
        /// list.
        /// </summary>
        private void ExecutePlayerLankNewAdd()
        {

            var newItem = new PlayerLank
            {
                LankCheckFunc = LankDoubleCheck,
                PointCheckFunc = PointDoubleCheck,
                ClassName = PlayerLankNew!.ClassName,
                Point = PlayerLankNew.Point
            };

            PlayerLanks!.Add(newItem);

            PlayerLankMethod!.SaveValue(PlayerLanks);
            // The save renumbers every row, so the list is reloaded to carry the IDs a delete uses.
            PlayerLanks = PlayerLankMethod!.GetPlayerLank(LankDoubleCheck, PointDoubleCheck);
        }

        /// <summary>
        /// Example: ClassNameNew "A" and PointNew 5, with a list holding only B/3 and both flags
        /// on, gives true. If a row already had point 5, the Any test would match and the result
        /// would be false.
        /// </summary>
        private bool CanExecutePlayerLankNewAdd()
        {
            if (string.IsNullOrEmpty(ClassNameNew))
            {
                return false;
            }
            if (PointNew == 0)
            {
                return false;
            }
            return
                PlayerLanks!.Any(x => x.ClassName == PlayerLankNew!.ClassName || x.Point == PlayerLankNew.Point) == false &&
                !PlayerLankNew!.HasErrors && 
                IsEnabled && 
                IsHandyEnabled;
        }


        private DelegateCommand? savePlayerLanks;
        public DelegateCommand SavePlayerLanks =>
            savePlayerLanks ?? (savePlayerLanks = new DelegateCommand(ExecuteSavePlayerLanks));

        /// <summary>
        /// Runs after the grid commits a cell edit. With no selection it does nothing. If the
        /// selected row has errors, it sets ClassHasError and skips the save, so the invalid value
        /// stays only in memory.
        /// </summary>
        private void ExecuteSavePlayerLanks()
        {
            try
            {
                if(SelectPlayerLank == null)
                {
                    return;
                }

                // Class の検査
                if (SelectPlayerLank!.HasErrors)
                {
                    BaseInfo!.ClassHasError = true;
                    return;
                }
                BaseInfo!.ClassHasError = false;
                PlayerLankMethod!.SaveValue(PlayerLanks!);
                PlayerLanks!.Clear();
                PlayerLanks = PlayerLankMethod!.GetPlayerLank(LankDoubleCheck, PointDoubleCheck);
            }
            catch (SQLiteException)
            {
                // Only SQLite failures are caught here; any other exception propagates.
                DialogService!.ShowMessageErr("クラスの保存で異常が発生しました。", AppStatus!.AppName);
            }
        }


        private DelegateCommand? setDefaultClass;
        public DelegateCommand SetDefaultClass =>
            setDefaultClass ?? (setDefaultClass = new DelegateCommand(ExecuteSetDefaultClass, CanExecuteSetDefaultClass).ObservesProperty(() => IsEnabled).ObservesProperty( () => IsHandyEnabled));

        /// <summary>
        /// Replaces the whole list with the defaults stored in AppSettings, creating each entry
        /// from the container, then saves and reloads so the rows get IDs and the two checks.
        /// </summary>
        private void ExecuteSetDefaultClass()
        {
            PlayerLanks!.Clear();
            foreach (var item in AppSettings!.DefaultClass!.ClassItem)
            {
                var newItem = Container!.Resolve<IPlayerLank>();
                newItem.ClassName = item.ClassName;
                newItem.Point = item.ClassPoint;
                PlayerLanks.Add(newItem);
            }
            PlayerLankMethod!.SaveValue(PlayerLanks);
            PlayerLanks = PlayerLankMethod!.GetPlayerLank(LankDoubleCheck, PointDoubleCheck);
        }
        private bool CanExecuteSetDefaultClass()
        {
            // Stays disabled when no defaults are stored, so a reset cannot empty the list.
            return IsEnabled && IsHandyEnabled && AppSettings!.DefaultClass!.ClassItem.Count > 0;
        }



        private DelegateCommand? saveDefaultClass;
        public DelegateCommand SaveDefaultClass =>
            saveDefaultClass ?? (saveDefaultClass = new DelegateCommand(ExecuteSaveDefaultClass, CanExecuteSaveDefaultClass).ObservesProperty(() => IsEnabled).ObservesProperty(() => IsHandyEnabled));

        /// <summary>
        /// Rebuilds the stored defaults from the current list and writes the settings file. For
        /// example, rows A/10, B/null and C with errors leave only A/10 as the default.
        /// </summary>
        private void ExecuteSaveDefaultClass()
        {
            AppSettings!.DefaultClass!.ClassItem.Clear();
            // プレイヤークラスにエラーがある場合は保存しない
            foreach (var item in PlayerLanks!)
            {
                if(!item.HasErrors)
                {
                    // Point が null の場合は保存しない
                    if (item.Point is not null)
                    {
                        ClassItem newItem = Container!.Resolve<ClassItem>();
                        newItem.ClassName = item.ClassName;
                        newItem.ClassPoint = item.Point.Value;
                        AppSettings.DefaultClass.ClassItem.Add(newItem);
                    }
                }
            }
            if (Consts.SaveAppSettings(Log, AppSettings))
            {
                // The default count that SetDefaultClass's CanExecute reads is not an observed
                // property, so the change is raised by hand once the count may have gone from
                // zero.
                SetDefaultClass!.RaiseCanExecuteChanged();
                DialogService!.ShowMessageInfo("保存しました。", AppStatus!.AppName);
            }
            else
            {
                DialogService!.ShowMessageErr("保存で異常が発生しました。", AppStatus!.AppName);
            }
        }
        private bool CanExecuteSaveDefaultClass()
        {
            return IsEnabled && IsHandyEnabled;
        }



        private DelegateCommand? lankDeleteKeyEvent;
        public DelegateCommand LankDeleteKeyEvent =>
            lankDeleteKeyEvent ?? (lankDeleteKeyEvent = new DelegateCommand(ExecuteLankDeleteKeyEvent));

        /// <summary>
        /// The row is deleted from storage first and removed from the list only if that call did
        /// not throw. Any exception shows the resource message, with no app name passed.
        /// </summary>
        private void ExecuteLankDeleteKeyEvent()
        {
            try
            {
                PlayerLankMethod!.DeleteValue(selectPlayerLank);
                PlayerLanks!.Remove(selectPlayerLank);
            }
            catch (Exception)
            {
                DialogService!.ShowMessageErr(LMAppUcBaseSetting.Properties.Resources.BaseSetting_SaveError);
            }
        }

        private DelegateCommand? dataSaveCommand;
        public DelegateCommand DataSaveCommand =>
            dataSaveCommand ?? (dataSaveCommand = new DelegateCommand(ExecuteDataSaveCommand));

        /// <summary>
        /// Recomputing MemberNumIsEnabled picks up a GameType change made on this screen. A
        /// BaseInfo with errors is not saved, and no message is shown.
        /// </summary>
        void ExecuteDataSaveCommand()
        {
            try
            {
                MemberNumIsEnabled = AppStatus!.Settings == SettingType.Setting && BaseInfo!.GameType == GameType.Team;


                if (BaseInfo!.HasErrors)
                {
                    return;
                }
                BaseInfoMethod!.SaveValue(BaseInfo);

            }
            catch (SQLiteException)
            {
                DialogService!.ShowMessageErr(LMAppUcBaseSetting.Properties.Resources.E002, AppStatus!.AppName);
            }
        }

        private DelegateCommand? windowClose;
        /// <summary>
        /// The view's Unloaded handler runs this command.
        /// </summary>
        public DelegateCommand WindowClose =>
            windowClose ?? (windowClose = new DelegateCommand(Dispose));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing happens, since the instance holds only managed event
        /// subscriptions.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handlers stops AppStatus and BaseInfo from keeping this instance alive.
                AppStatus!.PropertyChanged -= AppStatusPropertyChanged;
                BaseInfo!.PropertyChanged -= BaseInfoChange;
                Log!.Info("UcBaseSetting Dispose Called!");
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

    }
}
