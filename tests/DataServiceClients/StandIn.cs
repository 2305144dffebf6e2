using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using teldaLix;
using Xunit;

namespace Enterprise.Tests.DataServiceClients
{
    /// <summary>
    /// Runs the data/control service stand-in (stubs/sg50AdminDll) for one test: a fresh state folder
    /// seeded from sg50data, a free UDP port, the service started through ControlClient and stopped after.
    /// The native library reads both from the process environment, so tests using it share one collection.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string Host = "127.0.0.1";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "sg50standin-" + Guid.NewGuid().ToString("N"));
        public readonly int UdpPort;
        public readonly ControlClient Control = new ControlClient();
        readonly List<AdminClient> _clients = new List<AdminClient>();

        public StandIn()
        {
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                UdpPort = ((IPEndPoint)u.Client.LocalEndPoint).Port;
            Environment.SetEnvironmentVariable("SG50_STANDIN_DIR", Dir);
            Environment.SetEnvironmentVariable("SG50_UDP_PORT", UdpPort.ToString());
            Assert.Equal(ServiceCallResult.Success, Control.Connect(Host, 24, "tests"));
            Assert.Equal(ServiceCallResult.Success, Control.StartDataService(Host));
        }

        public AdminClient Admin(ClientType type = ClientType.NetDiagTool)
        {
            var ac = new AdminClient();
            _clients.Add(ac);
            Assert.Equal(ServiceCallResult.Success, ac.Connect(Host, "tests", type));
            return ac;
        }

        public string ServerFile(string relative) => Path.Combine(Dir, "root", relative);

        public void Dispose()
        {
            foreach (var ac in _clients) ac.Disconnect();
            Control.ShutdownDataService(Host);
            Directory.Delete(Dir, true);
            Environment.SetEnvironmentVariable("SG50_STANDIN_DIR", null);
            Environment.SetEnvironmentVariable("SG50_UDP_PORT", null);
        }
    }
}
