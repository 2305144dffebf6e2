/*
 * Produces supplier rows and passes them through sanitizers. Supplier wraps SupplierCoded in a
 * sanitization query with a URL sanitizer over the social link columns and an id sanitizer over
 * status.accountStatusId. SupplierCoded chains a calculating query over the raw query named
 * supplierRaw, which derives the active flag, the analysis extension JSON and the social URLs. A
 * projection then drops the raw columns those values were built from. Each run creates this chain
 * afresh and gives both steps the shared Adapter before running them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class Supplier : SanitizationQuery
    {
        /// <summary>
        /// The column lists come from SupplierCoded, so editing them changes which columns each
        /// sanitizer receives; social.website is in the URL list although the calculator map does
        /// not derive it.
        /// </summary>
        public Supplier() : base(new SupplierCoded(), new List<PropertySanitizer>()
        {
            new URLSanitizer(SupplierCoded.UrlProperties),
            new IdSanitizer(SupplierCoded.IdProperties)
        })
        { 
        }
    }

    internal class SupplierCoded : CodedQuery
    {
        private const string QueryName = "supplier";

        public SupplierCoded() : base(QueryName) { }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Custom;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // The calculating step takes its source and calculators from its overrides, because
            // its base constructor receives nulls.
            var calculateSuppliers = new CalculateSuppliers(QueryName);
            calculateSuppliers.Adapter = Adapter;

            // The projection wraps the calculating step, so the rows returned are the calculated
            // rows minus the blacklisted raw columns.
            DataQuery projectSuppliers = new ProjectSuppliers(Name, calculateSuppliers);
            projectSuppliers.Adapter = Adapter;

            return projectSuppliers.Run(context, stateBefore);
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

        private class CalculateSuppliers : CalculatingDataQuery
        {
            private const string SourceName = "supplierRaw";

            public CalculateSuppliers(string queryName) : base(queryName, null, null) { }

            protected override IDataQuery GetSource()
            {
                // First throws InvalidOperationException when no extractor query is named
                // supplierRaw, and Adapter must already be set by OnRun.
                return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
            }

            protected override IDictionary<string, object> GetCalculatedValues()
            {
                // Each key is an output column, and each social calculator is given the raw
                // address column to read; for example, social.twitter reads twitterAddress.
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
                    // An inactiveFlag of 0, or a null that converts to 0, yields true, and 1
                    // yields false; non-numeric strings make Convert.ToInt32 throw.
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

                    // Values that are not strings become null through the as cast, keeping three
                    // entries; for example, X, null and Y give {"x-analysis":["X",null,"Y"]} in
                    // compact form.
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

        private class ProjectSuppliers : ProjectingDataQuery
        {
            public ProjectSuppliers(string queryName, IDataQuery sourceQuery) : base(queryName, sourceQuery) { }

            protected override List<string> GetBlacklist()
            {
                // Lists the seven raw columns consumed by the calculators, so the output keeps
                // only the derived columns in their place.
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
