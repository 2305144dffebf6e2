/*
 * Declares a COM-visible contract for one string key paired with one string value, the item type
 * ISoftwareUpdateService2.GetAtIndex returns by position.
 */
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    /// <summary>
    /// Represents a Key and Value pair
    /// </summary>
    #region IProductFeedPair
    [ComVisible(true)]
    [Guid("81FF078C-241E-4368-84D8-2BBA2341608C")]
    public interface IProductFeedPair
    {
        string Key
        {
            get; set;
        }
        string Value
        {
            get; set;
        }

    }
    #endregion
}
