/*
 * Replaces an id value with the Base64 text of its ASCII bytes and reports string as the sanitized
 * type, so an id such as 12 leaves as "MTI=".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Database Id field sanitizer.
    /// </summary>
    internal class IdSanitizer : PropertySanitizer
    {
        public IdSanitizer() : base() { }

        public IdSanitizer(string idPropertyName) : base(idPropertyName) { }

        public IdSanitizer(IEnumerable<string> idPropertyNames) : base(idPropertyNames) { }
        
        protected override object OnSanitizeProperty(object propertyValue)
        {
            String idString = propertyValue.ToString();
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(idString));
        }

        /// <summary>
        /// Always string, because OnSanitizeProperty returns Base64 text whatever the input type
        /// was.
        /// </summary>
        protected override System.Type OnSanitizeType(Type type)
        {
            return typeof(string);
        }
    }
}
