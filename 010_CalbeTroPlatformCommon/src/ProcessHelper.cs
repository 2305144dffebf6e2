/*
 * Reports whether the desktop application is running by looking for a local process under either
 * of two names.
 */
using System.Diagnostics;

namespace CalbeTro.Platform.Common
{
    public class ProcessHelper
    {
        public const string DESKTOP_PROCESS_NAME = "SBDDesktop";
        public const string DESKTOPD_PROCESS_NAME = "SBDDesktopd";

        /// <summary>
        /// The name is matched without a file extension; any number of matching processes counts as
        /// running.
        /// </summary>
        public static bool IsProcessRunning(string strName)
        {
            bool blnRunning = false;
            Process[] oProcesses = Process.GetProcessesByName(strName);
            if (oProcesses.Length > 0)
            {
                blnRunning = true;
            }
            return blnRunning;
        }

        /// <summary>
        /// The second name is checked only when no process has the first name.
        /// </summary>
        public static bool IsDesktopOpen()
        {
            bool blnRunning = false;

            if (!blnRunning)
            {
                blnRunning = IsProcessRunning(DESKTOP_PROCESS_NAME);
            }
            if (!blnRunning)
            {
                blnRunning = IsProcessRunning(DESKTOPD_PROCESS_NAME);
            }
            return blnRunning;
        }
    }
}
