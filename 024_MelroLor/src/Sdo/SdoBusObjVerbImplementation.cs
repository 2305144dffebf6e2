using Newtonsoft.Json.Linq;

namespace MelroLor.Sdo
{
    /// <summary>A verb written onto an SDO business object through its properties.</summary>
    public abstract class SdoBusObjVerbImplementation : SdoVerbImplementation
    {
        protected override bool VerbIsNewerThanLocalData(JObject json, object sdoObject)
        {
            return true;
        }

        /// <summary>Sets each schema property present in the payload on the object's member of the same field name.</summary>
        protected void WriteBusObjData(VerbDataContext context, JObject json, object busObj)
        {
            foreach (var property in VerbSchema)
            {
                var value = GetValue(context, json, property);
                if (value != null)
                {
                    InvokeSetProperty(busObj, property.FieldName, new[] { value });
                }
            }
        }
    }
}
