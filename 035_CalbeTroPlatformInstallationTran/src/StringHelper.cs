using System;
using System.Text;


namespace CalbeTro.Platform.Installation.Transfer
{
    //************************************************************************************
    /// <remarks>
    /// A class to help converting strings to other formats.
    /// </remarks>
    //************************************************************************************
    public class StringHelper
    {
        //********************************************************************************
        /// <remarks>
        /// Format File Size, as shlwapi.dll's StrFormatByteSizeW does (managed: the DLL is Windows-only):
        /// "532 bytes", "1.50 KB", "15.2 MB", three significant digits.
        /// </remarks>
        //********************************************************************************
		public static string StrFormatByteSizeW(long qdw, StringBuilder pszBuf, uint uiBufSize)
		{
			string[] units = { "KB", "MB", "GB", "TB", "PB", "EB" };
			string text = qdw + " bytes";
			double value = qdw;
			for (int i = 0; qdw >= 1024 && i < units.Length && value >= 1024; i++)
			{
				value /= 1024;
				double scale = value < 10 ? 100 : value < 100 ? 10 : 1;
				text = (Math.Floor(value * scale) / scale).ToString(value < 10 ? "0.00" : value < 100 ? "0.0" : "0") + " " + units[i];
			}
			pszBuf.Clear().Append(text.Length < uiBufSize ? text : text.Substring(0, (int)uiBufSize - 1));
			return pszBuf.ToString();
		}

        //********************************************************************************
        /// <remarks>
        /// To friendly string from TimeInterval, as shlwapi.dll's StrFromTimeInterval does (managed):
        /// " 1 hr 2 min 5 sec", keeping the given number of significant digits.
        /// </remarks>
        //********************************************************************************
		public static Int32 StrFromTimeInterval(StringBuilder pszOut, UInt32 cchMax, UInt32 dwTimeMS, Int32 digits)
		{
			uint[] parts = { dwTimeMS / 3600000, dwTimeMS / 60000 % 60, dwTimeMS / 1000 % 60 };
			string[] names = { " hr", " min", " sec" };
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i] == 0 && (text.Length > 0 ? digits <= 0 : i < parts.Length - 1))
				{
					continue;
				}
				string number = parts[i].ToString();
				// Digits beyond the significant ones are shown as zeros.
				int keep = Math.Max(0, Math.Min(number.Length, digits));
				number = number.Substring(0, keep).PadRight(number.Length, '0');
				digits -= number.Length;
				text.Append(' ').Append(number).Append(names[i]);
			}
			pszOut.Clear().Append(text.Length < cchMax ? text.ToString() : text.ToString(0, (int)cchMax - 1));
			return pszOut.Length;
		}
		
        //********************************************************************************
        /// <remarks>
        /// To friendly string from Time Interval.
        /// </remarks>
        //********************************************************************************
		public static string FormatTimeInterval(double dTimeInterval)
		{
			// The text is cut to the 256 passed as the buffer size below.
			StringBuilder	strBuffer = new StringBuilder(256);
			// Input is seconds, scaled to milliseconds: 2.5 becomes 2500. Negative values, or more
			// than about 49.7 days, do not fit UInt32. The 8 caps the significant digits shown.
			StrFromTimeInterval(strBuffer, 256, (UInt32)Math.Round(1000 * dTimeInterval), 8);

            return strBuffer.ToString();
		} // FormatTimeInterval
		

        //********************************************************************************
        /// <remarks>
        /// To friendly string from Byte Size.
        /// </remarks>
        //********************************************************************************
		public static string FormatByteSize(double dByteSize)
		{
			StringBuilder	strBuffer = new StringBuilder(256);
			// Rounded to whole bytes first, so 1536.4 is passed as 1536.
			StrFormatByteSizeW((long)Math.Round(dByteSize), strBuffer, 256);

            // The text is read from the buffer the call filled.
            return strBuffer.ToString();
		} // FormatByteSize
    } // class StringHelper
} // namespace CalbeTro.Platform.Installation.Transfer
