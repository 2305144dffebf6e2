/*
 * Reports program-related data: application names from the registry Uninstall hives, this
 * assembly's file version, a document-handler executable's version, and a submissions component's
 * version found by a file search with fallbacks. Most methods fall back to "N/A" or an empty
 * result. Two of them can throw instead: GetDALRONODesktopVersion throws DataRetrievalException,
 * and GetReportDesignerVersion can throw on an odd command string. CoreDataProvider's wrapper
 * turns those exceptions into error elements.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace CalbeTro.Platform.Support.DataProvider
{
    internal static class DesktopDataGatherer
    {
        /// <summary>
        /// Scans both the native and the Wow6432Node Uninstall hives so that 32-bit and 64-bit
        /// installs are both seen. Each subkey's DisplayName is read, filtered and de-duplicated
        /// into one list.
        /// </summary>
        public static IEnumerable<String> GetRegisteredApplications()
        {
            var paths = new[]
            {
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\",
                @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\"
            };

            var applications = new List<string>();

            for (var i = 0; i < paths.Length; i++)
            {
                // Any failure in a hive, such as a missing key giving a null reference, is
                // swallowed. The list then holds only what was gathered before the failure, plus
                // the other hive.
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(paths[i]))
                    {
                        var subKeys = key.GetSubKeyNames();
                        foreach (var keyName in subKeys)
                        {
                            using (var subKey = Registry.LocalMachine.OpenSubKey(paths[i] + keyName))
                            {
                                var displayName = subKey == null ? null : subKey.GetValue("DisplayName");
                                if (displayName == null)
                                {
                                    continue;
                                }
                                var appName = displayName.ToString();
                                // Removes "Client" so that client and full installs share one
                                // name. For example, "X Accounts Client" becomes "X Accounts" and
                                // is then de-duplicated against "X Accounts".
                                if (appName.Contains("Client"))
                                {
                                    appName = appName.Replace("Client", string.Empty).Trim();
                                }
                                // Because && binds tighter than ||, a new name is kept when either
                                // of two things holds. The first is that it contains the first
                                // vendor keyword, is not exactly that keyword, and has none of the
                                // excluded words. The second is that it contains either of the
                                // other two keywords without "Server". Names already in the list
                                // are never added again.
                                if (!applications.Contains(appName)
                                    && (appName.Contains("Sage")
                                        && appName.Trim() != "Sage"
                                        && !appName.Contains("ODBC")
                                        && !appName.Contains("Install")
                                        && !appName.Contains("Setup")
                                        && !appName.Contains("Components")
                                        && !appName.Contains("MySQL")
                                        && !appName.Contains("Server")
                                        || (appName.Contains("Micropay")
                                            && !appName.Contains("Server")
                                            || appName.Contains("Quickpay")
                                                && !appName.Contains("Server"))))
                                {
                                    applications.Add(appName);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return applications;
        }

        public static string GetDALRONODesktopVersion()
        {
            // Reads the file version of the assembly running this code, which is this data
            // provider's own assembly rather than the host process.
            var attributes =
                Assembly.GetExecutingAssembly()
                    .GetCustomAttributes(typeof (AssemblyFileVersionAttribute), false);
            if (attributes == null || attributes.Length == 0)
            {
                throw new DataRetrievalException("Could not retrieve file version information from current assembly");
            }
            var versionInfo = attributes[0] as AssemblyFileVersionAttribute;
            return versionInfo.Version;
        }

        public static string GetReportDesignerVersion()
        {
            // The file version is taken from the executable named in the default value of the
            // handler's Open command.
            using (var reportDesignerRegKey = Registry.ClassesRoot.OpenSubKey(@"ReportDesignerFile\Shell\Open\Command"))
            {
                if (reportDesignerRegKey == null)
                {
                    return "N/A";
                }
                var exeName = reportDesignerRegKey.GetValue("").ToString();
                int subString = 0;

                // Skips a leading quote so it does not end up in the path.
                if (exeName.StartsWith("\""))
                {
                    subString = 1;
                }
                // Keeps everything up to and including the first lowercase "exe". For example,
                // "C:\RD\d.exe" "%1" gives start 1, and the length runs to the end of "exe",
                // producing C:\RD\d.exe. If "exe" is absent or differs in case, IndexOf returns -1
                // and Substring throws.
                var reportDesignerExeName = exeName.Substring(subString, exeName.IndexOf("exe") + 3 - subString);

                var fileVersion =
                    FileVersionInfo.GetVersionInfo(reportDesignerExeName).FileVersion;
                return fileVersion;
            }
        }

        /// <summary>
        /// Searches a directory tree recursively, defaulting to %windir%\assembly, and returns the
        /// first file whose path contains the name, ignoring case. It returns null when nothing
        /// matches or the search throws, for example on an access-denied subfolder.
        /// </summary>
        private static FileInfo FindAssemblyInGAC(string partialFileName, string directory)
        {
            FileInfo fileInfo = null;
            string SearchForUpper = partialFileName.ToUpper();
            if (string.IsNullOrEmpty(directory))
            {
                directory = Environment.GetEnvironmentVariable("windir") + @"\assembly";
            }

            try
            {
                var files = Directory.GetFiles(
                    directory, "*" + partialFileName + "*",
                    SearchOption.AllDirectories);

                foreach (var file in files)
                {
                    if (file.ToUpper().Contains(SearchForUpper))
                    {
                        fileInfo = new FileInfo(file);
                        break;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return fileInfo;
        }

        public static string GetInternetSubmissionsVersion(string activeApp)
        {
            string version = "N/A";


            // Skips the lookup for one particular active application and returns "N/A". The
            // comparison is lower-cased.
            if (!activeApp.ToLower().Contains("sage 50 hr"))
            {
                var fileInfo = FindAssemblyInGAC("SgEData", null);

                if (fileInfo != null)
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
                    version = versionInfo.FileVersion;
                }
                else
                {
                    var possibleFileNames = new[] {"SgEData.dll", "SgESubmitter.dll"};
                    // Tries each candidate in the System folder in turn. A missing file throws
                    // from GetVersionInfo and moves on to the next, and the first success ends the
                    // loop. If neither is found, the result stays "N/A".
                    for (var i = 0; i < possibleFileNames.Length; i++)
                    {
                        try
                        {
                            var fullFileName = $"{Environment.GetFolderPath(Environment.SpecialFolder.System)}\\{possibleFileNames[i]}";

                            var fileVersionInfo = FileVersionInfo.GetVersionInfo(fullFileName);

                            version = fileVersionInfo.FileVersion;
                        }
                        catch
                        {
                            // Nothing to do at this stage
                            continue;
                        }

                        break;
                    }
                }
            }

            return version;
        }
    }
}
