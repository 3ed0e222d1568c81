// Stand-in for SpeakCtrl.Methods: reads and writes the speech settings file under a given folder.
// With no file yet, the first pattern comes from the defaults below.
using System.Xml.Serialization;
using SpeakCtrl.Models;

namespace SpeakCtrl.Methods
{
    public interface ISpeakCtrlSettingsMethod
    {
        List<string> GetPatternNames(string dir);
        ISpeakCtrlSetting GetVoiceInfo(string dir, int patternIndex, SpeakWordType wordType);
        SpeakCtrlSettings Load(string dir);
        void Save(string dir, SpeakCtrlSettings settings);
        SpeakPattern CreatePattern(string name);
    }

    public class SpeakCtrlSettingsMethod : ISpeakCtrlSettingsMethod
    {
        public const string FileName = "SpeakCtrlSettings.xml";

        static readonly Dictionary<SpeakWordType, string> DefaultTexts = new()
        {
            { SpeakWordType.VsDuring, "対戦の選手は指定の卓にお集まりください。" },
            { SpeakWordType.StandbyCall, "次の試合の選手は準備をしてお待ちください。" },
            { SpeakWordType.GameStart, "試合を開始してください。" },
        };

        public List<string> GetPatternNames(string dir)
            => Load(dir).Patterns.Select(p => p.Name).ToList();

        public ISpeakCtrlSetting GetVoiceInfo(string dir, int patternIndex, SpeakWordType wordType)
        {
            var patterns = Load(dir).Patterns;
            // An index with no pattern gives an empty wording, which the callers report as not playable.
            string text = patternIndex >= 0 && patternIndex < patterns.Count ? patterns[patternIndex].GetTextFormat(wordType) : "";
            return new SpeakCtrlSetting { WordType = wordType, TextFormat = text };
        }

        public SpeakCtrlSettings Load(string dir)
        {
            string path = Path.Combine(dir, FileName);
            if (!File.Exists(path))
                return new SpeakCtrlSettings { Patterns = { CreatePattern("標準") } };

            using var stream = File.OpenRead(path);
            return (SpeakCtrlSettings)new XmlSerializer(typeof(SpeakCtrlSettings)).Deserialize(stream)!;
        }

        public void Save(string dir, SpeakCtrlSettings settings)
        {
            Directory.CreateDirectory(dir);
            using var stream = File.Create(Path.Combine(dir, FileName));
            new XmlSerializer(typeof(SpeakCtrlSettings)).Serialize(stream, settings);
        }

        /// <summary>A new pattern holding the default wordings.</summary>
        public SpeakPattern CreatePattern(string name)
        {
            var pattern = new SpeakPattern { Name = name };
            foreach (var (type, text) in DefaultTexts)
                pattern.SetTextFormat(type, text);
            return pattern;
        }
    }
}
