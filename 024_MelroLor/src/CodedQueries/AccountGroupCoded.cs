/*
 * Runs the account group extraction by building two lazily filled caches tied to the current
 * context and adapter, then handing both to the account group union and returning its reader
 * directly.
 */
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;

namespace MelroLor.CodedQueries
{
  public class AccountGroupCoded : CodedQuery
  {
    private const string QueryName = "accountGroup";

    public AccountGroupCoded() : base(QueryName)
    {
    }

    protected override DataFormatting OnGetFormatting()
    {
      return DataFormatting.ReadReady;
    }

    protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
    {
      // Each cache needs Adapter set before its first read, because its lazy load finds its
      // extractor query through it.
      var childAccountCache = new ChildAccountCache(context);
      childAccountCache.Adapter = Adapter;

      var childAccountGroupCache = new ChildAccountGroupCache(context);
      childAccountGroupCache.Adapter = Adapter;

      return new AccountGroupUnion { ChildAccountCache = childAccountCache, ChildAccountGroupCache = childAccountGroupCache, Adapter = Adapter }.Run(context, stateBefore);
    }

    protected override DataQueryCapabilities OnGetCapabilities()
    {
      return DataQueryCapabilities.None;
    }

    /// <summary>
    /// These ID field names are what AccountGroup hands to its IdSanitizer.
    /// </summary>
    public static IEnumerable<string> IdProperties = new List<string>()
    {
      "chartOfAccountsId",
      "parentAccountGroupId"
    };
  }
}
