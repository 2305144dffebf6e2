// Stand-in for the configuration API of the vendor's SData service (Sage.SData.Service.Config, absent).
// The settings live in the XML file named by SDATA_SERVICE_CONFIG (else
// CommonApplicationData/Sage/SData/ServiceConfig.xml); the service is stubs/SDataService
// (SDataService.exe beside this assembly), started as a process and stopped by its stop request.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;

namespace Sage.SData.Service.Config
{
    public enum Setting
    {
        ServicePort,
        Ssl
    }

    public class ServiceConfiguration
    {
        public const string DefaultPort = "5493";
        private XElement settings = new XElement("Settings");

        public static string FileName
        {
            get
            {
                return Environment.GetEnvironmentVariable("SDATA_SERVICE_CONFIG")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "SData", "ServiceConfig.xml");
            }
        }

        public void Load()
        {
            settings = File.Exists(FileName) ? XElement.Load(FileName) : new XElement("Settings");
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            settings.Save(FileName);
        }

        /// <summary>The setting's text; the default (port 5493, "False") when it was never set.</summary>
        public string GetValue(Setting setting)
        {
            return (string)settings.Element(setting.ToString()) ?? (setting == Setting.ServicePort ? DefaultPort : "False");
        }

        public void SetValue(Setting setting, string value)
        {
            settings.SetElementValue(setting.ToString(), value);
        }

        public int Port { get { return int.Parse(GetValue(Setting.ServicePort)); } }

        public string BaseUrl
        {
            get { return (GetValue(Setting.Ssl) == "True" ? "https" : "http") + "://127.0.0.1:" + Port + "/sdata/"; }
        }

        /// <summary>True when the service answers on its port (a port out of range: not running).</summary>
        public bool IsServiceRunning
        {
            get
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return true;
                    }
                }
                catch (Exception e) when (e is SocketException || e is ArgumentOutOfRangeException)
                {
                    return false;
                }
            }
        }

        public void StartService(bool wait)
        {
            if (IsServiceRunning) return;
            string program = Path.Combine(Path.GetDirectoryName(typeof(ServiceConfiguration).Assembly.Location), "SDataService.exe");
            // Its own (unread) output pipes: the service outlives its starter and must not hold the starter's.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["SDATA_SERVICE_CONFIG"] = FileName;
            Process.Start(info).Dispose();
            for (int i = 0; wait && i < 100 && !IsServiceRunning; i++) System.Threading.Thread.Sleep(100);
        }

        public void StopService(bool wait)
        {
            if (!IsServiceRunning) return;
            try
            {
                WebRequest request = WebRequest.Create("http://127.0.0.1:" + Port + "/sdata/$service/stop");
                request.Method = "POST";
                request.ContentLength = 0;
                request.Proxy = null;
                request.GetResponse().Close();
            }
            catch (WebException)
            {
            }
            for (int i = 0; wait && i < 100 && IsServiceRunning; i++) System.Threading.Thread.Sleep(100);
        }
    }

    /// <summary>The configuration of the SData service on this machine.</summary>
    public class SDataServiceConfig : ServiceConfiguration
    {
        private static SDataServiceConfig instance;

        public static SDataServiceConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SDataServiceConfig();
                    instance.Load();
                }
                return instance;
            }
        }
    }
}
