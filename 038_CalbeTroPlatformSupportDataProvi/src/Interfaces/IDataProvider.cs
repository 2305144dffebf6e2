using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.DataProvider.Interfaces
{
    /// <summary>
    /// This interface is the contract that all derived Data Providers must adhere to.
    /// </summary>
    [ComVisibleAttribute(true)]
    [Guid("6D2053C4-5A81-42BB-A300-C220BE21CB4D")]
    public interface IDataProvider
    {
        #region Methods

        /// <summary>
        /// Returns an XML document containing the platform governance data
        /// </summary>
        /// <returns>An XML document containing the platform governance data</returns>
        string GetXML();

        #endregion Methods
    }
}
