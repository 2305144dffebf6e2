using Sage.Data.Exchange;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MelroLor
{
    using Data.Exchange.Model;

    /// <summary>
    /// A query whose rows come from in-memory objects. Each public property becomes a column, and
    /// the named property becomes the key.
    /// </summary>
    internal abstract class FixedValueQuery : DataQuery
    {
        protected abstract System.Type OnGetRowType();
        protected abstract IList<object> OnGetRowObjects(DataContext context);
        protected abstract string OnGetIdPropertyName();

        public IList<object> GetRowObjects(DataContext context)
        {
            return OnGetRowObjects(context);
        }

        public string GetIdPropertyName()
        {
            return OnGetIdPropertyName();
        }

        protected override IDataReader OnRun(
            DataContext context,
            QueryDeltaState stateBefore)
        {
            var rowObjects = GetRowObjects(context);
            var idPropertyName = GetIdPropertyName();
            // The schema comes from the declared row type, while values come from each object's
            // runtime type; these must match for columns to line up.
            return new FixedValueDataReader(Name, idPropertyName, rowObjects, OnGetRowType());
        }

        /// <summary>
        /// The data reader that encloses the list of row data.
        /// </summary>
        private class FixedValueDataReader : IDataReader
        {
            private string _queryName;
            private string _idPropertyName;
            private IList<object> _rowObjects;
            private System.Type _rowType;
            private int _currentRowIndex;

            /// <summary>
            /// Construct a data reader that presents a query row set.
            /// </summary>
            /// <param name="queryName">Name for the query.</param>
            /// <param name="idPropertyName">Name of the ID key property.</param>
            /// <param name="rowObjects">The row objects to use.</param>
            /// <param name="rowType">The type of the row objects.</param>
            public FixedValueDataReader(string queryName, string idPropertyName, IList<object> rowObjects, System.Type rowType)
            {
                _queryName = queryName;
                _idPropertyName = idPropertyName;
                _rowObjects = rowObjects;
                _rowType = rowType;
                _currentRowIndex = 0;
            }

            /// <summary>
            /// Determine whether a specified column is the ID key column.
            /// </summary>
            /// <param name="propertySchema">The schema of the column to check.</param>
            /// <returns>
            /// True if the column is the ID key; otherwise false.
            /// </returns>
            public bool IsIdKey(PropertySchema propertySchema)
            {
                return propertySchema.Name == ToCamelCase(_idPropertyName);
            }

            /// <summary>
            /// Retrieves the schema of the row values.
            /// </summary>
            /// <returns>An object that represents the schema of the rows.</returns>
            public ObjectSchema GetSchema()
            {
                ObjectSchema schema = new ObjectSchema();

                schema.Name = _queryName;

                var properties = new List<PropertySchema>();

                // Column order follows the order that reflection returns the properties in, and
                // GetValues relies on the same order.
                foreach (PropertyInfo propertyInfo in _rowType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    // The key check compares camel-cased names, so an id property named "Id"
                    // matches the "id" column.
                    PropertySchema propertySchema = new PropertySchema(ToCamelCase(propertyInfo.Name), propertyInfo.PropertyType, NameNormalization.CamelCase);
                    properties.Add(propertySchema);
                    if (IsIdKey(propertySchema))
                    {
                        schema.Key = propertySchema;
                    }
                }

                schema.Properties = properties.ToArray();

                return schema;
            }

            /// <summary>
            /// Retrieves information used when recording the current state of the reader.
            /// </summary>
            /// <returns>A value that indicates the state of the reader.</returns>
            public QueryDeltaState GetState()
            {
                // No delta state is kept, so every run returns the full row set.
                return null;
            }

            /// <summary>
            /// Retrieves an array of objects that represent the row values of the current row.
            /// </summary>
            /// <returns>An array of objects that represent the column values of the current row.</returns>
            public object[] GetValues()
            {
                IList<object> rowValues = new List<object>();
                foreach (PropertyInfo propertyInfo in _rowObjects[_currentRowIndex].GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = propertyInfo.GetValue(_rowObjects[_currentRowIndex], null);
                    rowValues.Add(value);
                }

                // The reader advances here, so GetValues must be called exactly once after each
                // successful Read.
                _currentRowIndex = _currentRowIndex + 1;
                return rowValues.ToArray();
            }

            /// <summary>
            /// Reads to the next row in the result set.
            /// </summary>
            /// <returns>True if the new current position is a valid row; otherwise false.</returns>
            public bool Read()
            {
                // Read does not move the position; it only reports whether rows remain.
                return _currentRowIndex < _rowObjects.Count();
            }

            private string ToCamelCase(string str)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Only the first character is lowered, so "AccountRef" becomes "accountRef"; an
                // empty string stays empty.
                if (str.Length >= 1) stringBuilder.Append(str.Substring(0, 1).ToLower());
                if (str.Length >= 2) stringBuilder.Append(str.Substring(1));
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Releases all resources used by this <see cref="IDataReader"/>.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
