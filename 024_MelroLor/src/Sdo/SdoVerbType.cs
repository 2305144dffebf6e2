/*
 * Abstract verb type for SDO verbs that has a settable connection manager and a workspace-based
 * implementation hook.
 */
using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;

namespace MelroLor.Sdo
{
	public abstract class SdoVerbType : VerbType
	{
		protected abstract void DoVerbImplementation(ISDOWorkspace sdoWorkspace, VerbDataContext context, string jsonObject);

		public ISdoConnectionManager ConnectionManager { get; set; }
	}
}
