/*
 * Reads the data path and login credentials from a dataset for opening an SDO connection, and
 * declares two string constants.
 */
using System.IO;
using Sage.Data.Exchange.Model;

namespace MelroLor.Sdo
{
	public class SdoHelper
	{
		public const string Version = "24";
		public const string Unique = "@d@mM(";

		public static void ExtractSdoConnectionInfo(IDataset dataset, out string dataPath, out string username, out string password)
		{
			dataPath = null;
			username = null;
			password = null;

			// Any dataset that is not an AccountsDataset leaves all three outputs null. Callers
			// must check for that.
			var aDataset = dataset as AccountsDataset;
			if (aDataset != null)
			{
				// The data folder is the "ACCDATA" subfolder under the dataset's path.
				dataPath = Path.Combine(aDataset.DataPath, "ACCDATA");
				username = aDataset.UserName;
				password = aDataset.Password;
			}
		}
	}
}
