/*
 * Produces company records from the extractor's "companyRaw" query. CalculateCompany packs three
 * sales labels, three purchase labels and the VAT scheme into one JSON string in
 * extensionProperties, and ProjectCompany then drops those seven source columns. The calculator's
 * inputs are listed in GetInputFields while the projection builds its blacklist from the prefixes
 * and count passed in OnRun, so both must name the same fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.UnionDataQuery;
using ModifiedDateCalculator = MelroLor.CodedQueries.Calculators.ModifiedDateCalculator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelroLor.CodedQueries
{
    /// <summary>
    /// A custom coded query to create Cloud Company.
    /// </summary>
    public class Company : CodedQuery
    {
        private const string QueryName = "company";

        public Company()
            : base(QueryName)
        {
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Commands;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var calc = new CalculateCompany();
            // Set before Run because GetSource reads the extractor through Adapter.
            calc.Adapter = Adapter;

            const int analysisCount = 3; // 3 sales and 3 purchase labels
            var labelFields = new List<string> { "salesLabel", "purchaseLabel" };
            // With two prefixes and a count of 3 the blacklist becomes salesLabel1 to salesLabel3
            // and purchaseLabel1 to purchaseLabel3, plus vatScheme.
            var proj = new ProjectCompany(labelFields, analysisCount, calc);

            return proj.Run(context, stateBefore);
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.SupportsAccurateRecordCount;
        }

        private class CalculateCompany : CalculatingDataQuery
        {
            private const string QueryName = "calculateCompany";
            private const string SourceName = "companyRaw";

            public CalculateCompany()
                : base(QueryName, null, null)
            {
            }

            /// <summary>
            /// First throws if no extractor query is named "companyRaw".
            /// </summary>
            protected override IDataQuery GetSource()
            {
                // locate the first query with the expected name within the source Adapter Extractor.
                return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
            }

            protected override IDictionary<string, object> GetCalculatedValues()
            {
                return new Dictionary<string, object>
                {
                    {"extensionProperties", new ExtensionPropertiesCalculator()},
                };
            }

            protected override DataQueryCapabilities OnGetCapabilities()
            {
                return DataQueryCapabilities.SupportsAccurateRecordCount;
            }

            protected override DataFormatting OnGetFormatting()
            {
                return DataFormatting.Commands;
            }

            /// <summary>
            /// Calculates extension properties to represent analysis labels.
            /// </summary>
            private class ExtensionPropertiesCalculator : Calculator
            {
                /// <summary>
                /// Offsets index the inputs in GetInputFields order: sales labels at 0 to 2,
                /// purchase labels at 3 to 5, vatScheme at 6.
                /// </summary>
                private const int _analysisLabelCount = 3;
                private const int _salesLabelOffset = 0;
                private const int _purchaseLabelOffset = 3;
                private const int _vatSchemeOffset = 6;

                public ExtensionPropertiesCalculator()
                    : base(GetInputFields(), typeof(string))
                {
                }

                protected override object OnDoCalculation(object[] inputValues)
                {
                    var jsonObject = new JObject();

                    var jsonSalesArray = new JArray();
                    for (int i = 0; i < _analysisLabelCount; ++i)
                    {
                        // A null or non-string label is added as a JSON null.
                        var value = inputValues[i] as string;
                        jsonSalesArray.Add(value);
                    }
                    jsonObject.Add("x-customerAnalysis", jsonSalesArray);

                    var jsonPurchaseArray = new JArray();
                    for (int i = 0; i < _analysisLabelCount; ++i)
                    {
                        var value = inputValues[_purchaseLabelOffset + i] as string;
                        jsonPurchaseArray.Add(value);
                    }
                    jsonObject.Add("x-supplierAnalysis", jsonPurchaseArray);

                    var jsonVATArray = new JArray();
                    jsonVATArray.Add("Standard");
                    jsonVATArray.Add("StandardCash");
                    jsonVATArray.Add("FlatRate");
                    jsonVATArray.Add("FlatRateCash");
                    jsonVATArray.Add("IrishCash");
                    // vatScheme is used as an index into the five names, so 0 gives "Standard" and
                    // 4 gives "IrishCash"; a null converts to 0, and values outside 0 to 4 throw.
                    jsonObject.Add("x-VATScheme", jsonVATArray[Convert.ToInt32(inputValues[_vatSchemeOffset])]);

                    // The result is compact JSON such as
                    // {"x-customerAnalysis":["A","B","C"],"x-supplierAnalysis":["D","E","F"],"x-VATScheme":"FlatRate"}.
                    return jsonObject.ToString(Newtonsoft.Json.Formatting.None);
                }

                /// <summary>
                /// Gets an enumerable list of the source fields that are used in our computation.
                /// </summary>
                /// <returns>A enumerable list of strings field names.</returns>
                private static IList<string> GetInputFields()
                {
                    // Order matters because OnDoCalculation reads these values by position through
                    // the offset constants.
                    return new List<string>
                    {
                        "salesLabel1",
                        "salesLabel2",
                        "salesLabel3",
                        "purchaseLabel1",
                        "purchaseLabel2",
                        "purchaseLabel3",
                        "vatScheme"
                    };
                }
            }
        }

        /// <summary>
        /// A projecting query used to remove unwanted fields from the company entity.
        /// </summary>
        private class ProjectCompany : ProjectingDataQuery
        {
            private const string QueryName = "projectCompany";

            /// <summary>
            /// Built once in the constructor, and the same list is returned on every GetBlacklist
            /// call.
            /// </summary>
            private List<string> _blacklist;

            public ProjectCompany(IList<string> analysisLabels, int analysisCount, IDataQuery sourceQuery)
                : base(QueryName, sourceQuery)
            {
                GenerateBlacklist(analysisLabels, analysisCount);
            }

            protected override List<string> GetBlacklist()
            {
                return _blacklist;
            }

            private void GenerateBlacklist(IList<string> analysisLabels, int analysisCount)
            {
                _blacklist = new List<string>();

                foreach (var label in analysisLabels)
                {
                    for (int i = 0; i < analysisCount; ++i)
                    {
                        // For example prefix "salesLabel" with i = 0 gives "salesLabel1".
                        _blacklist.Add(string.Format("{0}{1}", label, i + 1));
                    }
                }
                
                // Added separately because vatScheme has no numeric suffix.
                _blacklist.Add("vatScheme");
            }
        }
    }
}
