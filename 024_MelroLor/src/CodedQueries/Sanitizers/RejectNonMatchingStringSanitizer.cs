/*
 * Passes a string property through only when it matches the pattern that a subclass returns from
 * OnGetRegex; anything else, including non-string values, comes back as an empty string.
 * Subclasses supply the pattern and may adjust the value before calling this base check.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MelroLor.CodedQueries.Sanitizers
{
    public abstract class  RejectNonMatchingStringSanitizer : PropertySanitizer
    {
        protected abstract string OnGetRegex();
        
        public RejectNonMatchingStringSanitizer(string sanitizedPropertyName) : base(sanitizedPropertyName)
        {
        }

        public RejectNonMatchingStringSanitizer(IEnumerable<string> sanitizedPropertyNames) : base(sanitizedPropertyNames)
        {
        }

        public Regex GetRegex()
        {
            // Builds a new Regex from the pattern on each call.
            return new Regex(OnGetRegex());
        }

        protected override object OnSanitizeProperty(object value)
        {
            // Non-string values become null and are treated as non-matching.
            String sval = value as String;
            if (sval == null)
            {
                return "";
            }

            Match m = GetRegex().Match(sval);
            if (m.Success)
            {
                return sval;
            }
            else
            {
                return "";
            }
        }
    }
}
