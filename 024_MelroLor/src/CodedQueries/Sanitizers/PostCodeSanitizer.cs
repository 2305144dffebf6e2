using System.Collections.Generic;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Database address Postcode field sanitizer. This is very permissive to support multiple international postcode fields and does not take in NationalCharacters.
    /// </summary>
    public class PostCodeSanitizer : RejectNonMatchingStringSanitizer
    {
        /// <summary>
        /// Letters, digits, space and * : . - only, one or more; empty values fail the match and
        /// become "".
        /// </summary>
        private const string _postCodeRegex = @"^[a-zA-Z0-9 *:.-]+$";

        public PostCodeSanitizer(string postCodePropertyName) : base(postCodePropertyName)
        {
        }

        public PostCodeSanitizer(IEnumerable<string> postCodePropertyNames) : base(postCodePropertyNames)
        {
        }
        
        protected override string OnGetRegex()
        {
            return _postCodeRegex;
        }
    }
}
