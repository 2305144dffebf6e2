/*
 * Caches child account group rows from the accountGroupCategoryIdsRaw extractor query. They are
 * loaded on the first IdCache access with the construction-time context and an Adapter that must
 * already be set. Each row keeps its chart of accounts, category and id, read by column name
 * through a lookup built from the schema. AccountGroupUnion passes this cache to the parent items
 * calculator.
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries
{
  public class ChildAccountGroupCache
  {
    /// <summary>
    /// ParentId receives the row's category value, the same field AccountGroupUnion builds parent
    /// group IDs from.
    /// </summary>
    public class CachedChildAccountGroup
    {
      public CachedChildAccountGroup(string chartOfAccounts, string parentId, string id)
      {
        ChartOfAccounts = chartOfAccounts;
        ParentId = parentId;
        Id = id;
      }

      public string ChartOfAccounts { get; set; }
      public string ParentId { get; set; }
      public string Id { get; set; }
    }

    private DataContext _context;
    private IEnumerable<CachedChildAccountGroup> _idCache = null;

    public IDataSyncAppService Adapter { get; set; }

    public IEnumerable<CachedChildAccountGroup> IdCache
    {
      get
      {
        // An empty result is stored as an empty list, so the query runs only once per instance.
        if (_idCache == null)
        {
          RunQuery();
        }

        return _idCache;
      }
    }

    public ChildAccountGroupCache(DataContext context)
    {
      _context = context;
    }

    private void RunQuery()
    {
      var queries = Adapter.GetExtractor().GetQueries();
      var arguments = new Dictionary<string, object>();
      var reader = new CalculatingDataQuery("Calculate Category Group Ids", queries.First(q => q.Name == "accountGroupCategoryIdsRaw"), arguments).Run(_context, null);
      var schema = reader.GetSchema();
      // Columns are found by name through this lookup, so a missing chartOfAccountsId, category or
      // id column throws KeyNotFoundException in the loop.
      var keysLookup = new Dictionary<string, int>();
      var count = 0;
      foreach (var schemaProperty in schema.Properties)
      {
        keysLookup[schemaProperty.Name] = count++;
      }
      var itemCache = new List<CachedChildAccountGroup>();
      while (reader.Read())
      {
        var values = reader.GetValues();
        var chartOfAccounts = System.Convert.ToString(values.ElementAt(keysLookup["chartOfAccountsId"]));
        var category = System.Convert.ToString(values.ElementAt(keysLookup["category"]));
        var id = System.Convert.ToString(values.ElementAt(keysLookup["id"]));
        var cachedItem = new CachedChildAccountGroup(chartOfAccounts, category, id);
        itemCache.Add(cachedItem);
      }
      _idCache = itemCache;
    }
  }
}
