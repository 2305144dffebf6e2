// The managed classes of this DLL that hand the native key storage, token provider and logger to the PaymentCloud
// client: each keeps the native object it wraps (whose virtual calls are the native half, absent here).
using Client = Sage.CloudServices.Client.Common.Interfaces;

namespace SageInvoiceIntegrationClientWrapper
{
    internal unsafe class KeyStorage : Client.IKeyStorage
    {
        private readonly Interfaces.IKeyStorage* _native;
        internal KeyStorage(Interfaces.IKeyStorage* native) { _native = native; }
    }

    internal unsafe class AccessTokenProviderWrapper : Client.IAccessTokenProvider
    {
        private readonly Interfaces.IAccessTokenProvider* _native;
        internal AccessTokenProviderWrapper(Interfaces.IAccessTokenProvider* native) { _native = native; }
    }

    internal unsafe class LoggerWrapper : Client.ILogger
    {
        private readonly Interfaces.ILogger* _native;
        internal LoggerWrapper(Interfaces.ILogger* native) { _native = native; }
    }
}
