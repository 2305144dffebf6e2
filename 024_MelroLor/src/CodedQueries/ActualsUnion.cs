/*
 * Produces actual balances for the current and prior financial year as a union of two per-year
 * queries that share one category cache. Each year query reads its raw extractor query and
 * computes a composite id, a period-13 period ID and a JSON array of period values. It then
 * projects away the raw monthly and year columns. Prior-year values for accounts inside a sales
 * category range are negated, which is why categories are loaded lazily from
 * actualPriorYearCategoryRaw. The year queries set the cache's Adapter and Context at run time,
 * before any calculator reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
  /// <summary>
  /// Gets both the actuals from this year and prior year
  /// </summary>
  public class ActualsUnion : UnionDataQuery
  {
    /// <summary>
    /// Holds category account ranges read once from the extractor and maps a nominal code to the
    /// category whose range contains it.
    /// </summary>
    public class CategoryCache
    {
      public class CachedCategory
      {
        public int Id { get; set; }
        public int Category { get; set; }
        public string FirstAccount { get; set; }
        public string LastAccount { get; set; }

        public CachedCategory(int id, int category, string firstAccount, string lastAccount)
        {
          Id = id;
          Category = category;
          FirstAccount = firstAccount;
          LastAccount = lastAccount;
        }
      }

      private IEnumerable<CachedCategory> _categoryCache;

      public IDataSyncAppService Adapter { get; set; }

      public IEnumerable<CachedCategory> Cache
      {
        get
        {
          // Loads on first read only. An empty result is stored as an empty list, not null, so it
          // is not re-queried. Adapter and Context must already be set.
          if (_categoryCache == null)
          {
            RunQuery();
          }

          return _categoryCache;
        }
      }

      public DataContext Context { get; set; }

      /// <summary>
      /// Returns the category of the first cached range that NominalRangeHelper.IsInRange reports
      /// as containing the code, or 0 when none does. With overlapping ranges, the earliest row in
      /// query order wins.
      /// </summary>
      public int GetCategoryForAccount(string nominalCode)
      {
        var nominalCheckFunction = new Func<CachedCategory, bool>(cachedItem => NominalRangeHelper.IsInRange(nominalCode, cachedItem.FirstAccount, cachedItem.LastAccount));

        var categories = Cache.Where(nominalCheckFunction);

        if (categories.Count() != 0)
        {
          return categories.First().Category;
        }

        return 0;
      }

      private void RunQuery()
      {
        var queries = Adapter.GetExtractor().GetQueries();
        var arguments = new Dictionary<string, object>();
        // The CalculatingDataQuery is given no calculated values, so it serves only to run the raw
        // query and return a reader, with a null delta state.
        var reader = new CalculatingDataQuery("Calculate Categories Cache", queries.First(q => q.Name == "actualPriorYearCategoryRaw"), arguments).Run(Context, null);
        var schema = reader.GetSchema();
        // Maps each schema property name to its column position so values can be read by name; a
        // missing id, category, firstAccount or lastAccount column makes the loop throw
        // KeyNotFoundException.
        var keysLookup = new Dictionary<string, int>();
        var count = 0;
        foreach (var schemaProperty in schema.Properties)
        {
          keysLookup[schemaProperty.Name] = count++;
        }
        var itemCache = new List<CachedCategory>();
        while (reader.Read())
        {
          var values = reader.GetValues();
          // Convert.ToInt32 turns a null id or category into 0, and Convert.ToString turns a null
          // account bound into an empty string.
          var id = Convert.ToInt32(values.ElementAt(keysLookup["id"]));
          var category = Convert.ToInt32(values.ElementAt(keysLookup["category"]));
          var firstAccount = Convert.ToString(values.ElementAt(keysLookup["firstAccount"]));
          var lastAccount = Convert.ToString(values.ElementAt(keysLookup["lastAccount"]));
          var cachedItem = new CachedCategory(id, category, firstAccount, lastAccount);
          itemCache.Add(cachedItem);
        }
        _categoryCache = itemCache;
      }
    }
    /// <summary>
    /// Runs one financial year's actuals by chaining the named raw query through a calculating
    /// query and then the ProjectActuals projection.
    /// </summary>
    public class ActualYearQuery : CodedQuery
    {
      private YearlyQuery _queryData;
      public ActualYearQuery(YearlyQuery queryData, CategoryCache categoryCache) : base(queryData.name)
      {
        _queryData = queryData;
        CategoryCache = categoryCache;
      }
      private CategoryCache CategoryCache
      {
        get;
        set;
      }

      protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
      {
        // Both year queries share this cache, so it is configured here, before the reader is
        // built, to give its lazy load an adapter and context.
        CategoryCache.Adapter = Adapter;
        CategoryCache.Context = context;
        var queries = Adapter.GetExtractor().GetQueries();

        var inputArguments = new Dictionary<string, object>
        {
          ["id"] = new IdCalculator(_queryData.yearOffset),
          ["periodId"] = new PeriodIdCalculator(_queryData.yearOffset),
          ["linkType"] = "account",
          ["periodValues"] = new PeriodValuesCalculator(_queryData.fieldBase, _queryData.yearOffset, CategoryCache),
        };

        // First throws if the YearlyQuery names an extractor query that does not exist.
        var calculator = new CalculatingDataQuery(_queryData.name + " Calculated", queries.First(q => q.Name == _queryData.query), inputArguments);
        return new ProjectActuals(_queryData.name + " Projected", calculator, _queryData.fieldBase).Run(context, stateBefore);
      }
    }

    /// <summary>
    /// Builds the record ID from the account and the financial year shifted back by the offset; for
    /// example, linkId 4000 with currentFinancialYear 5 and offset 1 gives "(4,4000)".
    /// </summary>
    private class IdCalculator : CalculatingDataQuery.Calculator
    {
      private int _yearOffset;

      public IdCalculator(int yearOffset) : base(new string[] { "linkId", "currentFinancialYear" }, typeof(string))
      {
        _yearOffset = yearOffset;
      }

      protected override object OnDoCalculation(object[] inputValues)
      {
        var nominal = inputValues[0];
        var financialYear = (Convert.ToInt32(inputValues[1]) - _yearOffset).ToString();

        return $"({financialYear},{nominal})";
      }
    }

    /// <summary>
    /// Links each record to period 13 of the shifted year; currentFinancialYear 5 with offset 0
    /// gives "(5,13)".
    /// </summary>
    private class PeriodIdCalculator : CalculatingDataQuery.Calculator
    {
      private int _yearOffset;

      public PeriodIdCalculator(int yearOffset) : base(new string[] { "currentFinancialYear" }, typeof(string))
      {
        _yearOffset = yearOffset;
      }

      protected override object OnDoCalculation(object[] inputValues)
      {
        var financialYear = (Convert.ToInt32(inputValues[0]) - _yearOffset).ToString();

        return $"({financialYear},13)";
      }
    }

    /// <summary>
    /// Turns the twelve monthly balance columns into a compact JSON array of periodId/value
    /// objects, with the brought-forward balance added for the current year.
    /// </summary>
    private class PeriodValuesCalculator : CalculatingDataQuery.Calculator
    {
      private int _yearOffset;

      // Inputs
      private const int _accountIdIndex = 0;
      private const int _financialYearIndex = 1;
      private const int _itemsStartIndex = 2;

      private const int _itemsCount = 12;
      /// <summary>
      /// Inputs are linkId at 0 and currentFinancialYear at 1, then months 1 to 12 at indexes 2 to
      /// 13. That puts balanceBf at 14, so the current year reads 15 inputs and the prior year,
      /// without balanceBf, reads 14.
      /// </summary>
      private const int _currentYearBalanceBfIndex = _itemsStartIndex + _itemsCount;

      private const int _currentYearInputCount = _currentYearBalanceBfIndex + 1;
      private const int _priorYearInputsCount = _currentYearInputCount - 1;

      /// <summary>
      /// Rows whose account falls in this category have their prior-year values negated.
      /// </summary>
      private const int _salesCategory = 1;
      
      private CategoryCache CategoryCache;

      public PeriodValuesCalculator(string baseFieldName, int yearOffset, CategoryCache categoryCache) : base(GetFieldNames(baseFieldName, yearOffset), typeof(string))
      {
        _yearOffset = yearOffset;
        CategoryCache = categoryCache;
      }

      /// <summary>
      /// For the current year the brought-forward balance comes first as period 0, then months 1 to
      /// 12; the prior year yields only the twelve months. Every value passes through
      /// CalculateValue for rounding and any sign inversion.
      /// </summary>
      protected override object OnDoCalculation(object[] inputValues)
      {
        var periods = new JArray();

        var fy = (Convert.ToInt32(inputValues[_financialYearIndex]) - _yearOffset).ToString();

        if (_yearOffset == 0)
        {
          var bfBalance = inputValues[_currentYearBalanceBfIndex];
          var bfPeriodValuePair = new JObject();
          bfPeriodValuePair.Add("periodId", CreatePeriodId(fy, "0"));
          bfPeriodValuePair.Add("value", JToken.FromObject(CalculateValue(Convert.ToDouble(bfBalance), inputValues)));
          periods.Add(bfPeriodValuePair);
        }

        for (int i = 0; i < _itemsCount; i++)
        {
          var index = Convert.ToString(i + 1);
          var balance = inputValues[_itemsStartIndex + i];
          var periodId = CreatePeriodId(fy, index);

          var periodValuePair = new JObject();
          periodValuePair.Add("periodId", periodId);
          periodValuePair.Add("value", JToken.FromObject(CalculateValue(Convert.ToDouble(balance), inputValues)));
          periods.Add(periodValuePair);
        }

        // Formatting.None gives a single-line JSON string, matching the string result type
        // declared to the base calculator.
        return periods.ToString(Newtonsoft.Json.Formatting.None);
      }

      /// <summary>
      /// Static because it is called in the base constructor argument; month fields are the base
      /// name plus the month number, e.g. "balanceMth1" through "balanceMth12".
      /// </summary>
      private static string[] GetFieldNames(string baseFieldName, int yearOffset)
      {
        var isCurrentYear = yearOffset == 0;
        var inputCount = GetInputCount(isCurrentYear);

        var fieldNames = new string[inputCount];

        fieldNames[_accountIdIndex] = "linkId";
        fieldNames[_financialYearIndex] = "currentFinancialYear";

        for (int i = 0; i < _itemsCount; i++)
        {
          fieldNames[_itemsStartIndex + i] = string.Format(baseFieldName + "{0}", i + 1);
        }

        if (isCurrentYear)
        {
          fieldNames[_currentYearBalanceBfIndex] = "balanceBf";
        }

        return fieldNames;
      }

      private bool IsCurrentYearQuery()
      {
        return _yearOffset == 0;
      }

      /// <summary>
      /// Some values are inverted in Acumatica because it is a credits and debtors system
      /// This function checks and makes this inversion
      /// </summary>
      /// <param name="value">Value to be changed if necessary</param>
      /// <param name="inputValues">Values from an item of a query</param>

      private double CalculateValue(double value, object[] inputValues)
      {
        // Rounds to two decimals after any negation; for example, 12.3467 in a prior-year sales
        // account becomes -12.35.
        return MustInvertValue(inputValues) ? Math.Round(-value, 2) : Math.Round(value, 2);
      }

      private static int GetInputCount(bool isCurrentYear)
      {
        return isCurrentYear ? _currentYearInputCount : _priorYearInputsCount;
      }

      /// <summary>
      /// Only prior-year rows are inverted, and only when the account's cached category equals the
      /// sales category. An account outside every range gets 0 and keeps its sign. The lookup scans
      /// the cache once per value, twelve times per prior-year row.
      /// </summary>
      private bool MustInvertValue(object[] inputValues)
      {
        if (IsCurrentYearQuery())
        {
          return false;
        }

        if (CategoryCache.GetCategoryForAccount(Convert.ToString(inputValues[_accountIdIndex])) == _salesCategory)
        {
          return true;
        }

        return false;
      }

      private string CreatePeriodId(string financialYear, string periodIndex)
      {
        // Each period ID, such as "(4,1)", goes through an IdSanitizer before being stored in the
        // array.
        var sanitizer = new IdSanitizer();
        string idWithNoSanitaze = $"({financialYear},{periodIndex})";
        return (string)sanitizer.SanitizeProperty(idWithNoSanitaze);
      }
    }

    /// <summary>
    /// Drops the year, category, brought-forward and twelve monthly columns once their values have
    /// been folded into id, periodId and periodValues.
    /// </summary>
    private class ProjectActuals : ProjectingDataQuery
    {
      private string _baseFieldName;

      public ProjectActuals(string queryName, IDataQuery sourceQuery, string baseFieldName) : base(queryName, sourceQuery)
      {
        _baseFieldName = baseFieldName;
      }

      protected override List<string> GetBlacklist()
      {
        var blackList = new List<string>();

        blackList.Add("currentFinancialYear");
        blackList.Add("category");
        blackList.Add("balanceBf");

        for (int i = 0; i < 12; i++)
        {
          blackList.Add(string.Format(_baseFieldName + "{0}", i + 1));
        }

        return blackList;
      }
    }

    /// <summary>
    /// Describes one year source: its offset back from the current financial year, raw query name,
    /// display name and monthly column prefix.
    /// </summary>
    public class YearlyQuery
    {
      public YearlyQuery(int yearOffset_, string query_, string name_, string fieldBase_)
      {
        yearOffset = yearOffset_;
        query = query_;
        name = name_;
        fieldBase = fieldBase_;
      }

      public int yearOffset { get; set; }
      public string query { get; set; }
      public string name { get; set; }
      public string fieldBase { get; set; }
    }

    /// <summary>
    /// periodId is the only ID property listed for actuals.
    /// </summary>
    public static IEnumerable<string> IdProperties = new List<string>()
    {
      "periodId"
    };

    private const string QueryName = "actual";
    protected override IEnumerable<UnionSource> GetSources()
    {
      var list = new List<UnionSource>();
      // A single cache instance goes to both year queries, so the category data is loaded once and
      // shared rather than loaded per year.
      var categoryCache = new CategoryCache();

      // Offset 0 is the current year, which uses the balanceMth columns and adds balanceBf. Offset
      // 1 reads the priorYrMth columns, and only that year has its sales values inverted.
      var backQueries = new List<YearlyQuery>
      {
        new YearlyQuery(0, "actualThisYearRaw", "This Year Actuals", "balanceMth"),
        new YearlyQuery(1, "actualPriorYearRaw", "Prior Year Actuals", "priorYrMth"),
      };

      foreach(var query in backQueries)
      {
        var yearQuery = new ActualYearQuery(query, categoryCache);
        // Each year query needs Adapter because its OnRun reads the extractor's queries through
        // it.
        yearQuery.Adapter = Adapter;

        list.Add(new UnionSource(yearQuery));
      }

      return list;
    }

    protected override string OnGetName()
    {
      return QueryName;
    }

    protected override DataFormatting OnGetFormatting()
    {
      return DataFormatting.ReadReady;
    }

    protected override DataQueryCapabilities OnGetCapabilities()
    {
      return DataQueryCapabilities.Delta;
    }
  }
}
