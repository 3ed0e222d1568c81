/*
 * Window that Prism uses to host dialogs. Pressing the left mouse button anywhere on it lets the
 * user drag it. Each IDialogWindow member is implemented explicitly and passes straight through to
 * the matching Window member.
 */
using Prism.Dialogs;
using System;
using System.Windows;

namespace LMAppDialog.Views
{
    public partial class CustomDialogWindow : Window, IDialogWindow
    {
        public CustomDialogWindow()
        {
            InitializeComponent();
            // DragMove runs on every left-button press that reaches the window, so the user can
            // grab any area whose controls do not handle the press themselves.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        /// <summary>
        /// The dialog service sets and reads this to carry the dialog's result back to the caller.
        /// </summary>
        public IDialogResult Result { get; set; }

        #region IDialogWindow SetupR

        object IDialogWindow.Content { get => Content; set => Content = value; }

        void IDialogWindow.Close() => Close();

        Window IDialogWindow.Owner { get => Owner; set => Owner = value; }

        void IDialogWindow.Show() => Show();

        bool? IDialogWindow.ShowDialog() => ShowDialog();

        object IDialogWindow.DataContext { get => DataContext; set => DataContext = value; }

        event RoutedEventHandler IDialogWindow.Loaded { add => Loaded += value; remove => Loaded -= value; }

        event EventHandler IDialogWindow.Closed { add => Closed += value; remove => Closed -= value; }

        event System.ComponentModel.CancelEventHandler IDialogWindow.Closing { add => Closing += value; remove => Closing -= value; }

        /// <summary>
        /// Goes through base.Style, so a style applied through the interface lands on the window
        /// itself.
        /// </summary>
        Style IDialogWindow.Style { get => base.Style; set => base.Style = value; }

        #endregion
    }
}
