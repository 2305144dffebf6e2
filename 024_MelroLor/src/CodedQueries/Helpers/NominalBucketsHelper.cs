/*
 * Loads twelve monthly balance figures and a brought-forward balance for each nominal account from
 * the query named nominalBucketHelper. The list is cached after the first call to
 * GetNominalAccounts. Month column names are generated, so each row's array is built by looking up
 * balanceMth1 to balanceMth12 in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    public class NominalBucketsHelper
    {
        /// <summary>
        /// CurrentYearBuckets index 0 holds balanceMth1 and index 11 holds balanceMth12.
        /// </summary>
        public class NominalAccount
        {
            public NominalAccount(string nominalCode, double[] currentYearBuckets, double broughtForwardBalance)
            {
                NominalCode = nominalCode;
                CurrentYearBuckets = currentYearBuckets;
                BroughtForwardBalance = broughtForwardBalance;
            }

            public string NominalCode { get; private set; }
            public double[] CurrentYearBuckets { get; private set; }
            public double BroughtForwardBalance { get; }
        }

        private IDataSyncAppService _adapter;
        private DataContext _context;
        private IEnumerable<NominalAccount> _nominalAccounts;

        public NominalBucketsHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        public IEnumerable<NominalAccount> GetNominalAccounts()
        {
            // The query runs once per helper instance; later calls return the same list and the
            // same arrays.
            if (_nominalAccounts == null)
            {
                _nominalAccounts = QueryNominalAccounts();
            }

            return _nominalAccounts;
        }

        private IEnumerable<NominalAccount> QueryNominalAccounts()
        {
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "nominalBucketHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Nominal Buckets", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            IList<NominalAccount> nominalAccounts = new List<NominalAccount>();
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                string nominalCode = Convert.ToString(values[indexHelper.GetIndex("accountRef")]);
                // The names come from GetCurrentYearBucketNames, so the array has twelve entries
                // in month order.
                double[] currentYearBuckets = GetCurrentYearBucketNames().Select(name => Convert.ToDouble(values[indexHelper.GetIndex(name)])).ToArray();
                double broughtForwardBalance = Convert.ToDouble(values[indexHelper.GetIndex("balanceBf")]);
                nominalAccounts.Add(new NominalAccount(nominalCode, currentYearBuckets, broughtForwardBalance));
            }

            return nominalAccounts;
        }

        private IEnumerable<string> GetCurrentYearBucketNames()
        {
            // Yields balanceMth1 through balanceMth12; the bound 13 is exclusive.
            for (int month = 1; month < 13; month++)
            {
                yield return $"balanceMth{month}";
            }
        }
    }
}
