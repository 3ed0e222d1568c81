/*
 * Maps an XML document with root LmApp onto objects through XmlSerializer. The VsMatch section
 * holds repeated people elements with a num attribute; each has setsu elements with an id, and
 * each setsu holds no entries that pair integer player1 and player2 values. A DbInfo section holds
 * a user ID and password. Each list maps to repeated sibling elements without a wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LMAppModels.Models
{
    [XmlRoot("LmApp")]
    public class VsMatchInfo
    {
        [XmlElement("VsMatch")]
        public VsMatch VsMatch { get; set; }
        [XmlElement("DbInfo")]
        public DbInfo DbInfo { get; set; }
    }

    public class DbInfo
    {
        [XmlElement("UserId")]
        public string UserId { get; set; }
        [XmlElement("Passwd")]
        public string Passwd { get; set; }
    }

    public class VsMatch
    {
        //人数
        [XmlElement("people")]
        public List<NumberOfPeople> NumPeople { get; set; }
    }

    public class NumberOfPeople
    {
        //人数
        [XmlAttribute("num")]
        public int Num { get; set; }

        //節
        [XmlElement("setsu")]
        public List<Setsu> SetsuList { get; set; }
    }

    public class Setsu
    {
        //ID
        [XmlAttribute("id")]
        public int ID { get; set; }
        //試合
        [XmlElement("no")]
        public List<No> NoList { get; set; }
    }

    public class No
    {
        //選手1(左)
        [XmlElement("player1")]
        public int Player1 { get; set; }
        //選手2(右)
        [XmlElement("player2")]
        public int Player2 { get; set; }
    }

    /// <summary>
    /// Not referenced by the XML classes above; it holds only a game count.
    /// </summary>
    public class VsMatchBlockInfo
    {
        public int GameCount { get; set; }
    }
}
