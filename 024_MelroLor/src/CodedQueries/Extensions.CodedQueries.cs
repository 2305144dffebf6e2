/*
 * Wraps a source query under a new name as a ProjectingDataQuery and gives the base class a fixed
 * blacklist of four field names.
 */
using System.Collections.Generic;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class ProjectPeriods : ProjectingDataQuery
    {
        public ProjectPeriods(string queryName, IDataQuery sourceQuery)
            :base(queryName, sourceQuery)
        {
        }

        /// <summary>
        /// Builds a new list on each call, so changes a caller makes to it do not carry over to
        /// later calls.
        /// </summary>
        protected override List<string> GetBlacklist()
        {
            return new List<string>{
                "periodId",
                "desc",
                "currentFinancialYear",
                "bfFlag"
            };
        }
    }
}
