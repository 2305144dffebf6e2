using System.Collections.Generic;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// The platform logger under the name parts 010 and 036 use; forwards to DALRONOLogger.
	/// </summary>
	public static class SBDLogger
	{
		/// <summary>
		/// The getter reads DALRONOLogger on every call, so a level change there shows at once.
		/// </summary>
		public static bool IsErrorLogLevelEnabled { get { return DALRONOLogger.IsErrorLogLevelEnabled; } }
		/// <summary>
		/// Every member forwards with no logic of its own, so behaviour and threading are those of
		/// DALRONOLogger.
		/// </summary>
		public static void Log(LogLevel logLevel, string _strMessage) { DALRONOLogger.Log(logLevel, _strMessage); }
		public static void BeginNestedLog(string _strMessage) { DALRONOLogger.BeginNestedLog(_strMessage); }
		public static void EndNestedLog(string _strMessage) { DALRONOLogger.EndNestedLog(_strMessage); }
		public static void BeginNestedLogForDeveloper(string _strMessage) { DALRONOLogger.BeginNestedLogForDeveloper(_strMessage); }
		public static void EndNestedLogForDeveloper(string _strMessage) { DALRONOLogger.EndNestedLogForDeveloper(_strMessage); }
		public static void GetFileDependencies(LogLevel logLevel, string _strFileName, List<string> dependencies) { DALRONOLogger.GetFileDependencies(logLevel, _strFileName, dependencies); }
		public static void GetDotNetFileDependencies(LogLevel logLevel, string _strFileName, List<string> dependencies) { DALRONOLogger.GetDotNetFileDependencies(logLevel, _strFileName, dependencies); }
		public static string GetDllVersion(string _strFileName) { return DALRONOLogger.GetDllVersion(_strFileName); }
	}
}
