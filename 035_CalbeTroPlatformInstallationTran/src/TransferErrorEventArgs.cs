/*
 * Carries the job statistics, including error code and description, that BITSTransferController
 * passes to TransferError subscribers when a job reports an error it does not retry itself.
 */
using System;

namespace CalbeTro.Platform.Installation.Transfer
{
	public class TransferErrorEventArgs : EventArgs
	{
		private ITransferStatistics _oTransferStatistics;
		public ITransferStatistics TransferStatistics
		{
			get { return _oTransferStatistics; }
			set { _oTransferStatistics = value; }
		}

		
		public TransferErrorEventArgs()
		{
			_oTransferStatistics = new TransferStatistics();
		}
		public TransferErrorEventArgs(ITransferStatistics oTransferStatistics)
		{
			_oTransferStatistics = oTransferStatistics;
		}
	}
}
