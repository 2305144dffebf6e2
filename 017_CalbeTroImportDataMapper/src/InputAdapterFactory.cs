/*
 * Chooses an input reader from the file extension and remembers, per file name, which workbook
 * sheet to read. The remembered indexes are static and shared by every caller.
 */
using System;
using System.Collections.Generic;

namespace CalbeTro.ImportDataMapper {
	class InputAdapterFactory {
		private static Dictionary<String, int> _sourcefiles;

		private static Dictionary<String, int> SourceList {
			get {
				if (_sourcefiles == null) {
					_sourcefiles = new Dictionary<String, int>();
				}

				return _sourcefiles;
			}
		}

		public static InputAdapter GetInputAdapter(string sourceFilename) {
			string fileTypeInfo = sourceFilename.Substring(sourceFilename.LastIndexOf('.'));
			// Lowercasing lets a name such as "Report.XLSX" match the ".xlsx" case.
			fileTypeInfo = fileTypeInfo.ToLower();

			switch (fileTypeInfo) {
				case ".xlsx":
				case ".xls":
					// Sheet 1 is used unless SelectSheet stored another index for this exact,
					// case-sensitive file name.
					int iIndex = 1;
					
					if (SourceList.ContainsKey(sourceFilename)) {
						SourceList.TryGetValue(sourceFilename, out iIndex);
					}

					return new XlsInputAdapter(iIndex);
				case ".csv":
					return new CsvInputAdapter();
				default:
					break;
			}

			// Any other extension gives null.
			return null;
		}

		public static void SelectSheet(string sourceFilename, int iIndex) {
			
			if (SourceList.ContainsKey(sourceFilename)) {
				SourceList.Remove(sourceFilename);
			}

			SourceList.Add(sourceFilename, iIndex);
		}
	}
}
