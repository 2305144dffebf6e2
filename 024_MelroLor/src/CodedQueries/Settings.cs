/*
 * Supplies a fixed query named setting that returns one row, built from the nested Row class. The
 * row's domain and name are both contract, and its value is a JSON object with a single default
 * key. The query reports id as its id property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
    internal class Settings : FixedValueQuery
    {
        class Row
        {
            public Row(string domain, string name, string value)
            {
                Domain = domain;
                Name = name;
                Value = value;
            }

            public string Id => _id;

            public string Domain { get; set; }

            public string Name { get; set; }

            public string Value { get; set; }

            /// <summary>
            /// Because this field is static, every Row reports the id 0, and OnGetRowObjects
            /// produces only one row.
            /// </summary>
            private static string _id = "0";
        }

        private const string QueryName = "setting";

        protected override string OnGetName()
        {
            return QueryName;
        }

        protected override Type OnGetRowType()
        {
            return typeof(Row);
        }

        protected override IList<object> OnGetRowObjects(DataContext context)
        {
            string domain = "contract";
            string name = "contract";

            var value = new JObject();
            value.Add("default", "sage-50-gb-accounts");

            // JObject.ToString() without arguments uses indented formatting, so the stored value
            // contains line breaks.
            return new List<object> { new Row(domain, name, value.ToString()) };
        }

        protected override string OnGetIdPropertyName()
        {
            return "id";
        }
    }
}
