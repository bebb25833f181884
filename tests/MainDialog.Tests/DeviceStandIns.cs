using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using DeviceStandIn;

namespace MainDialog.Tests
{
    /// <summary>
    /// Device stand-ins (SNMP agent and SOAP services) started once per test run, one per
    /// loopback address.
    /// </summary>
    public static class DeviceStandIns
    {
        private static readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();

        /// <summary>The shipped example device on 127.0.0.2.</summary>
        public static Device First
        {
            get { return Start("127.0.0.2", File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"))); }
        }

        /// <summary>A second device on 127.0.0.3: host name only under the fallback OID, MAC on interface 2, cover open.</summary>
        public static Device Second
        {
            get
            {
                return Start("127.0.0.3", new[]
                {
                    "account Scanner Pass1234",
                    ".1.3.6.1.2.1.43.5.1.1.3.1 int 3",
                    ".1.3.6.1.2.1.2.2.1.6.1 hex",
                    ".1.3.6.1.2.1.2.2.1.6.2 hex 0017C8B20003",
                    ".1.3.6.1.4.1.1347.43.5.1.1.1.1 string MFP 5050ci",
                    ".1.3.6.1.4.1.1347.43.5.1.1.36.1 string MFP-5050",
                    ".1.3.6.1.4.1.1536.1.3.5.4.2.0 string mfp5050-b",
                    ".1.3.6.1.2.1.43.5.1.1.17.1 string SN5050B0002",
                    ".1.3.6.1.2.1.25.3.5.1.1.1 int 3",
                    ".1.3.6.1.2.1.25.3.5.1.2.1 hex 08",
                    ".1.3.6.1.4.1.1347.42.24.1.6.0 string T",
                });
            }
        }

        /// <summary>
        /// A device on 127.0.0.4 with the application platform only: authentication on, room for
        /// two workflows, an administrator, a plain user and a locked-out account.
        /// </summary>
        public static Device PlatformOnly
        {
            get
            {
                return Start("127.0.0.4", new[]
                {
                    "account Admin Admin00 ADMIN",
                    "account Scanner Scan1234 USER",
                    "account Former Former00 USER LOCKED_OUT",
                    "authentication LOCAL",
                    "workflow-max 2",
                }, true, false);
            }
        }

        /// <summary>A device on 127.0.0.5 with the sheet extension only.</summary>
        public static Device SheetExtensionOnly
        {
            get { return Start("127.0.0.5", new[] { "account Admin Admin00" }, false, true); }
        }

        /// <summary>A device on 127.0.0.6 with neither SOAP service.</summary>
        public static Device WithoutServices
        {
            get { return Start("127.0.0.6", new[] { "account Admin Admin00" }, false, false); }
        }

        public static Device Start(string address, IEnumerable<string> lines, bool applicationPlatform = true, bool sheetExtension = true)
        {
            lock (devices)
            {
                Device device;
                if (!devices.TryGetValue(address, out device))
                {
                    device = Device.Parse(lines);
                    DeviceStandIn.Program.Start(IPAddress.Parse(address), device, applicationPlatform, sheetExtension);
                    devices[address] = device;
                }
                return device;
            }
        }
    }
}
