/*
 * Builds customer rows in two stacked steps. A calculating query reads the raw query named
 * customerRaw from the adapter's extractor and adds derived columns. A projecting query then drops
 * the raw input columns those derivations consumed. OnRun creates both steps afresh on every run
 * and gives each the shared Adapter before running, so the lookup in GetSource has an adapter to
 * query. The static IdProperties and UrlProperties lists name output columns for other code to
 * use; nothing in this class reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    internal class CustomerCoded : CodedQuery
    {
        private const string QueryName = "customer";

        public CustomerCoded() : base(QueryName) { }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Custom;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // The calculating step is constructed with a null source and null calculated values;
            // it supplies both through its GetSource and GetCalculatedValues overrides.
            var calculateCustomer = new CalculateCustomer(QueryName);
            calculateCustomer.Adapter = Adapter;

            // The projection wraps the calculating step, so the rows returned are the calculated
            // rows without the blacklisted raw columns.
            DataQuery projectCustomers = new ProjectCustomers(Name, calculateCustomer);
            projectCustomers.Adapter = Adapter;

            return projectCustomers.Run(context, stateBefore);
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.Reading;
        }

        public static readonly IEnumerable<string> IdProperties = new List<string>()
        {
            "status.accountStatusId"
        };

        public static readonly IEnumerable<string> UrlProperties = new List<string>()
        {
            "social.twitter",
            "social.facebook",
            "social.linkedIn",
            "social.website"
        };

        private class CalculateCustomer : CalculatingDataQuery
        {
            private const string SourceName = "customerRaw";

            public CalculateCustomer(string queryName) : base(queryName, null, null) { }

            protected override IDataQuery GetSource()
            {
                // First throws InvalidOperationException when no extractor query is named
                // customerRaw, and Adapter must already have been assigned by OnRun for this
                // lookup to work.
                return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
            }

            protected override IDictionary<string, object> GetCalculatedValues()
            {
                // Each key is an output column name. Each calculator names the raw columns it
                // reads; for example, status.active is derived from inactiveFlag, and every social
                // calculator is given its raw address column.
                return new Dictionary<string, object>()
                {
                    { "status.active", new ActiveFlagCalculator() },
                    { "extensionProperties", new ExtensionPropertiesCalculator() },
                    { "social.twitter", new TwitterUrlCalculator("twitterAddress") },
                    { "social.linkedIn", new LinkedInUrlCalculator("linkedinAddress") },
                    { "social.facebook", new FacebookUrlCalculator("facebookAddress") }
                };
            }

            protected override DataFormatting OnGetFormatting()
            {
                return DataFormatting.Custom;
            }

            private class ActiveFlagCalculator : Calculator
            {
                public ActiveFlagCalculator() : base(new[] { "inactiveFlag" }, typeof(string)) { }

                protected override object OnDoCalculation(object[] inputValues)
                {
                    // An inactiveFlag of 0 yields true and 1 yields false; a null flag converts to
                    // 0 and so counts as active, while a non-numeric string makes Convert.ToInt32
                    // throw.
                    return Convert.ToInt32(inputValues[0]) == 0;
                }
            }

            private class ExtensionPropertiesCalculator : Calculator
            {
                public ExtensionPropertiesCalculator() : base(new[] { "analysis1", "analysis2", "analysis3" }, typeof(string)) { }

                protected override object OnDoCalculation(object[] inputValues)
                {
                    var extensionProperties = new Newtonsoft.Json.Linq.JObject();
                    var analysisAccounts = new Newtonsoft.Json.Linq.JArray();

                    // Inputs that are not strings become null through the as cast, so the array
                    // always holds three entries; for example, A, B and null serialize compactly
                    // as {"x-analysis":["A","B",null]}.
                    for (int idx = 0; idx < 3; idx++)
                    {
                        var analysisString = inputValues[idx] as String;

                        analysisAccounts.Add(analysisString);
                    }
                    extensionProperties.Add("x-analysis", analysisAccounts);
                    return extensionProperties.ToString(Newtonsoft.Json.Formatting.None);
                }
            }
        }

        private class ProjectCustomers : ProjectingDataQuery
        {
            public ProjectCustomers(string queryName, IDataQuery sourceQuery) : base(queryName, sourceQuery) { }

            protected override List<string> GetBlacklist()
            {
                // Lists the seven raw columns that the calculators consume, so only their derived
                // replacements reach the output.
                return new List<string>()
                {
                    "inactiveFlag",
                    "analysis1",
                    "analysis2",
                    "analysis3",
                    "twitterAddress",
                    "linkedinAddress",
                    "facebookAddress"
                };
            }
        }
    }
}
