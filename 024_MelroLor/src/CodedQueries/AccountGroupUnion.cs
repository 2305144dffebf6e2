/*
 * Builds account groups as a union of two sources: parent groups from the accountGroupParentRaw
 * query and child groups from accountGroupChildRaw. Each source is a calculating query that adds
 * computed id, parent link and items fields. Each is then wrapped in a projection that drops the
 * raw columns those fields came from. Parent items come from ChildAccountGroupCache and child
 * items from ChildAccountCache, so both properties must be set before GetSources runs. Parents get
 * an empty parentAccountGroupId. Each child's parent ID is built from its category the same way
 * parent IDs are, which links the two levels.
 */
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries
{
  public class AccountGroupUnion : UnionDataQuery
  {
    /// <summary>
    /// Produces a group ID from a chart-of-accounts ID and one other field, delegating the format
    /// to AccountGroupHelper.CreateAccountGroupId with the item type and sanitize flag fixed at
    /// construction.
    /// </summary>
    private class AccountGroupIdCalculator : CalculatingDataQuery.Calculator
    {
      private AccountGroupHelper.ItemType _itemType;
      private bool _sanitizeId;

      public AccountGroupIdCalculator(AccountGroupHelper.ItemType itemType, string chartOfAccountsIdFieldName, string idFieldName, bool sanitizeId) : base(new string[] { chartOfAccountsIdFieldName, idFieldName }, typeof(string))
      {
        _itemType = itemType;
        _sanitizeId = sanitizeId;
      }

      protected override object OnDoCalculation(object[] inputValues)
      {
        // ToString is called directly on both inputs, so a null in either source field throws a
        // NullReferenceException here.
        string chartOfAccountsId = inputValues[0].ToString();
        string idField = inputValues[1].ToString();

        return AccountGroupHelper.CreateAccountGroupId(_itemType, chartOfAccountsId, idField, _sanitizeId);
      }
    }

    /// <summary>
    /// A coded query to pull an extended Parent Account Group object from acumatica
    /// </summary>
    private class AccountGroupParent : CalculatingDataQuery
    {

      private ChildAccountGroupCache _childAccountGroupCache = null;

      /// <summary>
      /// Parent Group constructor
      /// </summary>
      public AccountGroupParent(string name, IDataQuery source, IDictionary<string, object> calculatedValues, ChildAccountGroupCache childAccountGroupCache) : base(name, source, calculatedValues)
      {
        _childAccountGroupCache = childAccountGroupCache;
      }

      protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
      {
        return base.OnRun(context, stateBefore);
      }
    }
    /// <summary>
    /// A coded query to pull an extended Child Account Group object from acumatica
    /// </summary>
    private class AccountGroupChild : CalculatingDataQuery
    {

      private ChildAccountCache _childAccountCache = null;

      /// <summary>
      /// Child Group constructor
      /// </summary>
      public AccountGroupChild(string name, IDataQuery source, IDictionary<string, object> calculatedValues, ChildAccountCache childAccountCache) : base(name, source, calculatedValues)
      {
        _childAccountCache = childAccountCache;
      }

      protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
      {
        return base.OnRun(context, stateBefore);
      }
    }
    /// <summary>
    /// Removes raw source columns from each group row after the calculated fields have been derived
    /// from them, so only the computed shape is emitted.
    /// </summary>
    private class ProjectedAccountGroup : ProjectingDataQuery
    {
      public ProjectedAccountGroup(string queryName, IDataQuery sourceQuery) : base(queryName, sourceQuery)
      {
      }

      /// <summary>
      /// Title feeds the child name template, category and recordNumber feed the ID calculators,
      /// and firstAccount and lastAccount feed the child items range, so all can be dropped once
      /// calculated.
      /// </summary>
      protected override List<string> GetBlacklist()
      {
        return new List<string>()
        {
          "title",
          "recordNumber",
          "category",
          "firstAccount",
          "lastAccount"
        };
      }
    }
    private const string QueryName = "accountGroupUnion";

    public ChildAccountCache ChildAccountCache { get; set; }

    public ChildAccountGroupCache ChildAccountGroupCache { get; set; }

    protected override IEnumerable<UnionSource> GetSources()
    {
      // Raw queries are looked up by name below, and First throws InvalidOperationException if
      // either is not registered with the extractor.
      var queries = Adapter.GetExtractor().GetQueries();

      var parentList = new List<UnionSource>();

      //Get a calculated account group for Parent
      var parentGroupInputArguments = new Dictionary<string, object>
      {
        ["id"] = new AccountGroupIdCalculator(AccountGroupHelper.ItemType.Parent, "chartOfAccountsId", "category", false),
        ["parentAccountGroupId"] = string.Empty,
        ["items"] = new ParentItemsCalculator(ChildAccountGroupCache)
      };

      // A parent's ID uses its category as the distinguishing field, and it carries an empty
      // parentAccountGroupId because it sits at the top level.
      var parentQuery = new AccountGroupParent("Calculated Parent Group", queries.First(q => q.Name == "accountGroupParentRaw"), parentGroupInputArguments, ChildAccountGroupCache);
      var projectedParentQuery = new ProjectedAccountGroup("Projected Parent Group", parentQuery);
      parentList.Add(new UnionSource(projectedParentQuery));

      //Get child query
      var childGroupCachedInputArguments = new Dictionary<string, object>
      {
        ["id"] = new AccountGroupIdCalculator(AccountGroupHelper.ItemType.Child, "chartOfAccountsId", "recordNumber", false),
        ["name"] = "{title}",
        ["parentAccountGroupId"] = new AccountGroupIdCalculator(AccountGroupHelper.ItemType.Parent, "chartOfAccountsId", "category", false),
        ["items"] = new ChildItemsCalculator(ChildAccountCache)
      };

      // Child IDs use recordNumber, while parentAccountGroupId reuses the Parent-type ID built
      // from chartOfAccountsId and category. It therefore equals the id the parent source emits
      // for the same chart and category.
      var childQuery = new AccountGroupChild("Calculated Child Group", queries.First(q => q.Name == "accountGroupChildRaw"), childGroupCachedInputArguments, ChildAccountCache);
      var projectedChildQuery = new ProjectedAccountGroup("Projected Child Group", childQuery);
      parentList.Add(new UnionSource(projectedChildQuery));

      return parentList;
    }

    protected override string OnGetName()
    {
      return QueryName;
    }

    protected override DataFormatting OnGetFormatting()
    {
      return DataFormatting.ReadReady;
    }

    /// <summary>
    /// No delta capability is reported, unlike ActualsUnion, which reports Delta.
    /// </summary>
    protected override DataQueryCapabilities OnGetCapabilities()
    {
      return DataQueryCapabilities.None;
    }
  }
}
