/*
 * Maps the six player CSV columns to PlayerDataReadCsv by both header text and position 0 to 5,
 * from kanji surname to the reading of the home name.
 */
using CsvHelper.Configuration;
using Unity;

namespace LMAppModels.Models.Csv
{
    /// <summary>
    /// 選手登録読込みデータクラス
    /// </summary>
    public class PlayerDataReadMapper : ClassMap<PlayerDataReadCsv>
    {
        /// <summary>
        /// 選手登録読込みデータクラス
        /// </summary>
        public PlayerDataReadMapper()
        {
            Map(x => x.LastNameJ).Name("漢字_姓").Index(0);
            Map(x => x.FirstNameJ).Name("漢字_名").Index(1);
            Map(x => x.LastNameK).Name("カナ_姓").Index(2);
            Map(x => x.FirstNameK).Name("カナ_名").Index(3);
            Map(x => x.HomeName).Name("所属名").Index(4);
            Map(x => x.HomeNameKana).Name("所属名カナ").Index(5);
        }
    }
}
