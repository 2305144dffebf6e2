using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Sage.Common.Syndication;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
    /// <summary>
    /// The SData dialogs' access to the SData service: its restart with new settings, its endpoint
    /// registry (read and switch applications on or off) and its firewall access.
    /// </summary>
    public static class SDataControlConfigHelper
    {
        public const string RegistryPath = "$system/registry/-/endpoints";

        /// <summary>A filter of the registry: entries whose name of this type equals the value.</summary>
        public struct sTypeValue
        {
            public EndPointType Type;
            public string Value;

            public sTypeValue(EndPointType type, string value)
            {
                Type = type;
                Value = value;
            }
        }

        private static ServiceConfiguration Config
        {
            get { return SDataServiceConfig.Instance; }
        }

        // There is no Windows Firewall on this machine: it is not enabled, nothing blocks the
        // service, and nothing has to be opened.
        public static bool IsWFEnabled()
        {
            return false;
        }

        public static bool HasSDataWFAccess()
        {
            return !IsWFEnabled();
        }

        public static bool Grant_WF_AccessToSData()
        {
            return !IsWFEnabled();
        }

        public static void RestartService()
        {
            Config.StopService(true);
            Config.StartService(true);
        }

        /// <summary>Saves the port and SSL flag into the service's configuration and restarts it.</summary>
        public static void RestartService(string port, string ssl)
        {
            int value = int.Parse(port);
            Config.StopService(true);
            Config.SetValue(Setting.ServicePort, value.ToString());
            Config.SetValue(Setting.Ssl, ssl);
            Config.Save();
            Config.StartService(true);
        }

        /// <summary>EndPointType.None lists the registered applications (the adapters).</summary>
        public static HttpStatusCode GetFeed(EndPointType type, out EndPointFeed feed)
        {
            return GetFeed(type, new List<sTypeValue>(), out feed);
        }

        public static HttpStatusCode GetFeed(EndPointType type, EndPointType filterType, string filterValue, out EndPointFeed feed)
        {
            return GetFeed(type, new List<sTypeValue> { new sTypeValue(filterType, filterValue) }, out feed);
        }

        /// <summary>
        /// The feed always comes back (empty when the service cannot be read); the result is the
        /// HTTP status of the request (ServiceUnavailable when nothing answered).
        /// </summary>
        public static HttpStatusCode GetFeed(EndPointType type, List<sTypeValue> filters, out EndPointFeed feed)
        {
            feed = new EndPointFeed();
            if (type == EndPointType.None) type = EndPointType.Application;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Config.BaseUrl + RegistryPath);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    EndPointFeed all = EndPointFeed.Load(response.GetResponseStream());
                    foreach (EndPointEntry entry in all.Entries)
                        if (entry.EndPointType == type && filters.All(f => Name(entry, f.Type) == f.Value))
                            feed.Entries.Add(entry);
                    return response.StatusCode;
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                return response != null ? response.StatusCode : HttpStatusCode.ServiceUnavailable;
            }
        }

        private static string Name(EndPointEntry entry, EndPointType type)
        {
            switch (type)
            {
                case EndPointType.Application: return entry.ApplicationName;
                case EndPointType.Contract: return entry.ContractName;
                case EndPointType.DataSet: return entry.DataSetName;
                default: return null;
            }
        }

        /// <summary>Switches an application's endpoint on or off (its isBrowsable) on the service.</summary>
        public static HttpStatusCode EnableAdapter(EndPointEntry entry, bool enabled)
        {
            entry.IsBrowsable = enabled;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Config.BaseUrl + RegistryPath);
            request.Method = "PUT";
            request.ContentType = "application/atom+xml; type=entry";
            byte[] body = Encoding.UTF8.GetBytes(entry.ToXml().ToString());
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode;
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                return response != null ? response.StatusCode : HttpStatusCode.ServiceUnavailable;
            }
        }
    }
}
