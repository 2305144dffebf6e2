/*
 * Computes, for each record, a JSON array that references child account groups. It scans a shared
 * ChildAccountGroupCache for entries whose chart of accounts and parent id equal the record's
 * chartOfAccountsId and category. Each match becomes an object holding a sanitized child group id
 * and the type "accountGroup".
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using System;
using System.Linq;
using MelroLor.CodedQueries;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelroLor.CodedQueries
{
    public class ParentItemsCalculator : Calculator
    {
        /// <summary>
        /// Supplied by the caller and read on every calculation, so results depend on the cache
        /// contents at that moment.
        /// </summary>
        private ChildAccountGroupCache _childAccountGroupCache;

        public ParentItemsCalculator(ChildAccountGroupCache childAccountGroupCache)
                : base(new string[] { "chartOfAccountsId", "category" }, typeof(string))
        {
            _childAccountGroupCache = childAccountGroupCache;
            
        }

        protected override object OnDoCalculation(object[] inputValues)
        {
            int chartOfAccountsId = Convert.ToInt32(inputValues[0]);
            int category = Convert.ToInt32(inputValues[1]);

            JArray arJSON = new JArray();
            // Both sides are compared as integers, so different textual forms of the same number
            // still match; the whole cache is scanned for every record.
            foreach (ChildAccountGroupCache.CachedChildAccountGroup cachedItem in _childAccountGroupCache.IdCache.Where(cachedItem => Convert.ToInt32(cachedItem.ChartOfAccounts) == chartOfAccountsId && Convert.ToInt32(cachedItem.ParentId) == category))
            {
                
                    JObject jsonParentObject = new JObject();
                    // Uses the integer-normalized chart id, e.g. chart 2 and cached id "15" give
                    // "(Child,2,15)" before sanitizing.
                    jsonParentObject.Add("id", AccountGroupHelper.CreateAccountGroupId(AccountGroupHelper.ItemType.Child, Convert.ToString(chartOfAccountsId), cachedItem.Id, true));
                    jsonParentObject.Add("type", "accountGroup");
                    arJSON.Add(jsonParentObject);

            }
            // With no matching entries the result is "[]".
            return arJSON.ToString(Formatting.None);

        }
    }
}
