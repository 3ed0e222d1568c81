// Stand-in for SpeakCtrl.Models: the types LMApp reads (ISpeakCtrlInfo, ISpeakCtrlSetting, ISpeakCtrlSync,
// SpeakType, SpeakWordType) and the settings kept in a file under ISpeakCtrlInfo.SettingPath.
using System.ComponentModel;
using System.Xml.Serialization;

namespace SpeakCtrl.Models
{
    /// <summary>What is announced (LMAppUcResult UcScheduleListViewModel).</summary>
    public enum SpeakType { StandbyCall, GameStart }

    /// <summary>Which wording of a pattern is used: a match on a table, a standby call, a game start.</summary>
    public enum SpeakWordType { VsDuring, StandbyCall, GameStart }

    /// <summary>Handed to the settings dialog: the folder its settings file lives in.</summary>
    public interface ISpeakCtrlInfo
    {
        string SettingPath { get; set; }
    }

    public class SpeakCtrlInfo : ISpeakCtrlInfo
    {
        public string SettingPath { get; set; } = "";
    }

    /// <summary>One wording of a pattern.</summary>
    public interface ISpeakCtrlSetting
    {
        SpeakWordType WordType { get; }
        string TextFormat { get; }
    }

    public class SpeakCtrlSetting : ISpeakCtrlSetting
    {
        [XmlAttribute("WordType")]
        public SpeakWordType WordType { get; set; }
        [XmlText]
        public string TextFormat { get; set; } = "";
    }

    /// <summary>Shared state of the speech control; the program injects it and reads no member.</summary>
    public interface ISpeakCtrlSync
    {
    }

    public class SpeakCtrlSync : ISpeakCtrlSync
    {
    }

    /// <summary>A named pattern: one wording per SpeakWordType.</summary>
    public class SpeakPattern : INotifyPropertyChanged
    {
        string name = "";
        [XmlAttribute("Name")]
        public string Name
        {
            get => name;
            set { name = value ?? ""; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name))); }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        [XmlElement("Setting")]
        public List<SpeakCtrlSetting> Settings { get; set; } = [];

        public string GetTextFormat(SpeakWordType type)
            => Settings.FirstOrDefault(s => s.WordType == type)?.TextFormat ?? "";

        public void SetTextFormat(SpeakWordType type, string text)
        {
            var setting = Settings.FirstOrDefault(s => s.WordType == type);
            if (setting == null)
                Settings.Add(setting = new SpeakCtrlSetting { WordType = type });
            setting.TextFormat = text ?? "";
        }
    }

    /// <summary>The settings file: its patterns in order (GetPatternNames / GetVoiceInfo index into them).</summary>
    [XmlRoot("SpeakCtrlSettings")]
    public class SpeakCtrlSettings
    {
        [XmlElement("Pattern")]
        public List<SpeakPattern> Patterns { get; set; } = [];
    }
}
