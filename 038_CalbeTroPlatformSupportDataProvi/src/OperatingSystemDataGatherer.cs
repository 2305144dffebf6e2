/*
 * Reads operating system details for the machine: version, edition, folders, memory and locale.
 * The base class queries WMI once at construction for the first Win32_OperatingSystem instance and
 * keeps it. The WMI-based getters read properties from that cached object. The folder and locale
 * getters use the .NET environment, and the installer path comes from the registry.
 */
using System;
using System.Threading;
using System.Text;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.DataProvider
{
    abstract class OSGathererBase
    {
        readonly System.Management.ManagementObject os_ = null;
        /// <summary>
        /// Any WMI failure here is swallowed and leaves the cached object null; the error is
        /// reported later, when the OS property is first read.
        /// </summary>
        protected OSGathererBase()
        {
            try
            {
                var enumerator = new System.Management.ManagementClass("Win32_OperatingSystem").GetInstances().GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current as System.Management.ManagementObject;
                    if (current != null)
                    {
                        os_ = current;
                        break;
                    }
                }
            }
            catch { } // Swallow any error            
        }

        protected System.Management.ManagementObject OS
        {
            get
            {
                if (os_ == null)
                {
                    throw new DataRetrievalException("Could not retrieve OS Management Object from WMI");
                }
                return os_;
            }
        }
    }

    class OperatingSystemDataGatherer : OSGathererBase
    {
        [DllImport("shell32.dll", ExactSpelling = false)]
        public static extern bool SHGetSpecialFolderPath(
                    IntPtr hwndOwner,
                    [Out] StringBuilder lpszPath,
                    int nFolder,
                    bool fCreate
                    );

        /// <summary>
        /// Returns the InstallerLocation value from the 32-bit registry view of the Installer key,
        /// or an empty string when it cannot be read.
        /// </summary>
        public string GetSystemX86Directory()
        {
            RegistryAccess reg = new RegistryAccess();

            string path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer";
            string installPath = reg.GetRegKeyREG_SZ(RegHive.HKEY_LOCAL_MACHINE, path, RegSAM.WOW64_32Key, "InstallerLocation");
            return installPath;
        }

        /// <summary>
        /// Appends the architecture directly after the caption with no separator; if that property
        /// cannot be read, the caption alone is returned.
        /// </summary>
        public string GetWindowsVariant()
        {
            string productName = OS["Caption"].ToString();
            try
            {
                productName += OS["OSArchitecture"].ToString();
            }
            catch { } // Swallow any error
            return productName;
        }

        public string GetWindowsVersion()
        {
            return OS["Version"].ToString();
        }

        public string GetWindowsDirectory()
        {
            return OS["WindowsDirectory"].ToString();
        }

        public string GetApplicationDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public string GetCommonApplicationDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        public string GetLocalApplicationDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// WMI reports these memory values in kilobytes, so one division by 1024 yields megabytes,
        /// e.g. 8388608 becomes "8192".
        /// </summary>
        static string formatBytesToMB(ulong bytes)
        {
            return Math.Round(bytes / 1024d, 2).ToString();
        }

        public string GetTotalPhysicalMemoryMB()
        {
            return formatBytesToMB((ulong)OS["TotalVisibleMemorySize"]);
        }

        public string GetFreePhysicalMemoryMB()
        {
            return formatBytesToMB((ulong)OS["FreePhysicalMemory"]);
        }

        public string GetLocale()
        {
            // Clearing the cached culture data makes the name reflect current system settings
            // rather than values cached earlier in the process.
            var cultureInfo = Thread.CurrentThread;
            cultureInfo.CurrentCulture.ClearCachedData();
            return System.Globalization.CultureInfo.CurrentCulture.EnglishName;
        }
    }
}
