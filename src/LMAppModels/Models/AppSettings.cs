/*
 * Defines the XML shape of the application settings file, rooted at a TM-App-Settings element. It
 * covers used file paths, default player classes with points, default home entries, colour and
 * text settings, and speech settings. Every nested object starts as a new instance, so elements
 * missing from the file leave empty lists or the Consts defaults instead of null.
 */
using System.Xml.Serialization;

namespace LMAppModels.Models
{
  public class ClassItem
  {
    [XmlElement("ClassName")]
    public string? ClassName { get; set; }
    [XmlElement("ClassPoint")]
    public int ClassPoint { get; set; }
  }

  public class ClassItems
  {
    /// <summary>
    /// [XmlElement] on a list writes its items as repeated child elements with no wrapping element.
    /// </summary>
    [XmlElement("")]
    public List<ClassItem> ClassItem { get; set; } = new();
  }
  public class FilePaths
  {
    /// <summary>
    /// Each path is a repeated FilePath element directly inside UsedFiles.
    /// </summary>
    [XmlElement("FilePath")]
    public List<string> FilePath { get; set; } = new();
  }

  public class DefaultHomeInfo
  {
    [XmlElement("HomeID")]
    public int HomeID { get; set; }
    [XmlElement("HomeName")]
    public string? HomeName { get; set; }
    [XmlElement("DispOrder")]
    public int DispOrder { get; set; }
  }

  public class DefaultHomeInfos
  {
    /// <summary>
    /// With no attribute the list is wrapped: a HomeInfo element holds one DefaultHomeInfo element
    /// per entry.
    /// </summary>
    public List<DefaultHomeInfo> HomeInfo { get; set; } = new ();
  }

  public class SpeakInfo
  {
    [XmlElement("SpeakOnFlag")]
    public bool SpeakOnFlag { get; set; }
    public int PatternNamesIndex { get; set; }
  }

  public class ColorSettings
  {
    /// <summary>
    /// The values are plain strings and are not parsed here; a file without this element keeps the
    /// Consts defaults.
    /// </summary>
    [XmlElement("ResultWinerBackGroundColor")]
    public string ResultWinerBackGroundColor { get; set; } = Consts.DefaultResultWinerBackGroundColor;
    [XmlElement("ResultLoserBackGroundColor")]
    public string ResultLoserBackGroundColor { get; set; } = Consts.DefaultResultLoserBackGroundColor;
    [XmlElement("LeagueTableNo1BackGroundColor")]
    public string LeagueTableNo1BackGroundColor { get; set; } = Consts.DefaultLeagueTableNo1BackGroundColor;
    [XmlElement("LeagueTableNo2BackGroundColor")]
    public string LeagueTableNo2BackGroundColor { get; set; } = Consts.DefaultLeagueTableNo2BackGroundColor;
    [XmlElement("LeagueTableNo3BackGroundColor")]
    public string LeagueTableNo3BackGroundColor { get; set; } = Consts.DefaultLeagueTableNo3BackGroundColor;
    [XmlElement("LeaguTableWinString")]
    public string LeaguTableWinString { get; set; } = Consts.DefaultLeaguTableWinString;
    [XmlElement("LeaguTableLoseString")]
    public string LeaguTableLoseString { get; set; } = Consts.DefaultLeaguTableLoseString;
  }
  [XmlRoot("TM-App-Settings")]
  public class AppSettings
  {
    [XmlElement("UsedFiles")]
    public FilePaths UsedFiles { get; set; } = new();
    [XmlElement("DefaultPlayerClass")]
    public ClassItems DefaultClass { get; set; } = new();
    [XmlElement("DefaultHomeInfo")]
    public DefaultHomeInfos DefaultHomeInfo { get; set; } = new();
    [XmlElement("ColorSettings")]
    public ColorSettings ColorSettings { get; set; } = new();
    [XmlElement("SpeakInfo")]
    public SpeakInfo SpeakInfo { get; set; } = new();
  }
}
