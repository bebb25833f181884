// Part of the device stand-in (a network multifunction printer): its SNMP v1/v2c agent on UDP
// port 161, answering GET, GETNEXT and SET from the Device it is given.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fenvevo.Core.Adaptors.Snmp;

namespace DeviceStandIn
{
    public class SnmpAgent
    {
        private const int NoSuchName = 2, BadValue = 3;
        private const int NoSuchObject = 0x80, EndOfMibView = 0x82;

        private readonly Device device;
        private readonly Socket socket;

        public SnmpAgent(IPAddress address, Device device)
        {
            this.device = device;
            socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(address, 161));
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            socket.Close();
        }

        private void Serve()
        {
            byte[] buffer = new byte[65535];
            while (true)
            {
                EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0);
                int length;
                try
                {
                    length = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    SnmpMessage response = Answer(SnmpMessage.Decode(buffer, length));
                    if (response != null)
                        socket.SendTo(response.Encode(), from);
                }
                catch (Exception)
                {
                    // Not an SNMP v1/v2c message: dropped, as an agent does.
                }
            }
        }

        private SnmpMessage Answer(SnmpMessage request)
        {
            if (request.Version > 1)
                return null;
            bool set = request.PduType == SnmpMessage.SET;
            if (set ? request.Community != device.WriteCommunity
                    : request.Community != device.ReadCommunity && request.Community != device.WriteCommunity)
                return null;

            SnmpMessage response = new SnmpMessage();
            response.Version = request.Version;
            response.Community = request.Community;
            response.PduType = SnmpMessage.RESPONSE;
            response.RequestId = request.RequestId;
            lock (device)
            {
                for (int i = 0; i < request.Oids.Count; i++)
                {
                    string oid = Device.Normalize(request.Oids[i]);
                    SnmpValue value = null;
                    int error = 0;
                    if (request.PduType == SnmpMessage.GETNEXT)
                    {
                        foreach (string key in device.Mib.Keys)
                        {
                            if (device.Mib.Comparer.Compare(key, oid) > 0)
                            {
                                oid = key;
                                value = device.Mib[key];
                                break;
                            }
                        }
                        error = value == null ? NoSuchName : 0;
                    }
                    else if (!device.Mib.ContainsKey(oid))
                    {
                        error = NoSuchName;
                    }
                    else if (set)
                    {
                        // Each binding of a SET is stored as soon as it is reached, in whatever
                        // type it arrives, so a later binding that fails leaves the earlier ones
                        // already changed. SNMP has all bindings of a SET take effect together or
                        // not at all, and it checks each value's type.
                        value = request.Values[i];
                        if (oid == Device.LockOid)
                            error = device.SetLock(value.Octet) ? 0 : BadValue;
                        else
                            device.Mib[oid] = value;
                    }
                    else
                    {
                        value = device.Mib[oid];
                    }

                    // A version-1 (SNMPv2c) SET of an OID missing from the Mib keeps the
                    // noSuchName status here, whereas SNMPv2c answers such a SET with noCreation
                    // or notWritable.
                    if (error == NoSuchName && request.Version == 1 && !set)
                    {
                        value = new SnmpValue();
                        value.Type = request.PduType == SnmpMessage.GETNEXT ? EndOfMibView : NoSuchObject;
                        error = 0;
                    }
                    if (error != 0 && response.ErrorStatus == 0)
                    {
                        response.ErrorStatus = error;
                        response.ErrorIndex = i + 1;
                    }
                    response.Oids.Add(oid);
                    response.Values.Add(value ?? request.Values[i]);
                }
            }
            return response;
        }
    }
}
