// The device stand-in: a console program standing in for a network multifunction printer.
//   mono DeviceStandIn.exe --address 127.0.0.2 --file device.txt [--no-application-platform] [--no-sheet-extension]
using System;
using System.Net;
using System.Threading;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = "127.0.0.2";
            string file = "device.txt";
            bool applicationPlatform = true;
            bool sheetExtension = true;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--address" && i + 1 < args.Length)
                    address = args[++i];
                else if (args[i] == "--file" && i + 1 < args.Length)
                    file = args[++i];
                else if (args[i] == "--no-application-platform")
                    applicationPlatform = false;
                else if (args[i] == "--no-sheet-extension")
                    sheetExtension = false;
            }
            Device device = Device.Load(file);
            Start(IPAddress.Parse(address), device, applicationPlatform, sheetExtension);
            Console.WriteLine("Device stand-in on " + address + " (SNMP 161" + (applicationPlatform ? ", SOAP 8080" : "")
                              + (sheetExtension ? ", SOAP 9090" : "") + ") from " + file);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Starts the device's SNMP agent and the SOAP services it runs on one address.
        /// </summary>
        public static void Start(IPAddress address, Device device, bool applicationPlatform, bool sheetExtension)
        {
            new SnmpAgent(address, device);
            if (applicationPlatform)
                new SoapService(address, SoapService.ApplicationPlatformPort, "application-platform", device);
            if (sheetExtension)
                new SoapService(address, SoapService.SheetExtensionPort, "sheet-extension", device);
        }
    }
}
