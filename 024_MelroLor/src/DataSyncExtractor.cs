/*
 * Supplies the ODBC data extractor with its queries. Initialise must run before queries are read,
 * because the constructor leaves the list empty. Initialise clears the list, then adds JSON
 * queries from embedded resources, followed by a fixed set of coded queries. Every query passes
 * through AddQuery, which attaches the app service as adapter and wraps ordinary queries in a
 * SanitizationQuery; sub-query-only and sanitization queries go in as they are. OnGetQueries hands
 * back the shared list itself, so a later Initialise changes what earlier callers hold.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.Odbc;
using MelroLor.CodedQueries;

using Newtonsoft.Json;
using MelroLor.CodedQueries.Dashboards;


namespace MelroLor
{
    class DataSyncExtractor : OdbcDataExtractor<DataSyncAppService>
    {
        private DataQueries _dataQueries;

        public DataSyncExtractor(DataSyncAppService appService)
            : base(appService)
        {
            _dataQueries = new DataQueries();
        }

        public void Initialise()
        {
            this.LoadQueries();
        }

        protected override IEnumerable<IDataQuery> OnGetQueries()
        {
            return _dataQueries;
        }

        private void LoadQueries()
        {
            // Clearing first lets Initialise be called again without duplicating queries.
            _dataQueries.Clear();
            LoadEmbeddedQueries();
            LoadCodedQueries();
        }

        private void LoadEmbeddedQueries()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (string resource in assembly.GetManifestResourceNames().Where(r => r.StartsWith("MelroLor.Queries")))
            {
                JSonOdbcDataQuery dataQuery = null;
                Exception exception = null;
                try
                {
                    using (Stream dataQueryJSonStream = assembly.GetManifestResourceStream(resource))
                    {
                        dataQuery = JSonOdbcDataQuery.LoadFrom(this.AppService, dataQueryJSonStream);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // A resource that fails to load is logged as a warning and skipped. One that loads
                // but lacks a name or query text is logged as an error and skipped. Either way,
                // the remaining resources are still processed.
                if (dataQuery != null)
                {
                    if (string.IsNullOrEmpty(dataQuery.Name))
                    {
                        Trace.TraceError("Unable to add query {0} as a name value is not present.", resource);
                        continue;
                    }
                    if (string.IsNullOrEmpty(dataQuery.Query))
                    {
                        Trace.TraceError("Unable to add query {0} as a query value is not present.", dataQuery.Name);
                        continue;
                    }
                    this.AddQuery(dataQuery);
                }
                else
                {
                    Trace.TraceWarning("An error occurred whilst attempting to load query {0}.\nReason: {1}", resource, exception == null ? "unknown" : exception.Message);
                }
            }
        }
        private void LoadCodedQueries()
        {
            // Each coded query is created fresh on every load, in this fixed order after the
            // embedded ones.
            var codedQueries = new List<DataQuery>()
            {
                new Contacts(),
                new Transactions(),
                new Communications(),
                new Customer(),
                new Supplier(),
                new Periods(),
                new Actuals(),
                new AccountGroup(),
                new Budget(),
                new Bank(),
                new Company(),
                new AccountStatus(),
                new Settings(),
                new NoteQuery(),
                new Receivable(),
                new ReceivableAccount(),
                new ReceivableTransaction(),
                new Payable(),
                new PayableAccount(),
                new PayableTransaction(),
                new Revenue(),
                new Expense(),
                new ProfitLoss()
            };

            foreach (var query in codedQueries)
            {
                AddQuery(query);
            }
        }

        private void AddQuery(DataQuery query)
        {
            query.Adapter = AppService;
            
            bool isSubQueryOnly = query.IsSubQueryOnly;
            // IsSubclassOf is false for SanitizationQuery itself, so only derived types count
            // here; this check keeps sanitization queries from being wrapped a second time.
            bool isSanitizationQuery = query.GetType().IsSubclassOf(typeof(SanitizationQuery));

            if (isSubQueryOnly || isSanitizationQuery)
            {
                _dataQueries.Add(query);
                return;
            }

            // The wrapper also gets the adapter, since it is what gets stored in place of the
            // original query.
            var sanitizationQuery = new SanitizationQuery(query);
            sanitizationQuery.Adapter = AppService;
            _dataQueries.Add(sanitizationQuery);
        }
    }
}
