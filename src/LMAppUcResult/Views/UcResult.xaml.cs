/*
 * Hosts the block choice and the result list.
 */
using System.Windows;
using System.Windows.Controls;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcResult : UserControl
    {
        public UcResult()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unloading the view runs the view model's WindowClose command; any other or empty
        /// DataContext makes the cast null, so nothing runs.
        /// </summary>
        private void ViewUnloaded(object sender, RoutedEventArgs e) => (DataContext as UcResultViewModel)?.WindowClose.Execute();
    }
}
