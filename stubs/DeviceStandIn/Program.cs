// The device stand-in: a console program standing in for a network multifunction printer.
//   mono DeviceStandIn.exe --address 127.0.0.2 --file device.txt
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
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--address")
                    address = args[i + 1];
                else if (args[i] == "--file")
                    file = args[i + 1];
            }
            Device device = Device.Load(file);
            new SnmpAgent(IPAddress.Parse(address), device);
            Console.WriteLine("Device stand-in on " + address + " (SNMP 161) from " + file);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
