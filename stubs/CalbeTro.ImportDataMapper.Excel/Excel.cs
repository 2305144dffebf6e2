// Stand-in for Excel automation: the Excel interop types 017 embeds under CalbeTro.ImportDataMapper.Excel
// (Application, Workbooks, Workbook, Sheets, Worksheet, Range and the Xl* enums), only the members 017 uses.
// Excel cannot run here, so a workbook (.xls or .xlsx) is read whole through ExcelDataReader when opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ExcelDataReader;

namespace CalbeTro.ImportDataMapper.Excel
{
    public interface _Application
    {
        bool EnableEvents { get; set; }
        Workbooks Workbooks { get; }
    }

    public class Application : _Application
    {
        readonly Workbooks _workbooks = new Workbooks();

        public bool EnableEvents { get; set; }

        public Workbooks Workbooks => _workbooks;
    }

    public class Workbooks
    {
        readonly List<Workbook> _open = new List<Workbook>();

        /// <summary>Opens a workbook (always read-only here) and reads every sheet's cells.</summary>
        public Workbook _Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null)
        {
            var sheets = new List<Worksheet>();
            using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows));
                } while (reader.NextResult());
            }
            var workbook = new Workbook(new Sheets(sheets));
            _open.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            _open.Clear();
        }
    }

    public class Workbook
    {
        internal Workbook(Sheets sheets)
        {
            Sheets = sheets;
        }

        public Sheets Sheets { get; }

        public bool Saved { get; set; }
    }

    public class Sheets
    {
        readonly List<Worksheet> _sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            _sheets = sheets;
        }

        public int Count => _sheets.Count;

        /// <summary>One-based, as in Excel; an index past the sheets fails as Excel's does (DISP_E_BADINDEX).</summary>
        public object this[int Index]
        {
            get
            {
                if (Index < 1 || Index > _sheets.Count)
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return _sheets[Index - 1];
            }
        }
    }

    public class Worksheet
    {
        readonly List<object[]> _rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            _rows = rows;
        }

        public string Name { get; }

        /// <summary>The smallest block holding every non-empty cell (A1 alone when the sheet is empty).</summary>
        public Range UsedRange
        {
            get
            {
                int top = 0, left = 0, bottom = 0, right = 0;
                for (int r = 0; r < _rows.Count; r++)
                    for (int c = 0; c < _rows[r].Length; c++)
                        if (_rows[r][c] != null)
                        {
                            top = top == 0 ? r + 1 : top;
                            left = left == 0 ? c + 1 : Math.Min(left, c + 1);
                            bottom = r + 1;
                            right = Math.Max(right, c + 1);
                        }
                if (top == 0)
                    return new Range(this, 1, 1, 1, 1, false);
                return new Range(this, top, left, bottom, right, false);
            }
        }

        /// <summary>The block between two A1-style cell addresses.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            ParseAddress(Cell1.ToString(), out int row1, out int col1);
            int row2 = row1, col2 = col1;
            if (Cell2 != null)
                ParseAddress(Cell2.ToString(), out row2, out col2);
            return new Range(this, Math.Min(row1, row2), Math.Min(col1, col2), Math.Max(row1, row2), Math.Max(col1, col2), false);
        }

        internal object Cell(int row, int column)
        {
            if (row <= _rows.Count && column <= _rows[row - 1].Length)
                return _rows[row - 1][column - 1];
            return null;
        }

        static void ParseAddress(string address, out int row, out int column)
        {
            address = address.Replace("$", "").ToUpperInvariant();
            int i = 0;
            column = 0;
            while (i < address.Length && address[i] >= 'A' && address[i] <= 'Z')
                column = column * 26 + (address[i++] - 'A' + 1);
            if (column == 0 || !int.TryParse(address.Substring(i), out row) || row < 1)
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
        }
    }

    public class Range
    {
        readonly Worksheet _sheet;
        readonly int _top, _left, _bottom, _right;
        readonly bool _columns;

        internal Range(Worksheet sheet, int top, int left, int bottom, int right, bool columns)
        {
            _sheet = sheet;
            _top = top;
            _left = left;
            _bottom = bottom;
            _right = right;
            _columns = columns;
        }

        /// <summary>The block's first column, counted from 1 at column A.</summary>
        public int Column => _left;

        /// <summary>The same block seen as a collection of columns.</summary>
        public Range Columns => new Range(_sheet, _top, _left, _bottom, _right, true);

        /// <summary>Cells in the block, or columns for a Columns collection.</summary>
        public int Count => _columns ? _right - _left + 1 : (_bottom - _top + 1) * (_right - _left + 1);

        /// <summary>One cell's value, or a 1-based [row, column] array for a block; dates as DateTime.</summary>
        public object Value => Values(false);

        /// <summary>As Value, but dates as their serial number (a double).</summary>
        public object Value2 => Values(true);

        object Values(bool serialDates)
        {
            if (_top == _bottom && _left == _right)
                return CellValue(_top, _left, serialDates);
            var values = Array.CreateInstance(typeof(object), new[] { _bottom - _top + 1, _right - _left + 1 }, new[] { 1, 1 });
            for (int r = _top; r <= _bottom; r++)
                for (int c = _left; c <= _right; c++)
                    values.SetValue(CellValue(r, c, serialDates), r - _top + 1, c - _left + 1);
            return values;
        }

        object CellValue(int row, int column, bool serialDates)
        {
            object value = _sheet.Cell(row, column);
            if (serialDates && value is DateTime date)
                return date.ToOADate();
            return value;
        }
    }

    public enum XlCreator
    {
    }

    public enum XlDirection
    {
    }

    public enum XlPageBreak
    {
    }

    public enum XlPageBreakExtent
    {
    }
}
