/*
 * Exposes budget records with their periodId field run through an IdSanitizer, pairing BudgetCoded
 * with BudgetCoded.IdProperties.
 */
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
    public class Budget : SanitizationQuery
    {
        public Budget() : base(
            new BudgetCoded(),
            new IdSanitizer(BudgetCoded.IdProperties))
        {}
    }
}
