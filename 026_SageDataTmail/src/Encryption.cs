using System;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// Keeps a secret (the MAPI password) unreadable at rest in TMAIL.INI: protected for the
    /// current user and stored as Base64 text. An empty string stays empty.
    /// </summary>
    public sealed class Encryption
    {
        public string EncryptString(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return string.Empty;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public string DecryptString(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return string.Empty;
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
