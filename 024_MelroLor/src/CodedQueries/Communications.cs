/*
 * Produces communication records from the extractor's "communicationRaw" query.
 * CalculateCommunications adds a linkType derived from the source salPur code, and
 * ProjectCommunications then removes salPur so only the derived value remains. OnRun passes the
 * Adapter to both queries before running them, because the calculating query resolves its source
 * through Adapter.
 */
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.UnionDataQuery;
using ModifiedDateCalculator = MelroLor.CodedQueries.Calculators.ModifiedDateCalculator;

namespace MelroLor.CodedQueries
{
    /// <summary>
    /// A custom coded query to create Communications.
    /// </summary>
    public class Communications : CodedQuery
    {
        private const string QueryName = "communication";
        private const string SourceName = "communicationRaw";

        public Communications()
            : base(QueryName)
        {
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Commands;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // The calculating stage is given QueryName while the projecting stage takes this
            // query's Name.
            var calc = new CalculateCommunications(QueryName);
            // Must be set before Run, since GetSource dereferences Adapter.
            calc.Adapter = Adapter;

            var proj = new ProjectCommunications(Name, calc);
            proj.Adapter = Adapter;

            return proj.Run(context, stateBefore);
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.SupportsAccurateRecordCount;
        }

        public class CalculateCommunications : CalculatingDataQuery
        {
            /// <summary>
            /// Source and calculations are passed as null because GetSource and GetCalculatedValues
            /// supply them.
            /// </summary>
            public CalculateCommunications(string queryName)
                : base(queryName, null, null)
            {
            }

            protected override IDataQuery GetSource()
            {
                // First throws if no extractor query is named "communicationRaw".
                return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
            }

            protected override IDictionary<string, object> GetCalculatedValues()
            {
                return new Dictionary<string, object>
                  { 
                      {"linkType", new LinkTypeCalculator()}
                  };
            }

            protected override DataFormatting OnGetFormatting()
            {
                return DataFormatting.Commands;
            }

            /// <summary>
            /// Calculator for the communication 'linkType' property.
            /// </summary>
            public class LinkTypeCalculator : Calculator
            {
                public LinkTypeCalculator()
                    : base(new[] { "salPur" }, typeof(string))
                {
                }

                protected override object OnDoCalculation(object[] inputValues)
                {
                    // A null or non-string value becomes null and falls to the default branch.
                    var linkType = inputValues[0] as string;

                    // Matching is exact and case-sensitive: "C" gives "customer", "S" gives
                    // "supplier", and "c" or an empty value gives "unknown".
                    switch (linkType)
                    {
                        case "C":
                            return "customer";
                        case "S":
                            return "supplier";
                        default:
                            return "unknown";
                    }
                }
            }
        }

        private class ProjectCommunications : ProjectingDataQuery
        {
            public ProjectCommunications(string queryName, IDataQuery sourceQuery)
                : base(queryName, sourceQuery)
            {
            }

            /// <summary>
            /// salPur is consumed by LinkTypeCalculator upstream, so removing it here does not
            /// affect linkType.
            /// </summary>
            protected override List<string> GetBlacklist()
            {
                var blacklist = new List<string>
                {
                    "salPur"
                };

                return blacklist;
            }
        }
    }
}
