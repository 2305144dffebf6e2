using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.DataProvider
{
    /// <summary>
    /// The network API calls that tell whether this machine has joined a domain.
    /// </summary>
    internal static class Win32
    {
        public const int ErrorSuccess = 0;

        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

        [DllImport("Netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr buffer);
    }
}
