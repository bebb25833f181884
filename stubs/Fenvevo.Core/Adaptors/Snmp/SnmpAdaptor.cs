// Stand-in for the Fenvevo.Core framework's SNMP adaptor: SNMP v1/v2c GET, GETNEXT and SET over
// UDP, synchronous, and an asynchronous GET whose replies (one per agent, for a broadcast or
// multicast address) go to a listener. SNMP v3 (USM) is not rebuilt: a v3 target gets no answer.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fenvevo.Core.Adaptors.Interfaces;

namespace Fenvevo.Core.Adaptors.Snmp
{
    public class SnmpAdaptor : ISnmpAdaptor
    {
        private static int lastRequestId = Environment.TickCount & 0xFFFF;
        private readonly Dictionary<int, Socket> sessions = new Dictionary<int, Socket>();

        public SnmpData SendGet(SnmpTarget target, string oid)
        {
            return Send(target, SnmpMessage.GET, oid, null);
        }

        public SnmpData SendGetNext(SnmpTarget target, string oid)
        {
            return Send(target, SnmpMessage.GETNEXT, oid, null);
        }

        public SnmpData SendSet(SnmpTarget target, string oid, SnmpValue value)
        {
            return Send(target, SnmpMessage.SET, oid, value);
        }

        /// <summary>
        /// Sends a GET and hands every reply that comes within the target's timeout to the
        /// listener, then calls onClose. Returns the request id, or 0 when nothing was sent.
        /// </summary>
        public int SendGet(SnmpTarget target, string oid, ISnmpListener listener)
        {
            if (target.Version == 3)
                return 0;
            SnmpMessage request = Request(target, SnmpMessage.GET, oid, null);
            Socket socket = Open(target);
            try
            {
                socket.EnableBroadcast = target.InetAddress.AddressFamily == AddressFamily.InterNetwork;
                socket.SendTo(request.Encode(), target.GetAddress());
            }
            catch (SocketException)
            {
                socket.Close();
                return 0;
            }
            lock (sessions)
                sessions[request.RequestId] = socket;
            Thread thread = new Thread(delegate() { Listen(target, request.RequestId, socket, listener); });
            thread.IsBackground = true;
            thread.Start();
            return request.RequestId;
        }

        public void StopAsyncSession(int reqid)
        {
            Socket socket;
            lock (sessions)
            {
                if (!sessions.TryGetValue(reqid, out socket))
                    return;
                sessions.Remove(reqid);
            }
            socket.Close();
        }

        internal void StopAllSessions()
        {
            List<int> ids;
            lock (sessions)
                ids = new List<int>(sessions.Keys);
            foreach (int id in ids)
                StopAsyncSession(id);
        }

        private void Listen(SnmpTarget target, int requestId, Socket socket, ISnmpListener listener)
        {
            DateTime end = DateTime.Now.AddMilliseconds(Math.Max(target.Timeout, 1));
            byte[] buffer = new byte[target.ReceiveBufferSize];
            try
            {
                while (DateTime.Now < end)
                {
                    socket.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                    EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0);
                    int length = socket.ReceiveFrom(buffer, ref from);
                    SnmpData data = ToData(new SnmpTarget(target, (IPEndPoint)from), buffer, length, requestId);
                    if (data != null)
                        listener.onSNMPResponse(data);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            StopAsyncSession(requestId);
            listener.onClose(requestId);
        }

        private SnmpData Send(SnmpTarget target, int pduType, string oid, SnmpValue value)
        {
            SnmpData timeout = new SnmpData(target, SnmpWrapper.OperationStatus.Timeout, (int)SnmpWrapper.SnmpError.TIMEOUT);
            if (target.Version == 3)
                return timeout;
            SnmpMessage request = Request(target, pduType, oid, value);
            byte[] packet = request.Encode();
            byte[] buffer = new byte[target.ReceiveBufferSize];
            using (Socket socket = Open(target))
            {
                for (int attempt = 0; attempt <= target.Retry; attempt++)
                {
                    DateTime end = DateTime.Now.AddMilliseconds(Math.Max(target.Timeout, 1));
                    try
                    {
                        socket.SendTo(packet, target.GetAddress());
                        while (DateTime.Now < end)
                        {
                            socket.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                            EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0);
                            int length = socket.ReceiveFrom(buffer, ref from);
                            SnmpData data = ToData(target, buffer, length, request.RequestId);
                            if (data != null)
                                return data;
                        }
                    }
                    catch (SocketException)
                    {
                        // No answer on this try (timed out or refused): wait out the timeout, then retry.
                        int left = (int)(end - DateTime.Now).TotalMilliseconds;
                        if (left > 0)
                            Thread.Sleep(left);
                    }
                }
            }
            return timeout;
        }

        private static SnmpMessage Request(SnmpTarget target, int pduType, string oid, SnmpValue value)
        {
            SnmpMessage request = new SnmpMessage();
            request.Version = target.Version;
            request.Community = pduType == SnmpMessage.SET ? target.WriteCommunity : target.ReadCommunity;
            request.PduType = pduType;
            request.RequestId = Interlocked.Increment(ref lastRequestId) & 0x7FFFFFFF;
            if (request.RequestId == 0)
                request.RequestId = Interlocked.Increment(ref lastRequestId) & 0x7FFFFFFF;
            request.Oids.Add(oid);
            request.Values.Add(value);
            return request;
        }

        private static Socket Open(SnmpTarget target)
        {
            Socket socket = new Socket(target.InetAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(target.InetAddress.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0));
            return socket;
        }

        /// <summary>The response in buffer as SnmpData, or null when it is not the answer to requestId.</summary>
        private static SnmpData ToData(SnmpTarget target, byte[] buffer, int length, int requestId)
        {
            SnmpMessage response;
            try
            {
                response = SnmpMessage.Decode(buffer, length);
            }
            catch (Exception)
            {
                return null;
            }
            if (response.PduType != SnmpMessage.RESPONSE || response.RequestId != requestId)
                return null;
            bool exception = response.Values.Count == 0 || response.Values[0].Type >= 0x80;
            SnmpData data = new SnmpData(target,
                response.ErrorStatus == 0 && !exception ? SnmpWrapper.OperationStatus.Success : SnmpWrapper.OperationStatus.Failure,
                response.ErrorStatus);
            foreach (SnmpValue value in response.Values)
                data.Add(value);
            return data;
        }
    }
}
