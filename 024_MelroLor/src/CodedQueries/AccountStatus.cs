/*
 * Defines a read-only query named "accountStatus" whose rows come from another query named
 * "accountStatusRaw" found on the adapter's extractor. The columns "code" and "id" are
 * recalculated for each row by calculators that subtract one from the raw value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class AccountStatus : CalculatingDataQuery
    {
        private const string QueryName = "accountStatus";

        private const string SourceName = "accountStatusRaw";

        public AccountStatus() : base(QueryName)
        {
        }

        protected override IDataQuery GetSource()
        {
            // First throws if the extractor has no query with this exact name, so the raw query
            // must be registered before this one is read.
            return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
        }

        protected override IDictionary<string, object> GetCalculatedValues()
        {
            // Each key names the output column that its calculator produces.
            return new Dictionary<string, object>
            {
                {"code", new CodeCalculator()},
                {"id", new IDCalculator()}
            };
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.Read;
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.UserDefined;
        }

        /// <summary>
        /// Reads one input column with the same name as the output and returns it as an int lowered
        /// by one. For example, a raw value of 3 becomes 2. A null input converts to 0 and so gives
        /// -1.
        /// </summary>
        private class BaseCalculator : Calculator
        {
            public BaseCalculator(string name) : base(new[] { name }, typeof(int))
            {
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                return Convert.ToInt32(inputValues[0]) - 1;
            }
        }

        private class CodeCalculator : BaseCalculator
        {
            public CodeCalculator() : base("code")
            {
            }
        }

        private class IDCalculator : BaseCalculator
        {
            public IDCalculator() : base("id")
            {
            }
        }
    }
}
