using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>Works out the value written for a verb property from the payload (named in the verb JSON).</summary>
    public abstract class VerbPropertyCalculator
    {
        public ISDOWorkspace SdoWorkspace { protected get; set; }
        public VerbDataContext Context { protected get; set; }

        public abstract object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property);
    }
}
