using Newtonsoft.Json;

namespace MelroLor.Sdo.JSonSdoVerbType
{
    /// <summary>One property of a verb's payload and the SDO field or member it is written to.</summary>
    public class JSonVerbPropertyDetails
    {
        [JsonProperty("propertyName")] public string PropertyName { get; set; }
        [JsonProperty("fieldName")] public string FieldName { get; set; }
        [JsonProperty("isUniqueId")] public bool IsUniqueId { get; set; }
        [JsonProperty("isLastModifiedField")] public bool IsLastModifiedField { get; set; }
        [JsonProperty("required")] public bool Required { get; set; }
        /// <summary>Full name of a VerbPropertyCalculator class in the adapter's assembly, or null.</summary>
        [JsonProperty("calculator")] public string Calculator { get; set; }
        [JsonProperty("type")] public string Type { get; set; }
        [JsonProperty("isTruncateToMaxFieldLength")] public bool IsTruncateToMaxFieldLength { get; set; }
        [JsonProperty("maxFieldLength")] public int MaxFieldLength { get; set; }
        [JsonProperty("isMoneyValue")] public bool IsMoneyValue { get; set; }
        [JsonProperty("isMember")] public bool IsMember { get; set; }
        [JsonProperty("isField")] public bool IsField { get; set; } = true;
        /// <summary>The record a transaction property belongs to: "header" or "split".</summary>
        [JsonProperty("subResource")] public string SubResource { get; set; }

        public bool IsSubResource(string resource) => SubResource == resource;
    }
}
