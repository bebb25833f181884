/*
 * Receives SNMP responses through the ISnmpListener callbacks and turns each error-free reply from
 * an address that is not IPv6 multicast into a new-device event. The event carries the parameters
 * field, which must be set before responses arrive for the event to include them. onClose only
 * logs the request id.
 */
using System;
using log4net;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using SELLELOR.Applications.MainDialog.GUI;
using Fenvevo.Core.Services.Messaging;
using System.Net;


namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    public partial class DiscoveryWorker
    {
        internal  class SnmpListen : ISnmpListener
        {
            public DiscoveryParameters parameters = null;

            public void onSNMPResponse(SnmpData data)
            {
                logger.Debug("onSNMPResponse Worker Found " + data.Target.InetAddress + "\n");
                logger.Debug("ip " + data.Target.InetAddress.ToString() + "\n");
                String ip = data.Target.InetAddress.ToString();

                // Don't fire IPv6 Multicast addresses
                IPAddress ipAddress = data.Target.GetAddress().Address;
                if (!ipAddress.IsIPv6Multicast)
                {
                    logger.Debug("Found ip " + ip + "\n");

                    // Only a reply with ErrorStatus 0 fires an event; a reply with an error is
                    // logged above as found but is not announced.
                    if (data.ErrorStatus == 0)
                    {

                        GlobalEventArgs e = new GlobalEventArgs(MainList.DISCOVERY_NEW_DEVICE_EVENT);
                        e.GetProperties().Add("parameters", parameters);
                        e.GetProperties().Add("mode", DiscoveryMode.LocalNetwork);
                        e.GetProperties().Add("ipaddress", ip);
                        // Unlike the unicast event, this one has no basemodelname property.
                        e.GetProperties().Add("modelname", "");

                        EventManagerFactory.GetEventManager().FireEvent(MainList.DISCOVERY_NEW_DEVICE_EVENT, this, e);

                    }
                }
                else
                {
                    logger.Debug("BroadCast: This ip is ipv6 multicast: " + ip + "\n");
                }
            }

            public void onClose(int reqid)
            {
                logger.Debug("Close ReqID :" + reqid.ToString() + "\n");
            }

        }
    }
}
