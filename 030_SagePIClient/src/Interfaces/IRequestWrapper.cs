using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// Sends one request to the Platform Interface and deserializes the reply. includeCompanyContext
    /// adds the company header (the direct-debit, customer and integration calls are made within a
    /// company); includeAccountId adds the account header (the signing-key call names its account by
    /// the signature alone).
    /// </summary>
    public interface IRequestWrapper
    {
        Uri GetBaseEndpointUri();

        Task<T> SendSignedRequest<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext, bool includeAccountId);

        Task<T> SendUnsignedRequest<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext);

        Task<T> SendUnsignedRequestRequiringHeadersInfoOnly<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext) where T : IResponseRequiringHeadersInfo, new();
    }
}
