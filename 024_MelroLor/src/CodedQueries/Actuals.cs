/*
 * Publishes the actuals union with rows of repeated ids removed, sanitizing the union's id
 * properties on top of the defaults.
 */
using Sage.Data.Exchange;
namespace MelroLor.CodedQueries
{
    using MelroLor.CodedQueries.Sanitizers;

    
    public class Actuals : SanitizationQuery
    {
        public Actuals() : base(new RemoveDuplicateIdRowsQuery(new ActualsUnion()), new IdSanitizer(ActualsUnion.IdProperties))
        {
           
        }
    }
}
