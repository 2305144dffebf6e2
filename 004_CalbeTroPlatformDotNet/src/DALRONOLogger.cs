using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// This class is a stub that implements Platform Specific .NET DALRONO Logger.
	/// </summary>
	[ComVisible(true)]
	[ProgId("DALRONO.14.Platform.DotNet.DALRONOLogger")]
	[Guid("80671E2B-B1AA-46C2-9683-07E6E0324751")]
	public sealed class DALRONOLogger
	{
		/// <summary>
		/// Shared by every static method below; created once in the static constructor.
		/// </summary>
		internal static readonly CLogger _loggerClass;

		static DALRONOLogger ()
		{
			_loggerClass = new CLoggerClass();
		}

        /// <summary>
        /// Code check to determine if the Error Log Level is enabled
        /// </summary>
        public static bool IsErrorLogLevelEnabled
        {
            get
            {
                // A logger without ILogger3 reports the error level as disabled instead of
                // throwing.
                try
                {
                    return ((ILogger3)_loggerClass).IsErrorLogLevelEnabled;
                }
                catch (InvalidCastException)
                {
                    return false;
                }
            }
        }

		/// <summary>
		/// Begins a new Log Operation.
		/// </summary>
		public static void BeginNestedLog(string _strMessage)
		{
			try
			{
				((ILogger3)_loggerClass).BeginNestedLog(ref _strMessage);
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Ends the current Log Operation.
		/// </summary>
		public static void EndNestedLog(string _strMessage)
		{
			try
			{
			((ILogger3)_loggerClass).EndNestedLog(ref _strMessage);
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Logs a message on the current debug output window/buffer.
		/// </summary>
		public static void Log(LogLevel logLevel, string _strMessage)
		{
			// Logging failures caused by a missing ILogger3 are silently dropped so callers never
			// fail because of logging.
			try
			{
				((ILogger3)_loggerClass).Log(logLevel, ref _strMessage);
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Begins a new Log Operation with Developer messages.
		/// </summary>
		public static void BeginNestedLogForDeveloper(string _strMessage)
		{
			try
			{
				((ILogger3)_loggerClass).BeginNestedLogForDeveloper(ref _strMessage);
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Ends the current Log Operation with Strings.
		/// </summary>
		public static void EndNestedLogForDeveloper(string _strMessage)
		{
			try
			{
				((ILogger3)_loggerClass).EndNestedLogForDeveloper(ref _strMessage);
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Retrieves the dependency list of files for the specified file 
		/// </summary>
		public static void GetFileDependencies(LogLevel logLevel, string _strFileName, List<string> dependencies)
		{
			try
			{
				// A list created here is local to this method, so results are lost; callers must
				// pass a list to receive them.
				if (dependencies == null)
				{
					dependencies = new List<string>();
				}

				// A null returned array would throw NullReferenceException in the loop, which is
				// not caught.
				Array value = ((ILogger3)_loggerClass).GetDependencies(logLevel, ref _strFileName);

				foreach (object file in value)
				{
					dependencies.Add(file.ToString());
				}
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Retrieves the dependency list of .NET files for the specified file 
		/// </summary>
		public static void GetDotNetFileDependencies(LogLevel logLevel, string _strFileName, List<string> dependencies)
		{
			try
			{
				if (dependencies == null)
				{
					dependencies = new List<string>();
				}

				Array value = ((ILogger3)_loggerClass).GetDotNetDependencies(logLevel, ref _strFileName);

				foreach (object file in value)
				{
					dependencies.Add(file.ToString());
				}
			}
			catch (InvalidCastException)
			{
			}
		}

		/// <summary>
		/// Retrieves the Product Version of the file 
		/// </summary>
		public static string GetDllVersion(string _strFileName)
		{
			try
			{
				return ((ILogger3)_loggerClass).GetDllVersion(ref _strFileName);
			}
			catch (InvalidCastException)
			{
				// An empty string means the version could not be obtained.
				return string.Empty;
			}
		}
	}
}
