using System;

using Fenvevo.Core.Adaptors.Dns;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    class Inet6Address : BaseInetAddress
    {
        private String ip = null;
        private int nMask = 0;
        public Inet6Address(String address, String netMask)
        {
            // Assumes ResolveIPv6 returns a non-null array; if it is empty, ip stays null,
            // GetNextIP returns null, and GetNetHandle gives no handle.
            String[] resolved = Dns.ResolveIPv6(address);
            if (resolved.Length != 0)
                ip = resolved[0];

            if (netMask != null && netMask.Length > 0)
                nMask = FixNetmask(ToInt(netMask.Split('.')));
        }

        public string Address
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }
        public override String GetFirstIP()
        {
            return ip;
        }

        public override String GetLastIP()
        {
            return ip;
        }

        public override String GetBroadcastAddress()
        {
            // The single IPv6 address itself acts as the "broadcast" target; there is no
            // subnet-wide address here.
            if (nMask == -1) return null;
            return ip;
        }

        /// <summary>
        /// This method returns the next IPv6 address in sequence.
        /// </summary>
        /// <param name="lastIP">Can be Null, in which case the next IP is the first IP after the IP passed to the BaseInetAddress.Parse() method. 
        /// Otherwise null is returned when the current address equals lastIP.</param>
        /// <returns>Next IPv6 address in sequence, or null.</returns>
        public override String GetNextIP(String lastIP)
        {
            if (ip == null) return null;

            System.Net.IPAddress currentIP = System.Net.IPAddress.Parse(ip);

            // Multicast addresses are not enumerated
            if (currentIP.IsIPv6Multicast) return null;

            // Get the underlying byte-array that comprises the IP address
            byte[] address = currentIP.GetAddressBytes();

            // If lastIP isn't supplied, we next address should be the next IP after the current address
            if (lastIP == null)
            {

                IncrementByteArray(address);
                return new System.Net.IPAddress(address, currentIP.ScopeId).ToString();
            }

            byte[] lastAddress = System.Net.IPAddress.Parse(lastIP).GetAddressBytes();
            
            // If the address values are equal, this is the end of the subnet, return null
            if (ByteArraysAreEqual(address, lastAddress)) return null;

            // Increment our current address before returning
            IncrementByteArray(address);
            System.Net.IPAddress newAddress = new System.Net.IPAddress(address);

            // Make sure that if we're dealing with a link-local address, we pass back the correct scope ID
            newAddress.ScopeId = currentIP.ScopeId;

            return newAddress.ToString();
        }


        private static void IncrementByteArray(byte[] values)
        {
            IncrementByte(values, values.Length - 1);
        }

        /// <summary>
        /// Adds one with carry from the lowest byte upward; ::ff becomes ::100, and all 0xff bytes
        /// wrap around to all zero.
        /// </summary>
        private static void IncrementByte(byte[] values, int i)
        {
            if (i < 0 || i >= values.Length) return;
            values[i]++;
            if (values[i] == 0)
                IncrementByte(values, i - 1);
        }

        private static bool ByteArraysAreEqual(byte[] data1, byte[] data2)
        {
            // If both data values are null these are equal
            if (data1 == null && data2 == null) return true;

            // If one of the data arrays is null they're not equal, return false
            else if (data1 == null || data2 == null) return false;

                // If both arrays are not null, but are different lengths, they're different, but return false. We bail early in this case as if
            // we don't it will kill our loop that compares the arrays based on data values.
            else if (data1.Length != data2.Length) return false;

            for (int i = 0; i < data1.Length; i++)
                if (data1[i] != data2[i])
                    return false;

            return true;
        }
    }
}
