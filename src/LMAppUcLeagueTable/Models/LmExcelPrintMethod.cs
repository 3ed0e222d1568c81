/*
 * Exports league tables to an Excel workbook built from a template file. The template is copied to
 * the chosen path, and for each block in LmExcelParam.BlockItems a template sheet (team_N or
 * individual_N, where N is the block's team count) is copied and named after the block. Cells
 * inside the area named by A1's comment carry {...} placeholders in their comments, which EditCell
 * replaces with event data, headers or detail rows. HeaderList and DetailList are reloaded before
 * each block's sheet is edited. The template sheets are then deleted and the workbook is saved
 * once.
 */
using Microsoft.WindowsAPICodePack.Dialogs;

namespace LMAppUcLeagueTable.Models {
    public class LmExcelPrintMethod : ILmExcelPrintMethod {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; } = default!;
        [Dependency]
        public ILog Log { get; set; } = default!;
        [Dependency]
        public IBaseInfo BaseInfo { get; set; } = default!;
        [Dependency]
        public AppSettings AppSettings { get; set; } = default!;
        [Dependency]
        public IBlockNameInfoMethod BlockNameInfoMethod { get; set; } = default!;
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; } = default!;
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; } = default!;
        [Dependency]
        public IGetLeagueTable GetLeagueTable { get; set; } = default!;
        [Dependency]
        public IBlockSelectSync BlockSelectSync { get; set; } = default!;
        [Dependency]
        public IPrintSync PrintSync { get; set; } = default!;

        /// <summary>
        /// Must be set before ExcelPrint; its BlockItems decide which sheets are produced and in
        /// what order.
        /// </summary>
        public ILmExcelParam LmExcelParam { get; set; } = default!;
        /// <summary>
        /// HeaderList and DetailList are overwritten by MakeExcel for each block and read by
        /// EditCell, so they hold only the block being written.
        /// </summary>
        public List<string> HeaderList { get; set; } = [];
        public List<ILeagueTable> DetailList { get; set; } = [];

        public string OutputPath { get; set; } = "";

        /// <summary>
        /// An empty OutputPath, as GetOutputPath returns on cancel, makes this a no-op; any failure
        /// is logged and rethrown to the caller.
        /// </summary>
        public void ExcelPrint() {
            try {
                if (string.IsNullOrEmpty(OutputPath)) {
                    return;
                }
                Log.Info("Excel出力　start.");
                MakeExcel(OutputPath);
                Log.Info("Excel出力　end.");
            } catch (Exception ex) {
                Log.Error(ex);
                throw;
            }
        }

        private void MakeExcel(string outputPath) {
            var blockSettings = BlockSettingMethod.GetBlockSettings();
            var templateFilePath = GetTemplatePath();
            // Overwrites any existing file at outputPath, so the workbook opened below starts from
            // the template.
            File.Copy(templateFilePath, outputPath, true);
            Log.Info($"File Copy from:{templateFilePath}  to:{outputPath}");
            using var wb = new XLWorkbook(outputPath);
            Log.Info($"WorkBook Open.");

            int idx = 0;
            foreach (int block in LmExcelParam.BlockItems) {
                Log.Info($"WorkSHeet[{idx + 1}] edit start.");
                HeaderList = GetLeagueTable.GetHeaderList(block, BlockSelectSync.OrderInTeam);
                DetailList = GetLeagueTable.GetDetail(block, BlockSelectSync.OrderInTeam);
                // Ptn is used 1-based: pattern 1 selects blockSettings[0], whose TeamNum picks the
                // template sheet.
                int pattern = BlockInfoMethod.GetBlockInfo(block).FirstOrDefault().Ptn;
                int? teamNum = blockSettings[pattern - 1].TeamNum;

                var blockNameInfo = BlockNameInfoMethod.GetBlockName(block);
                var sheetName = BaseInfo.BlockNameType == BlockNameType.Alphabet ? blockNameInfo.BlockNameTextDisp : blockNameInfo.BlockNameNumericDisp;
                // With TeamNum 4, a team table (OrderInTeam 0) copies sheet team_4, and any other
                // OrderInTeam copies individual_4.
                string targetSheetName = BlockSelectSync.OrderInTeam == 0 ? $"team_{teamNum}" : $"individual_{teamNum}";

                // ++idx inserts the first block's sheet at position 1, the second at 2, and so on.
                var newSheet = wb.Worksheet(targetSheetName).CopyTo(sheetName ?? "", ++idx);
                EditSheet(newSheet, block, PrintSync.InitDisp);
            }
            // Runs after the loop because every block copies from these template sheets; each
            // sheet whose name starts with team_ or individual_ is removed.
            foreach (IXLWorksheet sheet in wb.Worksheets.Where(x => x.Name.StartsWith("team_") || x.Name.StartsWith("individual_"))) {
                sheet.Delete();
            }
            Log.Debug("template sheet delete.");
            wb.Save();
            Log.Info($"WorkBook Save.");
        }

        /// <summary>
        /// Only commented cells inside the SetArea range are edited, and the range's comments are
        /// deleted afterwards so no placeholder text remains. A sheet whose A1 comment has no
        /// SetArea entry stops the whole export with an exception.
        /// </summary>
        private void EditSheet(IXLWorksheet sheet, int block, bool initDisp) {
            var setArea = GetSetAreaParam(sheet);
            if (string.IsNullOrEmpty(setArea)) {
                throw new Exception("SetArea未設定");
            }

            var cells = sheet.Range(setArea).Cells().Where(x => !string.IsNullOrEmpty(x.GetComment().Text));
            foreach (var cell in cells) {
                Log.Debug($"Cell[{cell.Address}] edit start.");
                EditCell(sheet, cell, block, initDisp);
                Log.Debug($"Cell[{cell.Address}] edit end.");
            }
            sheet.Range(setArea).DeleteComments();
            Log.Debug($"sheet[{sheet.Name}] comment delete.");
        }
        /// <summary>
        /// A comment may hold several placeholders, handled in turn; a SetArea placeholder matches
        /// no case and leaves the cell unchanged. With LmExcelProperty, an unknown key throws
        /// inside SetProperty.
        /// </summary>
        private void EditCell(IXLWorksheet sheet, IXLCell cell, int block, bool initDisp) {
            foreach (string param in GetCommentParam(cell.GetComment().Text)) {
                var prop = UnityContainer.Resolve<ILmExcelProperty>();
                prop.SetProperty(param);
                switch (prop.PropertyType) {
                    case LmExcelPropertyType.GameName:
                        cell.Value = BaseInfo.GameName;
                        break;
                    case LmExcelPropertyType.Kaisaibi:
                        // A single-day event gets one short date in the current culture; otherwise
                        // both dates are joined by ～.
                        cell.Value = (BaseInfo.FromDay == BaseInfo.ToDay) ?
                            $"{BaseInfo.FromDay.ToString("d", CultureInfo.CurrentCulture)}" :
                            $"{BaseInfo.FromDay.ToString("d", CultureInfo.CurrentCulture)} ～ " +
                            $"{BaseInfo.ToDay.ToString("d", CultureInfo.CurrentCulture)}";
                        break;
                    case LmExcelPropertyType.HoleName:
                        cell.Value = BaseInfo.HoleName;
                        break;
                    case LmExcelPropertyType.BlockName:
                        cell.Value = GetBlockName(block);
                        break;
                    case LmExcelPropertyType.HeaderList:
                        // Headers run rightwards along the placeholder's row, starting in the
                        // placeholder cell itself.
                        for (int i = 0; i < HeaderList.Count; i++) {
                            sheet.Cell(cell.Address.RowNumber, cell.Address.ColumnNumber + i).Value = HeaderList[i];
                        }
                        break;
                    case LmExcelPropertyType.DetailList:
                        setDetailList(sheet, cell, initDisp);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one row per DetailList entry, going down from the placeholder cell: the name goes
        /// in that column and, unless initDisp, the results go to its right. With 3 points in a
        /// team table, the points go 1 to 3 columns right, then WinCount 4, LoseCount 5,
        /// SumWinCount 6, SumLoseCount 7, WinPoint 8, LosePoint 9 and Rank 10. An individual table
        /// skips the two Sum columns, so Rank lands 8 columns right.
        /// </summary>
        private void setDetailList(IXLWorksheet sheet, IXLCell cell, bool initDisp) {
            for (int i = 0; i < DetailList.Count; i++) {
                var targetCell = sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber);
                // An empty TeamName writes the player alone; otherwise the team follows on a
                // second line in brackets.
                if (DetailList[i].TeamName.Length == 0) {
                    targetCell.Value = DetailList[i].PlayerName ?? "";
                } else {
                    targetCell.Value = $"{DetailList[i].PlayerName}\n[{DetailList[i].TeamName}]";
                }

                if (!initDisp) {      // 初期表示では成績は空欄
                    int col = 1;
                    foreach (var point in DetailList[i].PointList) {
                        // col starts at 1, so each point goes one column further right; after the
                        // loop, col is one past the last point column.
                        sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].PointList[col - 1].ToString();
                        col++;
                    }
                    sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].WinCount;
                    col++;
                    sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].LoseCount;
                    col++;
                    if (BlockSelectSync.OrderInTeam == 0) {     // 団体の場合のみ対戦窒相手の勝敗を表示
                        sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].SumWinCount;
                        col++;
                        sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].SumLoseCount;
                        col++;
                    }
                    sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].WinPoint;
                    col++;
                    sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].LosePoint;
                    col++;
                    sheet.Cell(cell.Address.RowNumber + i, cell.Address.ColumnNumber + col).Value = DetailList[i].Rank == int.MaxValue ? "-" : DetailList[i].Rank;
                }
            }
        }
        /// <summary>
        /// For name A: a team table gives "A（団体）", an individual game gives "A", and otherwise
        /// OrderInTeam 2 gives "A（個人：第2組）" (as the screen names it).
        /// </summary>
        private string GetBlockName(int blockId) {
            var blockNameInfo = BlockNameInfoMethod.GetBlockName(blockId);
            var blockName = BaseInfo.BlockNameType == BlockNameType.Alphabet ? blockNameInfo.BlockNameTextDisp : blockNameInfo.BlockNameNumericDisp;

            if (BlockSelectSync.OrderInTeam == 0) {
                return $"{blockName}（団体）";
            }
            if (BaseInfo.GameType == GameType.Individual) {
                return blockName;
            }
            return $"{blockName}（個人：第{BlockSelectSync.OrderInTeam}組）";
        }

        /// <summary>
        /// Takes the first entry in A1's comment that contains SetArea and returns the text after
        /// its first comma, so {SetArea,B3:K20} gives B3:K20. With no such entry it returns an
        /// empty string, which EditSheet rejects.
        /// </summary>
        private static string GetSetAreaParam(IXLWorksheet sheet) {
            foreach (string param in GetCommentParam(sheet.Cell("A1").GetComment().Text)) {
                if (param.IndexOf("SetArea") > -1) {
                    return param.Split(",")[1];
                }
            }
            return "";
        }
        /// <summary>
        /// The lazy match between lookarounds returns each brace-enclosed text without its braces,
        /// so "{GameName}{BlockName}" gives GameName and BlockName. Because '.' does not match a
        /// newline, an entry cannot span lines.
        /// </summary>
        private static List<string> GetCommentParam(string comment) {
            List<string> commentList = [];
            MatchCollection result = Regex.Matches(comment, @"(?<={).*?(?=})");
            commentList.AddRange(result.Select(match => match.Value));
            return commentList;
        }

        private string GetTemplatePath() {
            // The template is read from the Resources folder next to the executable.
            // The program's folder also when it runs under the dotnet host, where ProcessPath is dotnet's.
            var exepath = AppContext.BaseDirectory;
            Log.Info($"実行ファイルパス：{exepath}");
            return Path.Combine(exepath!, "Resources", "template.xlsx");
        }

        /// <summary>
        /// Returns the chosen .xlsx path, or an empty string on cancel, which ExcelPrint treats as
        /// nothing to export.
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
