// Stand-in for the vendor's Line50 query provider (Sage.Query.Engine.DataProvider.Line50): the legacy
// criterion types and the pick-list lookups of those that choose a record of the accounts data.
using System;
using Sage.Reporting.Model;

namespace Sage.Query.Engine.DataProvider.Line50
{
    public static class Criterion
    {
        internal static readonly string[] Names = { "CUSTOMER_REF", "SUPPLIER_REF", "NOMINAL_CODE", "STOCK_CODE", "DEPARTMENT", "TRAN_PERIOD", "TRAN_DATE" };

        /// <summary>The legacy type number of a criterion, by its name; -1 for one this provider does not know.</summary>
        public static int GetCriterionType(ICriterion criterion) => Array.IndexOf(Names, criterion.Name);
    }

    public class CriterionLookup
    {
        public string Table { get; set; }
        public string PrimaryKeyColumn { get; set; }
        public string ColumnToShowUser { get; set; }
        public string GetQuery() => "SELECT " + PrimaryKeyColumn + ", " + ColumnToShowUser + " FROM " + Table + " ORDER BY " + PrimaryKeyColumn;
    }

    public static class AccRep
    {
        /// <summary>The record a criterion type picks from; null for a type with no pick list (periods, dates).</summary>
        public static CriterionLookup GetCriterionLookup(int criterionType)
        {
            switch (criterionType < 0 ? null : Criterion.Names[criterionType])
            {
                case "CUSTOMER_REF": return new CriterionLookup { Table = "SALES_LEDGER", PrimaryKeyColumn = "ACCOUNT_REF", ColumnToShowUser = "NAME" };
                case "SUPPLIER_REF": return new CriterionLookup { Table = "PURCHASE_LEDGER", PrimaryKeyColumn = "ACCOUNT_REF", ColumnToShowUser = "NAME" };
                case "NOMINAL_CODE": return new CriterionLookup { Table = "NOMINAL_LEDGER", PrimaryKeyColumn = "ACCOUNT_REF", ColumnToShowUser = "NAME" };
                case "STOCK_CODE": return new CriterionLookup { Table = "STOCK", PrimaryKeyColumn = "STOCK_CODE", ColumnToShowUser = "DESCRIPTION" };
                case "DEPARTMENT": return new CriterionLookup { Table = "DEPARTMENT", PrimaryKeyColumn = "NUMBER", ColumnToShowUser = "NAME" };
                default: return null;
            }
        }
    }
}
