/*
 * Every call returns a CSV writer and passes on the legacy-import flag.
 */
using System;

namespace CalbeTro.ImportDataMapper {
	class OutputAdapterFactory {
		public static OutputAdapter GetOutputAdapter(string sourceFilename, Boolean legacyImport) {
			return new CsvOutputAdapter(legacyImport);
		}
	}
}
