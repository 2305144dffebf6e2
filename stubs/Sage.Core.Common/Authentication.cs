// Stand-in for the vendor's sign-in helper (Sage.Core.Common.Client.Security.OAuth.AuthenticationHelper), a
// Microsoft sign-in service that cannot be had here: the interactive sign-in asks for the account on the
// console instead of a sign-in window, and takes the tenant from the account's domain. No token is made: the
// token cache holds the signed-in account only. Also the SecureString helper (Sage.Core.Common.Security).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Sage.Core.Common.Client.Security.OAuth
{
    public class AuthenticationHelper
    {
        // The token caches of this process, per user ("" for the current user).
        private static readonly Dictionary<string, string> TokenCaches = new Dictionary<string, string>();
        private readonly string _resource;
        private readonly string _authority;
        private readonly string _clientId;
        private readonly Uri _redirectUri;

        public AuthenticationHelper(string resource, string authority, string clientId, Uri redirectUri)
        {
            _resource = resource;
            _authority = authority;
            _clientId = clientId;
            _redirectUri = redirectUri;
        }

        public string TenantId { get; private set; }

        public void ClearTokenCache(string user)
        {
            lock (TokenCaches) TokenCaches.Remove(user);
        }

        /// <summary>Signs the user in: from the cache, else (interactive) by asking for the account.</summary>
        public Task GetTokenForUser(bool interactive)
        {
            string cache;
            lock (TokenCaches) TokenCaches.TryGetValue("", out cache);
            if (cache != null)
            {
                TenantId = (string)Newtonsoft.Json.Linq.JObject.Parse(cache)["tenant"];
                return Task.CompletedTask;
            }
            if (!interactive) throw new InvalidOperationException("The user must sign in.");
            Console.Write($"Sign in to {_authority} for {_resource} (client '{_clientId}', reply {_redirectUri}). Account: ");
            string account = Console.ReadLine()?.Trim();
            int at = account?.IndexOf('@') ?? -1;
            if (at <= 0 || at == account.Length - 1) throw new InvalidOperationException("Sign-in cancelled: no account given.");
            TenantId = account.Substring(at + 1);
            lock (TokenCaches) TokenCaches[""] = JsonConvert.SerializeObject(new { account, tenant = TenantId, resource = _resource, clientId = _clientId });
            return Task.CompletedTask;
        }

        public SecureString GetTokenCache(string user)
        {
            string cache;
            lock (TokenCaches) TokenCaches.TryGetValue(user, out cache);
            var secure = new SecureString();
            foreach (char c in cache ?? "") secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}

namespace Sage.Core.Common.Security
{
    public static class SecureStringExtensions
    {
        public static string convertToUnSecureString(this SecureString value)
        {
            if (value == null) return null;
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }
    }
}
