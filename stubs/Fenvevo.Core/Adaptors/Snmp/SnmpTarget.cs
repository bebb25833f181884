// Stand-in for the Fenvevo.Core framework's SNMP target: the agent's address and how to reach it.
using System;
using System.Collections;
using System.Net;

namespace Fenvevo.Core.Adaptors.Snmp
{
    public class SnmpTarget
    {
        public SnmpTarget(Hashtable configuration)
        {
            string address = (string)configuration["address"];
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip))
                ip = System.Net.Dns.GetHostAddresses(address)[0];
            InetAddress = ip;
            Port = Read(configuration, "snmp-port", 161);
            Timeout = Read(configuration, "snmp-timeout", 3000);
            Retry = Read(configuration, "snmp-retry", 0);
            Version = Read(configuration, "snmp-version", 0);
            ReceiveBufferSize = Read(configuration, "snmp-receive-buffer", 65535);
            ReadCommunity = (string)configuration["snmp-readcomm"] ?? "public";
            WriteCommunity = (string)configuration["snmp-writecomm"] ?? "public";
        }

        /// <summary>A copy of this target that names the agent that answered at endPoint.</summary>
        internal SnmpTarget(SnmpTarget other, IPEndPoint endPoint)
        {
            InetAddress = endPoint.Address;
            Port = endPoint.Port;
            Timeout = other.Timeout;
            Retry = other.Retry;
            Version = other.Version;
            ReceiveBufferSize = other.ReceiveBufferSize;
            ReadCommunity = other.ReadCommunity;
            WriteCommunity = other.WriteCommunity;
        }

        public IPAddress InetAddress { get; private set; }
        internal int Port { get; private set; }
        internal int Timeout { get; private set; }
        internal int Retry { get; private set; }
        /// <summary>0 = v1, 1 = v2c, 3 = v3.</summary>
        internal int Version { get; private set; }
        internal int ReceiveBufferSize { get; private set; }
        internal string ReadCommunity { get; private set; }
        internal string WriteCommunity { get; private set; }

        public IPEndPoint GetAddress()
        {
            return new IPEndPoint(InetAddress, Port);
        }

        private static int Read(Hashtable configuration, string key, int defaultValue)
        {
            object value = configuration[key];
            return value == null ? defaultValue : Convert.ToInt32(value);
        }
    }
}
