/*
 * Produces budget records by reading the extractor's "budgetRaw" query, adding calculated fields,
 * then dropping the raw inputs those fields were built from. A CalculatingDataQuery adds four
 * values: an id from financial year and link id, a year-level period id, a constant linkType and a
 * JSON array of twelve monthly values. ProjectBudgets then removes currentFinancialYear and
 * budgetMth1 to budgetMth12. Because the projection runs over the calculated query, the
 * calculators can still read those columns before they disappear from the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class BudgetCoded : CodedQuery
    {
        private const string QueryName = "budget";
        /// <summary>
        /// Budget uses this list to build its IdSanitizer, so only periodId is sanitized by that
        /// outer query.
        /// </summary>
        public static IEnumerable<string> IdProperties = new List<string>() { "periodId" };

        public BudgetCoded()
            : base(QueryName)
        {
        }

        /// <summary>
        /// Calculates the requested, budget data.  
        /// </summary>
        /// <param name="context">The data context.</param>
        /// <param name="stateBefore">The query state before.</param>
        /// <returns>A data reader capable of returning budget data.</returns>
        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var extractor = Adapter.GetExtractor();
            var extractorQueries = extractor.GetQueries();


            // The three Calculator entries compute per record; "account" is handed to
            // CalculatingDataQuery as a plain string rather than a Calculator.
            var calculations = new Dictionary<string, object>{
                    {"id", new IdCalculator()}, 
                    {"periodId", new PeriodIdCalculator()},
                    {"linkType", "account"},
                    {"periodValues", new PeriodValuesCalculator()}
            };

            // First throws if the extractor has no query named "budgetRaw".
            var adaptedQuery = extractorQueries.First(q => q.Name == "budgetRaw");

            var calcBudgetsQuery = new CalculatingDataQuery("Budgets Calculated",
                adaptedQuery,
                calculations);

            var projectingQuery = new ProjectBudgets("Budgets Projected", calcBudgetsQuery);

            return projectingQuery.Run(context, stateBefore);
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Commands;
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.SupportsAccurateRecordCount;
        }


        private class IdCalculator : Calculator
        {
            public IdCalculator() : base(new[] { "linkId", "currentFinancialYear" }, typeof(string))
            {
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                var linkId = inputValues[0];
                // Converting to int and back normalizes the year, so a year of 2015 with linkId 7
                // gives "(2015,7)"; a null year becomes 0.
                var financialYear = Convert.ToInt32(inputValues[1]).ToString();

                var id = string.Format("({0},{1})", financialYear, linkId);

                return id;
            }
        }

        private class PeriodIdCalculator : Calculator
        {
            public PeriodIdCalculator() : base(new[] { "currentFinancialYear" }, typeof(string))
            {
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                var financialYear = Convert.ToInt32(inputValues[0]).ToString();

                // Uses period 13 for the whole year, e.g. "(2015,13)", distinct from the monthly
                // indexes 1 to 12; this id is not sanitized here.
                var id = string.Format("({0},13)", financialYear);

                return id;
            }
        }

        private class PeriodValuesCalculator : Calculator
        {
            /// <summary>
            /// GetFieldNames supplies 13 inputs, whose order OnDoCalculation relies on.
            /// </summary>
            public PeriodValuesCalculator() : base(GetFieldNames("budgetMth"), typeof(string))
            {
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                var periodValues = new JArray();

                var financialYear = Convert.ToInt32(inputValues[0]).ToString();

                var inputIdx = 1;

                // idx 0 reads inputValues[1] (budgetMth1) as period "1"; idx 11 reads
                // inputValues[12] (budgetMth12) as period "12".
                for (int idx = 0; idx < 12; idx++)
                {
                    var periodIndex = Convert.ToString(idx + 1);

                    var value = inputValues[inputIdx + idx];

                    var periodId = CreatePeriodId(financialYear, periodIndex);

                    var child = new JObject();
                    child.Add("periodId", periodId);
                    child.Add("value", JToken.FromObject(value));

                    periodValues.Add(child);
                }

                // Returns compact JSON, an array of twelve objects each holding a sanitized
                // periodId and the month's value.
                return periodValues.ToString(Newtonsoft.Json.Formatting.None);
            }

            private static string[] GetFieldNames(string baseFieldName)
            {
                // Index 0 is currentFinancialYear and indexes 1 to 12 are budgetMth1 to
                // budgetMth12.
                var retval = new string[13];

                retval[0] = "currentFinancialYear";

                var offset = 1;
                for (int idx = 0; idx < 12; idx++)
                {
                    retval[offset + idx] = string.Format(baseFieldName + "{0}", idx + 1);
                }

                return retval;
            }

            /// <summary>
            /// Unlike PeriodIdCalculator, each monthly id such as "(2015,3)" is sanitized here
            /// before going into the JSON.
            /// </summary>
            private string CreatePeriodId(string financialYear, string periodIndex)
            {
                var id = string.Format("({0},{1})", financialYear, periodIndex);

                var sanitizer = new IdSanitizer();
                var sanitizedId = sanitizer.SanitizeProperty(id);

                return (string)sanitizedId;
            }
        }

        private class ProjectBudgets : ProjectingDataQuery
        {
            public ProjectBudgets(string queryName, IDataQuery sourceQuery)
                : base(queryName, sourceQuery)
            {
            }

            /// <summary>
            /// These 13 names match the calculator inputs from GetFieldNames, so changing one list
            /// means changing the other.
            /// </summary>
            protected override List<string> GetBlacklist()
            {
                var retVal = new List<string>();

                for (var idx = 0; idx < 12; idx++)
                {
                    retVal.Add(string.Format("budgetMth{0}", idx + 1));
                }

                retVal.Add("currentFinancialYear");

                return retVal;
            }
        }
    }
}
