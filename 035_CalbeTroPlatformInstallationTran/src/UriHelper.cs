using System;
using System.IO;

using CalbeTroCommon;
using CalbeTro.Platform.DotNet;

namespace CalbeTro.Platform.Installation.Transfer
{
    //************************************************************************************
    /// <remarks>
    /// A class to help using URI's.
    /// </remarks>
    //************************************************************************************
    public class UriHelper
    {
        /// <summary>
        /// Static, so each failed call overwrites the message left by the previous one.
        /// </summary>
        private static string _strMessage = null; // Trace message holder.


        //********************************************************************************
        /// <remarks>
        /// Method to retrieve a file name from and Uniform Resource Identifier (URI).
        /// </remarks>
        //********************************************************************************
        public static string GetFilename(string strURI)
        {
            string sFilename = string.Empty;

            // A null, relative or malformed address throws here. AbsolutePath drops the query and
            // fragment, so a path ending in setup.exe followed by ?v=2 still gives setup.exe.
            try
            {
                // Parse string into URI.
                Uri    oSoftwareUpdateURI = new Uri(strURI);

                // Retrieve file information.
                FileInfo oFileInfo = new FileInfo(oSoftwareUpdateURI.AbsolutePath);

                // Return the name from the file information.
                sFilename = oFileInfo.Name;
            }
            catch (Exception oException)
            {
                // Rethrow the exception after logging.
                _strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.GetFileName: Exception: " + oException.Message;
                // Written to both logs before the same exception object goes back to the caller.
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.Logerror, _strMessage);
                throw oException;
            }

            // Reached only when no exception was thrown.
            return sFilename;
        } // GetFileName
   } // class UriHelper
} // namespace CalbeTro.Platform.Installation.Transfer
