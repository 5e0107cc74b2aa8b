// Stands in for Microsoft Excel and its interop assembly, with only what Stocker's Excel.cs calls. Cells keep
// their values, SaveAs writes them to an .xlsx with MiniExcel, PrintOutEx to standard output. Formatting is kept,
// not applied; a colour must be an OLE colour number, as in Excel. Running: the instances not yet quit.
using System;
using System.Collections.Generic;
using System.Linq;
using MiniExcelLibs;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlVAlign { xlVAlignCenter }
    public enum XlHAlign { xlHAlignCenter }
    public enum XlLineStyle { xlContinuous }
    public enum XlSaveAsAccessMode { xlNoChange }
    public enum XlPaperSize { xlPaperA5 }

    public class Application
    {
        public static readonly List<Application> Running = new List<Application>();

        public Application() { Running.Add(this); }

        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }

        public void Quit() { Running.Remove(this); }
    }

    public class Workbooks
    {
        /// <summary>
        /// Ignores template and always returns an empty workbook, while Excel can base the new
        /// workbook on a template file named there.
        /// </summary>
        public Workbook Add(object template) => new Workbook();
    }

    public class Workbook
    {
        public Worksheet ActiveSheet { get; } = new Worksheet();

        /// <summary>
        /// Every argument but filename is ignored here, while Excel honours the file format,
        /// passwords and other options.
        /// </summary>
        public void SaveAs(string filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended,
            object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage,
            object textVisualLayout, object local)
        {
            var rows = ActiveSheet.Table().Select(row => Enumerable.Range(0, row.Length).ToDictionary(i => i.ToString(), i => row[i]));
            MiniExcel.SaveAs(filename, rows, false, ActiveSheet.Name);
        }

        public void Close(object saveChanges) { }
    }

    public class Worksheet
    {
        private readonly Dictionary<(int, int), object> values = new Dictionary<(int, int), object>();

        public Worksheet()
        {
            Cells = new Range(values);
            Rows = new Range(values);
            Columns = new Range(values);
            Range = new Range(values);
        }

        public string Name { get; set; }
        public Range Cells { get; }
        public Range Rows { get; }
        public Range Columns { get; }
        public Range Range { get; }
        public PageSetup PageSetup { get; } = new PageSetup();

        //The kept values, row 1 to the last and column 1 to the last, null where a cell is empty.
        internal IEnumerable<object[]> Table()
        {
            int rows = values.Keys.Max(k => k.Item1), columns = values.Keys.Max(k => k.Item2);
            for (int r = 1; r <= rows; r++)
                yield return Enumerable.Range(1, columns).Select(c => values.TryGetValue((r, c), out var value) ? value : null).ToArray();
        }

        public void PrintOutEx()
        {
            foreach (var row in Table()) Console.WriteLine(string.Join("\t", row));
        }
    }

    public class Range
    {
        private readonly Dictionary<(int, int), object> values;

        internal Range(Dictionary<(int, int), object> values) { this.values = values; }

        public dynamic this[object index] => new Range(values);

        /// <summary>
        /// Both getters return a Range over the whole sheet, not over the addressed cells as in
        /// Excel, so values can't be read back through them.
        /// </summary>
        public dynamic this[object row, object column]
        {
            get => new Range(values);
            set => values[((int)row, (int)column)] = value;
        }

        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public Borders Borders { get; } = new Borders();
        public Range EntireColumn => this;
        public Range EntireRow => this;
        public object WrapText { get; set; }
        public object VerticalAlignment { get; set; }
        public object HorizontalAlignment { get; set; }
        public object RowHeight { get; set; }
        public object ColumnWidth { get; set; }

        public void Merge() { }
        public void AutoFit() { }
    }

    public class Font
    {
        public object Size { get; set; }
        public object Bold { get; set; }
        private double color;
        public object Color { get => color; set => color = Convert.ToDouble(value); }
    }

    public class Interior
    {
        private double color;
        public object Color { get => color; set => color = Convert.ToDouble(value); }
    }

    public class Borders
    {
        public object LineStyle { get; set; }
        public object Weight { get; set; }
    }

    public class PageSetup
    {
        public XlPaperSize PaperSize { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double HeaderMargin { get; set; }
        public double FooterMargin { get; set; }
        public object Zoom { get; set; }
    }
}
