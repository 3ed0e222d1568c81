/*
 * Backs the colour picker dialog. After Unity builds it, Initialize fills ColorNames with every
 * named WPF colour, ordered by hue and then by brightness. The view binds SelectedItem, and OK
 * closes the dialog through RequestClose with the chosen name under the key "SelectColor". Any
 * other button closes it with Cancel and no parameters. OK stays disabled until a colour is
 * selected, and OnDialogOpened may set Title from the caller's parameters.
 */
using log4net;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Unity;
using LMAppModels.Extentions;

namespace LMAppDialog.ViewModels
{
    public class UcColorSelectViewModel : BindableBase, IDisposable, IDialogAware
    {
        [Dependency] public IUnityContainer Container { get; set; }
        [Dependency] public ILog Log { get; set; }

        /// <summary>
        /// Unity calls this once after constructing the object, so the constructor's two-name list
        /// is replaced before the dialog is shown.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            Init();
        }

        public UcColorSelectViewModel()
        {
            string[] _colors = { "red", "blue" };
            ColorNames = new ObservableCollection<string>(_colors);  //後からAddできるため（ ObservableCollection<T>(System.Collections.Generic.IEnumerable<T>) ）にして初期設定
        }

        void Init()
        {

            // Each public static property of Colors is one named colour. The names are sorted by
            // hue and then by HSV value using the LMAppModels extension methods. OrderBy is
            // stable, so names with equal hue and value keep reflection order.
            List<string> ret = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                                            .OrderBy(x => x.Name.ColorConverterFromString().Color2HSV().Hue)
                                            .ThenBy(x => x.Name.ColorConverterFromString().Color2HSV().Value)
                                            .Select(x=>x.Name)
                                            .ToList();
            // Assigning a new collection raises PropertyChanged for ColorNames, so the bound list
            // shows the sorted names.
            ColorNames = new ObservableCollection<string>(ret);  //後からAddできるため（ ObservableCollection<T>(System.Collections.Generic.IEnumerable<T>) ）にして初期設定
        }

        public ObservableCollection<string> ColorNames
        {
            get { return colorNames; }
            set { SetProperty(ref colorNames, value); }
        }
        private ObservableCollection<string> colorNames;

        public string SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }
        private string selectedItem;

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        private string title;

        #region ボタン制御

        public DelegateCommand<string> BtnClick
        {
            get
            {
                // Created once on first access. ObservesProperty re-checks CanExecute whenever
                // SelectedItem changes, so the OK button enables as soon as a colour is picked.
                return btnClick ?? (btnClick = new DelegateCommand<string>(ExecuteBtnClick,CanExecuteBtnClick).ObservesProperty(()=>SelectedItem));
            }
        }
        DelegateCommand<string> btnClick;
        /// <summary>
        /// param is the button's command parameter; only the exact string "OK" confirms, and every
        /// other value, null included, cancels.
        /// </summary>
        void ExecuteBtnClick(string param)
        {
            if (param == "OK")
            {
                var dRet = new DialogResult(ButtonResult.OK);
                // The caller reads the chosen colour name from the result parameters under
                // "SelectColor".
                dRet.Parameters.Add("SelectColor", this.SelectedItem);
                RequestClose.Invoke(dRet);
            }
            else
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
            }


        }

        bool CanExecuteBtnClick(string param)
        {
            // Only "OK" depends on a selection, and it is disabled while SelectedItem is null or
            // empty; e.g. before any pick, CanExecute("OK") is false while CanExecute("Cancel") is
            // true.
            return param == "OK" ? !String.IsNullOrEmpty(SelectedItem) : true;
        }


        #endregion

        public DialogCloseListener RequestClose { get; }

        /// <summary>ウインドウクローズイベント</summary>
        public DelegateCommand WindowClose
        {
            // Command for the view's close event; it runs Dispose, which here only writes a log
            // line.
            get { return this.windowClose ?? (this.windowClose = new DelegateCommand(this.Dispose)); }
        }
        DelegateCommand windowClose;

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Log is set by Unity injection, so this needs an instance that Unity built.
                Log.Info("Ucxxx Dispose Called!");
            }
        }
        #endregion

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Title changes only when a "Title" parameter is passed; otherwise it keeps whatever
            // value it had.
            if (parameters != null)
            {
                if (parameters.ContainsKey("Title"))
                {
                    Title = parameters.GetValue<string>("Title");
                }
            }
        }
    }
}
