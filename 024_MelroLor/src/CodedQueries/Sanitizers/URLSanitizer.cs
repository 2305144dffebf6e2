using System;
using System.Collections.Generic;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Database URL field sanitizer.
    /// </summary>
    public class URLSanitizer : RejectNonMatchingStringSanitizer
    {
        /// <summary>
        /// [[:blank:]] is a POSIX class that .NET does not support; inside brackets it is read as
        /// literal characters.
        /// </summary>
        private string _urlRegex = @"^((((https?|ftps?|gopher|telnet|nntp)://)|(mailto:|news:))(%[0-9A-Fa-f]{2}|[-()_.!~*';/?:@&=+$,A-Za-z0-9])+)([).!';/?:,][[:blank:]])?$";
        private IEnumerable<string> _protocols = new List<string>() { "http://", "https://", "ftp://", "ftps://", "gopher://", "telnet://", "nntp://" };

        public URLSanitizer(string urlPropertyName) : base(urlPropertyName)
        {
        }

        public URLSanitizer(IEnumerable<string> urlPropertyNames) : base(urlPropertyNames)
        {
        }

        protected override object OnSanitizeProperty(object value)
        {
            String urlStr = "";

            // A null or non-string value is tested as an empty string, which has no protocol.
            string test = value as string ?? "";
            
            bool HasProtocol = false;
            
            foreach(string p in _protocols)
            {
                if (test.IndexOf(p, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    HasProtocol = true;
                    break;
                }
            }

            if (HasProtocol)
            {
                urlStr = test;
            } else
            {
                urlStr = "https://" + test;
            }
            
            return base.OnSanitizeProperty(urlStr);
        }

        protected override string OnGetRegex()
        {
            return _urlRegex;
        }
    }
}
