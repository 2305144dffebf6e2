/*
 * Collects facts about installed software on the local machine from WMI and the registry:
 * antivirus product names, the Flash Player version, Microsoft Office versions and .NET Framework
 * versions, while IE and default-browser details come from BrowserStatus. Each public method works
 * on its own and holds no shared state. The antivirus and .NET methods are lazy iterators, so
 * their queries and registry reads run only as callers enumerate them. Join and the Office method
 * turn their results into comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text;

namespace CalbeTro.Platform.Support.DataProvider
{
	internal static class SoftwareDataGatherer
	{
		/// <summary>
		/// Returns the names from both SecurityCenter namespaces as one comma-separated string, or
		/// an empty string when none are found.
		/// </summary>
		internal static string GetAntiVirus()
		{
			var result = Join(", ", avProducts());
			return result;
		}

		private static IEnumerable<string> avProducts(string path)
		{
			ManagementObjectCollection managementObjectCollection = null;
			try
			{
				// The WMI query runs only when enumeration first reaches this point, not when the
				// method is called.
				var searcher = new ManagementObjectSearcher(path, "SELECT displayName FROM AntivirusProduct");
				managementObjectCollection = searcher.Get();
			}
			catch (ManagementException ex)
			{
				// A missing namespace yields no names, so older and newer SecurityCenter layouts
				// can both be tried; any other WMI error reaches the caller.
				if (ex.ErrorCode == ManagementStatus.InvalidNamespace)
					managementObjectCollection = null;
				else
					throw;
			}
			if (managementObjectCollection != null)
				foreach (ManagementObject managementObject in managementObjectCollection)
				{
					var value = managementObject["displayName"].ToString();
					if (!string.IsNullOrEmpty(value))
						yield return value;
				}
		}

		private static IEnumerable<string> avProducts()
		{
			// The empty suffix gives root\SecurityCenter and the second gives
			// root\SecurityCenter2; names from the first namespace are yielded before those from
			// the second.
			var xpKey = string.Format(@"\\{0}\root\SecurityCenter{1}", Environment.MachineName, string.Empty);
			var vistaKey = string.Format(@"\\{0}\root\SecurityCenter{1}", Environment.MachineName, 2);
			foreach (var s in avProducts(xpKey))
				yield return s;

			foreach (var s in avProducts(vistaKey))
				yield return s;
		}

		public static string GetIEProductVersion()
		{
			return BrowserStatus.IEProductVersion();
		}

		public static string GetFlashVersion()
		{
			try
			{
				using (var subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Macromedia\FlashPlayer"))
				{
					// Commas become dots, so "11,2,202" turns into "11.2.202"; any failure here,
					// such as a missing key or value, falls through to the per-user key.
					return subKey.GetValue("CurrentVersion").ToString().Replace(",", ".");
				}
			}
			catch { }
			try
			{
				using (var subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Macromedia\FlashPlayer"))
				{
					return subKey.GetValue("FlashPlayerVersion").ToString().Replace(",", ".");
				}
			}
			catch { }
			return string.Empty;
		}

		public static string GetMSOfficeVersion()
		{
			// Keyed by DisplayVersion, so the 32-bit and 64-bit views together give one entry per
			// version, with the 32-bit view scanned first.
			var dict = new Dictionary<string, OfficeRegObject>();
			GetInstalledOfficeVersions(RegSAM.WOW64_32Key, ref dict);
			GetInstalledOfficeVersions(RegSAM.WOW64_64Key, ref dict);
			if (dict.Count == 0) // if dict is empty exit
				return "N/A";

			var sbVersions = new StringBuilder();
			foreach (var objVersion in dict.Values)
			{
				if (string.IsNullOrEmpty(sbVersions.ToString()))
					sbVersions.Append(objVersion.ToString());
				else
					sbVersions.Append(", " + objVersion.ToString());
			}
			return sbVersions.ToString();
		}

		private static void GetInstalledOfficeVersions(RegSAM in32or64key, ref Dictionary<string, OfficeRegObject> dict)
		{
			try
			{
				var regAccess = new RegistryAccess();
				string uninstallReg = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
				// Any exception stops the scan of this view but keeps the entries already added.
				foreach (string rn in regAccess.EnumRegKeys(RegHive.HKEY_LOCAL_MACHINE, uninstallReg, in32or64key))
				{
					// A braced GUID product code is 38 characters long, so only keys named like
					// one are examined.
					if (rn.Length == 38)
					{
						string displayName = regAccess.GetRegKeyREG_SZ(RegHive.HKEY_LOCAL_MACHINE, uninstallReg + rn, in32or64key, "DisplayName");
						string displayVersion = regAccess.GetRegKeyREG_SZ(RegHive.HKEY_LOCAL_MACHINE, uninstallReg + rn, in32or64key, "DisplayVersion");
						if (!string.IsNullOrEmpty(displayVersion))
						{
							uint estimatedSize = regAccess.GetRegKey64REG_DWORD(RegHive.HKEY_LOCAL_MACHINE, uninstallReg + rn, in32or64key, "EstimatedSize");
							if (!string.IsNullOrEmpty(displayName) && displayName.Contains("Microsoft Office") && !displayName.Contains("Visual") && !displayName.Contains("Shared"))
							{
								// For a version already present, the entry with the larger
								// EstimatedSize wins: an existing 500 is replaced by 2000.
								if (!dict.ContainsKey(displayVersion) || estimatedSize > dict[displayVersion].Size)
								{
									if (in32or64key == RegSAM.WOW64_64Key)
										displayName += " (64bit)";
									dict[displayVersion] = new OfficeRegObject(displayName, estimatedSize);
								}
							}
						}
					}
				}
			}
			catch (Exception) { }
		}

		public static NameVersion GetDefaultBrowserInfo()
		{
			return BrowserStatus.GetDefaultBrowserInfo();
		}

		public static IEnumerable<DotNetVersionInfo> GetDotNetVersions()
		{
			// The Version value is read from each NDP child key, or else from the first of its own
			// subkeys that has one.
			var subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP");
			string[] subKeyNames = subKey.GetSubKeyNames();
			foreach (var keyName in subKeyNames)
			{
				var key = subKey.OpenSubKey(keyName);
				var value = string.Empty;
				if (key != null)
				{
					value = Convert.ToString(key.GetValue("Version"));
					if (value == string.Empty)
					{
						var subkeys = key.GetSubKeyNames();
						foreach (var subkeyname in subkeys)
						{
							using (var k = key.OpenSubKey(subkeyname))
							{
								value = Convert.ToString(k.GetValue("Version"));
								if (!string.IsNullOrEmpty(value))
									break;
							}
						}
					}
					if (string.IsNullOrEmpty(value))
					{
						// Keys without a version are skipped unless the name starts with 'v', so
						// "v3.5" gives "3.5".
						if (keyName[0] != 'v')
							continue;
						// if version number missing, guess it is the same as key name, strip leading v
						value = keyName.Remove(0, 1);
					}
					Microsoft.Win32.RegistryKey ndpKey = null;
					try
					{
						// The same key is reopened to test for a "deprecated" default value and to
						// read SP; the finally block closes it on continue, on yield, and when the
						// caller stops enumerating early.
						ndpKey = subKey.OpenSubKey(keyName);
						var testKey = ndpKey.GetValue("");
						if (testKey is string && (string)testKey == "deprecated")
						{
							// don't add deprecated versions
							continue;
						}
						// When SP is absent, a service pack of 0 is reported.
						var uSp = Convert.ToUInt32(ndpKey.GetValue("SP", 0));
						yield return new DotNetVersionInfo(value, uSp);
					}
					finally
					{
						if (ndpKey != null)
							ndpKey.Close();
					}
				}
			}
		}

		/// <summary>
		/// The first item is written with no prefix and each later one is preceded by the joiner,
		/// so ["A","B"] gives "A, B" and an empty sequence gives "".
		/// </summary>
		private static string Join(string joiner, IEnumerable<string> strings)
		{
			var first = string.Empty;
			var sb = new StringBuilder();
			foreach (var next in strings)
			{
				sb.AppendFormat("{0}{1}", first, next);
				first = joiner;
			}

			return sb.ToString();
		}
	}
}
