/*
 * Lists the sheet names of a workbook through Excel automation and records which sheet an import
 * should read. GetSheets borrows the shared application, opens the workbook and collects the
 * names. It then releases each COM object it acquired in its finally block and hands its use of
 * the application back to ExcelApplication. SelectSheet stores the chosen index in
 * InputAdapterFactory, which passes it on when it later creates the reader for that file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalbeTro.ImportDataMapper {
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Runtime.InteropServices;
	using System.Reflection;

	public class ExcelFileServices : IExcelFileServices {
		public IExcelWorkSheets GetSheets(String sourcefilename) {
			ExcelWorkSheets thisSheets = null;

			CalbeTro.ImportDataMapper.Excel.Application thisApplication = null;
			CalbeTro.ImportDataMapper.Excel._Application thisAppl = null;
			CalbeTro.ImportDataMapper.Excel.Workbooks thisWorkbooks = null;
			CalbeTro.ImportDataMapper.Excel.Workbook thisWorkbook = null;
			CalbeTro.ImportDataMapper.Excel.Sheets sheets = null;

			try {
				thisApplication = ExcelApplication.GetExcelApplication();

				if (thisApplication != null) {
					thisAppl = thisApplication;
				}

				if (thisAppl != null) {
					thisAppl.EnableEvents = false;
					thisWorkbooks = thisAppl.Workbooks;
				}

				if (thisWorkbooks != null) {
					// The empty catch swallows any exception, so a workbook that cannot be opened
					// or read makes the method return null rather than throw.
					thisWorkbook = thisWorkbooks._Open(sourcefilename, Type.Missing, true);
				}

				if (thisWorkbook != null) {
					sheets = thisWorkbook.Sheets;
				}

				if (sheets != null) {
					List<string> titles = new List<string>();

					Excel.Worksheet thisWorksheet = null;
					// Excel sheet collections start at 1. A sheet that is not a Worksheet has its
					// Name read through late binding.
					for (int iIndex = sheets.Count, idx = 1; idx <= iIndex; idx++) {
						object thisSheet = sheets[idx];
						thisWorksheet = thisSheet as Excel.Worksheet;
						titles.Add(thisWorksheet != null ? thisWorksheet.Name : (string)thisSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, thisSheet, null));
						Marshal.ReleaseComObject(thisSheet);
						thisWorksheet = null;
					}

					thisSheets = new ExcelWorkSheets(titles);
				}
			} catch (Exception) { }
			finally {
				if (sheets != null) {
					Marshal.ReleaseComObject(sheets);
					sheets = null;
				}

				if (thisWorkbook != null) {
					// The workbook is marked as saved before closing so that Excel does not treat
					// it as changed.
					thisWorkbook.Saved = true;
					Marshal.ReleaseComObject(thisWorkbook);
					thisWorkbook = null;
				}
				if (thisWorkbooks != null) {
					thisWorkbooks.Close();
					Marshal.ReleaseComObject(thisWorkbooks);
					thisWorkbooks = null;
				}

				if (thisAppl != null) {
					thisAppl = null;
				}

				if (thisApplication != null) {
					ExcelApplication.ReleaseApplication();
				}
			}

			return thisSheets;
		}

		public void SelectSheet(String sourcefilename, int iIndex) {
			if (sourcefilename != null) {
				InputAdapterFactory.SelectSheet(sourcefilename, iIndex);
			}
		}
	}
}
