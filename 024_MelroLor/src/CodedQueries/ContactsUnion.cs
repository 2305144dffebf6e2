/*
 * Combines customer and supplier contact records into one query named "contact". Each raw
 * extractor query is wrapped in a CalculatingDataQuery that adds a linkType, a type of "Standard"
 * and an id string, and both wrapped queries become UnionSources. The static property-name lists
 * are public so that Contacts can build its email, telephone and postcode sanitizers from them.
 */
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.CalculatingDataQuery;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.UnionDataQuery;

namespace MelroLor.CodedQueries
{
    /// <summary>
    /// A custom coded query to create Contact Entities for consumption by Connector (and Connections).
    /// This query joins together Portable contact sources.
    /// </summary>
    public class ContactsUnion : UnionDataQuery
    {
        private const string QueryName = "contact";
        /// <summary>
        /// These static lists are shared with Contacts; the postcode entry uses the dotted path
        /// "address.postCode" to reach a nested field.
        /// </summary>
        public static readonly IEnumerable<string> EmailProperties = new List<string> {"email"};
        public static readonly IEnumerable<string> TelephoneProperties = new List<string> { "telephone", "otherTelephone" };
        public static readonly IEnumerable<string> PostCodeProperties = new List<string> { "address.postCode" };

        protected override IEnumerable<UnionSource> GetSources()
        {
            var adapterExtractorQueries = Adapter.GetExtractor().GetQueries();
            var unionSources = new List<UnionSource>();

            // The id strings differ only in their "Customer-" and "Supplier-" prefixes, which is
            // what tells the two sources apart in the id field.
            var customerCalculations = new Dictionary<string, object>{
                    {"linkType", "customer"}, 
                    {"type", "Standard"},
                    {"id", "Customer-{id}"},
            };

            // First throws if the query is missing, and the same applies to "supplierContactRaw".
            var adaptedQuery = adapterExtractorQueries.First(q => q.Name == "customerContactRaw");

            var calcCustomersQuery = new CalculatingDataQuery("Customer Contacts Calculations",
                adaptedQuery,
                customerCalculations);
            unionSources.Add(new UnionSource(calcCustomersQuery));

            var supplierCalculations = new Dictionary<string, object>{
                    {"linkType", "supplier"}, 
                    {"type", "Standard"},
                    {"id", "Supplier-{id}"},
            };

            var adaptedQuery2 = adapterExtractorQueries.First(q => q.Name == "supplierContactRaw");

            var calcSuppliersQuery = new CalculatingDataQuery("Supplier Contacts Calculations",
                adaptedQuery2,
                supplierCalculations);
            unionSources.Add(new UnionSource(calcSuppliersQuery));

            // Customer sources are added first, then supplier sources.
            return unionSources;
        }

        /// <summary>
        /// The name comes from this override, since the class passes no name to a base constructor.
        /// </summary>
        protected override string OnGetName()
        {
            return QueryName;
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Commands;
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.SupportsAccurateRecordCount;
        }
    }
}
