using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CalbeTro.ImportDataMapper {
	/// <summary>
	/// Read data from the input file.
	/// </summary>
	class CsvInputAdapter : InputAdapter {
		private StreamReader _reader;
		private Encoding _encoding;

		public override void OpenFile(string filename) {
			// Uses the system default encoding unless a byte-order mark in the file says
			// otherwise.
			_reader = new StreamReader(filename, Encoding.Default, true);
			_reader.Peek();
			_encoding = _reader.CurrentEncoding;
		}

		public override Encoding FileEncoding {
			get {
				return _encoding;
			}
		}

		/// <summary>
		/// Get the number of columns by reading a line and counting the columns.
		/// </summary>
		/// <returns>Returns the number of columns in the line</returns>
		public override int GetColumnCount() {
			// Consumes a line, so the reader moves past it; callers reopen the file before reading
			// data.
			List<String> inputFields = ReadLine();
			int cnt = inputFields.Count;

			return cnt;
		}

		/// <summary>
		/// Get the column names by reading the first row.
		/// </summary>
		/// <returns>Returns the list of column names from the File</returns>
		public override List<string> ReadHeaders() {
			return ReadLine();
		}

		/// <summary>
		/// Read a line and split the fields by a comma
		/// if the value contains a comma it will be contained by quotes
		/// </summary>
		/// <returns>Returns a list of the values 
		/// or null if no more data is to be read from the file</returns>
		public override List<string> ReadLine() {
			if (_reader == null)
				return null;

			string line;
			// Blank or whitespace-only lines are skipped entirely.
			do {
				line = _reader.ReadLine();
				if (line == null) {
					return null;
				}
			} while (line.Trim() == string.Empty);

			int length = line.Length;
			int i = 0;
			int start = 0;
			bool inQuote = false;

			List<String> fields = new List<string>();

			while (i < length) {
				//found a delimiter
				if (line[i] == ',' && !inQuote) {
					// Quotes are left in the field text; only the delimiter is removed.
					fields.Add(line.Substring(start, i - start));

					// skip this, now
					start = i = i + 1;
				} else {
					//Need to determine if it is start of quoted phrase or 
					//embedded quote
					if (line[i] == '"') {
						// Any quote opens a quoted run when not already inside one, even in the
						// middle of a field.
						if (inQuote == false) {
							inQuote = true;
						} else {
							//If we are in the last character, then we
							// have reached the end of the quote
							if (i != length - 1) {
								//If the next character is a comma then
								// we have reached the end of the quote
								if (line[i + 1] == ',') {
									inQuote = false;
								}
							} else {
								//but no more data
								inQuote = false;
							}
						}
					}
					i++;
				}
			}

			// The final field is always added, so "a,b," gives three fields, the last empty.
			fields.Add(line.Substring(start, i - start));
			return fields;
		}

		/// <summary>
		/// Close the opened file
		/// </summary>
		public override void CloseFile() {
			// Throws if no file is open.
			_reader.Close();
			_reader = null;
		}

		public override void FormatData(FieldMapping mapping) {
			//	Additional formatting for the file is not needed
		}
	}
}
