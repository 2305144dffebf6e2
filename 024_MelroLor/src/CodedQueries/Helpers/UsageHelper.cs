using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// A helper class for getting "UsageHelper" query results.
    /// </summary>
    class UsageHelper
    {
        #region Usage class

        /// <summary>
        /// A class for holding the Usage helper query data.
        /// </summary>
        public class Usage
        {
            /// <summary>
            /// Usage number.
            /// </summary>
            public int UsageNumber { get; private set; }

            /// <summary>
            /// Split number.
            /// </summary>
            public int SplitNumber { get; private set; }

            /// <summary>
            /// Split cross reference number.
            /// </summary>
            public int SplitCrossRef { get; private set; }

            /// <summary>
            /// Amount.
            /// </summary>
            public double Amount { get; private set; }

            /// <summary>
            /// Creates a new instance of the <see cref="Usage"/> class.
            /// </summary>
            public Usage(int usageNumber, int splitNumber, int splitCrossRef, double amount)
            {
                UsageNumber = usageNumber;
                SplitNumber = splitNumber;
                SplitCrossRef = splitCrossRef;
                Amount = amount;
            }
        }

        #endregion

        private IDataSyncAppService _adapter;
        private DataContext _context;
        /// <summary>
        /// Null until first read; each list is then queried once and cached.
        /// </summary>
        private IEnumerable<Usage> _usages;
        private IDictionary<int, IList<Usage>> _usagesMap;

        /// <summary>
        /// Gets the UsageHelper query result.
        /// </summary>
        public IEnumerable<Usage> Usages
        {
            get
            {
                if (_usages == null)
                {
                    _usages = QueryUsages();
                }
                return _usages;
            }
        }

        /// <summary>
        /// Gets the query results as a dictionary, in the form SplitNumber (key), {list of Usages} (value).
        /// </summary>
        public IDictionary<int, IList<Usage>> UsagesMap
        {
            get
            {
                if (_usagesMap == null)
                {
                    // Built from the cached Usages, so it reflects the same snapshot.
                    _usagesMap = CreateUsagesMap();
                }
                return _usagesMap;
            }
        }

        private IEnumerable<Usage> QueryUsages()
        {
            // First throws when no query of this name is registered.
            IDataQuery query = _adapter.GetExtractor().GetQueries().First(q => q.Name == "usageHelper");
            IDataReader reader = new CalculatingDataQuery("Calculate Usages", query, new Dictionary<string, object>()).Run(_context);

            SchemaPropertyIndexHelper schemaHelper = new SchemaPropertyIndexHelper(reader.GetSchema());
            IList<Usage> usages = new List<Usage>();

            while (reader.Read())
            {
                object[] values = reader.GetValues();
                int usageNumber = Convert.ToInt32(values[schemaHelper.GetIndex("usageNumber")]);
                int splitNumber = Convert.ToInt32(values[schemaHelper.GetIndex("splitNumber")]);
                // Column name uses a lowercase "ref", unlike the property; the lookup must match
                // the query's schema exactly.
                int splitCrossRef = Convert.ToInt32(values[schemaHelper.GetIndex("splitCrossref")]);
                double amount = Convert.ToDouble(values[schemaHelper.GetIndex("amount")]);

                usages.Add(new Usage(usageNumber, splitNumber, splitCrossRef, amount));
            }

            return usages;
        }

        private DateTime? GetDateTime(object dateTime)
        {
            if (dateTime == null)
                return null;

            if (dateTime.GetType() == typeof(DBNull))
                return null;

            return Convert.ToDateTime(dateTime);
        }

        /// <summary>
        /// Groups usages by the split they belong to; a split with no usages has no key, so callers
        /// should test with ContainsKey or TryGetValue.
        /// </summary>
        private IDictionary<int, IList<Usage>> CreateUsagesMap()
        {
            IDictionary<int, IList<Usage>> map = new Dictionary<int, IList<Usage>>();

            foreach (Usage usage in Usages)
            {
                // Many usages can share a split, so values are lists in source order rather than
                // single items.
                if (!map.ContainsKey(usage.SplitNumber))
                {
                    map[usage.SplitNumber] = new List<Usage>();
                }
                map[usage.SplitNumber].Add(usage);
            }

            return map;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UsageHelper"/> class.
        /// </summary>
        public UsageHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }
    }
}
