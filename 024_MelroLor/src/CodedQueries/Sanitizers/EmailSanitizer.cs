using System.Collections.Generic;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Database email field sanitizer. This is very permissive and does not take in NationalCharacters.
    /// </summary>
    public class EmailSanitizer : RejectNonMatchingStringSanitizer
    {
        /// <summary>
        /// Local part allows dotted runs of letters, digits and _+&amp;*-; the domain needs at
        /// least one dot and a 2 to 7 letter top-level label.
        /// </summary>
        private const string _emailRegex = @"^[a-zA-Z0-9_+&*-]+(?:\.[a-zA-Z0-9_+&*-]+)*@(?:[a-zA-Z0-9_-]+\.)+[a-zA-Z]{2,7}$";
        
        public EmailSanitizer(string emailPropertyName) : base(emailPropertyName)
        {
        }

        public EmailSanitizer(IEnumerable<string> emailPropertyNames) : base(emailPropertyNames)
        {
        }

        protected override string OnGetRegex()
        {
            return _emailRegex;
        }
    }
}
