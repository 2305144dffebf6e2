using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{  
    /// <summary>
    /// A helper class for obtaining property indexes from a data schema instance.
    /// </summary>
    class SchemaPropertyIndexHelper
    {
        /// <summary>
        /// Property name to column position in the reader's value array.
        /// </summary>
        private IDictionary<string, int> _propertyMap;

        /// <summary>
        /// Gets the index from the property map for the supplied property name.
        /// </summary>
        public int GetIndex(string propertyName)
        {
            // Throws KeyNotFoundException when the schema lacks the name, so a renamed query
            // column fails on the first row read.
            return _propertyMap[propertyName];
        }

        /// <summary>
        /// Calculates the property index map based on a data schema.
        /// </summary>
        private void CalculatePropertyMap(ObjectSchema schema)
        {
            _propertyMap = new Dictionary<string, int>();

            int propertyCount = schema.Properties.Count();
            for (int i = 0; i < propertyCount; i++)
            {
                // On a duplicate name the later position overwrites the earlier one.
                _propertyMap[schema.Properties[i].Name] = i;
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SchemaPropertyIndexHelper"/> class.
        /// </summary>
        public SchemaPropertyIndexHelper(ObjectSchema schema)
        {
            CalculatePropertyMap(schema);
        }
    }
}
