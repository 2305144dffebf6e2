using System;
using System.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Calculators
{
    /// <summary>
    /// The last time a record changed, where it is spread over several tables: the latest of the given
    /// date columns (nulls ignored; null when all are null).
    /// </summary>
    public class ModifiedDateCalculator : CalculatingDataQuery.Calculator
    {
        public ModifiedDateCalculator(params string[] fields) : base(fields, typeof(DateTime)) { }

        protected override object OnDoCalculation(object[] inputValues)
        {
            var dates = inputValues.Where(v => v != null).Select(Convert.ToDateTime).ToList();
            return dates.Count == 0 ? (object)null : dates.Max();
        }
    }
}
