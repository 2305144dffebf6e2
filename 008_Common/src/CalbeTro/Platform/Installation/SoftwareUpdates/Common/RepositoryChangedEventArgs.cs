using System;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    /// <summary>
    ///   Class used for passing Repository related information.
    /// </summary>
    public class RepositoryChangedEventArgs : EventArgs
    {
        #region Member variables
        /// <summary>
        /// Starts as an empty string so Repository never returns null when the default constructor
        /// is used; the other constructor and the setter can still store null.
        /// </summary>
        private string _strRepository = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        ///   Default constructor.
        /// </summary>
        public RepositoryChangedEventArgs()
        {
        }

        /// <summary>
        ///   Constructor
        /// </summary>
        /// <param name="strRepository">Repository</param>
        public RepositoryChangedEventArgs(string strRepository)
        {
            // The value is stored as given, with no null or format check, so handlers must cope
            // with null or an empty repository.
            this._strRepository = strRepository;
        }
        #endregion

        #region Properties
        /// <summary>
        ///   Gets or sets the Repository.
        /// </summary>
        public string Repository
        {
            get
            {
                return _strRepository;
            }
            set
            {
                _strRepository = value;
            }
        }
        #endregion
    }
}
