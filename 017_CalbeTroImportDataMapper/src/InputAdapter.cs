/*
 * Contract for reading an import file: call OpenFile, then ReadHeaders or ReadLine until it
 * returns null, then CloseFile. FormatData adjusts one mapped value.
 */
using System.Collections.Generic;
using System.Text;

namespace CalbeTro.ImportDataMapper {
	abstract class InputAdapter {
		public abstract void OpenFile(string filename);
		public abstract Encoding FileEncoding {
			get;
		}
		public abstract int GetColumnCount();
		public abstract List<string> ReadHeaders();
		public abstract List<string> ReadLine();
		public abstract void CloseFile();
		public abstract void FormatData(FieldMapping mapping);
	}
}
