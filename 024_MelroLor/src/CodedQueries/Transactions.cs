/*
 * Exposes transactions as the coded transaction query, wrapped in a sanitization query with an id
 * sanitizer over TransactionsCoded's id property list.
 */
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class Transactions : SanitizationQuery
    {
        public Transactions() : base(new TransactionsCoded(), new IdSanitizer(TransactionsCoded.IdProperties)) 
        { 
        }
    }
}
