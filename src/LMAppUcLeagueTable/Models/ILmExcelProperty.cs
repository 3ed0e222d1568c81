/*
 * Describes one {...} placeholder from a template cell comment: its property type, plus addresses
 * for building a range string.
 */
namespace LMAppUcLeagueTable.Models {
    public interface ILmExcelProperty {
        LmExcelPropertyType PropertyType { get; set; }
        int Index { get; set; }
        string ToAddress { get; set; }
        string? FromAddress { get; set; }
        string GetRangeStr(string fromAddress);
        void SetProperty(string property);
    }
}
