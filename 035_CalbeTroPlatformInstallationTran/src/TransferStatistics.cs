using System;

namespace CalbeTro.Platform.Installation.Transfer
{
    /// <summary>
    /// This class is used to encapsulate the information about a file transfer in a single object
    /// </summary>
    public class TransferStatistics : ITransferStatistics
    {
        public TransferStatistics()
        {
            _oTransferID = Guid.Empty;
            _strFriendlyName = string.Empty;
            _strDescription = string.Empty;
            _uiErrorCode = 0;
            _eTransferState = TransferState.Queued;
            _dtStartTime = DateTime.MinValue;
            _dtNow = DateTime.MinValue;
            _dfTimeElapsed = 0;
            _dfTimeRemaining = 0;
            _dfTimeTotal = 0;
            _dBytesTransferred = 0;
            _dBytesTotal = 0;
            _dBytesRemaining = 0;
            _dfDownloadRate = 0;
            _uiErrorCode = 0;
            _strErrorDescription = string.Empty;

        }
        /// <summary>
        /// This constructor always leaves the error code at 0 and the description empty. Callers
        /// set them through the properties afterwards.
        /// </summary>
        public TransferStatistics(Guid oTransferID
            , string strFriendlyName
            , string strDescription
            , TransferState eTransferState
            , DateTime dtStartTime//only here so we know when the file transfer started to calculate the param's  
            , DateTime dtNow
            , double dfTimeElapsed
            , double dfTimeRemaining
            , decimal dBytesTransferred
            , decimal dBytesTotal
            , decimal dBytesRemaining
            , double dfDownloadRate
            , double dfTimeTotal)
        {
            _oTransferID = oTransferID;
            _strFriendlyName = strFriendlyName;
            _strDescription = strDescription; 
            _eTransferState = eTransferState;
            _dtStartTime = dtStartTime;
            _dtNow = dtNow;
            _dfTimeElapsed = dfTimeElapsed;
            _dfTimeRemaining = dfTimeRemaining;
            _dfTimeTotal = dfTimeTotal;
            _dBytesTransferred = dBytesTransferred;
            _dBytesTotal = dBytesTotal;
            _dBytesRemaining = dBytesRemaining;
            _dfDownloadRate = dfDownloadRate;
            _uiErrorCode = 0;
            _strErrorDescription = string.Empty;
        }

        private Guid _oTransferID;
        /// <summary>
        /// This property is the GUID used in this instance to identify the file transfer.
        /// The value is the jobid for BITS transfers.
        /// </summary>
        public Guid TransferID
        {
            get { return _oTransferID; }
            set { _oTransferID = value; }
        }
        private string _strFriendlyName;
        /// <summary>
        /// this property contains the friendlt name of the file being transfered.
        /// </summary>
        public string FriendlyName
        {
            get { return _strFriendlyName; }
            set { _strFriendlyName = value; }
        }
        private string _strDescription;
        /// <summary>
        /// This property holds a description for the transfer.
        /// </summary>
        public string Description
        {
            get { return _strDescription; }
            set { _strDescription = value; }
        }

        private TransferState _eTransferState;
        /// <summary>
        /// This property holds the current state of the transfer as defined by the TransferState enumerator
        /// </summary>
        public TransferState TransferState
        {
            get { return _eTransferState; }
            set { _eTransferState = value; }
        }

        private DateTime _dtStartTime;
        /// <summary>
        /// This property contains the starting point of the transfer.
        /// </summary>
        public DateTime StartTime
        {
            get { return _dtStartTime; }
            set { _dtStartTime = value; }
        }

        private DateTime _dtNow;
        /// <summary>
        /// This property contains a sample of the highest resolution time instant
        /// used to compare against the start time.
        /// </summary>
        public DateTime Now
        {
            get { return _dtNow; }
            set { _dtNow = value; }
        }
        private double _dfTimeElapsed;
        /// <summary>
        /// This property contains the total number of seconds since the transfer started
        /// </summary>
        public double TimeElapsed
        {
            get { return _dfTimeElapsed; }
            set { _dfTimeElapsed = value; }
        }

        private double _dfTimeRemaining;
        /// <summary>
        /// This property provides the total number of seconds until the transfer will complete.
        /// </summary>
        public double TimeRemaining
        {
            get { return _dfTimeRemaining; }
            set { _dfTimeRemaining = value; }
        }
        private double _dfTimeTotal;
        /// <summary>
        /// This property defines the number of seconds needed to transfer the entire file
        /// given the current download rate.
        /// </summary>
        public double TimeTotal
        {
            get { return _dfTimeTotal; }
            set { _dfTimeTotal = value; }
        }

        private decimal _dBytesTransferred;
        /// <summary>
        /// This property contains the current number of bytes transferred from the file transfer source to the destination.
        /// </summary>
        public decimal BytesTransferred
        {
            get { return _dBytesTransferred; }
            set { _dBytesTransferred = value; }
        }
        private decimal _dBytesTotal;
        /// <summary>
        /// This property contains the total number of bytes in the file transfer.
        /// </summary>
        public decimal BytesTotal
        {
            get { return _dBytesTotal; }
            set { _dBytesTotal = value; }
        }
        private decimal _dBytesRemaining;

        /// <summary>
        /// This property identifies the number of bytes remaining to be transferred until the file is fully transferred.
        /// </summary>
        public decimal BytesRemaining
        {
            get { return _dBytesRemaining; }
            set { _dBytesRemaining = value; }
        }

        private double _dfDownloadRate;
        /// <summary>
        /// This property holds the current transfer rate at the current instance in time.
        /// </summary>
        public double DownloadRate
        {
            get { return _dfDownloadRate; }
            set { _dfDownloadRate = value; }
        }

        private uint _uiErrorCode;
        public uint ErrorCode
        {
            get { return _uiErrorCode; }
            set { _uiErrorCode = value; }
        }

        private string _strErrorDescription;
        public string ErrorDescription
        {
            get { return _strErrorDescription; }
            set { _strErrorDescription = value; }
        }
    }
}
