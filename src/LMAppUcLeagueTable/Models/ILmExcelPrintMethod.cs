/*
 * Contract for the per-block workbook export: choose a save path, then write to it.
 */
namespace LMAppUcLeagueTable.Models {
    public interface ILmExcelPrintMethod {
        string OutputPath { get; set; }
        ILmExcelParam LmExcelParam { get; set; }
        void ExcelPrint();
        string GetOutputPath();
    }
}
