/*
 * Computes a request signature as a Base64 HMAC-SHA1 over a base string built from the HTTP
 * method, the request URL, its parameters and a nonce. GenerateSignature builds that base string
 * and keys the HMAC with the escaped signing key and token joined by '&'. It then overwrites the
 * key text in memory, and GenerateHmac zeroes its key bytes after hashing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Sage.PI.Client.Extensions;

namespace Sage.PI.Client.Helpers {
    internal static class SignatureGenerator {

        public static string GenerateSignature(HttpMethod requestMethod, Uri requestUrl, string body, string signingKey, string nonce, string token = "null") {
            var signatureBase = GetBaseString(requestMethod, requestUrl, body, nonce);
            // With no token the literal text null is used, so the key reads
            // escapedSigningKey&null.
            var secret = Uri.EscapeDataString(signingKey) + "&" + Uri.EscapeDataString(token);
            var generatedsig = GenerateHmac(secret, signatureBase);
            secret.OverwriteStringBuffer();
            return generatedsig;
        }

        private static string GetBaseString(HttpMethod requestMethod, Uri requestUrl, string body, string nonce) {
            var httpMethod = requestMethod.Method.ToUpper();
            var normalizedParams = NormalizeParams(httpMethod, requestUrl, body);
            // GetLeftPart drops the query and fragment, and the whole URL is lowercased before
            // escaping, so its case does not affect the signature.
            var normalizedUrl = Uri.EscapeDataString(requestUrl.GetLeftPart(UriPartial.Path).ToLower());
            var normalizedNonce = Uri.EscapeDataString(nonce);
            // Each field is escaped before joining: a GET with query sageCompanyId=A gives
            // GET&(escaped lowercased URL)&sageCompanyId%3DA&(escaped nonce).
            return $"{httpMethod}&{normalizedUrl}&{normalizedParams}&{normalizedNonce}";
        }

        private static string NormalizeParams(string httpMethod, Uri requestUrl, string body) {
            IList<KeyValuePair<string, string>> keyValuePairStrList = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrWhiteSpace(requestUrl.Query)) {
                NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(requestUrl.Query);
                // ParseQueryString decodes each pair and this loop escapes it again; repeated keys
                // come back from Get as one comma-joined value.
                for (int index = 0; index < nameValueCollection.Count; ++index) {
                    var key = Uri.EscapeDataString(nameValueCollection.GetKey(index));
                    var val = Uri.EscapeDataString(nameValueCollection.Get(index));
                    keyValuePairStrList.Add(new KeyValuePair<string, string>(key, val));
                }
            }

            // For these methods a non-empty body enters the list as one pair named body holding
            // its UTF-8 bytes in escaped Base64; a GET body is left out.
            if (httpMethod == "POST" || httpMethod == "PUT" || httpMethod == "PATCH" || httpMethod == "DELETE") {
                if (!string.IsNullOrEmpty(body)) {
                    var bodyBase64 = Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(body)));
                    keyValuePairStrList.Add(new KeyValuePair<string, string>("body", bodyBase64));
                }
            }
            ((List<KeyValuePair<string, string>>)keyValuePairStrList).Sort(
                (first, second) => {
                    // Sorting by key with the culture-aware string CompareTo fixes the order,
                    // independent of the query order in the URL.
                    return first.Key.CompareTo(second.Key);
                });
            // The pair parts were already escaped, and the joined list is escaped again, so '='
            // and '&' become %3D and %26 and any earlier % becomes %25.
            return Uri.EscapeDataString(string.Join("&", keyValuePairStrList.Select(pair => pair.Key + "=" + pair.Value).ToArray()));
        }

        private static string GenerateHmac(string signingKey, string baseString) {
            byte[] buffer = new ASCIIEncoding().GetBytes(signingKey);
            HMACSHA1 hmacshA1 = new HMACSHA1(buffer);
            var result = Convert.ToBase64String(hmacshA1.ComputeHash(new ASCIIEncoding().GetBytes(baseString)));
            Array.Clear(buffer, 0, buffer.Length);
            return result;
        }
    }
}
