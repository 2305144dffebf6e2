/*
 * Works out the default web browser's product name and version from the Windows registry and the
 * browser executable's file version data, returning "Unknown" for any part it cannot get. The
 * per-user URL association is tried first, and the HTTP class's open command is used when it gives
 * nothing. Switches and quotes are stripped from the command to leave the executable path. Two
 * executable names get their version another way: one from the highest numbered subfolder beside
 * the executable, the other from the registry. Nearly every step catches its own exceptions, so a
 * failed lookup falls through to an empty string or "Unknown".
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace CalbeTro.Platform.Support.DataProvider
{
    public class BrowserStatus
    {
        /// <summary>
        /// Returned for the name or version when no executable was found or reading it threw.
        /// </summary>
        private static readonly string UnknownString = "Unknown";

        public static NameVersion GetDefaultBrowserInfo()
        {
            // Null when no existing executable path could be found; both helpers then return
            // "Unknown".
            var versionInfo = DefaultBrowserFileVersionInfo();
            return new NameVersion(BrowserProductName(versionInfo), BrowserProductVersion(versionInfo));
        }

        /// <summary>
        /// Any exception while reading the product name is swallowed and turned into "Unknown".
        /// </summary>
        private static string BrowserProductName(FileVersionInfo versionInfo)
        {
            try
            {
                if (versionInfo == null)
                {
                    return UnknownString;
                }

                return versionInfo.ProductName;
            }
            catch (Exception)
            {
            }
            return UnknownString;
        }

        private static string BrowserProductVersion(FileVersionInfo versionInfo)
        {
            try
            {
                if (versionInfo == null)
                {
                    return UnknownString;
                }

                // The first special-cased executable name uses the highest numeric sibling folder
                // as its version instead of the file's ProductVersion.
                if (versionInfo.FileName.EndsWith("chrome.exe", StringComparison.InvariantCultureIgnoreCase))
                {
                    return ChomeSpecific(versionInfo.FileName);
                }

                // Any exception from this branch, such as a missing registry key, is caught below
                // and gives "Unknown".
                if (versionInfo.FileName.EndsWith("iexplore.exe", StringComparison.CurrentCultureIgnoreCase))
                {
                    return IEProductVersion();
                }

                return versionInfo.ProductVersion;
            }
            catch (Exception)
            {
            }
            return UnknownString;
        }

        public static string IEProductVersion()
        {
            // Reads the Version value under HKLM. The caller catches any failure.
            var ieRegKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer");
            return ieRegKey.GetValue("Version").ToString();
        }

        // In this case, we only need to worry about Chrome since the actual app name is different
        // from its exe name while IE and Firefox have same name.
        private static readonly string exeExtension = ".exe";

        /// <summary>
        /// Cuts a shell command down to the executable path. For example, "C:\Apps\b.exe" -url %1
        /// is cut after the first ".exe" (matched without regard to case), giving "C:\Apps\b.exe",
        /// and the quotes are then removed. Input with no ".exe" gives an empty string, which later
        /// fails File.Exists.
        /// </summary>
        private static string RemoveSwitches(string path)
        {
            if (string.IsNullOrEmpty(path) || !path.ToLowerInvariant().Contains(exeExtension))
            {
                return string.Empty;
            }

            var correctString = path.Substring(0, path.ToLowerInvariant().IndexOf(exeExtension) + exeExtension.Length);
            return correctString.Replace("\"", "");
        }

        /// <summary>
        /// The per-user choice is tried first. The HTTP class command is used only when that path
        /// is null or empty.
        /// </summary>
        private static FileVersionInfo DefaultBrowserFileVersionInfo()
        {
            string path = BrowserPathVistaOnwards();

            if (string.IsNullOrEmpty(path))
                path = BrowserPathPreVista();

            path = RemoveSwitches(path);

            if (!File.Exists(path))
                return null;

            return FileVersionInfo.GetVersionInfo(path);
        }

        /// <summary>
        /// Takes two registry steps. The UserChoice key's Progid names a class, and that class's
        /// shell\open\command default value holds the launch command. A missing key gives null and
        /// an exception inside the try, so the method returns an empty string.
        /// </summary>
        private static string BrowserPathVistaOnwards()
        {
            RegistryKey userChoiceKey = null;

            try
            {
                userChoiceKey =
                    Registry.CurrentUser.OpenSubKey(
                        @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
                var progId = GetStringKeyData(userChoiceKey, "Progid");

                userChoiceKey.Close();

                if (string.IsNullOrEmpty(progId))
                {
                    return string.Empty;
                }

                // The trailing backslash is part of the path the code opens.
                var browserPathKey = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command\");
                // A null value name reads the key's unnamed default value.
                var command = GetStringKeyData(browserPathKey, null);
                browserPathKey.Close();

                return command;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (userChoiceKey != null)
                {
                    userChoiceKey.Close();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Falls back to the machine-wide HTTP open command. Failures give an empty string.
        /// </summary>
        private static string BrowserPathPreVista()
        {
            RegistryKey httpOpenCommandKey = null;

            try
            {
                httpOpenCommandKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                var path = GetStringKeyData(httpOpenCommandKey, null);
                httpOpenCommandKey.Close();
                return path;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (httpOpenCommandKey != null)
                {
                    httpOpenCommandKey.Close();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Only string-like kinds are accepted: String, ExpandString, MultiString and None. Binary,
        /// DWord, QWord and Unknown are rejected, so numeric or binary data is never turned into a
        /// path.
        /// </summary>
        private static bool ValidKeyType(RegistryValueKind kind)
        {
            if (kind == RegistryValueKind.Binary ||
                kind == RegistryValueKind.DWord ||
                kind == RegistryValueKind.QWord ||
                kind == RegistryValueKind.Unknown)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the value as text, or an empty string when the value's kind is rejected or
        /// anything throws. GetValueKind throws when the named value does not exist, so a missing
        /// value also ends up as an empty string through the catch.
        /// </summary>
        private static string GetStringKeyData(RegistryKey key, string elementName)
        {
            try
            {
                if (!ValidKeyType(key.GetValueKind(elementName)))
                {
                    return string.Empty;
                }

                var val = key.GetValue(elementName);
                if (key == null || val == null)
                {
                    return string.Empty;
                }

                return val.ToString();
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        private static string ChomeSpecific(string browser)
        {
            // Looks through the folders that sit beside the executable.
            return GetHighestNumberedNumericFolder(Directory.GetParent(browser).FullName);
        }

        /// <summary>
        /// Returns null for names that Version cannot parse, such as "Locales" or a single number
        /// like "12", because the Version constructor needs two to four numeric parts.
        /// </summary>
        private static Version GetVersion(string name)
        {
            try
            {
                var version = new Version(name);
                return version;
            }
            catch (Exception)
            {
            }
            return null;
        }

        private static string GetHighestNumberedNumericFolder(string folder)
        {
            var folders = new DirectoryInfo(folder).GetDirectories();
            var baseVersion = new Version("0.0.0.0");
            foreach (var info in folders)
            {
                var fileVersion = GetVersion(info.Name);
                if ((fileVersion != null) && fileVersion > baseVersion)
                {
                    baseVersion = fileVersion;
                }
            }
            return baseVersion.ToString();
        }
    }
}
