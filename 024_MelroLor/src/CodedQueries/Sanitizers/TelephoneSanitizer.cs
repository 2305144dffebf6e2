using System.Collections.Generic;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Database Telephone field sanitizer. This is very permissive to support multiple international telephone numbers and does not take in NationalCharacters.
    /// The only special characters it allows are #, +, (, ), -, ., and space.
    /// </summary>
    public class TelephoneSanitizer : RejectNonMatchingStringSanitizer
    {
        /// <summary>
        /// Requires at least one character, so an empty number is replaced by "".
        /// </summary>
        private const string _telephoneRegex = @"^[a-zA-Z0-9 #()+.-]+$";

        public TelephoneSanitizer(string telephonePropertyName) : base(telephonePropertyName)
        {
        }

        public TelephoneSanitizer(IEnumerable<string> telephonePropertyNames) : base(telephonePropertyNames)
        {
        }

        protected override string OnGetRegex()
        {
            return _telephoneRegex;
        }
    }
}
