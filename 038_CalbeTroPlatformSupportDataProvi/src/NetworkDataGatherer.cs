/*
 * Collects network facts about the local machine as display strings: domain membership and name,
 * the system proxy, internet reachability, the first Ethernet adapter's speed and the active
 * firewall products. The proxy and reachability checks start from the wininet connection state.
 * The reachability check then confirms that state with live HTTP requests. Domain lookup goes
 * through the network join API. GetDomainName builds on IsInDomain, so a join-API failure surfaces
 * there as an exception; the other methods stand alone and share no state.
 */
using System;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.DataProvider
{
    static class NetworkDataGatherer
    {
        /// <summary>
        /// Bit flags filled in by InternetGetConnectedState; several can be set at once, and this
        /// class tests only the proxy bit.
        /// </summary>
        [Flags]
        private enum InternetConnectionState_e
        {
            INTERNET_CONNECTION_MODEM = 0x1,
            INTERNET_CONNECTION_LAN = 0x2,
            INTERNET_CONNECTION_PROXY = 0x4,
            INTERNET_RAS_INSTALLED = 0x10,
            INTERNET_CONNECTION_OFFLINE = 0x20,
            INTERNET_CONNECTION_CONFIGURED = 0x40
        }

        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        private static extern bool InternetGetConnectedState(
          ref InternetConnectionState_e lpdwFlags, int dwReserved);

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(int Description, int ReservedValue);

        private delegate bool SageWebRequestDelegate(string url);

        /// <summary>
        /// Asks the join API for this machine's join status; the result is true only for a domain
        /// join, so workgroup or unjoined machines give false, and a non-success code throws.
        /// </summary>
        public static bool IsInDomain()
        {
            Win32.NetJoinStatus netSetupJoinStatus = Win32.NetJoinStatus.NetSetupUnknownStatus;

            IntPtr pDomain = IntPtr.Zero;
            int nErr = Win32.NetGetJoinInformation(null, out pDomain, out netSetupJoinStatus);
            // The name buffer is released before the error check, so it is freed on both the
            // success and the failure path.
            if (!pDomain.Equals(IntPtr.Zero))
            {
                Win32.NetApiBufferFree(pDomain);
            }

            if (nErr == Win32.ErrorSuccess)
            {
                if (netSetupJoinStatus == Win32.NetJoinStatus.NetSetupDomainName)
                    return true;
                else
                    return false;
            }
            else
            {
                throw new Exception("Domain Info Get Failed");
            }
        }

        /// <summary>
        /// Returns the proxy URI the system would use for a fixed web address, or "N/A" when
        /// wininet does not report a proxy connection.
        /// </summary>
        public static string GetProxyAddress()
        {
            string proxyAddress = "N/A";
            InternetConnectionState_e flag = (InternetConnectionState_e)0;

            InternetGetConnectedState(ref flag, 0);
            if ((flag & InternetConnectionState_e.INTERNET_CONNECTION_PROXY) == InternetConnectionState_e.INTERNET_CONNECTION_PROXY)
            {
                IWebProxy proxyObject = WebRequest.GetSystemWebProxy();
                Uri ur = new Uri("http://www.google.com");
                Uri proxyURI = proxyObject.GetProxy(ur);
                proxyAddress = proxyURI.AbsoluteUri;
            }
            return proxyAddress;
        }

        /// <summary>
        /// Returns "true" or "false" in lower case. A positive wininet state is confirmed by
        /// probing three addresses in order. The &amp;&amp; chain stops at the first one that
        /// answers, so at most three probes of up to three seconds each are made. The result
        /// becomes false only when all of them fail.
        /// </summary>
        public static string CheckInternetConnection()
        {
            InternetConnectionState_e flag = (InternetConnectionState_e)0;

            bool connected = InternetGetConnectedState(ref flag, 0);

            if (connected)
            {
                // Any exception, including a timeout, an HTTP error status or a DNS failure, makes
                // a probe count as unreachable; requests go through the system proxy with the
                // current user's credentials.
                SageWebRequestDelegate d = delegate(string url) {
                    try
                    {
                        var w = (HttpWebRequest)HttpWebRequest.Create(url);
                        w.Timeout = 3000; // 3 seconds
                        var proxy = WebRequest.GetSystemWebProxy();
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                        w.Proxy = proxy;
                        w.PreAuthenticate = true;

                        using (w.GetResponse()) { }
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                };

                if (!d("http://www.vendor.example") && !d("http://www.vendor-uk.example") && !d("http://www.google.com"))
                {
                    connected = false;
                }
            }
            return connected.ToString().ToLower();
        }

        /// <summary>
        /// Reports the first Ethernet adapter's speed in megabits per second, e.g. 1000000000
        /// bits/s becomes "1000"; with no Ethernet adapter the result is "0", and with no network
        /// at all a DataRetrievalException is thrown.
        /// </summary>
        public static string GetNetworkSpeed()
        {
            double speed = 0.0;

            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                throw new DataRetrievalException("Could not retrieve network speed, network not available");
            }
            NetworkInterface[] adapter = NetworkInterface.GetAllNetworkInterfaces();
            foreach(var network in adapter)
            {
                if(network.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    speed = network.Speed;
                    break;
                }
            }
            
            return Math.Round((speed / 1000000),2).ToString();
        }

        public static string GetDomainName()
        {
            // Empty when the machine is not domain joined; otherwise the user's domain name,
            // trimmed.
            return (IsInDomain() ? Environment.UserDomainName : string.Empty).Trim();
        }

        /// <summary>
        /// Combines the Windows Firewall state with products listed in the WMI security center
        /// namespaces; each name found is prepended, so an enabled Windows Firewall plus one
        /// product "X" yields "X, Windows Firewall".
        /// </summary>
        public static string GetFirewall()
        {
            string firewallName = "No Firewall Detected";

            try
            {
                string server = "\\\\" + Environment.MachineName + "\\root\\SecurityCenter";
                string server2 = "\\\\" + Environment.MachineName + "\\root\\SecurityCenter2";
                try
                {
                    Type NetFwMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr", false);
                    NetFwTypeLib.INetFwMgr mgr = (NetFwTypeLib.INetFwMgr)(Activator.CreateInstance(NetFwMgrType));
                    bool on = mgr.LocalPolicy.CurrentProfile.FirewallEnabled;
                    if (on)
                    {
                        firewallName = "Windows Firewall";
                    }
                }
                catch { }

                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(server, "SELECT displayName FROM FirewallProduct");
#pragma warning disable CS0618 // Type or member is obsolete
                    foreach (ManagementObject queryObj2 in searcher.Get())
#pragma warning restore CS0618 // Type or member is obsolete
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(queryObj2["displayName"])))
                        {
                            firewallName = queryObj2["displayName"] + ", " + firewallName;
                        }
                    }
                }
                catch { }
                {
                    // This block runs after the try/catch above and is covered only by the outer
                    // catch, so a failure here ends the lookup but keeps the names gathered so
                    // far.
                    ManagementObjectSearcher searcher2 = new ManagementObjectSearcher(server2, "SELECT displayName FROM FirewallProduct");
#pragma warning disable CS0618 // Type or member is obsolete
                    foreach (ManagementObject queryObj in searcher2.Get())
#pragma warning restore CS0618 // Type or member is obsolete
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(queryObj["displayName"])))
                        {
                            firewallName = queryObj["displayName"] + ", " + firewallName;
                        }
                    }
                }
            }
            catch { }

            return firewallName;
        }
    }
}
