/*
 * Holds one row read from a player CSV file, with every field kept as raw text, including the
 * player class, before any conversion.
 */
namespace LMAppModels.Models
{
    /// <summary>
    /// CSVファイル取得用DataModel
    /// </summary>
    public class PlayerDataReadCsv
    {
        public string HomeName { get; set; }
        public string HomeNameKana { get; set; }
        public string LastNameJ { get; set; }
        public string FirstNameJ { get; set; }
        public string LastNameK { get; set; }
        public string FirstNameK { get; set; }
        public string PlayerLank { get; set; }
    }
}
