/*
 * Carries the statistics snapshot raised with TransferCompleted when a BITS job reports it has
 * transferred; the parameterless constructor starts with a default TransferStatistics rather than
 * null.
 */
using System;

namespace CalbeTro.Platform.Installation.Transfer
{
	public class TransferCompletedEventArgs : EventArgs
	{
		private ITransferStatistics _oTransferStatistics;
		public ITransferStatistics TransferStatistics
		{
			get { return _oTransferStatistics; }
			set { _oTransferStatistics = value; }
		}

		
		public TransferCompletedEventArgs()
		{
			_oTransferStatistics = new TransferStatistics();
		}
		public TransferCompletedEventArgs(ITransferStatistics oTransferStatistics)
		{
			_oTransferStatistics = oTransferStatistics;
		}
	}
}
