/*
 * Reads one sheet of an Excel workbook through Excel's COM objects and returns each row as a list
 * of strings shaped like CSV fields. OpenFile must run first: it fetches the application,
 * workbooks, workbook, sheets and chosen sheet into fields, and counts the columns that
 * ReadHeaders and ReadLine span. CloseFile releases those objects in reverse order and resets the
 * row state. Each temporary Range is released right after use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Excel = CalbeTro.ImportDataMapper.Excel;

namespace CalbeTro.ImportDataMapper
{
    internal class XlsInputAdapter : InputAdapter
    {
        /// <summary>
        /// This field and _application hold the same object through different interfaces; only this
        /// one is handed back to ExcelApplication when closing, and the other is merely cleared.
        /// </summary>
        private Excel.Application _excelApplication;
        private Excel._Application _application;
        private Excel.Workbooks _workBooks;
        private Excel.Workbook _workBook;
        private Excel.Sheets _workSheets;
        private Excel.Worksheet _workSheet;
        /// <summary>
        /// The 1-based row that the next ReadLine reads; OpenFile sets it to 1 and CloseFile sets
        /// it to 0.
        /// </summary>
        private int _rowIndex;
        private int _columnCount;
        /// <summary>
        /// Index of the last used column counted from column A, as the used range can start past
        /// column A; each intermediate Range is released at once so Excel holds no stray references.
        /// </summary>
        private int CountColumns()
        {
            int count = 0;
            if (_workSheet != null)
            {
                Excel.Range usedWorkSheet = _workSheet.UsedRange;
                Excel.Range usedColumns = usedWorkSheet.Columns;
                // For example, a used range starting at column C (3) and spanning 4 columns gives
                // 3 + 4 - 1 = 6, the index of column F.
                count = usedWorkSheet.Column + usedColumns.Count - 1;
                Marshal.ReleaseComObject(usedColumns);
                Marshal.ReleaseComObject(usedWorkSheet);
            }
            return count;
        }
        /// <summary>
        /// Position in the workbook's Sheets collection, which counts from 1; the constructor
        /// always overwrites the initial value.
        /// </summary>
        private int _worksheetIndex = 1;

        internal XlsInputAdapter(int selectedSheet)
        {
            this._worksheetIndex = selectedSheet;
        }

        public override void OpenFile(String filename)
        {
            // Each step runs only when the previous one produced an object; a failed step leaves
            // the later fields null, and the reads then return null.
            this._excelApplication = ExcelApplication.GetExcelApplication();

            if (this._excelApplication != null)
            {
                this._application = _excelApplication;
            }
            if (this._application != null)
            {
                this._workBooks = _application.Workbooks;
            }
            if (this._workBooks != null)
            {
                this._application.EnableEvents = false; // Turn off Excel events while the file is open
                // The third argument opens the workbook read-only; every other optional parameter
                // is left at Excel's default through Type.Missing.
                this._workBook = _workBooks._Open(filename, Type.Missing, true,
                                                  Type.Missing, Type.Missing, Type.Missing,
                                                  Type.Missing, Type.Missing, Type.Missing,
                                                  Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            if (this._workBook != null)
            {
                this._workSheets = _workBook.Sheets;
            }
            if (this._workSheets != null)
            {
                // The cast yields null when the chosen sheet is not a worksheet, which leaves the
                // row and column state unset.
                this._workSheet = _workSheets[_worksheetIndex] as Excel.Worksheet;
                if (this._workSheet != null)
                {
                    this._rowIndex = 1;
                    this._columnCount = CountColumns();
                }
            }
        }

        public override Encoding FileEncoding
        {
            get
            {
                return Encoding.Default;
            }
        }

        public override int GetColumnCount()
        {
            return this._columnCount;
        }

        public override List<String> ReadHeaders()
        {
            List<String> line = null;

            if (_workSheet != null)
            {
                line = new List<string>();
                // Reads row 1 across the counted columns without moving _rowIndex, so the first
                // ReadLine still returns row 1, headers included.
                Excel.Range currentRow = _workSheet.get_Range("A1", MapperUtilities.GetColumnLetter(_columnCount - 1) + "1");
                // A one-cell range gives Value2 as a single value, not an array, so it is wrapped;
                // Value2 also returns dates as numbers, not DateTime.
                Array rangeValues = currentRow.Value2 as Array ?? new object[] { currentRow.Value2 };
                if (rangeValues != null)
                {
                    foreach (object data in rangeValues)
                    {
                        if (data != null)
                        {
                            line.Add(data.ToString());
                        }
                        else
                        {
                            line.Add(null);
                        }
                    }
                }
                Marshal.ReleaseComObject(currentRow);
            }
            return line;
        }

        public override List<String> ReadLine()
        {
            List<String> values = null;
            if (_workSheet != null)
            {
                bool hasValue = false;
                values = new List<string>();
                Excel.Range currentRow = _workSheet.get_Range("A" + _rowIndex.ToString(), MapperUtilities.GetColumnLetter(_columnCount - 1) + _rowIndex.ToString());

                Array rangeValues = currentRow.Value as Array; // Can return an array or a string

                if (rangeValues == null)
                {
                    // A one-cell row comes back as a scalar, so a one-element array holds it.
                    rangeValues = Array.CreateInstance(typeof(object), 1);
                    // The scalar is kept as is, so numbers and dates survive.
                    rangeValues.SetValue(currentRow.Value, 0);
                }
                if (rangeValues != null)
                {
                    foreach(object data in rangeValues)
                    {
                        if (data != null)
                        {
                            // Dates, which Value returns as DateTime, are written in the current
                            // culture's format and never quoted.
                            if (data.GetType() == typeof(DateTime))
                            {
                                values.Add(data.ToString());
                            }
                            else
                            {
                                string result = data.ToString();

                                // replace "\"" with "\"\""
                                result = result.Replace("\"", "\"\"");

                                // For example, He said "hi" becomes "He said ""hi""" and a,b
                                // becomes "a,b"; text without commas or quotes is left bare.
                                if (result.IndexOf(',') >= 0 ||
                                    result.IndexOf('"') >= 0)
                                {
                                    result = string.Format("\"{0}\"", result);
                                }
                                values.Add(result);
                            }
                            hasValue = true;
                        }
                        else
                        {
                            values.Add(null);
                        }
                    }
                }

                Marshal.ReleaseComObject(currentRow);

                // A row whose cells are all empty returns null instead of a list of nulls, and
                // _rowIndex still moves past it.
                if (!hasValue)
                    values = null;

                _rowIndex++;
            }

            return values;
        }

        public override void CloseFile()
        {
            if (this._workSheet != null)
            {
                Marshal.ReleaseComObject(_workSheet);
                this._workSheet = null;
            }
            if (this._workSheets != null)
            {
                Marshal.ReleaseComObject(_workSheets);
                this._workSheets = null;
            }
            if (this._workBook != null)
            {
                // Marking the workbook saved keeps Excel from asking to save changes when the
                // collection is closed below.
                _workBook.Saved = true;
                Marshal.ReleaseComObject(this._workBook);
                this._workBook = null;
            }
            if (this._workBooks != null)
            {
                // Closes every workbook open in that Excel instance, not only the one opened here.
                _workBooks.Close();
                Marshal.ReleaseComObject(this._workBooks);
                this._workBooks = null;
            }
            if (this._application != null)
            {
                // Not released on its own because it is the same object as _excelApplication,
                // which is handed back just below through ExcelApplication.
                this._application = null;
            }
            if (this._excelApplication != null)
            {
                ExcelApplication.ReleaseApplication();
                this._excelApplication = null;
            }

            _rowIndex = 0;
            _columnCount = 0;
        }

        public override void FormatData(FieldMapping mapping)
        {
            if (mapping.FieldDataType == DataType.Date &&
                !string.IsNullOrEmpty(mapping.FieldData))
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // unreadable text; any time part is dropped.
                mapping.FieldData = Convert.ToDateTime(mapping.FieldData).ToShortDateString();
            }
        }
    }
}
