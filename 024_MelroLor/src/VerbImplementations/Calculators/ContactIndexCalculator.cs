using System;
using System.Text;
using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>
    /// Contact ids are the ids the contact query sends: base64 of "{Type}-{linkId}" for the account's registered
    /// (first) address and of "{Type}-{linkId}-{index}" for a further one; the calculator gives the address index
    /// back from such an id (or from its plain text).
    /// </summary>
    public class ContactIndexCalculator : VerbPropertyCalculator
    {
        public static string CreateContactId(string contactType, string linkId, int index)
        {
            string type = char.ToUpperInvariant(contactType[0]) + contactType.Substring(1);
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(index == 1 ? $"{type}-{linkId}" : $"{type}-{linkId}-{index}"));
        }

        public override object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property)
        {
            string id = IdCalculator.KeyOf(json.Value<string>(property.PropertyName));
            if (id == null)
            {
                return null;
            }
            string linkId = IdCalculator.KeyOf(json.Value<string>("linkId"));
            if (!string.IsNullOrEmpty(linkId) && id.EndsWith("-" + linkId, StringComparison.OrdinalIgnoreCase))
            {
                return 1;
            }
            int dash = id.LastIndexOf('-');
            return int.TryParse(id.Substring(dash + 1), out int index) ? (object)index : null;
        }
    }
}
