/*
 * Writes objects to XML files and reads them back with XmlSerializer. Failures are logged to
 * ExceptionLogger and SBDLogger and printed to the console, not rethrown. A failed write therefore
 * returns silently, and a failed or missing read returns null. The static _strMessage holds the
 * last message built by either method.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using CalbeTro.Platform.DotNet;

namespace CalbeTro.Platform.Common
{
    public class XmlSerialisationHelper
    {
        private static string _strMessage;

        public static void SerialiseObject(string strPath, object oObject, Type oType)
        {
            FileStream oFileStream = null;
            try
            {
                // Serializing into memory first means a serialization error is raised before the
                // file is opened, leaving any existing file untouched.
                XmlSerializer oSerializer = new XmlSerializer(oType);
                MemoryStream oMemoryStream = new MemoryStream();
                oSerializer.Serialize(oMemoryStream, oObject);

                try
                {
                    // CreateNew throws IOException when the file already exists; that is logged as
                    // an error and the file is then reopened with Truncate to overwrite it. If
                    // Truncate also fails, the outer catch logs it.
                    oFileStream = File.Open(strPath, System.IO.FileMode.CreateNew);
                }
                catch (IOException oException)
                {
                    _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.SerialiseObject: File.Open, Exception: " + oException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    SBDLogger.Log(CalbeTroCommon.LogLevel.LogLevelError, _strMessage);
                    oFileStream = File.Open(strPath, System.IO.FileMode.Truncate);
                }

                // WriteTo copies the whole memory buffer whatever the stream's position.
                oMemoryStream.WriteTo(oFileStream);
            }
            catch (Exception oException)
            {
                _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.SerialiseObject: oSerializer.Serialize, Exception: " + oException.Message;
                ExceptionLogger.LogError(_strMessage);
                SBDLogger.Log(CalbeTroCommon.LogLevel.LogLevelError, _strMessage);
                Console.WriteLine(oException.Message);
            }
            finally
            {
                // The file is closed on both success and failure.
                if (oFileStream != null)
                {
                    oFileStream.Close();
                }
            }
        }

        public static object DeserialiseObject(string strPath, Type oType)
        {
            object oObject = null;
            FileStream oFileStream = null;
            try
            {
                // A missing file is not an error: null is returned and nothing is logged.
                if (File.Exists(strPath))
                {
                    oFileStream = new FileStream(strPath, FileMode.Open);
                    XmlSerializer oXmlSerializer = new XmlSerializer(oType);
                    oObject = oXmlSerializer.Deserialize(oFileStream);
                }
            }
            catch (Exception oException)
            {
                _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.DeserialiseObject: oXmlSerializer.Deserialize, Exception: " + oException.Message;
                ExceptionLogger.LogError(_strMessage);
                SBDLogger.Log(CalbeTroCommon.LogLevel.LogLevelError, _strMessage);
                Console.WriteLine(oException.Message);
            }
            finally
            {
                if (oFileStream != null)
                {
                    oFileStream.Close();
                }
            }
            return oObject;
        }
    }
}
