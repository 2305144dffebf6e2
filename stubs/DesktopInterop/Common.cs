// Stands in for the desktop's common COM library (CalbeTroCommon): the logger, which writes a log file
// (DESKTOP_LOG_FILE, else Desktop.log beside the program), and the byte stream handed to the image service.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTroCommon
{
    /// <summary>Log levels; every spelling the parts use is a member.</summary>
    public enum LogLevel
    {
        LogLevel_FatalError = 1,
        LOGLEVEL_FATAL = 1,
        LOG_CRITICAL = 1,
        LogLevel_Error = 2,
        LL_ERROR = 2,
        LogLevelError = 2,
        Logerror = 2,
        Error = 2,
        LogLevel_Info = 3,
        LogLevelInfo = 3,
        LOG_INFORM = 3,
        Info = 3,
        LogLevel_Developer = 4,
        LOG_DEVELOPER = 4,
        LogLevel_SoftwareUpdate = 5,
        SoftwareUpdate = 5,
    }

    public interface ILogger3
    {
        bool IsErrorLogLevelEnabled { get; }
        void Log(LogLevel Level, ref string Message);
        void BeginNestedLog(ref string Message);
        void EndNestedLog(ref string Message);
        void BeginNestedLogForDeveloper(ref string Message);
        void EndNestedLogForDeveloper(ref string Message);
        Array GetDependencies(LogLevel Level, ref string FileName);
        Array GetDotNetDependencies(LogLevel Level, ref string FileName);
        string GetDllVersion(ref string FileName);
    }

    public interface CLogger
    {
    }

    public class CLoggerClass : CLogger, ILogger3
    {
        private static readonly object _lock = new object();
        private static int _depth;

        public static string FileName
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("DESKTOP_LOG_FILE");
                return string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Desktop.log") : file;
            }
        }

        public bool IsErrorLogLevelEnabled
        {
            get { return true; }
        }

        private static void Write(string level, string message, int change)
        {
            lock (_lock)
            {
                if (change < 0 && _depth > 0) _depth--;
                File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-9} {2}{3}{4}", DateTime.Now, level, new string(' ', 2 * _depth), message, Environment.NewLine));
                if (change > 0) _depth++;
            }
        }

        public void Log(LogLevel Level, ref string Message) { Write(Level.ToString(), Message, 0); }
        public void BeginNestedLog(ref string Message) { Write("Begin", Message, 1); }
        public void EndNestedLog(ref string Message) { Write("End", Message, -1); }
        public void BeginNestedLogForDeveloper(ref string Message) { Write("BeginDev", Message, 1); }
        public void EndNestedLogForDeveloper(ref string Message) { Write("EndDev", Message, -1); }

        /// <summary>The assemblies a .NET file references (a native file gives none).</summary>
        public Array GetDotNetDependencies(LogLevel Level, ref string FileName)
        {
            List<string> names = new List<string>();
            try
            {
                foreach (AssemblyName name in Assembly.ReflectionOnlyLoadFrom(FileName).GetReferencedAssemblies())
                    names.Add(name.FullName);
            }
            catch (Exception e)
            {
                Write(Level.ToString(), "GetDotNetDependencies " + FileName + ": " + e.Message, 0);
            }
            return names.ToArray();
        }

        public Array GetDependencies(LogLevel Level, ref string FileName)
        {
            return GetDotNetDependencies(Level, ref FileName);
        }

        public string GetDllVersion(ref string FileName)
        {
            return File.Exists(FileName) ? FileVersionInfo.GetVersionInfo(FileName).ProductVersion ?? string.Empty : string.Empty;
        }
    }

    /// <summary>A stream of bytes held in memory.</summary>
    public class CSimpleByteStream : IStream
    {
        public byte[] Data { get; set; }
    }

    public class CSimpleByteStreamClass : CSimpleByteStream
    {
    }
}
