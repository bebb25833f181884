/*
 * Builds an address object from an address string and netmask, choosing Inet4Address when the
 * string is or resolves to IPv4 and Inet6Address otherwise. The static helpers parse and then
 * forward broadcast and next-address queries, and the subclasses supply first, last, next and
 * broadcast values.
 */
using Fenvevo.Core.Adaptors.Dns;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    abstract class BaseInetAddress
    {
        #region static methodes

        public static BaseInetAddress Parse(string address, string netMask)
        {
            // address type 판단
            if (Dns.IsValidIPv4(address) == true || Dns.ResolveIPv4(address).Length > 0)
            {
                return new Inet4Address(address, netMask);
            }
            else
            {
                return new Inet6Address(address, netMask);
            }
        }

        public static string GetBroadcastAddress(string address, string netMask)
        {
            return Parse(address, netMask).GetBroadcastAddress();
        }

        /// <summary>
        /// No netmask is passed, so the next-address step relies only on the current and last
        /// addresses.
        /// </summary>
        public static string GetNextIP(string currentIP, string lastIP)
        {
            return Parse(currentIP, null).GetNextIP(lastIP);
        }

        /// <summary>
        /// Keeps only the leading run of one bits and clears the rest; 0xFFFF00FF has 16 leading
        /// ones and becomes 0xFFFF0000, while 0xFFFFFF00 is unchanged.
        /// </summary>
        protected static int FixNetmask(int netmask)
        {
            int temp = netmask;
            int count = 0;

            while ((temp & 0x80000000) != 0)    // 비트 & 연산이 false 로 나올 때까지만
            {
                temp = temp << 1;    // 왼쪽 비트 이동
                count++;
            }

            temp = 0;
            for (int i = 0; i < count; i++)
                temp = temp << 1 | 1;       // 비트 or 연산과 비트 왼쪽 Shift 연산
                                            // 1을 인접시킨다.

            temp = temp << (32 - count);        // 왼쪽으로 이동

            return temp;

        }

        protected static int ToInt(string[] AddrList)
        {
            return
                (int.Parse(AddrList[3]) & 0x000000ff) +
                (int.Parse(AddrList[2]) << 8 & 0x0000ff00) +
                (int.Parse(AddrList[1]) << 16 & 0x00ff0000) +
                (int.Parse(AddrList[0]) << 24 & unchecked((int)0xff000000));
        }

        #endregion

        #region abstract methodes

        public abstract string GetFirstIP();

        public abstract string GetLastIP();

        public abstract string GetNextIP(string lastIP);

        public abstract string GetBroadcastAddress();

        #endregion
    }
}
