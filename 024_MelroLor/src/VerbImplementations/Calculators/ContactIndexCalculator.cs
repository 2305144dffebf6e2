using System;
using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>
    /// Contact ids are "{type}-{linkId}-{index}" (the address index on the customer or supplier); the
    /// calculator gives the index back from such an id.
    /// </summary>
    public class ContactIndexCalculator : VerbPropertyCalculator
    {
        public static string CreateContactId(string contactType, string linkId, int index)
        {
            return $"{contactType}-{linkId}-{index}";
        }

        public override object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property)
        {
            string id = json.Value<string>(property.PropertyName);
            if (id == null)
            {
                return null;
            }
            int dash = id.LastIndexOf('-');
            return int.TryParse(id.Substring(dash + 1), out int index) ? (object)index : null;
        }
    }
}
