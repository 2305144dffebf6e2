using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace CalbeTro.Platform.SystemInformation
{
    /// <summary>Facts of one part of the machine, as named pairs.</summary>
    public abstract class InfoSupplier : IInfoSupplier
    {
        public abstract string Name { get; }

        public abstract Dictionary<string, string> ToDictionary();

        public List<string> ToList()
        {
            // Each pair becomes "Key: Value".
            return ToDictionary().Select(p => p.Key + ": " + p.Value).ToList();
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, ToList());
        }

        public string ToXML()
        {
            // Name and every key become XML element names, so they must be valid names without
            // spaces, or XElement throws.
            return new XElement(Name, ToDictionary().Select(p => new XElement(p.Key, p.Value))).ToString();
        }

        /// <summary>The value of a "key : value" line of a /proc file (Linux), else null.</summary>
        protected static string ProcValue(string file, string key)
        {
            // Where /proc is absent, the not-found exceptions derive from IOException, so they
            // give null just like a missing key.
            try
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int colon = line.IndexOf(':');
                    // colon > 0 skips lines with nothing before the colon. The first match wins,
                    // which in /proc/cpuinfo is the first processor.
                    if (colon > 0 && line.Substring(0, colon).Trim() == key)
                        return line.Substring(colon + 1).Trim();
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return null;
        }
    }

    public class OperatingSystemInfo : InfoSupplier
    {
        public override string Name { get { return "OperatingSystem"; } }

        public string OSName
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? "Microsoft Windows" : Environment.OSVersion.Platform.ToString(); }
        }

        /// <summary>The edition: Windows' product name, else the distribution's name.</summary>
        public string OSName2
        {
            get
            {
                // GetValue gives null when the key is absent, hence the empty fallback.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "") as string ?? "";
                string name = null;
                if (File.Exists("/etc/os-release"))
                    name = File.ReadAllLines("/etc/os-release").Where(l => l.StartsWith("PRETTY_NAME=")).Select(l => l.Substring(12).Trim('"')).FirstOrDefault();
                return name ?? "";
            }
        }

        public string OSVersion
        {
            get { return Environment.OSVersion.Version + (string.IsNullOrEmpty(Environment.OSVersion.ServicePack) ? "" : " " + Environment.OSVersion.ServicePack); }
        }

        /// <summary>The runtime the code runs on (the framework versions installed, on Windows).</summary>
        public string DotNetFrameworkVersions
        {
            get
            {
                // Only subkeys starting with "v" are listed. The using disposes the key.
                RegistryKey ndp = Environment.OSVersion.Platform == PlatformID.Win32NT ? Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP") : null;
                if (ndp != null)
                    using (ndp) return string.Join(", ", ndp.GetSubKeyNames().Where(n => n.StartsWith("v")));
                return Environment.Version.ToString();
            }
        }

        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "OSName", OSName }, { "OSName2", OSName2 }, { "OSVersion", OSVersion }, { "DotNetFrameworkVersions", DotNetFrameworkVersions } };
        }
    }

    public class ComputerSystemInfo : InfoSupplier
    {
        public override string Name { get { return "ComputerSystem"; } }

        /// <summary>In bytes.</summary>
        public string TotalPhysicalMemory
        {
            get
            {
                string kb = ProcValue("/proc/meminfo", "MemTotal");
                long value;
                if (kb != null && long.TryParse(kb.Split(' ')[0], out value))
                    return (value * 1024).ToString();
                // Where there is no /proc value, the Visual Basic ComputerInfo class supplies the
                // total.
                return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory.ToString();
            }
        }

        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "TotalPhysicalMemory", TotalPhysicalMemory } };
        }
    }

    public class ScreenInfo : InfoSupplier
    {
        public override string Name { get { return "Screen"; } }

        public string Resolution
        {
            get
            {
                Screen screen = Screen.PrimaryScreen;
                // PrimaryScreen can be null, which gives an empty string.
                return screen == null ? "" : screen.Bounds.Width + "x" + screen.Bounds.Height;
            }
        }

        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "Resolution", Resolution } };
        }
    }

    public class ProcessorInfo : InfoSupplier
    {
        public override string Name { get { return "Processor"; } }

        public string ProcessorName
        {
            get { return ProcValue("/proc/cpuinfo", "model name") ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? ""; }
        }

        /// <summary>In MHz.</summary>
        public string ProcessorSpeed
        {
            get
            {
                string mhz = ProcValue("/proc/cpuinfo", "cpu MHz");
                // The fraction is dropped: "2893.204" gives "2893 MHz".
                return mhz != null ? mhz.Split('.')[0] + " MHz" : "";
            }
        }

        public string ProcessorVersion
        {
            get
            {
                string family = ProcValue("/proc/cpuinfo", "cpu family");
                // When model or stepping is null, concatenation leaves that part empty.
                return family != null ? "Family " + family + " Model " + ProcValue("/proc/cpuinfo", "model") + " Stepping " + ProcValue("/proc/cpuinfo", "stepping")
                    : Environment.GetEnvironmentVariable("PROCESSOR_REVISION") ?? "";
            }
        }

        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "ProcessorName", ProcessorName }, { "ProcessorSpeed", ProcessorSpeed }, { "ProcessorVersion", ProcessorVersion } };
        }
    }
}
