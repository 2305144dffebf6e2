/*
 * Creates the supplier record, then maps its payload id to its code in LinkIdCache for a following
 * contact POST.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public class PostSupplierImplementation : SupplierImplementation
    {
        protected override void OnApplyVerb(VerbDataContext context, JObject payload)
        {
            CreateRecord(context, payload);
            LinkIdCache.AddNewId(payload);
        }
    }
}
