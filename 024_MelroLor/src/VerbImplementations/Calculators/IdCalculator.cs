using System;
using System.Linq;
using System.Text;
using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>
    /// Ids the queries sent out are base64 of the accounts key (SanitizationQuery); a verb hands them back, and
    /// this gives the key again. A value that is no such id (a new id of the cloud's own) is taken as it is.
    /// </summary>
    public class IdCalculator : VerbPropertyCalculator
    {
        public override object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property)
        {
            return KeyOf(json.Value<string>(property.PropertyName));
        }

        internal static string KeyOf(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return id;
            }
            try
            {
                string key = Encoding.ASCII.GetString(Convert.FromBase64String(id));
                bool isId = key.Length > 0 && key.All(c => c >= ' ' && c <= '~') && Convert.ToBase64String(Encoding.ASCII.GetBytes(key)) == id;
                return isId ? key : id;
            }
            catch (FormatException)
            {
                return id;
            }
        }
    }
}
