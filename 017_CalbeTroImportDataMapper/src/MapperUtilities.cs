using System;
using System.Text;

namespace CalbeTro.ImportDataMapper {
	static class MapperUtilities {

		private const String _letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private const int lettersInColumnArray = 26;

		/// <summary>
		/// Turns a 0-based column index into spreadsheet letters: 0 gives "A", 25 gives "Z", 26
		/// gives "AA" and 702 gives "AAA".
		/// </summary>
		public static string GetColumnLetter(int iIndex) {

			StringBuilder colLetter = new StringBuilder();
			int iStep = 0;
			int iSteps = lettersInColumnArray;

			// ONE more than 0-base number
			while (iIndex >= iSteps) {
				iStep++;    // need extra column name
				// iSteps becomes the first index that needs one more letter: 702 for three
				// letters, 17602 for four.
				iSteps = ((Convert.ToInt32(Math.Pow(lettersInColumnArray, iStep)) + 1) * lettersInColumnArray);
			}

			for (int idx = 0; idx <= iStep; idx++) {
				if (idx > 0) {
					// Every letter after the last one is shifted down by one. For example, 27
					// gives B, then (1-1)%26 gives A, so the result is "AB".
					colLetter.Insert(0, _letters[(iIndex - 1) % lettersInColumnArray]);
				} else {
					colLetter.Insert(0, _letters[(iIndex) % lettersInColumnArray]);
				}
				iIndex /= lettersInColumnArray;
			}

			return colLetter.ToString();
		}
	}
}
