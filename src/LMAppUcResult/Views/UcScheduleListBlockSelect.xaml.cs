/*
 * The block choice shown above the games in play and the results.
 */
using System.Windows;
using System.Windows.Controls;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcScheduleListBlockSelect : UserControl
    {
        public UcScheduleListBlockSelect()
        {
            InitializeComponent();
        }

        private void ViewUnloaded(object sender, RoutedEventArgs e) => (DataContext as UcScheduleListBlockSelectViewModel)?.WindowClose.Execute();
    }
}
