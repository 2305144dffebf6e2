using System;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor.Sdo
{
    /// <summary>Hands out SDO connections, shared per company and login.</summary>
    public interface ISdoConnectionManager
    {
        ISdoConnection CreateConnection(string version, string dataPath, string username, string password, string unique);
    }

    /// <summary>One use of a shared SDO workspace; disposing it releases the use.</summary>
    public interface ISdoConnection : IDisposable
    {
        ISDOWorkspace SdoWorkspace { get; }
        bool Connect();
    }

    /// <summary>Imported statically by the verb implementations; holds nothing they use.</summary>
    public static class SdoManager
    {
    }
}
