/*
 * Starts one broadcast worker and three unicast workers for a single address, each on its own
 * thread, and returns a string handle that names the network being scanned. The broadcast and
 * unicast flags, set through the two properties before StartNetworkDiscovery, decide which workers
 * actually get a thread. IsDiscoveryActive polls the running flags of all workers, and
 * StopDiscovery kills each worker that is still running and waits a bounded time for its thread.
 * The nested DiscoveryEventArgs carries the message that workers send with their Stopped event.
 */
using System;
using System.Threading;
using System.Net;
using log4net;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Adaptors.Interfaces;
using Fenvevo.Core.Adaptors.Dns;
using Fenvevo.Core.Services.Messaging;

using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Applications.MainDialog.Controller;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    public partial class DiscoveryWorker
    {
        /// <summary>
        /// Static, so the nested worker and listener classes log through the same logger.
        /// </summary>
        internal static ILog logger = LogManager.GetLogger("SELLELOR.log");

        private Broadcast     broadcast = null;
        private Unicast[] unicasts = null;
        private string ipAddress = null;
        private string netmask = null;
        /// <summary>
        /// Both flags default to true and are read only when StartNetworkDiscovery runs.
        /// </summary>
        private bool bBroadcast = true;
        private bool bUnicast = true;

        public DiscoveryWorker(string sIP, string sMask)
        {
            ipAddress = sIP;
            netmask = sMask;
            bBroadcast = true;
            bUnicast=true;
        }

        public bool BroadcastFlag
        {
            get
            {
                return bBroadcast;
            }
            set
            {
                bBroadcast = value;
            }
        }

        public bool UnicastFlag
        {
            get
            {
                return bUnicast;
            }
            set
            {
                bUnicast = value;
            }
        }

        /// <summary>
        /// Computes the handle before any thread starts. Worker objects are always created, even
        /// when their flag is off, so IsDiscoveryActive and StopDiscovery never meet null entries
        /// after a start; workers left unstarted simply report IsRunning false. The handle is null
        /// when it cannot be derived, and the workers start anyway.
        /// </summary>
        public string StartNetworkDiscovery(DiscoveryParameters parameter)
        {
            String handle = GetNetHandle();

            broadcast = new Broadcast(ipAddress, netmask, parameter);
            if (bBroadcast)
            {
                Thread broadcastThread = new Thread(new ThreadStart(broadcast.run));
                broadcast.Stopped += new EventHandler<DiscoveryEventArgs>(OnDiscoveryStop);
                // MyThread is assigned before Start, so a stop that sees the worker running can
                // join it.
                broadcast.MyThread = broadcastThread;
                broadcastThread.Start();
            }
            else
            {
                logger.Debug("no broadcast for this discovery");
            }

            // Three unicast workers are created, and each one probes the same ipAddress with the
            // same parameters.
            unicasts = new Unicast[3];
            for (int i = 0; i < 3; i++)
            {
                unicasts[i] = new Unicast(ipAddress, netmask, parameter);
                if (bUnicast)
                {
                    Unicast unicast = unicasts[i];
                    Thread unicastThread = new Thread(new ThreadStart(unicast.run));
                    unicast.Stopped += new EventHandler<DiscoveryEventArgs>(OnDiscoveryStop);
                    unicast.MyThread = unicastThread;
                    unicastThread.Start();
                }
                else
                {
                    logger.Debug("no unicast for this discovery");
                }
            }
         
            logger.Debug("Net handle is "+handle);
            return handle;
        }

        /// <summary>
        /// Returns true while any worker's running flag is set. It returns false before the first
        /// StartNetworkDiscovery call and after every worker has cleared its flag.
        /// </summary>
        public bool IsDiscoveryActive()
        {
            bool bRetBroadcast = false;
            if (broadcast != null)
            {
                bRetBroadcast = broadcast.IsRunning;
            }

            bool bRetUnicast = false;
            if (unicasts != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (unicasts[i] != null)
                        bRetUnicast = bRetUnicast || unicasts[i].IsRunning;
                }
            }

            return bRetUnicast || bRetBroadcast;
        }

        /// <summary>
        /// Only workers that report running are killed and joined, which keeps a worker whose
        /// MyThread was never assigned away from Join. The broadcast thread gets 5 s and each
        /// unicast thread 3 s before Abort is called, so the worst-case wait is about 14 s.
        /// </summary>
        public void StopDiscovery()
        {
            logger.Debug("Stop Discovery");
            if ((broadcast != null) && (broadcast.IsRunning))
            {
                broadcast.kill();
                if (!broadcast.MyThread.Join(5000))
                    broadcast.MyThread.Abort();
            }

            if (unicasts == null)
                return;

            for (int i = 0; i < 3;i++ )
            {
                if ((unicasts[i] != null) && (unicasts[i].IsRunning))
                {
                    unicasts[i].kill();
                    if (!unicasts[i].MyThread.Join(3000))
                        unicasts[i].MyThread.Abort();
                }
            }
        }

        /// <summary>
        /// Carries the message that a worker passes with its Stopped event; the message is empty
        /// when a unicast worker finishes normally.
        /// </summary>
        internal class DiscoveryEventArgs : EventArgs
        {
            private readonly String message;

            public DiscoveryEventArgs(String message)
            {
                this.message = message;
            }

            public String Message
            {
                get { return message; }
            }
        }

        /// <summary>
        /// Runs on the worker's own thread when that worker stops, and only writes a log line.
        /// </summary>
        private void OnDiscoveryStop(object sender, DiscoveryEventArgs e)
        {
            logger.Debug("OnDiscoveryStop()");
        }

        private string GetNetHandle()
        {
            try
            {
                string handle = null;
                if (handle != null)
                    return handle;
                if (ipAddress == null) 
                    return null;

                BaseInetAddress addrHandle = BaseInetAddress.Parse(ipAddress, netmask);

                // generate IPv4 handle
                if (addrHandle is Inet4Address)
                {
                    Inet4Address inet4Addr = addrHandle as Inet4Address;
                    handle = "NET_" + inet4Addr.NetworkAddress.ToString() + "_" + inet4Addr.GetMaskBitlength().ToString();
                }
                else
                {
                    // Generate IPv6 handle
                    Inet6Address inet6Addr = addrHandle as Inet6Address;
                    if (inet6Addr == null || inet6Addr.Address == null) 
                        return null;
                    IPAddress ip;
                    if (IPAddress.TryParse(inet6Addr.Address, out ip))
                    {
                        byte[] ipv6 = ip.GetAddressBytes();
                        // The first half is written after the "NET_" prefix, the second half is
                        // appended, and then the scope id; there are no separators between them.
                        if (ipv6.Length >= 8) handle = "NET_" + BitConverter.ToInt64(ipv6, 0).ToString();
                        if (ipv6.Length >= 16) handle += BitConverter.ToInt64(ipv6, 8).ToString();
                        handle += ip.ScopeId.ToString(); 
                    }
                    else return null;
                    
                }
                return handle;
            }
            catch (Exception ex)
            {
                logger.Debug("GetNetHandle(" + ipAddress + ") caught exception and returning null. Exception is ", ex);
                return null;
            }
        }
    }
}
