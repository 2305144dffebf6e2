using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.Install.Interfaces;
using System;
using System.IO;

namespace CalbeTro.Platform.Installation.Install.Classes
{
    /// <summary>
    /// The install logger used for logging issues with software updates.
    /// </summary>
    public class InstallLogger : IInstallLogger
    {
        /// <summary>
        /// The file that this logger is writing to.
        /// </summary>
        private readonly FileInfo _logFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallLogger" /> class.
        /// </summary>
        /// <param name="filepath">The path to the log file.</param>
        public InstallLogger(string filepath)
        {
            _logFile = new FileInfo(filepath);
        }

        /// <summary>
        /// Appends a message to the log file.
        /// </summary>
        /// <param name="preamble">The preamble string to write in the log.</param>
        /// <param name="message">The message to write.</param>
        private void Write(string preamble, string message)
        {
            try
            {
                // The file is opened and closed for each entry, so nothing stays locked between
                // messages and each line is flushed when written.
                using (var wr = _logFile.AppendText())
                {
                    // Each line reads local time, then "|", the preamble ("I" or "E"), then ": "
                    // and the message.
                    wr.Write("{0}|{1}: ", DateTime.Now, preamble);
                    wr.WriteLine(message);
                }
            }
            catch (Exception ex)
            {
                // A failure to write the file is reported to the shared loggers instead, and any
                // error from those is dropped so logging never throws to the caller.
                try
                {
                    var msg = $"[{GetType().FullName}]::Write(string, string, params object[]) encountered {ex}";
                    ExceptionLogger.LogError(msg);
                    DALRONOLogger.Log(CalbeTroCommon.LogLevel.LogLevelError, msg);
                }
                catch
                {
                    //Ignore everything
                }
            }
        }

        /// <summary>
        /// Log Information
        /// </summary>
        /// <param name="format">The format string of the message, this will be formatted by 'string.Format()'</param>
        /// <param name="args">The arguments to be applied by 'string.Format()' to build the message.</param>
        public void Info(string format, params object[] args)
        {
            // Formatting happens outside Write's guard, so a format string that does not match its
            // arguments throws to the caller.
            var msg = string.Format(format, args);
            Write("I", msg);
            DALRONOLogger.Log(CalbeTroCommon.LogLevel.LogLevelInfo, msg);
        }

        /// <summary>
        /// Log Exceptions
        /// </summary>
        /// <param name="ex">the exception to log</param>
        /// <param name="format">The format string of the message, this will be formatted by 'string.Format()'</param>
        /// <param name="args">The arguments to be applied by 'string.Format()' to build the message.</param>
        public void Exception(Exception ex, string format, params object[] args)
        {
            var msg = string.Format(format, args);
            // Example: an IOException while "moving file a to b" gives "[System.IO.IOException]
            // while moving file a to b (message)".
            var fmt = string.Format("[{0}] while {1} ({2})", ex.GetType().FullName, msg, ex.Message);
            Write("E", fmt);
            // The full exception text with stack trace goes only to ExceptionLogger; the file and
            // DALRONOLogger get the one-line summary.
            ExceptionLogger.LogError(ex.ToString());
            DALRONOLogger.Log(CalbeTroCommon.LogLevel.LogLevelError, fmt);
        }
    }
}
