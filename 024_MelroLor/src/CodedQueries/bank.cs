using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
  /// <summary>
  /// A custom coded query to transform the source 'bankRaw' data into the desired
  /// Bank entities.
  /// </summary>
  public class Bank : CodedQuery
  {
    private const string QueryName = "bank";
    private const string SourceName = "bankRaw";

    /// <summary>
    /// Constructs an instance of the Bank coded query.
    /// </summary>
    public Bank()
      : base(QueryName)
    {
    }

    /// <summary>
    /// The calculation must run before the projection, because the projection drops the modify-date
    /// fields that the lastModified calculator reads.
    /// </summary>
    protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
    {
      // Create a calculating data query to calculate bank data from the source 'bankRaw'.
      var calc = new BankCalculatingQuery(QueryName) { Adapter = Adapter };

      // Create a projecting data query to tidy up the result.
      var proj = new BankProjectingQuery(Name, calc) { Adapter = Adapter };

      // Call its .Run() method, which will execute it, and pass the value straight back to the consumer
      // from the base implementation.
      return proj.Run(context, stateBefore);
    }

    protected override DataQueryCapabilities OnGetCapabilities()
    {
        return DataQueryCapabilities.SupportsAccurateRecordCount;
    }

    /// <summary>
    /// A projecting data query to tidy up the result of the calculation.
    /// </summary>
    private class BankProjectingQuery : ProjectingDataQuery
    {
      /// <summary>
      /// Constructs an instance of the Bank projecting query.
      /// </summary>
      /// <param name="queryName">The query name.</param>
      public BankProjectingQuery(string queryName, IDataQuery sourceQuery)
        : base(queryName, sourceQuery)
      {
      }

      /// <summary>
      /// These source dates are only inputs to lastModified, so they are removed from the output
      /// once it has been calculated.
      /// </summary>
      protected override List<string> GetBlacklist()
      {
        // Get a list of blacklisted field names.
        return new List<string> { "bankModifyDate", "nominalModifyDate" };
      }
    }

    /// <summary>
    /// A calculating data query to create bank entities from the source 'bankRaw' entities.
    /// </summary>
    private class BankCalculatingQuery : CalculatingDataQuery
    {
      /// <summary>
      /// Constructs an instance of the Bank calculating query.
      /// </summary>
      /// <param name="queryName">The name of the query.</param>
      public BankCalculatingQuery(string queryName)
        : base(queryName, null, null)
      {
      }

      /// <summary>
      /// First throws if the extractor has no 'bankRaw' query, so a missing source fails the run
      /// rather than yielding no rows.
      /// </summary>
      protected override IDataQuery GetSource()
      {
        // Locate the first query with the 'bankRaw' name within the source Adapter Extractor.
        return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
      }

      protected override IDictionary<string, object> GetCalculatedValues()
      {
        var dict = new Dictionary<string, object>();

        // Calculate the 'type' by mapping the source account type (for example "Cash Account" to "Cash").
        dict.Add("type", new TypeCalculator());
        // lastModified is derived from both the bank and the nominal modify dates.
        dict.Add("lastModified", new ModifiedDateCalculator("bankModifyDate", "nominalModifyDate"));

        return dict;
      }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Commands;
        }

        /// <summary>
        /// Calculator for the account 'type' property, mapping the source account type to the bank type.
        /// </summary>
        private class TypeCalculator : Calculator
      {
        public TypeCalculator()
          : base(new[] { "type" }, typeof(string))
        {
        }

        /// <summary>
        /// Any unrecognised or null account type, including an exact-case mismatch, falls back to
        /// "Cheque", so this never returns null.
        /// </summary>
        protected override object OnDoCalculation(object[] inputValues)
        {
          var typeValue = inputValues[0] as string;

          switch (typeValue)
          {
            case "Cheque Account":
              return "Cheque";
            case "Cash Account":
              return "Cash";
            case "Credit Card Account":
              return "CreditCard";
            default:
              return "Cheque";
          }
        }
      }
    }
  }
}
