// Stand-in for Microsoft.Office.Interop.Excel: Excel itself and COM are not to be had here. It
// holds only the members that MainForm.WriteInExcel calls, keeps the cells in memory and writes
// them to a real .xlsx through MiniExcel on SaveAs.
using System.Collections.Generic;
using MiniExcelLibs;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    /// <summary>
    /// Holds Application's members: a class cannot declare a member of its own name.
    /// </summary>
    public abstract class _Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Application Application
        {
            get { return (Application)this; }
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
        }
    }

    public class Application : _Application
    {
    }

    public class Workbooks
    {
        public Workbook Add(object template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public object ActiveSheet
        {
            get { return sheet; }
        }

        /// <summary>
        /// Writes the sheet's cells row by row from A1, gaps left empty. Like Excel, a value that
        /// begins with an apostrophe is stored as text without it. An existing file is replaced,
        /// as Excel does with its alerts off.
        /// </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            var rows = new List<Dictionary<string, object>>();
            for (int r = 1; r <= sheet.Cells.RowCount; r++)
            {
                var row = new Dictionary<string, object>();
                for (int c = 1; c <= sheet.Cells.ColumnCount; c++)
                {
                    object value = sheet.Cells.Get(r, c);
                    string text = value as string;
                    if (text != null && text.StartsWith("'"))
                        value = text.Substring(1);
                    row[c.ToString()] = value;
                }
                rows.Add(row);
            }
            MiniExcel.SaveAs(filename.ToString(), rows, false, sheet.Name, ExcelType.XLSX, null, true);
        }

        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
        }
    }

    public class Worksheet
    {
        public Worksheet()
        {
            Name = "Sheet1";
            Cells = new Range();
        }

        public string Name { get; set; }

        public Range Cells { get; private set; }
    }

    /// <summary>
    /// The sheet's cells, addressed from 1 as in Excel.
    /// </summary>
    public class Range
    {
        private readonly Dictionary<long, object> values = new Dictionary<long, object>();

        internal int RowCount { get; private set; }

        internal int ColumnCount { get; private set; }

        public object this[object rowIndex, object columnIndex]
        {
            set
            {
                int row = System.Convert.ToInt32(rowIndex);
                int column = System.Convert.ToInt32(columnIndex);
                values[((long)row << 32) | (uint)column] = value;
                RowCount = System.Math.Max(RowCount, row);
                ColumnCount = System.Math.Max(ColumnCount, column);
            }
        }

        internal object Get(int row, int column)
        {
            object value;
            values.TryGetValue(((long)row << 32) | (uint)column, out value);
            return value;
        }
    }
}
