using System;
using System.Runtime.InteropServices;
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
        /// Format File Size (Marshalled c++ shlwapi.dll imported function)
        /// </remarks>
        //********************************************************************************
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
		public static extern string StrFormatByteSizeW(long qdw, StringBuilder pszBuf, uint uiBufSize);

        //********************************************************************************
        /// <remarks>
        /// To friendly string from TimeInterval (Marshalled c++ shlwapi.dll imported function).
        /// </remarks>
        //********************************************************************************
		[DllImport("shlwapi.dll")]
		public static extern Int32	StrFromTimeInterval(StringBuilder pszOut, UInt32 cchMax, UInt32 dwTimeMS, Int32 digits);
		

        //********************************************************************************
        /// <remarks>
        /// To friendly string from Time Interval.
        /// </remarks>
        //********************************************************************************
		public static string FormatTimeInterval(double dTimeInterval)
		{
			// Capacity must equal the 256 passed as the buffer size below, or the native call may
			// write past the builder.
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

            // The text is read from the buffer the native call filled.
            return strBuffer.ToString();
		} // FormatByteSize
    } // class StringHelper
} // namespace CalbeTro.Platform.Installation.Transfer
