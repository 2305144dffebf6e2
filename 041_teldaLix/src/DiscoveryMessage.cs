/*
 * Holds one discovery announcement whose fields mirror the discovery callback's parameters, plus
 * lastSeen, a DateTime the callback itself does not supply.
 */
using System;

namespace teldaLix
{
    public class DiscoveryMessage
    {
        public string sourceIp;
        public UdpMessage messageType;
        public UdpClass param;
        public UInt32 startupFlags;
        public UInt32 flags;
        public string version;
        public string connectedToIp;
        public Int16 dsHostedCompanies;
        public UInt32 processUpTimeMins;
        public DateTime lastSeen;
        public string machineName;
    }
}
