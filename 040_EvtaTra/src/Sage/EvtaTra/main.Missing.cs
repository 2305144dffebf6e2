// The lost members of main.cs, written from their callers. They read the native records the accounts
// program hands over in its 32-bit layout (a pointer is 4 bytes; std::string is a 16-byte buffer or a pointer
// to the text, then size at 16 and capacity at 20; a vector is begin, end, capacity end):
//   Column 52: name 0, header 24, width 48.
//   EntityObject 72: type 0, id 24, display name 48.
//   EntitiesProvider: the entities it offers, vector<EntityObject> at 0.
//   BankTransaction 176: id 0, reference 4, accounts date 28, amount 32, rule name 40, postings 64
//     (vector<BankTransactionAccountsPosting>).
//   BankTransactionAccountsPosting 80: narrative 0, created by 24, posting instructions 48 (vector of 48-byte
//     records: accounts type 0, code 24), tax amount 64, net amount 72.
//   TransactionApproval: the transactions awaiting approval, vector<BankTransaction> at 0; the bank account's
//     type at 12 (eBankAccountType); the bank's name at 16.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sage.EvtaTra
{
  public partial class Utils
  {
    internal unsafe static String stdStringToManagedString(std.ak* nativeString)
    {
      // Short text (capacity below 16) sits in the object itself, longer text behind its first word.
      sbyte* text = *((uint*)nativeString + 5) < 16u ? (sbyte*)nativeString : (sbyte*)*(int*)nativeString;
      return new String(text, 0, *((int*)nativeString + 4));
    }

    internal unsafe static List<Sage.BankingCloud.Rules.Interfaces.Column> NativeColumnsToManaged(std.am* nativeColumns)
    {
      List<Sage.BankingCloud.Rules.Interfaces.Column> columns = new List<Sage.BankingCloud.Rules.Interfaces.Column>();
      for (int column = *(int*)nativeColumns; column != *((int*)nativeColumns + 1); column += 52)
      {
        columns.Add(new Sage.BankingCloud.Rules.Interfaces.Column(stdStringToManagedString((std.ak*)column), stdStringToManagedString((std.ak*)(column + 24)), *(int*)(column + 48)));
      }
      return columns;
    }

    internal unsafe static List<Sage.BankingCloud.Rules.Interfaces.EntityInfo> NativeEntityInfoVectorToManagedEntityInfoList(std.al* nativeEntityInfos)
    {
      List<Sage.BankingCloud.Rules.Interfaces.EntityInfo> entityInfos = new List<Sage.BankingCloud.Rules.Interfaces.EntityInfo>();
      for (int entityInfo = *(int*)nativeEntityInfos; entityInfo != *((int*)nativeEntityInfos + 1); entityInfo += 128)
      {
        entityInfos.Add(nativeEntityInfoToManagedEntityInfo((BankCloud.EntityInfo*)entityInfo));
      }
      return entityInfos;
    }
  }
}

namespace Sage.Accounts
{
  internal partial class BankingCloudRulesController
  {
    // The provider's entities of one type whose id or name holds the filter (any case), from row
    // rowNumber on, itemsPerRow of them (0: all).
    public unsafe virtual IList GetEntities(string entityType, string filter, int rowNumber, int itemsPerRow)
    {
      List<Sage.BankingCloud.Rules.Interfaces.Entity> entities = new List<Sage.BankingCloud.Rules.Interfaces.Entity>();
      int row = 0;
      std.bm* provided = (std.bm*)m_entityProvider;
      for (int entity = *(int*)provided; entity != *((int*)provided + 1); entity += 72)
      {
        if (Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)entity) != entityType)
        {
          continue;
        }
        string id = Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)(entity + 24));
        string name = Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)(entity + 48));
        if (!string.IsNullOrEmpty(filter) && id.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0 && name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0)
        {
          continue;
        }
        if (row++ < rowNumber)
        {
          continue;
        }
        if (itemsPerRow != 0 && entities.Count >= itemsPerRow)
        {
          break;
        }
        entities.Add(new Sage.BankingCloud.Rules.Interfaces.Entity { TypeName = entityType, EntityID = id, DisplayName = name });
      }
      return entities;
    }
  }

  internal partial class BankCloudTransactionApproval
  {
    // The transactions awaiting approval dated from..to (accounts days), in the order handed over.
    private unsafe void PopulateDateFilteredCache(UInt16 from, UInt16 to)
    {
      dateFilteredCache = new List<transactionInfo>();
      eBankAccountType.eBankAccountType accountType = *(eBankAccountType.eBankAccountType*)((byte*)m_transactionApproval + 12);
      string bank = Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)((byte*)m_transactionApproval + 16));
      for (int transaction = *(int*)m_transactionApproval; transaction != *((int*)m_transactionApproval + 1); transaction += 176)
      {
        UInt16 date = *(UInt16*)(transaction + 28);
        if (date < from || date > to)
        {
          continue;
        }
        int postings = transaction + 64;
        transactionInfo info = new transactionInfo();
        info.Rule = Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)(transaction + 40));
        info.Bank = bank;
        info.Type = NativeModule.GetTransactionType((BankCloud.BankTransaction*)transaction, *(int*)postings == *((int*)postings + 1) ? null : (BankCloud.BankTransactionAccountsPosting*)*(int*)postings, accountType);
        info.Amount = *(double*)(transaction + 32);
        info.Date = Sage.EvtaTra.Utils.accountsDateToManagedDate(date);
        info.Ref = Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)(transaction + 4));
        dateFilteredCache.Add(info);
      }
      sortedCache = new List<transactionInfo>(dateFilteredCache);
    }
  }
}

public partial class HelpCentreHandler
{
  // The form showing the help centre, on whose thread commands run.
  internal CalbeTro.Utils.Web.SageWebBrowserForm Form
  {
    set { m_form = value; }
  }

  // Hands the command to the accounts program's command interface (a C++ object: its first word is its
  // table of virtual functions, the first of which takes the command as text).
  private unsafe bool ExecuteCommandWorker(string commandName)
  {
    IntPtr command = Marshal.StringToHGlobalAnsi(commandName);
    try
    {
      delegate* unmanaged[Thiscall]<Sage.Accounts.HelpCentre.HelpCentreCommandInterface*, sbyte*, byte> execute = (delegate* unmanaged[Thiscall]<Sage.Accounts.HelpCentre.HelpCentreCommandInterface*, sbyte*, byte>)**(void***)m_commandInterface;
      return execute(m_commandInterface, (sbyte*)command) != 0;
    }
    finally
    {
      Marshal.FreeHGlobal(command);
    }
  }
}
