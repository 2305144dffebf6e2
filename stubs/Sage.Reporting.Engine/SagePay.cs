// Stand-in for the vendor's SagePay integration configuration (Sage.Intergration.SagePay.Payments) and string
// cipher (Sage.cryptography): the landing page comes from Sage.SagePay.config beside this assembly; the cipher
// is AES-CBC under a key and IV given in hex, its output Base64.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Sage.Intergration.SagePay.Payments
{
    public class ServerInfo
    {
        public string SagePayLandingPage { get; set; }
    }

    public class Configuration
    {
        public Configuration()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Configuration).Assembly.Location), "Sage.SagePay.config");
            string page = (string)XDocument.Load(file).Root.Attribute("landingpage");
            if (string.IsNullOrEmpty(page))
                throw new ApplicationException("Invalid configuration. No landing page set.");
            ServerInfo = new ServerInfo { SagePayLandingPage = page };
        }

        public ServerInfo ServerInfo { get; }
    }
}

namespace Sage.cryptography
{
    public class StringCipher
    {
        private byte[] _key;
        private byte[] _iv;

        private static byte[] FromHex(string hex, string what)
        {
            if (hex == null || hex.Length % 2 != 0)
                throw new FormatException("The cipher " + what + " is not a hex string");
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                if (!byte.TryParse(hex.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber, null, out bytes[i]))
                    throw new FormatException("The cipher " + what + " is not a hex string");
            return bytes;
        }

        public string KeyFromHex { set { _key = FromHex(value, "key"); } }
        public string IV { set { _iv = FromHex(value, "IV"); } }

        public string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(_key, _iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
