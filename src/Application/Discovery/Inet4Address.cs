/*
 * Holds an IPv4 address as a network number and a mask packed into ints, with the first octet in
 * the top byte. It derives broadcast, first and last host addresses and the mask length from those
 * two ints. It also answers whether a given address is a host in the subnet.
 */
using System;
using log4net;
using Fenvevo.Core.Adaptors.Dns;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    class Inet4Address : BaseInetAddress
    {
        private int nMask = 0;
        private int nNetworkAddress = 0;

        public Inet4Address(String address, String netMask)
        {

            String ip = null;
            // A string with four dot-separated parts is taken as an address as is. Anything else
            // is passed to Dns.Resolve, and the first returned entry is used.
            if (address.Split('.').Length == 4)
            {
                ip = address;
            }
            else
            {
                String[] resolved = Dns.Resolve(address, false);
                ip = resolved[0];
            }
            if (ip != null && ip.Length > 0)
            {
                int _address = ToInt(ip.Split('.'));
                if (netMask != null && netMask.Length > 0)
                {
                    nMask = FixNetmask(ToInt(netMask.Split('.')));
                    nNetworkAddress = _address & nMask;
                } 
                else
                {
                    // With no netmask, nMask stays 0, so the network number is the whole address
                    // and GetMaskBitlength returns 0.
                    nNetworkAddress = _address; 
                }
            }
            else
            {
                nNetworkAddress = 0;
            }
        }

        private static String ToString(int address)
        {
            return (String.Format("{0}.{1}.{2}.{3}",
                    (address >> 24) & 0xFF,
                    (address >> 16) & 0xFF,
                    (address >> 8) & 0xFF,
                    address & 0xFF));
        }

        public int GetMaskBitlength()
        {
            int mask = nMask;
            int nMaskBit = 0;
            while ((mask & 0x80000000) != 0)
            {
                mask = mask << 1;
                nMaskBit++;
            }
            return nMaskBit;
        }

        public override String GetFirstIP()
        {
            return ToString(nNetworkAddress | 0x01 & ~nMask);
        }

        public override String GetLastIP()
        {
            return ToString(nNetworkAddress | ~nMask-1);
        }

        /// <summary>
        /// The input is passed through Dns.Resolve first, and any failure, including an empty
        /// result, makes the method return false.
        /// </summary>
        public bool AddressInNetwork(String ipstr)
        {
            try
            {
                String[] resolved = Dns.Resolve(ipstr, false);
                int iptmp = ToInt(resolved[0].Split('.'));

                return AddressInNetwork(iptmp);
            }
            catch (Exception)
            {

            }
            return false;

        }

        private bool AddressInNetwork(int iptmp)
        {
            // True only when the address is in this subnet and is neither its network address nor
            // its broadcast address.
            return (nNetworkAddress == (iptmp & nMask) && nNetworkAddress != iptmp && iptmp != (nNetworkAddress | ~nMask));
        }

        /// <summary>
        /// Get the broadcast address for the subnet, used in discovery
        /// </summary>
        public override String GetBroadcastAddress()
        {
            if (nMask == -1) return null;
            return ToString(nNetworkAddress | ~nMask);
        }

        public int NetworkAddress
        {
            get
            {
                return nNetworkAddress;
            }
            set
            {
                nNetworkAddress = value;
            }
        }
        /// <summary>
        /// Use in discovery to find next IP address
        /// </summary>
        /// <param name="lastIP"></param>
        /// <returns></returns>
        public override String GetNextIP(String lastIP)
        {
            try
            {
                // The comparison below is between signed ints. The method returns the address one
                // above the stored network number, and it does not change the stored value.
                int lastAddr = ToInt(lastIP.Split('.'));

                if (nNetworkAddress >= lastAddr)
                    return null;
                return ToString(nNetworkAddress + 1);

            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
