using System.Collections.Generic;
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
    /// <summary>
    /// A custom coded query to create Contact Entities for consumption by Connector (and Connections).
    /// This query joins together Portable contact sources and sanitizes invalid contact field values.
    /// </summary>
    public class Contacts : SanitizationQuery
    {
        /// <summary>
        /// Each sanitizer acts only on the property names that ContactsUnion exposes for it.
        /// </summary>
        public Contacts()
            : base(
                new ContactsUnion(),
                new List<PropertySanitizer> 
                {
                    new EmailSanitizer(ContactsUnion.EmailProperties), 
                    new TelephoneSanitizer(ContactsUnion.TelephoneProperties), 
                    new PostCodeSanitizer(ContactsUnion.PostCodeProperties) 
                }) {}
    }
}
