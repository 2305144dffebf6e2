/*
 * Contact POST verb: creates or reuses an address and stores its composite id as the created id.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    public class PostContactImplementation : ContactImplementation
    {
        protected override void OnApplyVerb(VerbDataContext context, JObject payload)
        {
            context.LastCreatedId = CreateAddress(context, payload);
        }
    }
}
