// Stand-in for the banking-cloud rules library's interfaces and data types (Sage.BankingCloud.Rules.Interfaces),
// with the members the accounts integration DLL implements, reads and writes.
using System;
using System.Collections;
using System.Collections.Generic;
using Sage.BankingCloud.Client.Models;

namespace Sage.BankingCloud.Rules.Interfaces
{
    // What the rules editor asks of the accounts program.
    public interface IBankingCloudRules
    {
        BankTransaction transaction { get; set; }
        BankEntity Bank { get; set; }
        RuleAction defaultRuleAction { get; set; }
        bool CanAddMorePostings(Rule rule);
        IList GetEntities(string entityType, string filter);
        int GetEntityCount(string entityType, string filter);
    }

    // What the approve-transactions form asks of the accounts program.
    public interface ITransactionApproval
    {
        IEnumerable GetTransactionsInfo(DateRange dateRange, ColumnSortInformation sortInformation, int rowNumber, int itemsPerRow);
        int GetTransactionCount();
        IEnumerable<Column> GetTransactionColumns();
    }

    public class BankEntity
    {
    }

    public class BaseTransactionInfo
    {
    }

    public enum ColumnSortOrder { NONE, ASCENDING, DESCENDING }

    public class ColumnSortInformation
    {
        public string Name { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class DateRange
    {
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
    }

    public class Column
    {
        public Column(string name, string header, int width)
        {
            Name = name;
            Header = header;
            Width = width;
        }

        public string Name { get; }
        public string Header { get; }
        public int Width { get; }
    }

    public class EntityInfo
    {
        public string EntityID { get; set; }
        public string TypeName { get; set; }
        public string DisplayMember { get; set; }
        public string DisplayName { get; set; }
        public bool IsExclusive { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsDropDown { get; set; }
        public bool AllowPaging { get; set; }
        public bool UseAdvancedSelection { get; set; }
        public List<Column> DisplayColumns { get; set; } = new List<Column>();
        public List<EntityInfo> RelatedEntities { get; set; } = new List<EntityInfo>();
    }
}

namespace Sage.BankingCloud.Rules.Interfaces
{
    // An entity the rules editor offers (an account, customer, supplier, ...).
    public class Entity
    {
        public string EntityID { get; set; }
        public string TypeName { get; set; }
        public string DisplayName { get; set; }
    }
}
