// Stand-in for the Fenvevo.Core framework's SNMP request parameters.
using System.Collections;

namespace Fenvevo.Core.Adaptors.Snmp
{
    public class SnmpParams
    {
        public enum ProtocolVersion { V1 = 0, V3 = 3 }
        public enum SecLevel { NOAUTH = 1, AUTHNOPRIV = 2, PRIV = 3 }
        public enum PrivProtocol { Des = 2, Aes = 4 }
        public enum AuthProtocol { MD5 = 2, SHA_1 = 3, SHA_224 = 4, SHA_256 = 5, SHA_384 = 6, SHA_512 = 7 }

        public SnmpParams(string ip)
        {
            Address = ip;
            Protocol = ProtocolVersion.V1;
            Level = SecLevel.NOAUTH;
            Encryption = PrivProtocol.Des;
            Hash = AuthProtocol.MD5;
            ReadCommunity = "public";
            WriteCommunity = "public";
            Port = 161;
            Timeout = 3000;
            ReceiveBufferSize = 65535;
        }

        public string Address { get; set; }
        public ProtocolVersion Protocol { get; set; }
        public SecLevel Level { get; set; }
        public PrivProtocol Encryption { get; set; }
        public AuthProtocol Hash { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string PrivacyPassword { get; set; }
        public string ReadCommunity { get; set; }
        public string WriteCommunity { get; set; }
        public int Port { get; set; }
        public int Retry { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
        public int ReceiveBufferSize { get; set; }

        /// <summary>The target configuration, with the keys SnmpTarget reads.</summary>
        public Hashtable ToHashtable()
        {
            Hashtable table = new Hashtable();
            table["address"] = Address;
            table["snmp-port"] = Port;
            table["snmp-timeout"] = Timeout;
            table["snmp-retry"] = Retry;
            table["snmp-readcomm"] = ReadCommunity;
            table["snmp-writecomm"] = WriteCommunity;
            table["snmp-version"] = (int)Protocol;
            table["snmp-v3-level"] = (SnmpWrapper.SecLevel)(int)Level;
            table["snmp-v3-usr"] = User;
            table["snmp-v3-pwd"] = Password;
            table["snmp-v3-priv-pwd"] = PrivacyPassword;
            table["snmp-v3-hash"] = (int)Hash;
            table["snmp-v3-encryption"] = (int)Encryption;
            table["snmp-receive-buffer"] = ReceiveBufferSize;
            return table;
        }
    }
}
