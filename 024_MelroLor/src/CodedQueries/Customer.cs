using System.Collections.Generic;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
    /// <summary>
    /// A custom coded query to create Customer Entities for consumption by Connector (and Connections).
    /// This query sanitizes invalid URL and id field values of the customer source.
    /// </summary>
    public class Customer : SanitizationQuery
    {
        /// <summary>
        /// URLs are sanitized before ids, in the order they are listed here.
        /// </summary>
        public Customer()
            : base(
                new CustomerCoded(),
                new List<PropertySanitizer> 
                {
                    new URLSanitizer(CustomerCoded.UrlProperties), 
                    new IdSanitizer(CustomerCoded.IdProperties)
                }) {}
    }
}
