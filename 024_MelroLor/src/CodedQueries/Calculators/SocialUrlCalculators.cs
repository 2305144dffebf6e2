using System;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Calculators
{
    /// <summary>
    /// A social profile address from what a user typed in the record: a full address passes as it is
    /// (URLSanitizer checks it later), a bare site address gets https://, and a handle ("@name" or
    /// "name") becomes the profile address on the site. Empty stays empty.
    /// </summary>
    public abstract class SocialUrlCalculator : CalculatingDataQuery.Calculator
    {
        private readonly string _site;
        private readonly string _profilePath;

        protected SocialUrlCalculator(string field, string site, string profilePath) : base(new[] { field }, typeof(string))
        {
            _site = site;
            _profilePath = profilePath;
        }

        protected override object OnDoCalculation(object[] inputValues)
        {
            string value = Convert.ToString(inputValues[0])?.Trim();
            if (string.IsNullOrEmpty(value)) return value;
            if (value.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || value.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return value;
            if (value.IndexOf(_site, StringComparison.OrdinalIgnoreCase) >= 0 || value.IndexOf('/') >= 0)
                return "https://" + value;
            return $"https://{_site}/{_profilePath}{value.TrimStart('@')}";
        }
    }

    public class TwitterUrlCalculator : SocialUrlCalculator
    {
        public TwitterUrlCalculator(string field) : base(field, "twitter.com", "") { }
    }

    public class LinkedInUrlCalculator : SocialUrlCalculator
    {
        public LinkedInUrlCalculator(string field) : base(field, "www.linkedin.com", "in/") { }
    }

    public class FacebookUrlCalculator : SocialUrlCalculator
    {
        public FacebookUrlCalculator(string field) : base(field, "www.facebook.com", "") { }
    }
}
