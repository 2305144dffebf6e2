/*
 * Connects native accounting code to managed bank-feed, help and launch components. Helper methods
 * turn native strings, day-count dates and entity records into managed values, and small classes
 * implement managed interfaces on top of native pointers. The transaction approval class keeps a
 * date-filtered cache and a sorted cache. It reloads only when the date range changes and re-sorts
 * only when the sort changes, then hands out pages from the sorted list. Authentication settings
 * come from application configuration with built-in fallbacks, and a module uninitializer runs
 * stacked shutdown handlers under one lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace Sage.EvtaTra
{
  public partial class Utils
  {
    /// <summary>
    /// Returns String.Empty when the native empty check reports nonzero; otherwise builds a managed
    /// string by reading the native buffer up to its terminating zero.
    /// </summary>
    public unsafe static String nativeStringToManagedString(CSGString *nativeString)
    {
      if (NativeModule.CSGStringIsEmpty(nativeString) != 0)
      {
        return String.Empty;
      }

      return new String(NativeModule.CSGStringGetBuffer(nativeString));
    }

    /// <summary>
    /// Counts days since 31 Dec 1969 and keeps the low 16 bits, so 1 Jan 1970 gives 1 and 1 Jan
    /// 2000 gives 10958. The cast drops the time of day: noon on 1 Jan 1970 is 1.5 days and still
    /// gives 1. A count above 65535 wraps because of the mask.
    /// </summary>
    public static UInt16 managedDateToAccountsDate(DateTime dateTime)
    {
      DateTime origin = new DateTime(1969, 12, 31);

      TimeSpan diff = dateTime - origin;

      return (UInt16)((UInt32)diff.TotalDays & 0xffff);
    }

    /// <summary>
    /// Inverse of managedDateToAccountsDate, always at midnight: 0 maps to 31 Dec 1969 and 10958 to
    /// 1 Jan 2000.
    /// </summary>
    public static DateTime accountsDateToManagedDate(UInt16 dateTime)
    {
      DateTime origin = new DateTime(1969, 12, 31);

      return origin.AddDays(dateTime);
    }

    /// <summary>
    /// Copies a native entity record by reading fixed byte offsets from its start. These offsets
    /// must match the native layout exactly, or strings and flags are read from the wrong bytes.
    /// </summary>
    public unsafe static Sage.BankingCloud.Rules.Interfaces.EntityInfo nativeEntityInfoToManagedEntityInfo(BankCloud.EntityInfo* entityInfo)
    {
      Sage.BankingCloud.Rules.Interfaces.EntityInfo managedEntityInfo = new Sage.BankingCloud.Rules.Interfaces.EntityInfo();

      // EntityID sits at offset 0, so the record pointer itself is passed as the first string.
      managedEntityInfo.EntityID = stdStringToManagedString((std.ak*)entityInfo);
      managedEntityInfo.TypeName = stdStringToManagedString((std.ak*)((byte*)entityInfo + 24));
      managedEntityInfo.DisplayMember = stdStringToManagedString((std.ak*)((byte*)entityInfo + 72));
      managedEntityInfo.DisplayName = stdStringToManagedString((std.ak*)((byte*)entityInfo + 48));
      // Each of the five flags is a single byte, and any nonzero value counts as true.
      managedEntityInfo.IsExclusive = *((byte*)entityInfo + 108) != 0;
      managedEntityInfo.IsMandatory = *((byte*)entityInfo + 109) != 0;
      managedEntityInfo.IsDropDown = *((byte*)entityInfo + 110) != 0;
      managedEntityInfo.AllowPaging = *((byte*)entityInfo + 124) != 0;
      managedEntityInfo.UseAdvancedSelection = *((byte*)entityInfo + 125) != 0;

      std.am* displayFields = (std.am*)((byte*)entityInfo + 96);
      // The column list is converted only when the first two 32-bit words at offset 96 differ;
      // when they are equal, DisplayColumns keeps the default of the new EntityInfo.
      if (*(int*)displayFields != *((int*)displayFields + 1))
      {
        managedEntityInfo.DisplayColumns = NativeColumnsToManaged(displayFields);
      }
      std.al* relatedEntities = (std.al*)((byte*)entityInfo + 112);
      // The same test applies at offset 112 before RelatedEntities is filled through
      // NativeEntityInfoVectorToManagedEntityInfoList.
      if (*(int*)relatedEntities != *((int*)relatedEntities + 1))
      {
        managedEntityInfo.RelatedEntities = NativeEntityInfoVectorToManagedEntityInfoList(relatedEntities);
      }
      
      return managedEntityInfo;
    }
  }
}

/// <summary>
/// Four-byte native string handle whose marshalling copy and destroy hooks hand the work to the
/// native module, so managed copies and releases follow the native string's own rules.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4)]
[CLSCompliant(false)]
[NativeCppClass]
public struct CSGString
{
  [SpecialName]
  public static unsafe void MarshalCopy(CSGString* destination, CSGString* source)
  {
    NativeModule.CSGStringCopy(destination, source);
  }

  [SpecialName]
  public static unsafe void MarshalDestroy(CSGString* value)
  {
    NativeModule.CSGStringDestroy(value);
  }
}

namespace Sage.Accounts
{
  internal partial class BankingCloudRulesController : Sage.BankingCloud.Rules.Interfaces.IBankingCloudRules
  {
    private Sage.BankingCloud.Client.Models.BankTransaction _transaction; 
    private Sage.BankingCloud.Rules.Interfaces.BankEntity _BankID;
    private Sage.BankingCloud.Client.Models.RuleAction _DefaultRuleAction;
    private unsafe BankCloudRulesWrapper.EntitiesProvider* m_entityProvider;
    private unsafe BankCloudRulesWrapper.BankCloudRuleManager* m_ruleManager;

    /// <summary>
    /// Each native argument points at a slot holding the real object pointer. The constructor
    /// dereferences it once and keeps the inner raw pointer, so the native objects must outlive
    /// this controller.
    /// </summary>
    public unsafe BankingCloudRulesController(Sage.BankingCloud.Rules.Interfaces.BankEntity bankId, Sage.BankingCloud.Client.Models.BankTransaction transaction, std.bc* entityProvider, std.bd* ruleManager)
    {
      m_entityProvider = *((BankCloudRulesWrapper.EntitiesProvider**)entityProvider);
      m_ruleManager = *((BankCloudRulesWrapper.BankCloudRuleManager**)ruleManager);
      _transaction = transaction;
      _BankID = bankId;
    }

    public unsafe BankingCloudRulesController(Sage.BankingCloud.Rules.Interfaces.BankEntity bankId, std.bc* entityProvider, std.bd* ruleManager)
    {
      m_entityProvider = *((BankCloudRulesWrapper.EntitiesProvider**)entityProvider);
      m_ruleManager = *((BankCloudRulesWrapper.BankCloudRuleManager**)ruleManager);
      _transaction = null;
      _BankID = bankId;
    }

    /// <summary>
    /// This form supplies only an entity provider and leaves the rule manager, bank, transaction
    /// and default action null.
    /// </summary>
    public unsafe BankingCloudRulesController(std.bc* entityProvider)
    {
      m_entityProvider = *((BankCloudRulesWrapper.EntitiesProvider**)entityProvider);
      m_ruleManager = null;
      _transaction = null;
      _BankID = null;
      _DefaultRuleAction = null;
    }

    public virtual Sage.BankingCloud.Client.Models.BankTransaction transaction
    {
      get
      {
        return _transaction;
      }
      set
      {
        _transaction = value;
      }
    }

    public virtual Sage.BankingCloud.Rules.Interfaces.BankEntity Bank
    {
      get
      {
        return _BankID; 
      }
      set
      {
        _BankID = value;
      }
    }

    public virtual Sage.BankingCloud.Client.Models.RuleAction defaultRuleAction
    {
      get
      {
        return _DefaultRuleAction;
      }
      set
      {
        _DefaultRuleAction = value;
      }
    }

    /// <summary>
    /// Allows more postings for every rule; U1 marshals the bool as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool CanAddMorePostings(Sage.BankingCloud.Client.Models.Rule rule)
    {
      return true;
    }

    /// <summary>
    /// Passes zero for both trailing arguments of the four-argument overload.
    /// </summary>
    public virtual System.Collections.IList GetEntities(string entityType, string filter)
    {
      return GetEntities(entityType, filter, 0, 0);
    }

    /// <summary>
    /// Counts by building the full list through the same call, so getting the count costs as much
    /// as fetching every entity.
    /// </summary>
    public virtual int GetEntityCount(string entityType, string filter)
    {
      return GetEntities(entityType, filter, 0, 0).Count;
    }
  }
}

namespace std
{
  [NativeCppClass]
  internal struct allocator
  {
    [SpecialName]
    public unsafe static void MarshalCopy(allocator* destination, allocator* source)
    {
    }
  }
}

namespace Sage.Accounts
{
  internal partial class BankCloudTransactionApproval : Sage.BankingCloud.Rules.Interfaces.ITransactionApproval
  {
    
    /// <summary>
    /// Row type holding one transaction's six shown values; its property names match the column
    /// names from GetTransactionColumns.
    /// </summary>
    private class transactionInfo : Sage.BankingCloud.Rules.Interfaces.BaseTransactionInfo
    {
      private string rule;

      private string bank;

      private string type;

      private double amount;

      private DateTime date;

      private string reference;
      
      public string Rule
      {
        get
        {
          return rule;
        }
        set
        {
          rule = value;
        }
      }

      public string Bank
      {
        get
        {
          return bank;
        }
        set
        {
          bank = value;
        }
      }

      public string Type
      {
        get
        {
          return type;
        }
        set
        {
          type = value;
        }
      }

      public double Amount
      {
        get
        {
          return amount;
        }
        set
        {
          amount = value;
        }
      }

      public DateTime Date
      {
        get
        {
          return date;
        }
        set
        {
          date = value;
        }
      }

      public string Ref
      {
        get
        {
          return reference;
        }
        set
        {
          reference = value;
        }
      }
    }

    private unsafe BankCloudTransactionApprovalWrapper.TransactionApproval* m_transactionApproval;
    /// <summary>
    /// Transactions in the cached date range, filled by PopulateDateFilteredCache.
    /// </summary>
    private List<transactionInfo> dateFilteredCache;

    /// <summary>
    /// List that SortCache sorts in place and GetTransactionsOnPage pages through;
    /// GetTransactionCount reports its size.
    /// </summary>
    private List<transactionInfo> sortedCache;

    /// <summary>
    /// Day numbers from managedDateToAccountsDate for the range last loaded.
    /// </summary>
    private UInt16 cachedFromDate;

    private UInt16 cachedToDate;

    private Sage.BankingCloud.Rules.Interfaces.ColumnSortInformation cachedSortInformation;

    public unsafe BankCloudTransactionApproval(BankCloudTransactionApprovalWrapper.TransactionApproval* transactionApproval)
    {
      m_transactionApproval = transactionApproval;
      // MaxValue marks that nothing is loaded yet, so the first call refreshes unless both
      // requested dates are also 65535.
      cachedFromDate = UInt16.MaxValue;
      cachedToDate = UInt16.MaxValue;
      dateFilteredCache = new List<transactionInfo>();
      sortedCache = new List<transactionInfo>();
      // Starts as no sort, with an empty name and NONE order.
      cachedSortInformation = new Sage.BankingCloud.Rules.Interfaces.ColumnSortInformation();
      cachedSortInformation.Name = "";
      cachedSortInformation.SortOrder = Sage.BankingCloud.Rules.Interfaces.ColumnSortOrder.NONE;
    }

    /// <summary>
    /// Returns one page of transactions, reloading or re-sorting the caches first only when the
    /// request differs from the previous one.
    /// </summary>
    public virtual System.Collections.IEnumerable GetTransactionsInfo(Sage.BankingCloud.Rules.Interfaces.DateRange dateRange, Sage.BankingCloud.Rules.Interfaces.ColumnSortInformation sortInformation, int rowNumber, int itemsPerRow)
    {
      UInt16 toDate;
      // A null range maps both ends to 0, which is then cached like any other range.
      UInt16 fromDate = 0;
      toDate = 0;
      if (dateRange != null)
      {
        fromDate = Sage.EvtaTra.Utils.managedDateToAccountsDate(dateRange.fromDate);
        toDate = Sage.EvtaTra.Utils.managedDateToAccountsDate(dateRange.toDate);
      }
      bool sortChanged, dateRangeChanged;
      if (fromDate == cachedFromDate && toDate == cachedToDate)
      {
        dateRangeChanged = false;
      }
      else
      {
        dateRangeChanged = true;
      }
      // sortInformation must be non-null here. The sort counts as unchanged only when both the
      // name and the order equal the cached ones.
      if (!(sortInformation.Name != cachedSortInformation.Name) && sortInformation.SortOrder == cachedSortInformation.SortOrder)
      {
        sortChanged = false;
      }
      else
      {
        sortChanged = true;
      }
      // A date change refreshes the cache and sorts it with the sort settings passed in the same
      // call.
      if (dateRangeChanged)
      {
        // The cached fields are set before RefreshCache because RefreshCache reads these fields
        // rather than taking parameters.
        cachedFromDate = fromDate;
        cachedToDate = toDate;
        cachedSortInformation.Name = sortInformation.Name;
        cachedSortInformation.SortOrder = sortInformation.SortOrder;
        RefreshCache();
      }
      else if (sortChanged)
      {
        // Only re-sorts the rows already loaded; nothing is reloaded.
        cachedSortInformation.Name = sortInformation.Name;
        cachedSortInformation.SortOrder = sortInformation.SortOrder;
        SortCache(cachedSortInformation);
      }
      // rowNumber is used as the index of the first item, not as a page number.
      return GetTransactionsOnPage(rowNumber, itemsPerRow);
    }

    /// <summary>
    /// Reports only what the last load left in sortedCache; before any GetTransactionsInfo call it
    /// is 0.
    /// </summary>
    public virtual int GetTransactionCount()
    {
      return sortedCache.Count;
    }

    /// <summary>
    /// Builds six columns in the order Rule, Bank, Type, Date, Ref, Amount. Their names are the
    /// exact strings SortCache matches, so renaming one here stops sorting on that column.
    /// </summary>
    public virtual IEnumerable<Sage.BankingCloud.Rules.Interfaces.Column> GetTransactionColumns()
    {
      List<Sage.BankingCloud.Rules.Interfaces.Column> columns = new List<Sage.BankingCloud.Rules.Interfaces.Column>();
      Sage.BankingCloud.Rules.Interfaces.Column amountColumn, refColumn, dateColumn, typeColumn, bankColumn;
      Sage.BankingCloud.Rules.Interfaces.Column ruleColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Rule", "Rule", 100);
      bankColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Bank", "Bank", 100);
      typeColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Type", "Type", 100);
      dateColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Date", "Date", 100);
      refColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Ref", "Ref", 100);
      amountColumn = new Sage.BankingCloud.Rules.Interfaces.Column("Amount", "Amount", 100);
      columns.Add(ruleColumn);
      columns.Add(bankColumn);
      columns.Add(typeColumn);
      columns.Add(dateColumn);
      columns.Add(refColumn);
      columns.Add(amountColumn);
      return columns;
    }

    /// <summary>
    /// Loads rows for the cached date range, then applies the cached sort; both steps read the
    /// cached fields, so callers set those first.
    /// </summary>
    private void RefreshCache()
    {
      PopulateDateFilteredCache(cachedFromDate, cachedToDate);
      SortCache(cachedSortInformation);
    }

    /// <summary>
    /// Sorts sortedCache in place by the named column in ascending order, then reverses it for
    /// DESCENDING. List.Sort is not stable, so rows with equal keys may come out in any order. With
    /// NONE the current order is kept.
    /// </summary>
    private void SortCache(Sage.BankingCloud.Rules.Interfaces.ColumnSortInformation sortInfo)
    {
      if (sortInfo.SortOrder != Sage.BankingCloud.Rules.Interfaces.ColumnSortOrder.NONE)
      {
        if (sortInfo.Name == "Rule")
        {
          Comparison<transactionInfo> ruleComparison = new Comparison<transactionInfo>(CompareRule);

          sortedCache.Sort(ruleComparison);
        }
        else if (sortInfo.Name == "Bank")
        {
          Comparison<transactionInfo> bankComparison = new Comparison<transactionInfo>(CompareBank);

          sortedCache.Sort(bankComparison);
        }
        else if (sortInfo.Name == "Type")
        {
          Comparison<transactionInfo> typeComparison = new Comparison<transactionInfo>(CompareType);

          sortedCache.Sort(typeComparison);
        }
        else if (sortInfo.Name == "Ref")
        {
          Comparison<transactionInfo> refComparison = new Comparison<transactionInfo>(CompareRef);

          sortedCache.Sort(refComparison);
        }
        else if (sortInfo.Name == "Date")
        {
          Comparison<transactionInfo> dateComparison = new Comparison<transactionInfo>(CompareDate);
          sortedCache.Sort(dateComparison);
        }
        else if (sortInfo.Name == "Amount")
        {
          Comparison<transactionInfo> amountComparison = new Comparison<transactionInfo>(CompareAmount);

          sortedCache.Sort(amountComparison);
        }

        // An unmatched name skips every comparison branch but still reaches this check, so
        // DESCENDING with an unknown name just reverses the current order.
        if (sortInfo.SortOrder == Sage.BankingCloud.Rules.Interfaces.ColumnSortOrder.DESCENDING)
        {
          sortedCache.Reverse();
        }
      }
    }

    /// <summary>
    /// Skips the first startRow items and collects up to itemsPerRow. Over 30 rows, startRow 10 and
    /// itemsPerRow 5 yield rows 10 to 14; over 12 rows they yield rows 10 and 11. A negative
    /// startRow starts at row 0.
    /// </summary>
    private List<transactionInfo> GetTransactionsOnPage(int startRow, int itemsPerRow)
    {
      List<transactionInfo> transactionsOnRow = new List<transactionInfo>();
      if (itemsPerRow == 0)
      {
        // A page size of zero returns sortedCache itself, not a copy, so changes the caller makes
        // reach the cache.
        transactionsOnRow = sortedCache;
      }
      else
      {
        int num = 0;
        transactionInfo transaction;
        List<transactionInfo>.Enumerator enumerator = sortedCache.GetEnumerator();
        if (enumerator.MoveNext())
        {
          do
          {
            transaction = enumerator.Current;
            if (num >= startRow)
            {
              // Stops once the page is full, so the rows after the page are never walked.
              if (transactionsOnRow.Count >= itemsPerRow)
              {
                break;
              }
              transactionsOnRow.Add(transaction);
            }
            num = num + 1;
          }
          while (enumerator.MoveNext());
        }
      }
      return transactionsOnRow;
    }

    /// <summary>
    /// String.CompareTo compares by the current culture, and the left row's value must be non-null;
    /// CompareBank, CompareType and CompareRef work the same way.
    /// </summary>
    private static int CompareRule(transactionInfo a, transactionInfo b)
    {
      return a.Rule.CompareTo(b.Rule);
    }

    private static int CompareBank(transactionInfo a, transactionInfo b)
    {
      return a.Bank.CompareTo(b.Bank);
    }

    private static int CompareType(transactionInfo a, transactionInfo b)
    {
      return a.Type.CompareTo(b.Type);
    }

    private static int CompareRef(transactionInfo a, transactionInfo b)
    {
      return a.Ref.CompareTo(b.Ref);
    }

    /// <summary>
    /// Dates compare in time order; CompareAmount below compares numerically through
    /// Double.CompareTo.
    /// </summary>
    private static int CompareDate(transactionInfo a, transactionInfo b)
    {
      DateTime otherDate = b.Date;

      DateTime thisDate = a.Date;

      return thisDate.CompareTo(otherDate);
    }

    private static int CompareAmount(transactionInfo a, transactionInfo b)
    {
      double thisAmount = a.Amount;
      return thisAmount.CompareTo(b.Amount);
    }
  }

} 

namespace Sage.BankFeeds
{
  /// <summary>
  /// Token provider whose client id, scope and template come from application settings with
  /// built-in fallbacks, and whose storage paths are built from the data path given at
  /// construction.
  /// </summary>
  public class BankFeedsAuthenticationProvider : AuthLib.BaseAuthenticationProvider, Sage.BankFeeds.Client.OAuth.ITokenProvider
  {
    private string _dataPath;

    private static readonly string _defaultClientID;

    private static readonly string _defaultScope;
    
    private static readonly string _defaultTemplate;

    /// <summary>
    /// Fallback values used when the matching application setting is missing or empty.
    /// </summary>
    static BankFeedsAuthenticationProvider()
    {
      _defaultClientID = "YOUR_CLIENT_ID";
      _defaultScope = "tb1zganh();";
      _defaultTemplate = "BankFeeds2016";
    }

    public BankFeedsAuthenticationProvider(string dataPath)
    {
      _dataPath = dataPath;
    }

    public virtual void Cleanup()
    {
      Clear();
    }

    /// <summary>
    /// Returns whatever the base Authorise produces; IsRegistered relies on this result.
    /// </summary>
    public virtual string GetAuthorisationToken()
    {
      return Authorise();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool IsRegistered()
    {
      // Counts as registered only when a non-empty token comes back, and each call goes through
      // Authorise again.
      return string.IsNullOrEmpty(GetAuthorisationToken()) == false;
    }

    protected override string ClientID
    {
      get
      {
        // An empty setting falls back to the default just as a missing key does.
        string str = ConfigurationManager.AppSettings["SSOClientIdBankFeeds"];
        string str2;
        if (string.IsNullOrEmpty(str))
        {
          str2 = _defaultClientID;
        }
        else
        {
          str2 = str;
        }
        return str2;
      }
    }

    protected override string Scope
    {
      get
      {
        string str = ConfigurationManager.AppSettings["SSOScopeBankFeeds"];
        string str2;
        if (string.IsNullOrEmpty(str))
        {
          str2 = _defaultScope;
        }
        else
        {
          str2 = str;
        }
        return str2;
      }
    }

    protected override string Template
    {
      get
      {
        string str = ConfigurationManager.AppSettings["BankFeedsTemplate"];
        string str2;
        if (string.IsNullOrEmpty(str))
        {
          str2 = _defaultTemplate;
        }
        else
        {
          str2 = str;
        }
        return str2;
      }
    }

    protected override string StoragePartition
    {
      get
      {
        return _dataPath;
      }
    }

    protected override string SageIDStorage
    {
      get
      {
        // Joins the user's roaming application data folder, a fixed relative folder and the data
        // path. If _dataPath is rooted, Path.Combine returns it alone.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Sage\SSB\Accounts\BankFeeds", _dataPath);
      }
    }
  }

  internal class LogEventReceiver
  {
  }
}

public partial class HelpCentreHandler : CalbeTro.Utils.Web.SageWebBrowser.WebBrowserObject
{
  private string m_URI;

  private unsafe Sage.Accounts.HelpCentre.HelpCentreCommandInterface* m_commandInterface;

  /// <summary>
  /// Form whose thread runs commands; it must be assigned before ExecuteCommand is called.
  /// </summary>
  private CalbeTro.Utils.Web.SageWebBrowserForm m_form;

  public unsafe HelpCentreHandler(string URI, Sage.Accounts.HelpCentre.HelpCentreCommandInterface* commandInterface)
  {
    m_commandInterface = commandInterface;
    m_URI = URI;
  }

  public virtual void HelpRequested()
  {
  }

  /// <summary>
  /// Queues ExecuteCommandWorker on the form's thread with BeginInvoke and returns true at once, so
  /// the result reports only that the command was queued, not how it went.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool ExecuteCommand(string commandName)
  {
    object[] objArray;
    ExecuteCommandDelegate commandDelegate = new ExecuteCommandDelegate(ExecuteCommandWorker);
    objArray = new object[1];
    objArray[0] = commandName;
    m_form.BeginInvoke(commandDelegate, objArray);
    return true;
  }
}

namespace Sage.LaunchPad.Integration
{
  /// <summary>
  /// Answers a "ShowWindow" request by launching the stored page under the stored parent window;
  /// Handle ignores its argument and returns null.
  /// </summary>
  internal class ShowWindowClientHandler : sgLaunchpad.IClientHandler
  {
    private sgLaunchpad.LaunchpadManager _manager;

    private IntPtr _parent;

    private int _pageId;

    public ShowWindowClientHandler(sgLaunchpad.LaunchpadManager manager, IntPtr parent, int pageId)
    {
      _manager = manager;
      _parent = parent;
      _pageId = pageId;
    }

    public virtual string GetName()
    {
      return "ShowWindow";
    }

    public virtual string GetValue()
    {
      return string.Empty;
    }

    public virtual object Handle(string argument)
    {
      _manager.Launch(_parent, _pageId, true);
      return null;
    }
  }

  /// <summary>
  /// Fixed launcher configuration with test-in-live turned off.
  /// </summary>
  internal class AccountsLaunchPadConfig : sgLaunchpad.ILaunchpadConfig
  {
    public virtual string BaseUri
    {
      get
      {
        return "http://desktophelp.example/50accounts/";
      }
    }

    public virtual bool TestInLive
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return false;
      }
    }

    public virtual string TestHarnessUrl
    {
      get
      {
        return "index.html";
      }
    }
  }

  internal class AccountsLaunchPadConfigManager : sgLaunchpad.ILaunchpadConfigManager
  {
    /// <summary>
    /// A test configuration, when one exists, takes priority over the fixed
    /// AccountsLaunchPadConfig.
    /// </summary>
    public virtual sgLaunchpad.ILaunchpadConfig Load()
    {
      if (sgLaunchpad.TestLaunchpadConfigManager.Exists())
      {
        return sgLaunchpad.TestLaunchpadConfigManager.Load();
      }
      return new AccountsLaunchPadConfig();
    }
  }
}

namespace Sage.EvtaTra.AssemblyResolution
{
  internal class AssemblyNameMatchPredicate
  {
    private System.ResolveEventArgs m_args;

    public AssemblyNameMatchPredicate(System.ResolveEventArgs args)
    {
      m_args = args;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool CompareAssemblyName(System.Reflection.Assembly loadedAssembly)
    {
      // An exact, case-sensitive match of full display names, so a request naming only a short
      // name or a different version does not match.
      return loadedAssembly.FullName == m_args.Name;
    }
  }
}

namespace ModuleSupport
{
  /// <summary>
  /// Singleton stack of shutdown handlers run when the domain unloads or the process exits; every
  /// access goes through one shared lock.
  /// </summary>
  internal class ModuleUninitializer : Stack
  {
    /// <summary>
    /// Shared by AddHandler and SingletonDomainUnload, so handlers cannot be added while the stack
    /// is being run.
    /// </summary>
    private static object @lock;
    /// <summary>
    /// Singleton class object.
    /// </summary>
    internal static ModuleUninitializer _ModuleUninitializer;

    /// <summary>
    /// Add an event handler to this class, holding it in a Stack.  
    /// </summary>
    /// <param name="handler">A managed event handler to the module uninitializer.</param>
    [System.Security.SecuritySafeCritical]
    internal void AddHandler(System.EventHandler handler)
    {
      bool lockTaken = false;
      // Called just before the try, it makes the following try/finally a constrained region, so
      // the lock release in finally is prepared ahead of time.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(@lock, ref lockTaken);
        // Prepare the constrained execution region.  
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
        Push(handler);
      }
      finally
      {
        // lockTaken keeps Exit from releasing a lock that Enter never acquired.
        if (lockTaken)
        {
          Monitor.Exit(@lock);
        }
      }
    }

    [System.Security.SecurityCritical]
    static ModuleUninitializer()
    {
      // The lock is created before the instance because the instance's unload handler locks it.
      @lock = new object();
      _ModuleUninitializer = new ModuleUninitializer();
    }

    [System.Security.SecuritySafeCritical]
    private ModuleUninitializer()
    {
      // The same handler is subscribed to both DomainUnload and ProcessExit.
      System.EventHandler handler
          = new System.EventHandler(SingletonDomainUnload);
      // Allow the assembly to unload. Add to the AD domain unload 
      // event and process exit events.
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }

    /// <summary>
    /// Invoke all events on the stack.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    private void SingletonDomainUnload(object source, System.EventArgs arguments)
    {
      bool flag = false;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(@lock, ref flag);
        System.Collections.IEnumerator enumerator = GetEnumerator();
        try
        {
          // Stack enumeration yields the most recently added handlers first, so cleanup runs in
          // reverse order of registration. Handlers stay on the stack after they run. An exception
          // from one handler skips the rest, but the finally blocks still release the lock.
          while (enumerator.MoveNext())
            ((System.EventHandler)(enumerator.Current))
              (source, arguments);
        }
        finally
        {
          IDisposable disposable = enumerator as IDisposable;
          if (disposable != null)
          {
            disposable.Dispose();
          }
        }
      }
      finally
      {
        if (flag)
        {
          Monitor.Exit(@lock);
        }
      }
    }
  }
}

/// <summary>
/// Signature that ExecuteCommand uses to queue ExecuteCommandWorker; U1 marshals the bool result as
/// a single byte.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal delegate bool ExecuteCommandDelegate(string commandName);
