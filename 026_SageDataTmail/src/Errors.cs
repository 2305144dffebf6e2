using System;
using System.Diagnostics;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// The Transaction Email trace log. Lines go to System.Diagnostics.Trace (its listeners decide
    /// where: under Mono MONO_TRACE_LISTENER=Console.Out prints them).
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// Stored in TMAIL.INI as its number; a message is written when its level is at or below
        /// the current TraceLevel.
        /// </summary>
        public enum eTraceLevel
        {
            eTraceLow = 0,
            eTraceHigh = 1,
            Verbose = 2,
            MethodFlow = 3,
            Errors = 4
        }

        // Until a configuration sets the level every message is written: start-up errors come
        // before any configuration is read.
        private static eTraceLevel _traceLevel = eTraceLevel.Errors;

        public static eTraceLevel TraceLevel
        {
            get { return _traceLevel; }
            set { _traceLevel = value; }
        }

        /// <summary>
        /// When set, each line also carries the time it was written.
        /// </summary>
        public static bool TraceProfile { get; set; }

        public static void WriteLog(string message, eTraceLevel level)
        {
            if (level > _traceLevel)
                return;
            string prefix = TraceProfile ? DateTime.Now.ToString(TmailConstants.DateFormat) + " " : string.Empty;
            Trace.WriteLine(prefix + TmailConstants.ApplicationName + " [" + level + "] " + message);
            Trace.Flush();
        }
    }
}
