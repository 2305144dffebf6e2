/*
 * Contract for writing the mapped result: OpenFile, then WriteHeaders once, WriteLine for each
 * input row, and finally CloseFile.
 */
using System.Collections.Generic;
using System.Text;

namespace CalbeTro.ImportDataMapper {
	abstract class OutputAdapter {
		public abstract void OpenFile(string fileName, Encoding encoding);
		public abstract void WriteHeaders(List<FieldMapping> Mappings);
		public abstract void WriteLine(List<FieldMapping> Mappings);
		public abstract void CloseFile();
	}
}
