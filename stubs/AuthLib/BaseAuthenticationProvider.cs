// Stand-in for the vendor's sign-in library (AuthLib). The sign-in service is not rebuilt: this provider
// gives back the token kept in its storage folder (the file "token" under SageIDStorage) when one was stored
// there, and no token otherwise; it signs nobody in and makes no token.
using System.IO;

namespace AuthLib
{
    public abstract class BaseAuthenticationProvider
    {
        protected abstract string ClientID { get; }
        protected abstract string Scope { get; }
        protected abstract string Template { get; }
        protected abstract string StoragePartition { get; }
        protected abstract string SageIDStorage { get; }

        string TokenFile => Path.Combine(SageIDStorage, "token");

        // The stored token, or null when none is stored (no sign-in service to ask).
        public string Authorise()
        {
            return File.Exists(TokenFile) ? File.ReadAllText(TokenFile).Trim() : null;
        }

        // Forgets the stored token.
        public void Clear()
        {
            if (File.Exists(TokenFile))
                File.Delete(TokenFile);
        }
    }
}
