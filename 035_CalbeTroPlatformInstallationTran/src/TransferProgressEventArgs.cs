/*
 * Carries the statistics snapshot sent with TransferProgress each time a job reports a
 * modification; the parameterless constructor starts with a default TransferStatistics rather than
 * null.
 */
using System;

namespace CalbeTro.Platform.Installation.Transfer
{
    public class TransferProgressEventArgs: EventArgs
	{
		private ITransferStatistics _oTransferStatistics;
		public ITransferStatistics TransferStatistics
		{
			get { return _oTransferStatistics; }
			set { _oTransferStatistics = value; }
		}

		public TransferProgressEventArgs()
		{
			_oTransferStatistics = new TransferStatistics();
		}
		public TransferProgressEventArgs(ITransferStatistics oTransferStatistics)
		{
			_oTransferStatistics = oTransferStatistics;
		}
    }
}
