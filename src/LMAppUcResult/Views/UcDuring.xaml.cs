/*
 * Hosts the block choice and the games in play.
 */
using System.Windows;
using System.Windows.Controls;
using LMAppUcResult.ViewModels;

namespace LMAppUcResult.Views
{
    public partial class UcDuring : UserControl
    {
        public UcDuring()
        {
            InitializeComponent();
        }

        private void ViewUnloaded(object sender, RoutedEventArgs e) => (DataContext as UcDuringViewModel)?.WindowClose.Execute();
    }
}
