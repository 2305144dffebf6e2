/*
 * Loads the write verbs for sync from JSON resources whose names start with MelroLor.VerbTypes.
 * Initialise clears and refills the list, and GetVerbTypes returns that same list, so it is empty
 * until Initialise runs. Each loaded verb is given the shared SdoConnectionManager instance before
 * it is validated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using MelroLor.Sdo;


namespace MelroLor
{
    public class DataSyncVerbWriter : IDataSyncVerbWriter
    {
        private DataSyncAppService AppService { get; set; }
        private List<VerbType> _verbTypes;

        public DataSyncVerbWriter(DataSyncAppService appService)
        {
            this.AppService = appService;
            _verbTypes = new List<VerbType>();
        }

        public void Initialise()
        {
            _verbTypes.Clear();
            this.LoadVerbTypes();
       }

        public IEnumerable<IVerbType> GetVerbTypes()
        {
            // Returns the live list, not a copy.
            return _verbTypes;
        }

        private void LoadVerbTypes()
        {
            _verbTypes.Clear();
            this.LoadEmbeddedVerbTypes();
        }

        private void LoadEmbeddedVerbTypes()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Every matching resource is tried in turn, and one failure does not stop the others.
            foreach (string resource in assembly.GetManifestResourceNames().Where(r => r.StartsWith("MelroLor.VerbTypes")))
            {
                JSonSdoVerbType verbType = null;
                Exception exception = null;
                try
                {
                    using (Stream verbTypeJSonStream = assembly.GetManifestResourceStream(resource))
                    {
                        verbType = JSonSdoVerbType.LoadFrom(this.AppService, verbTypeJSonStream);
                        verbType.ConnectionManager = SdoConnectionManager.Instance;
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // A verb that loads but fails CheckIsValid is dropped without any trace message.
                // Only load failures are logged, reporting the exception message or "unknown".
                if (verbType != null)
                {
                    if (verbType.CheckIsValid())
                    {
                        _verbTypes.Add(verbType);
                    }
                }
                else
                {
                    Trace.TraceWarning("An error occurred whilst attempting to load verbType {0}.\nReason: {1}", resource, exception == null ? "unknown" : exception.Message);
                }
            }
        }
    }
}
