/*
 * Wraps SDO failures as verb errors. Its helper checks the SDO engine's last error after an
 * unexpected exception and turns it into a readable message.
 */
using System;
using Sage.Data.Exchange.Model;

namespace MelroLor.Sdo
{
	public class SdoVerbException : VerbExecutionException
	{
		/// <summary>
		/// Throws only when the engine reports an error code other than none. It uses the engine's
		/// text, or a generic message that wraps the original exception when that text is empty.
		/// Otherwise it returns, and the caller must rethrow.
		/// </summary>
		public static void ConvertAndThrowIfSdoError(Exception exception)
		{
			if (SdoConnectionManager.GetEngine().LastError.Code != Sage.Accounts.SdoInterfaces.ErrorCode.SDO_ENGINE_ERROR_CODE_NONE)
			{
				var message = SdoConnectionManager.GetEngine().LastError.Text;
				if (!string.IsNullOrEmpty(message))
				{
					throw new SdoVerbException(message);
				}
				throw new SdoVerbException("An unknown error occurred", exception);
			}
		}

		/// <summary>
		/// Both constructors wrap the message in a NotificationMessage with an empty second
		/// argument and pass false to the base.
		/// </summary>
		public SdoVerbException(string message, Exception innerException) : base(new NotificationMessage(message, ""), false, innerException)
		{

		}

		public SdoVerbException(string message) : base(new NotificationMessage(message, ""), false, null)
		{

		}
	}
}
