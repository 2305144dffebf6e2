using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries.Sanitizers
{
    /// <summary>
    /// Base class for any database property Sanitizer.
    /// </summary>
    public abstract class PropertySanitizer
    {
        /// <summary>
        /// Holds a list of property names to which the current sanitizer instance should apply.
        /// </summary>
        private IEnumerable<string> _sanitizedPropertyNames;
        
        /// <summary>
        /// Derived classes must implement the abstract OnSanitizeProperty method to accomodate each type of sanitization needed.
        /// </summary>
        protected abstract object OnSanitizeProperty(object propertyValue);
        
        /// <summary>
        /// The default constructor creates an empty property name filter.
        /// </summary>
        public PropertySanitizer()
        {
            // With no names, IsSanitizedProperty is always false; such an instance is only used by
            // calling SanitizeProperty directly.
            this._sanitizedPropertyNames = new string[0];
        }

        /// <summary>
        /// Constructs the sanitizer limited to the single specified property name.
        /// </summary>
        /// <param name="sanitizedPropertyName"></param>
        public PropertySanitizer(string sanitizedPropertyName)
        {
            _sanitizedPropertyNames = new string[] { sanitizedPropertyName };
        }

        /// <summary>
        /// Constructs the sanitizer limited to the specified collection of property names.
        /// </summary>
        /// <param name="sanitizedPropertyNames"></param>
        public PropertySanitizer(IEnumerable<string> sanitizedPropertyNames)
        {
            // The collection is kept, not copied, so later changes to it alter which properties
            // match.
            _sanitizedPropertyNames = sanitizedPropertyNames;
        }

        /// <summary>
        /// Returns true if the given property name applies to the sanitizer instance.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsSanitizedProperty(string name)
        {
            // Matching is exact and case-sensitive.
            return _sanitizedPropertyNames.Contains(name);
        }

        /// <summary>
        /// Sanitizes an input object.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public object SanitizeProperty(object value)
        {
            return OnSanitizeProperty(value);
        }

        /// <summary>
        /// Sanitizes type for the input type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public System.Type SanitizeType(Type type)
        {
            return OnSanitizeType(type);
        }

        /// <summary>
        /// Derived sanitizers override this when the sanitized value changes type, as IdSanitizer
        /// does.
        /// </summary>
        protected virtual Type OnSanitizeType(Type type)
        {
            return type;
        }
    }
}
