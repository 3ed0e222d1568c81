/*
 * Parses one {...} placeholder from a template cell comment. The text before the first comma names
 * the property type and is looked up case-sensitively in a fixed table, so an unknown name throws
 * KeyNotFoundException. It also joins two addresses into a range string.
 */
namespace LMAppUcLeagueTable.Models {
    public class LmExcelProperty : ILmExcelProperty {
        readonly Dictionary<string, LmExcelPropertyType> dicPropertyType = new() {
            {"SetArea", LmExcelPropertyType.SetArea },
            { "GameName", LmExcelPropertyType.GameName },
            { "Kaisaibi", LmExcelPropertyType.Kaisaibi },
            { "HoleName", LmExcelPropertyType.HoleName },
            { "BlockName", LmExcelPropertyType.BlockName },
            { "HeaderList", LmExcelPropertyType.HeaderList },
            { "DetailList", LmExcelPropertyType.DetailList},
        };

        public LmExcelPropertyType PropertyType { get; set; }
        public int Index { get; set; }
        public string ToAddress { get; set; } = "";
        public string? FromAddress { get; set; }

        /// <summary>
        /// FromAddress wins when set: with ToAddress K20 and FromAddress null, GetRangeStr("B3")
        /// gives B3:K20.
        /// </summary>
        public string GetRangeStr(string fromAddress) {
            return $"{FromAddress ?? fromAddress}:{ToAddress}";
        }

        public void SetProperty(string property) {
            string[] prop = property.Split(",");
            PropertyType = dicPropertyType[prop[0]];     // プロパティタイプ
        }
    }

    public enum LmExcelPropertyType {
        SetArea,
        GameName,
        Kaisaibi,
        HoleName,
        BlockName,
        HeaderList,
        DetailList,
    }
}
