using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// Implements an event log writter for any exception that might occur.
	/// </summary>
	[ProgId("DALRONO.14.Platform.DotNet.ExceptionLogger")]
	[Guid("8A8227F1-1FA2-4DEC-953C-6F59FF9C0A2A")]
	[ComVisible(true)]
	public sealed class ExceptionLogger
	{
		static CLogger _loggerClass;
		static string strSource = "ExceptionLog";

		/// <summary>
		/// The logger object is created once per AppDomain, on first use of the class.
		/// </summary>
		static ExceptionLogger ()
		{
			_loggerClass = new CLoggerClass();
		}

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="strError">Error string to log on the Windows event log.</param>
		public static void LogError(string strError)
		{
			try
			{
				// If the logger does not support ILogger3 the cast throws InvalidCastException,
				// which is swallowed, so nothing is written.
				if (((ILogger3)_loggerClass).IsErrorLogLevelEnabled)
				{
					if (!EventLog.SourceExists(strSource))
					{
						// Creating a source needs administrative rights; the resulting exception
						// is swallowed below, so nothing is written.
						EventLog.CreateEventSource(strSource, strSource);
					}

					EventLog eventLog = new EventLog();
					if (eventLog != null)
					{
						eventLog.Source = strSource;
						eventLog.WriteEntry(strError, EventLogEntryType.Error);
						eventLog.Close();
					}
				}
			}
			catch (InvalidCastException)
			{
			}
			catch (System.Security.SecurityException)
			{
			}
		}
	}
}
