/*
 * Exports the overall ranking to Excel by filling a ClosedXML.Report template. One of four
 * template files is chosen by display type and WinRateVisibility, then copied over OutputPath,
 * opened and filled from an anonymous object. That object holds GameName, the date text, HoleName,
 * TeamNameHeader and the projected DetailList rows, and the workbook is then saved. Callers set
 * DetailList, TeamNameHeader and WinRateVisibility, and set OutputPath from GetOutputPath, before
 * calling ExcelTotalPrint.
 */
using ClosedXML.Report;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace LMAppUcLeagueTable.Models {
    public class LmExcelTotalPrintMethod : ILmExcelTotalPrintMethod {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; } = default!;
        [Dependency]
        public ILog Log { get; set; } = default!;
        [Dependency]
        public IBaseInfo BaseInfo { get; set; } = default!;
        [Dependency]
        public ITotalRankListSync TotalRankListSync { get; set; } = default!;
        public string TeamNameHeader { get; set; } = "";
        public List<ILeagueTable> DetailList { get; set; } = [];
        public bool WinRateVisibility { get; set; }

        public string OutputPath { get; set; } = "";

        /// <summary>
        /// Returns without writing when OutputPath is empty, as it is after GetOutputPath's dialog
        /// is cancelled.
        /// </summary>
        public void ExcelTotalPrint() {
            if (string.IsNullOrEmpty(OutputPath)) {
                return;
            }

            var templateFilePath = GetTemplatePath();
            // A single-day event gives one short date in the current culture; otherwise the text
            // runs from the first date ～ to the last.
            var kaisaibi = (BaseInfo.FromDay == BaseInfo.ToDay) ?
                 $"{BaseInfo.FromDay.ToString("d", CultureInfo.CurrentCulture)}" :
                 $"{BaseInfo.FromDay.ToString("d", CultureInfo.CurrentCulture)} ～ " +
                 $"{BaseInfo.ToDay.ToString("d", CultureInfo.CurrentCulture)}";
            // The (object) cast lets Rank hold either the number or the "-" string in one
            // anonymous-type property.
            var data = new {
                GameName = BaseInfo.GameName,
                Kaisaibi = kaisaibi,
                HoleName = BaseInfo.HoleName,
                TeamNameHeader = TeamNameHeader,
                // An entrant with no games is unranked (int.MaxValue) and shows "-", as on the screen.
                DetailList = DetailList.Select(x => new {
                    Rank = x.Rank == int.MaxValue ? (object)"-" : x.Rank,
                    x.PlayerName, x.TeamName, x.WinCount, x.LoseCount, x.SumWinCount, x.SumLoseCount, x.WinPoint, x.LosePoint, x.WinRate,
                }).ToList(),
            };
            // Failures from the copy onward are logged, then rethrown to the caller.
            try {
                File.Copy(templateFilePath, OutputPath, true);
                Log.Info($"File Copy from:{templateFilePath}  to:{OutputPath}");
                using var wb = new XLWorkbook(OutputPath);
                Log.Info($"WorkBook Open.");
                using var template = new XLTemplate(wb);
                template.AddVariable(data);
                template.Generate();
                wb.Save();
            } catch (Exception ex) {
                Log.Error(ex);
                throw;
            }
        }

        private string GetTemplatePath() {
            // The program's folder also when it runs under the dotnet host, where ProcessPath is dotnet's.
            var exepath = AppContext.BaseDirectory;
            Log.Info($"実行ファイルパス：{exepath}");
            string templatefileName;
            // Individual display picks the individual templates, and any other type picks the team
            // ones; WinRateVisibility selects the _rate variant, so team with win rate gives
            // template_total_team_rate.xlsx.
            if (TotalRankListSync.TotalRankDispType == TotalRankDispType.Individual) {
                templatefileName = WinRateVisibility ? @"template_total_individual_rate.xlsx" : @"template_total_individual.xlsx";
            } else {
                templatefileName = WinRateVisibility ? @"template_total_team_rate.xlsx" : @"template_total_team.xlsx";
            }
            return Path.Combine(exepath!, "Resources", templatefileName);
        }

        /// <summary>
        /// Returns the chosen .xlsx path, or an empty string on cancel.
        /// </summary>
        public string GetOutputPath() {
            using var cofd = new CommonSaveFileDialog();
            cofd.RestoreDirectory = true; // 現在のディレクトリを保存する
            cofd.DefaultExtension = "xlsx"; // 既定の拡張子を指定する
            cofd.Filters.Add(new CommonFileDialogFilter("Excelファイル", "*.xlsx"));
            cofd.Title = Properties.Resources.SaveExcelFileDialog_Title;
            if (cofd.ShowDialog() != CommonFileDialogResult.Ok) {
                return "";
            }
            return cofd.FileName;
        }
    }
}
