/*
 * Signs a user in to Microsoft Graph using the values in GraphConfig, then returns the tenant id
 * and the token cache. The token cache is converted from a secure string to plain text before it
 * is returned.
 */
using Sage.Core.Common.Client.Security.OAuth;
using Sage.Core.Common.Security;
using Sage.Core.Microsoft.Graph.Client;

namespace MelroLor.Launcher
{
	public class Auth
	{
		public class Result
		{
			public string TenantId { get; set; }

			public string TokenCache { get; set; }
		}

		public Result GetAuthResult()
		{
			var authHelper = new AuthenticationHelper(GraphConfig.GraphApiUri, GraphConfig.AzureAdUri, GraphConfig.ClientId, new System.Uri(GraphConfig.ClientIdRedirectUri));
			authHelper.ClearTokenCache("");
			// Wait() blocks the calling thread until sign-in finishes, and any failure surfaces as
			// an AggregateException.
			authHelper.GetTokenForUser(true).Wait();
			return new Result()
			{
				TenantId = authHelper.TenantId,
				TokenCache = authHelper.GetTokenCache("").convertToUnSecureString()
			};
		}
	}
}
