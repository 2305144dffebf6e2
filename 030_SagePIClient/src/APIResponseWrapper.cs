/*
 * Pairs an HTTP status code with a typed response object in one container.
 */
using System.Net.Http;
using Newtonsoft.Json;
using System.Net;

namespace Sage.PI.Client
{
    public class APIResponseWrapper<T>
    {
        public HttpStatusCode StatusCode { get; set; }
        public T ResponseObject { get; set; }
    }
}
