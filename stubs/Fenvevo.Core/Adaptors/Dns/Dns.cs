// Stand-in for the Fenvevo.Core framework's name resolution, over System.Net.Dns and
// IPAddress parsing. Results are address strings.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Fenvevo.Core.Adaptors.Dns
{
    public static class Dns
    {
        public static bool IsValidIPv4(string address)
        {
            IPAddress ip;
            return address != null && address.Split('.').Length == 4
                && IPAddress.TryParse(address, out ip) && ip.AddressFamily == AddressFamily.InterNetwork;
        }

        public static string[] ResolveIPv4(string address)
        {
            return Resolve(address, false);
        }

        /// <summary>IPv6 addresses of a name or literal; a literal keeps its %scope suffix.</summary>
        public static string[] ResolveIPv6(string address)
        {
            return Resolve(address, true);
        }

        public static string[] Resolve(string address, bool ipv6)
        {
            AddressFamily family = ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
            List<string> result = new List<string>();
            foreach (string ip in Resolve(address))
            {
                if (IPAddress.Parse(ip).AddressFamily == family)
                    result.Add(ip);
            }
            return result.ToArray();
        }

        /// <summary>Every address of a name or literal; none for a name that does not resolve.</summary>
        public static string[] Resolve(string address)
        {
            IPAddress literal;
            if (IPAddress.TryParse(address, out literal))
                return new string[] { address.Contains("%") ? address : literal.ToString() };
            List<string> result = new List<string>();
            try
            {
                foreach (IPAddress ip in System.Net.Dns.GetHostAddresses(address))
                    result.Add(ip.ToString());
            }
            catch (SocketException)
            {
            }
            catch (System.ArgumentException)
            {
            }
            return result.ToArray();
        }
    }
}
