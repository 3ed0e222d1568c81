// Stand-in for ClosedXML.Report's XLTemplate, which no registry here serves. Written from its one caller
// (LMAppUcLeagueTable LmExcelTotalPrintMethod: new XLTemplate(workbook), AddVariable(object), Generate(), Dispose()), over ClosedXML.
// AddVariable makes each public property of the object a variable of the same name. Generate fills the workbook:
// where a defined name equals a variable holding a list, the rows of the name's range are repeated once per item,
// with {{item.X}} filled from that item; then every {{Name}} or {{Name.X}} in the used cells is filled from the
// variables. A cell holding only one placeholder takes the value's own type (number, date, text).
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace ClosedXML.Report
{
    public class XLTemplate : IDisposable
    {
        private static readonly Regex Placeholder = new(@"\{\{\s*([\w.]+)\s*\}\}");
        private readonly IXLWorkbook workbook;
        private readonly Dictionary<string, object?> variables = new();

        public XLTemplate(IXLWorkbook workbook) => this.workbook = workbook;

        public void AddVariable(object value)
        {
            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                variables[property.Name] = property.GetValue(value);
        }

        public void Generate()
        {
            foreach (var name in workbook.DefinedNames.ToList())
            {
                if (variables.TryGetValue(name.Name, out var value) && value is IEnumerable items && value is not string)
                    foreach (var range in name.Ranges.ToList()) Repeat(range, items.Cast<object?>().ToList());
            }
            foreach (var sheet in workbook.Worksheets)
                foreach (var cell in sheet.CellsUsed()) Fill(cell, variables);
        }

        public void Dispose() => variables.Clear();

        /// <summary>The range's rows, once per item (rows inserted below it), each copy filled from its item.</summary>
        private static void Repeat(IXLRange range, List<object?> items)
        {
            var sheet = range.Worksheet;
            int top = range.RangeAddress.FirstAddress.RowNumber, height = range.RowCount();
            int left = range.RangeAddress.FirstAddress.ColumnNumber, right = range.RangeAddress.LastAddress.ColumnNumber;
            if (items.Count == 0)
            {
                sheet.Rows(top, top + height - 1).Delete();
                return;
            }
            if (items.Count > 1) sheet.Row(top + height - 1).InsertRowsBelow(height * (items.Count - 1));
            var rows = sheet.Range(top, left, top + height - 1, right);
            for (int i = 1; i < items.Count; i++) sheet.Cell(top + i * height, left).CopyFrom(rows);
            for (int i = 0; i < items.Count; i++)
            {
                var item = new Dictionary<string, object?> { ["item"] = items[i] };
                foreach (var cell in sheet.Range(top + i * height, left, top + (i + 1) * height - 1, right).CellsUsed()) Fill(cell, item);
            }
        }

        /// <summary>Replaces the placeholders whose first name is known; others stay as they are.</summary>
        private static void Fill(IXLCell cell, Dictionary<string, object?> values)
        {
            if (cell.DataType != XLDataType.Text) return;
            string text = cell.GetText();
            var matches = Placeholder.Matches(text);
            if (matches.Count == 0) return;
            if (matches.Count == 1 && matches[0].Value == text)
            {
                if (TryGet(values, matches[0].Groups[1].Value, out var value)) cell.Value = XLCellValue.FromObject(value);
                return;
            }
            cell.Value = Placeholder.Replace(text, m => TryGet(values, m.Groups[1].Value, out var value) ? Convert.ToString(value) ?? "" : m.Value);
        }

        /// <summary>"Name" or "Name.Prop.Prop": a variable, then public properties of its value.</summary>
        private static bool TryGet(Dictionary<string, object?> values, string path, out object? value)
        {
            var parts = path.Split('.');
            if (!values.TryGetValue(parts[0], out value)) return false;
            foreach (var part in parts.Skip(1))
            {
                if (value == null) return true;
                var property = value.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (property == null) return false;
                value = property.GetValue(value);
            }
            return true;
        }
    }
}
