// Stand-in for Microsoft Excel (a host program reached through COM), which cannot run here.
// It holds only the members that FormPrice.export() calls. It keeps the values written to the
// cells, and when the application is made visible (where Excel would show the sheet to the user)
// it writes the sheet to excel_export.tsv in the working directory: one line a row, tab between cells.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108 }

    public enum XlLineStyle { xlContinuous = 1 }

    public class Application
    {
        public const string FileName = "excel_export.tsv";

        public Workbooks Workbooks { get; } = new Workbooks();

        public bool Visible
        {
            set
            {
                if (value && Workbooks.Last != null)
                    Workbooks.Last.ActiveSheet.Save(FileName);
            }
        }
    }

    public class Workbooks
    {
        public Workbook Last { get; private set; }

        public Workbook Add(object template = null)
        {
            return Last = new Workbook();
        }
    }

    public class Workbook
    {
        public Worksheet ActiveSheet { get; } = new Worksheet();
    }

    public class Worksheet
    {
        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int, int), object>();

        public Range Cells => new Range(this, 1, 1);
        public Range Range => Cells;
        public Range Columns => Cells;

        internal void Save(string path)
        {
            int rows = Values.Keys.Select(k => k.Row).DefaultIfEmpty(0).Max();
            int columns = Values.Keys.Select(k => k.Column).DefaultIfEmpty(0).Max();
            var text = new StringBuilder();
            for (int r = 1; r <= rows; r++)
            {
                text.Append(string.Join("\t", Enumerable.Range(1, columns).Select(c => Values.TryGetValue((r, c), out object v) ? v : "")));
                text.Append("\n");
            }
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
        }
    }

    public class Range
    {
        readonly Worksheet sheet;
        readonly int row, column;

        internal Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        // A range is known by its top left cell. Numbers: the cell at that row and column of this range;
        // two ranges: the block from the first to the second.
        public dynamic this[object first, object second]
        {
            get { return Cell(first, second); }
            set
            {
                Range cell = Cell(first, second);
                sheet.Values[(cell.row, cell.column)] = value;
            }
        }

        Range Cell(object first, object second)
        {
            return first as Range ?? new Range(sheet, row + (int)first - 1, column + (int)second - 1);
        }

        public Range Cells => this;
        public Range EntireColumn => this;
        public object VerticalAlignment { get; set; }
        public object HorizontalAlignment { get; set; }
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();

        public void AutoFit() { }
    }

    public class Interior { public object Color { get; set; } }

    public class Font
    {
        public object Color { get; set; }
        public object Bold { get; set; }
    }

    public class Borders { public object LineStyle { get; set; } }
}
