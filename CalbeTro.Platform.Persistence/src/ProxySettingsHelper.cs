using System;
using System.Net;

namespace CalbeTro.Platform.Persistence
{
    /// <summary>The web proxy a platform component connects through: the system's, or one given explicitly.</summary>
    public class ProxySettingsHelper
    {
        public IWebProxy GetSystemProxy()
        {
            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            // The system proxy authenticates as the current user.
            proxy.Credentials = CredentialCache.DefaultCredentials;
            return proxy;
        }

        public IWebProxy GetWebProxy(string address)
        {
            return new WebProxy(address);
        }

        public IWebProxy GetWebProxy(string address, string domain, string userName, string password)
        {
            WebProxy proxy = new WebProxy(address);
            // NetworkCredential takes user, password, then domain, which is not the order of this
            // method's parameters.
            proxy.Credentials = new NetworkCredential(userName, password, domain);
            return proxy;
        }
    }
}
