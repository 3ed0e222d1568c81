/*
 * Shows a waiting dialog that runs the Action passed in its parameters on a background thread and
 * closes itself when that work ends. The result is OK on success and No if the action throws;
 * without an "Action" parameter the dialog never closes itself.
 */
using log4net;
using Prism.Dialogs;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;

namespace LMAppDialog.ViewModels
{
    public class UcRunningViewModel : BindableBase, IDialogAware
    {
        private readonly ILog log;
        private string title;

        public UcRunningViewModel(ILog log)
        {
            this.log = log;
        }

        public string Title { get => title; set => SetProperty(ref title, value); }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            log.Info("UcRunning Opened.");
            if (parameters is not null && parameters.ContainsKey(nameof(Title)))
            {
                Title = parameters.GetValue<string>(nameof(Title));
            }
            if (parameters is not null && parameters.ContainsKey("Action"))
            {
                Action action = parameters.GetValue<Action>("Action");
                _ = RunAction(action);
            }
        }

        /// <summary>
        /// ConfigureAwait(true) returns to the captured context before closing. The 500 ms delay
        /// keeps the dialog on screen briefly after fast work, and an exception thrown by the
        /// action reaches the catch through the await.
        /// </summary>
        private async Task RunAction(Action action)
        {
            try
            {
                await Task.Run(() =>
                {
                    action();
                }).ConfigureAwait(true);
                await Task.Delay(500).ConfigureAwait(true);
                RequestClose.Invoke(new DialogResult(ButtonResult.OK));
            }
            catch (Exception)
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.No));
            }
        }

        public DialogCloseListener RequestClose { get; }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }
    }
}
