using System;

namespace CalbeTro.Platform.Installation.Install.Interfaces
{
    /// <summary>
    /// An interface for logging
    /// </summary>
    public interface IInstallLogger
    {
        /// <summary>
        /// Log Information
        /// </summary>
        /// <param name="format">The format string of the message, this will be formatted by 'string.Format()'</param>
        /// <param name="args">The arguments to be applied by 'string.Format()' to build the message.</param>
        void Info(string format, params object[] args);

        /// <summary>
        /// Log Exceptions
        /// </summary>
        /// <param name="ex">the exception to log</param>
        /// <param name="format">The format string of the message, this will be formatted by 'string.Format()'</param>
        /// <param name="args">The arguments to be applied by 'string.Format()' to build the message.</param>
        void Exception(Exception ex, string format, params object[] args);
    }

}
