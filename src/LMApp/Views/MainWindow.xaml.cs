/*
 * Code-behind for the ribbon main window; its constructor only limits WPF animation tracing to
 * errors and then builds the ribbon defined in XAML.
 */
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Diagnostics;
using log4net.Repository.Hierarchy;
using Prism.Ioc;

namespace LMApp.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        public MainWindow()
        {
            // Setting the Switch.Level on the Animation TraceSource 
            // defined in the PresentationFramework.dll assembly.
            PresentationTraceSources.AnimationSource.Switch.Level =
                SourceLevels.Error;

            // The trace level is set first, so animations created while the XAML loads already use
            // it.
            InitializeComponent();

            // The window's Closing is handed to the view model's WindowClose (it closes the data file).
            Closing += (s, e) => (DataContext as ViewModels.MainWindowViewModel)?.WindowClose.Execute();
        }
    }
}
