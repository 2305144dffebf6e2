// Stand-in for the vendor's Microsoft Graph pieces (Sage.Core.Microsoft.Graph): the connectivity adapter's
// settings (the tenant and the signed-in user's token cache) and the addresses and application the sign-in
// uses. Written from what 023 and 022 call.
namespace Sage.Core.Microsoft.Graph.Entities
{
    public class Config
    {
        public string TenantName { get; set; }
        public string TokenCache { get; set; }
    }
}

namespace Sage.Core.Microsoft.Graph.Client
{
    public static class GraphConfig
    {
        public static string GraphApiUri => "https://graph.microsoft.com";
        public static string AzureAdUri => "https://login.microsoftonline.com/common";
        public static string ClientId => System.Environment.GetEnvironmentVariable("GRAPH_CLIENT_ID") ?? "";
        public static string ClientIdRedirectUri => "urn:ietf:wg:oauth:2.0:oob";
    }
}
