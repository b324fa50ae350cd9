// Stands in for Microsoft Office's Excel interop (Microsoft.Office.Interop.Excel, driving Excel over
// COM), which a machine without Office lacks: only the types and members ExportFileTool calls. The
// cells are held in memory and Workbook.SaveAs writes them to the named file as tab-separated text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlExcel7 = 39 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>The cells of the active sheet: the one of the last workbook added.</summary>
        public Range Cells { get { return Workbooks.Last.Sheet.Cells; } }

        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        internal Workbook Last;

        public Workbook Add(object template)
        {
            return Last = new Workbook();
        }

        public void Close() { }
    }

    public class Workbook
    {
        internal Worksheet Sheet = new Worksheet();

        public object ActiveSheet { get { return Sheet; } }

        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            Dictionary<Tuple<int, int>, string> values = Sheet.Cells.Values;
            int rows = values.Keys.Max(k => k.Item1), columns = values.Keys.Max(k => k.Item2);
            File.WriteAllLines((string)filename, Enumerable.Range(1, rows).Select(r => string.Join("\t",
                Enumerable.Range(1, columns).Select(c => values.TryGetValue(Tuple.Create(r, c), out string v) ? v : ""))));
        }

        public void Close(object saveChanges, object filename, object routeWorkbook) { }
    }

    public class Worksheet
    {
        public Range Cells { get; } = new Range();

        public Range Columns { get { return Cells; } }
    }

    public class Range
    {
        internal Dictionary<Tuple<int, int>, string> Values = new Dictionary<Tuple<int, int>, string>();

        /// <summary>A leading apostrophe only marks the value as text, as in Excel.</summary>
        public object this[object row, object column]
        {
            set
            {
                string text = Convert.ToString(value);
                Values[Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column))] = text.StartsWith("'") ? text.Substring(1) : text;
            }
        }

        public Range EntireColumn { get { return this; } }

        public object AutoFit() { return true; }
    }
}
