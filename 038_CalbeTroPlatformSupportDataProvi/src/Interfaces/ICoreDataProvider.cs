using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.DataProvider.Interfaces
{
    /*
     * Interface for the Core Platform Data Provider that extends the IDataProvider by adding the active
     * applications property.
     */
    [ComVisible(false)]
    [Guid("172C4786-9A2B-4EAC-A3B5-A338DD92991C")]
    public interface ICoreDataProvider : IDataProvider
    {
        /// <summary>
        /// A string that contains a comma delimited list of application names (Key attribute of the application element)
        /// This value can be set or retrieved by the application.
        /// </summary>
        string ActiveApplicationName
        {
            get;
            // The setter is part of the contract, so every implementation must accept assignment,
            // not only expose the list for reading.
            set;
        }
    }
}
