// Stand-in for SpeakCtrl's settings dialog ("UcSpeakSetting"): shows the patterns kept under Info.SettingPath,
// edits each pattern's name and its wording per SpeakWordType, and saves them there on OK.
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Mvvm;
using SpeakCtrl.Methods;
using SpeakCtrl.Models;
using Unity;

namespace SpeakCtrl.ViewModels
{
    public class UcSpeakSettingViewModel : BindableBase, IDialogAware
    {
        [Dependency]
        public ISpeakCtrlSettingsMethod SettingsMethod { get; set; } = default!;

        string settingPath = "";
        SpeakCtrlSettings settings = new();

        private string title = "";
        public string Title { get => title; set => SetProperty(ref title, value); }

        public ObservableCollection<SpeakPattern> Patterns { get; } = [];

        private SpeakPattern? selectedPattern;
        public SpeakPattern? SelectedPattern
        {
            get => selectedPattern;
            set
            {
                if (SetProperty(ref selectedPattern, value))
                {
                    RaisePropertyChanged(nameof(VsDuringText));
                    RaisePropertyChanged(nameof(StandbyCallText));
                    RaisePropertyChanged(nameof(GameStartText));
                }
            }
        }

        public string VsDuringText { get => GetText(SpeakWordType.VsDuring); set => SetText(SpeakWordType.VsDuring, value); }
        public string StandbyCallText { get => GetText(SpeakWordType.StandbyCall); set => SetText(SpeakWordType.StandbyCall, value); }
        public string GameStartText { get => GetText(SpeakWordType.GameStart); set => SetText(SpeakWordType.GameStart, value); }

        string GetText(SpeakWordType type) => SelectedPattern?.GetTextFormat(type) ?? "";
        void SetText(SpeakWordType type, string value) => SelectedPattern?.SetTextFormat(type, value);

        public DelegateCommand AddPatternCommand => new(() =>
        {
            var pattern = SettingsMethod.CreatePattern($"パターン{Patterns.Count + 1}");
            Patterns.Add(pattern);
            SelectedPattern = pattern;
        });

        // The last pattern stays, so pattern index 0 always has a wording.
        public DelegateCommand DeletePatternCommand => new(() =>
        {
            if (SelectedPattern == null || Patterns.Count <= 1) return;
            int index = Patterns.IndexOf(SelectedPattern);
            Patterns.Remove(SelectedPattern);
            SelectedPattern = Patterns[Math.Min(index, Patterns.Count - 1)];
        });

        public DelegateCommand OkCommand => new(() =>
        {
            settings.Patterns = Patterns.ToList();
            SettingsMethod.Save(settingPath, settings);
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        });

        public DelegateCommand CancelCommand => new(() => RequestClose.Invoke(new DialogResult(ButtonResult.Cancel)));

        public DialogCloseListener RequestClose { get; }

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Title = parameters.GetValue<string>("Title") ?? "";
            settingPath = parameters.GetValue<ISpeakCtrlInfo>("Info")?.SettingPath ?? "";
            settings = SettingsMethod.Load(settingPath);
            foreach (var pattern in settings.Patterns)
                Patterns.Add(pattern);
            SelectedPattern = Patterns.FirstOrDefault();
        }
    }
}
