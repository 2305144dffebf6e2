using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>The payload's value as text (a property read as a string, such as a transaction's document link).</summary>
    public class TextCalculator : VerbPropertyCalculator
    {
        public override object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property)
        {
            return json.Value<string>(property.PropertyName);
        }
    }
}
