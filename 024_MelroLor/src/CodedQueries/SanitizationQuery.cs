/*
 * Wraps another DataQuery so it appears under the same name and metadata while every value it
 * returns passes through sanitizers. Each constructor places a default IdSanitizer for "id" and
 * "linkId" ahead of any supplied sanitizers. OnRun lends this query's adapter to the source when
 * the source has none, runs the source in a context that names the source query, and wraps its
 * reader. The wrapping reader rewrites schema types of sanitized properties and, for each row,
 * cleans each value with the first sanitizer that claims its property, or with default string,
 * JSON or value cleaning.
 */
using System.Collections.Generic;
using System.Linq;

using Sage.Core.Common.Validation;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class SanitizationQuery : CodedQuery
    {
        /// <summary>
        /// Shared by all instances; coming first in every list, it takes precedence for "id" and
        /// "linkId" when values are sanitized.
        /// </summary>
        private static IEnumerable<Sanitizers.PropertySanitizer> _defaultPropertySanitizers = new List<Sanitizers.PropertySanitizer>()
        {
            new Sanitizers.IdSanitizer(new List<string>() { "id", "linkId" })
        };
        public SanitizationQuery(DataQuery sourceQuery, IEnumerable<Sanitizers.PropertySanitizer> propertySanitizers) : base(sourceQuery.Name)
        {
            this.SourceQuery = sourceQuery;
            // Concat is lazy, so the combined sequence is re-enumerated each time the reader walks
            // it.
            this.PropertySanitizers = _defaultPropertySanitizers.Concat(propertySanitizers);
        }

        public SanitizationQuery(DataQuery sourceQuery, Sanitizers.PropertySanitizer propertySanitizer) : base(sourceQuery.Name)
        {
            this.SourceQuery = sourceQuery;
            this.PropertySanitizers = _defaultPropertySanitizers.Concat(new Sanitizers.PropertySanitizer[] { propertySanitizer });
        }

        public SanitizationQuery(DataQuery sourceQuery) : base(sourceQuery.Name)
        {
            this.SourceQuery = sourceQuery;
            this.PropertySanitizers = _defaultPropertySanitizers;
        }


        /// <summary>
        /// The metadata overrides forward to the wrapped query so the wrapper looks the same to
        /// callers.
        /// </summary>
        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return this.SourceQuery.Capabilities;
        }

        protected override string OnGetDescription()
        {
            return this.SourceQuery.Description;
        }

        protected override string OnGetFormatter()
        {
            return this.SourceQuery.Formatter;
        }

        protected override DataFormatting OnGetFormatting()
        {
            return this.SourceQuery.Formatting;
        }

        protected override bool OnGetHidden()
        {
            return this.SourceQuery.Hidden;
        }

        protected override bool OnGetIsSubQueryOnly()
        {
            return this.SourceQuery.IsSubQueryOnly;
        }

        protected override string OnGetName()
        {
            return this.SourceQuery.Name;
        }

        protected override IEnumerable<string> OnGetTags()
        {
            return this.SourceQuery.Tags;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // An adapter the source already has is kept; only a missing one is filled from this
            // wrapper.
            if (this.SourceQuery.Adapter == null)
            {
                SourceQuery.Adapter = this.Adapter;
            }

            // The new context carries the source query instead of this wrapper, with the same
            // provider, connectivity adapter and dataset.
            var newContext = new DataContext(context.ServiceProvider, context.ConnectivityAdapter,
                context.Dataset, this.SourceQuery);

            return new SanitizationDataReader(this.SourceQuery.Run(newContext, stateBefore), this.PropertySanitizers);
        }

        private DataQuery SourceQuery { get; set; }
        private IEnumerable<Sanitizers.PropertySanitizer> PropertySanitizers { get; set; }

        /// <summary>
        /// Passes reading and state through to the source reader and alters only the schema and row
        /// values.
        /// </summary>
        private class SanitizationDataReader : IDataReader
        {
            private IDataReader SourceReader { get; set; }
            private IEnumerable<Sanitizers.PropertySanitizer> PropertySanitizers { get; set; }

            public SanitizationDataReader(IDataReader sourceReader, IEnumerable<Sanitizers.PropertySanitizer> propertySanitizers)
            {
                SourceReader = sourceReader;
                PropertySanitizers = propertySanitizers;
            }

            public void Dispose()
            {
                this.SourceReader.Dispose();
            }

            /// <summary>
            /// Property types are changed in place on the source schema; when several sanitizers
            /// claim a name, each rewrites the type in list order.
            /// </summary>
            public ObjectSchema GetSchema()
            {
                var schema = this.SourceReader.GetSchema();

                foreach (var prop in schema.Properties)
                {
                    foreach (var sanitizer in PropertySanitizers)
                    {
                        if (sanitizer.IsSanitizedProperty(prop.Name))
                        {
                            prop.Type = sanitizer.SanitizeType(prop.Type);
                        }
                    }
                }

                return schema;
            }

            public QueryDeltaState GetState()
            {
                return this.SourceReader.GetState();
            }

            /// <summary>
            /// Values are matched to properties by position: raw value i is sanitized under the
            /// name of schema property i.
            /// </summary>
            public object[] GetValues()
            {
                var schema = GetSchema();
                var rawValues = this.SourceReader.GetValues();
                var sanitizedValues = new object[schema.Properties.Length];

                for (var i = 0; i < schema.Properties.Length; i++)
                {
                    sanitizedValues[i] = this.SanitizeProperty(schema.Properties[i].Name, rawValues[i]);
                }

                return sanitizedValues;
            }

            /// <summary>
            /// Advancing is left to the source; GetValues then sanitizes the row it is positioned
            /// on.
            /// </summary>
            public bool Read()
            {
                return this.SourceReader.Read();
            }

            /// <summary>
            /// Determines how to sanitize each property, if the propety is to be sanitized, it will use the registered
            /// sanitizer for that property, otherwise it will use the default sanitizer.
            /// </summary>
            /// <param name="name">The name of the property</param>
            /// <param name="value">The raw value of the property</param>
            /// <returns>The sanitized value of the property</returns>
            private object SanitizeProperty(string name, object value)
            {
                // The first sanitizer claiming the name wins and the rest are skipped, so defaults
                // take precedence over supplied sanitizers.
                foreach (var sanitizer in PropertySanitizers)
                {
                    if (sanitizer.IsSanitizedProperty(name))
                    {
                        return sanitizer.SanitizeProperty(value);
                    }
                }

                // Null and non-string values fall through the string cast and go to
                // SanitizeDefaultObject.
                var strVal = value as string;
                return strVal == null ? this.SanitizeDefaultObject(value) : this.SanitizeString(strVal);
            }

            /// <summary>
            /// Default sanitizer for properties that are not strings
            /// </summary>
            /// <param name="value">The raw value of the property</param>
            /// <returns>The sanitized value of the property</returns>
            protected object SanitizeDefaultObject(object value)
            {
                // Make sure value is restricted to allowed data types.
                return ValueHelper.ToSafeValue(value);
            }

            /// <summary>
            /// Default sanitation action for properties that are strings
            /// </summary>
            /// <param name="strVal">The string to sanitize</param>
            /// <returns>The sanitized string value</returns>
            protected object SanitizeString(string strVal)
            {
                // A string detected as JSON is cleaned as JSON so its structure is kept; any other
                // string is cleaned as plain text.
                var value = JsonHelper.IsJson(strVal) ? JsonHelper.ToExtendedSafeJson(strVal) : StringHelper.ToExtendedSafeText(strVal);
                return value;
            }
        }
    }
}
