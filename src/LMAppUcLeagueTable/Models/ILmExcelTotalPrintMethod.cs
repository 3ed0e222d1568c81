/*
 * Contract for the overall ranking export: detail rows, header and win-rate flag feed a workbook
 * written to OutputPath.
 */
namespace LMAppUcLeagueTable.Models {
    public interface ILmExcelTotalPrintMethod {
        List<ILeagueTable> DetailList { set; get; }
        void ExcelTotalPrint();
        string GetOutputPath();
        string OutputPath { get; set; }
        string TeamNameHeader { get; set; }
        bool WinRateVisibility { get; set; }
    }
}
