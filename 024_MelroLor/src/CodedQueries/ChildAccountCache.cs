/*
 * Holds the account IDs read once from the accountGroupAccountIdsRaw extractor query. They are
 * loaded on the first IdCache access using the construction-time context and the Adapter, which
 * must be set before then. Each ID is the row value at the schema's key index.
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries
{
  public class ChildAccountCache
  {
    private DataContext _context;
    private IEnumerable<string> _idCache = null;

    public IDataSyncAppService Adapter { get; set; }

    public IEnumerable<string> IdCache
    {
      get
      {
        if (_idCache == null)
        {

          RunQuery();
        }

        return _idCache;
      }
    }

    public QueryDeltaState DeltaState { get; set; }

    public ChildAccountCache(DataContext context)
    {
      _context = context;
      DeltaState = null;
    }

    private void RunQuery()
    {
      var queries = Adapter.GetExtractor().GetQueries();
      var arguments = new Dictionary<string, object>();
      var reader = new CalculatingDataQuery("Calculate Account Ids", queries.First(q => q.Name == "accountGroupAccountIdsRaw"), arguments).Run(_context, null);
      var schema = reader.GetSchema();
      var itemCache = new List<string>();
      while (reader.Read())
      {
        var values = reader.GetValues();
        // Convert.ToString turns a null key value into an empty string, which is still added to
        // the cache.
        var accountID = Convert.ToString(values[schema.GetKeyIndex()]);
        itemCache.Add(accountID);
      }
      _idCache = itemCache;
    }
  }
}
