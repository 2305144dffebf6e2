using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CalbeTro.ImportDataMapper {
	class CsvOutputAdapter : OutputAdapter {
		private StreamWriter _writer;
		private StringBuilder _outputLine;
		/// <summary>
		/// Legacy output writes every template column, empty where not mapped.
		/// </summary>
		private Boolean _legacyImport;	// When true, output all columns and ignore mapped flag

		internal CsvOutputAdapter(Boolean legacyImport) {
			_legacyImport = legacyImport;
		}

		private StringBuilder OutputLine {
			get {
				if (_outputLine == null) {
					_outputLine = new StringBuilder();
				}

				return _outputLine;
			}
		}

		public override void OpenFile(string fileName, Encoding encoding) {
			_writer = new StreamWriter(fileName, false, encoding);
		}

		public override void WriteHeaders(List<FieldMapping> Mappings) {
			// clear contents
			OutputLine.Remove(0, OutputLine.Length);
			Boolean firstOutputField = false;

			foreach (FieldMapping mapping in Mappings) {
				if (_legacyImport || mapping.IsMapped) {
					if (firstOutputField) {
						OutputLine.Append(",");
					}
					OutputLine.Append(mapping.DestinationField);
					firstOutputField = true;
				}
			}

			// The write method adds the environment line end
			_writer.WriteLine(OutputLine.ToString());
		}

		public override void WriteLine(List<FieldMapping> Mappings) {
			// clear contents
			OutputLine.Remove(0, OutputLine.Length);
			Boolean firstOutputField = false;
			String sourceField;

			foreach (FieldMapping mapping in Mappings) {
				if (_legacyImport || mapping.IsMapped) {
					if (firstOutputField) {
						OutputLine.Append(",");
					}
					sourceField = "";
					// Unmapped columns written in legacy mode are always empty, even when they
					// have a default.
					if (mapping.IsMapped) {
						sourceField = mapping.FieldData;
						if (String.IsNullOrEmpty(sourceField)) {
							// An empty or missing value falls back to the template default.
							sourceField = mapping.FieldDefault;
						}
					}
					OutputLine.Append(sourceField);

					firstOutputField = true;
				}
			}

			// The line must not end with a separator when the last value is empty
			if (OutputLine.ToString().EndsWith(",")) {
				// A trailing comma would mean a last empty field, so an empty quoted value is
				// written instead.
				OutputLine.Append("\"\"");
			}

			// The write method adds the environment line end
			_writer.WriteLine(OutputLine.ToString());
		}

		public override void CloseFile() {
			_writer.Close();
		}
	}
}
