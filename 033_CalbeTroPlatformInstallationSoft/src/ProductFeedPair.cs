using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    /// <summary>One product feed (key and text) handed to COM clients by GetAtIndex.</summary>
    public class ProductFeedPair : IProductFeedPair
    {
        public ProductFeedPair(string strKey, string strValue)
        {
            Key = strKey;
            Value = strValue;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
