/*
 * Computes a child group's items as a JSON array of account references. It adds one reference for
 * each cached account ID that NominalRangeHelper places within the row's firstAccount to
 * lastAccount range.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using System;
using System.Linq;

namespace MelroLor.CodedQueries
{
  /// <summary>
  /// Calculates the Child groups "items" property, using arguments from a nominal code range object
  /// </summary>
  public class ChildItemsCalculator : CalculatingDataQuery.Calculator
  {
    private ChildAccountCache _childAccountCache;

    public ChildItemsCalculator(ChildAccountCache childAccountCache) : base(new string[] { "firstAccount", "lastAccount" }, typeof(string))
    {
      _childAccountCache = childAccountCache;
    }

    protected override object OnDoCalculation(object[] inputValues)
    {
      JArray items = new JArray();

      var firstAccount = Convert.ToString(inputValues[0]);
      var lastAccount = Convert.ToString(inputValues[1]);
      // The whole cached ID list is scanned for every row, and the first row triggers the cache's
      // one-time load.
      var accountsInRange = _childAccountCache.IdCache.Where(id => NominalRangeHelper.IsInRange(id, firstAccount, lastAccount));

      foreach (var accountId in accountsInRange)
      {
        var jItem = new JObject();
        // Account IDs are built with the flag true, while the group IDs in AccountGroupUnion pass
        // false.
        jItem.Add("id", AccountGroupHelper.CreateAccountId(accountId, true));
        jItem.Add("type", "account");

        items.Add(jItem);
      }

      // A range containing no cached account yields "[]".
      return items.ToString(Formatting.None);
    }
  }
}
