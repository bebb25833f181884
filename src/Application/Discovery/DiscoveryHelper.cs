/*
 * Checks address families and host names, pulls IP addresses out of pasted text, and keeps the IP
 * and host name histories of the discovery pages as UTF-8 text files, one entry per line. The
 * family checks read DiscoveryParameters. The four history methods all go through ReadHistory and
 * WriteHistory, which build their paths from the same HistoryFolder, so both files sit side by
 * side.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    /// <summary>
    /// Address checks, IP extraction from text, and the IP and host name histories of the
    /// discovery pages, kept one entry a line beside ws.data.
    /// </summary>
    public static class DiscoveryHelper
    {
        /// <summary>
        /// The whole name is 1 to 253 characters, and each label is 1 to 63 characters that start
        /// and end with a letter or digit; a trailing dot is allowed. For example
        /// "printer-01.local" matches, while "-a.b" and "a..b" do not.
        /// </summary>
        private static readonly Regex hostNamePattern = new Regex(
            @"^(?=.{1,253}$)[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*\.?$");

        public static bool isIPv4Available
        {
            get { return DiscoveryParameters.IsIPv4Supported; }
        }

        public static bool isIPv6Available
        {
            get { return DiscoveryParameters.IsIPv6Supported; }
        }

        /// <summary>True when this PC can reach the address's family.</summary>
        public static bool IsIPSupported(IPAddress address)
        {
            // Any address family other than IPv4 or IPv6 gives false.
            return address.AddressFamily == AddressFamily.InterNetwork ? isIPv4Available
                : address.AddressFamily == AddressFamily.InterNetworkV6 && isIPv6Available;
        }

        /// <summary>A host name of letters, digits and hyphens in dot-separated labels (RFC 1123).</summary>
        public static bool IsHostNameValid(string hostName)
        {
            // A null name returns false here, because Regex.IsMatch would throw on null.
            return hostName != null && hostNamePattern.IsMatch(hostName);
        }

        /// <summary>Every IPv4 (four dotted parts) or IPv6 address written in the text, once each.</summary>
        public static ArrayList GetIPAddressFromText(string text)
        {
            ArrayList addresses = new ArrayList();
            // Text must not be null. Splitting on whitespace, commas, semicolons and both quote
            // marks separates addresses pasted as lists, CSV or quoted strings.
            foreach (string token in text.Split(new char[] { ' ', '\t', '\r', '\n', ',', ';', '"', '\'' }, StringSplitOptions.RemoveEmptyEntries))
            {
                IPAddress ip;
                if ((token.Contains(":") || token.Split('.').Length == 4) && IPAddress.TryParse(token, out ip)
                    && !addresses.Contains(ip.ToString()))
                {
                    addresses.Add(ip.ToString());
                }
            }
            // Addresses keep the order in which they first appear in the text.
            return addresses;
        }

        public static ArrayList GetPreviousIPs()
        {
            return ReadHistory(AddressDiscoveryPage.ipHistoryFileName);
        }

        public static void SavePreviousIPs(ArrayList ips)
        {
            // The file is rewritten as a whole, so entries left out of the list are lost.
            WriteHistory(AddressDiscoveryPage.ipHistoryFileName, ips);
        }

        public static ArrayList GetPreviousHosts()
        {
            return ReadHistory(AddressDiscoveryPage.hostHistoryFileName);
        }

        public static void SavePreviousHosts(ArrayList hosts)
        {
            WriteHistory(AddressDiscoveryPage.hostHistoryFileName, hosts);
        }

        private static string HistoryFolder
        {
            // Both history files share this subfolder of the user's roaming application data.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RDT tool"; }
        }

        private static ArrayList ReadHistory(string fileName)
        {
            string path = HistoryFolder + @"\" + fileName;
            // A missing file gives an empty list, and every line, blank ones included, becomes one
            // entry.
            return File.Exists(path) ? new ArrayList(File.ReadAllLines(path, Encoding.UTF8)) : new ArrayList();
        }

        private static void WriteHistory(string fileName, ArrayList entries)
        {
            Directory.CreateDirectory(HistoryFolder);
            // Every entry must be a string, or ToArray(typeof(string)) throws InvalidCastException
            // before anything is written.
            File.WriteAllLines(HistoryFolder + @"\" + fileName, (string[])entries.ToArray(typeof(string)), Encoding.UTF8);
        }
    }
}
