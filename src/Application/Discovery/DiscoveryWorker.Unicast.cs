/*
 * Probes one address over SNMP on a worker thread and announces a responding device through the
 * global event manager. The owner creates the object, subscribes to Stopped, sets MyThread and
 * then starts run on that thread. While run is working, kill can be called from another thread; it
 * clears the shared running flag, which run checks under lock(this) before and after each attempt.
 * GetHashtable turns the DiscoveryParameters into the settings the adaptor factory needs to build
 * a target, and run adds the address to them. Both return paths of run clear the flag before
 * raising Stopped, so an owner that sees IsRunning false can treat the thread as finished.
 */
using System;
using System.Collections;
using System.Net;
using System.Threading;

using SELLELOR.Applications.MainDialog.Controller;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Adaptors.Dns;
using Fenvevo.Core.Services.Messaging;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    public partial class DiscoveryWorker
    {
        /// <summary>
        /// Worker for a single address; DiscoveryWorker creates three of these, all with the same
        /// address and parameters.
        /// </summary>
        private class Unicast
        {
            #region Member variables
            private const String OID_GENERAL_RESET = ".1.3.6.1.2.1.43.5.1.1.3.1";

            /// <summary>
            /// Raised from run's thread when run returns. The message is empty on a normal finish
            /// and describes the failure when no adaptor could be obtained.
            /// </summary>
            public event EventHandler<DiscoveryEventArgs> Stopped;

            /// <summary>
            /// Shared between run and kill and always read or written under lock(this). It is false
            /// until run starts, so a worker that was created but never started reports IsRunning
            /// false.
            /// </summary>
            private Boolean bIsRunning = false;
            /// <summary>
            /// Assigned by the owner before the thread starts; StopDiscovery uses it to Join or
            /// Abort the thread.
            /// </summary>
            public Thread MyThread = null;

            private String ipAddress = null;
            private String netmask = null;
            private IPQueue ipqueue = null;
            private DiscoveryParameters parameter = null;
            #endregion

            #region Construction
            public Unicast(String ipAddress, String netmask, DiscoveryParameters parameter)
            {
                this.ipAddress = ipAddress;
                this.netmask   = netmask;
                this.parameter = parameter;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Read from other threads by IsDiscoveryActive and StopDiscovery. The getter writes a
            /// debug line on every call.
            /// </summary>
            public bool IsRunning
            {
                get
                {
                    logger.Debug("Unicast Checking... "+bIsRunning);
                    return bIsRunning;
                }
            }
            #endregion

            #region Run Method
            /// <summary>
            /// Probes only ipAddress, up to SnmpRetries + 1 times, and announces the device on the
            /// first non-empty reply. It always clears the running flag and raises Stopped on exit,
            /// and frees the adaptor when one was obtained.
            /// </summary>
            public void run()
            {
                logger.Debug("Unicast Start Run()");
                // Marks the worker as running before any SNMP work begins, so IsDiscoveryActive
                // reports it as active for the whole probe.
                lock (this)
                {
                    bIsRunning = true;
                }

                AdaptorFactory f = AdaptorFactory.Instance;
                Fenvevo.Core.Adaptors.Snmp.SnmpTarget t = null;
                // The adaptor comes from the shared factory and is handed back with FreeAdaptor at
                // the end of run. The null path below has nothing to free, so it only resets the
                // flag and raises Stopped.
                SnmpAdaptor ada = (SnmpAdaptor)f.GetAdaptor("Snmp");
                if (ada == null)
                {
                    logger.Debug("Some how adapter is null");
                    lock (this)
                    {
                        bIsRunning = false;
                    }
                    if (Stopped != null) Stopped(this, new DiscoveryEventArgs("Some how adapter is null"));
                    return;
                }

                Hashtable param = GetHashtable();
                String ip;

                // A null address, or a kill that arrived first, skips probing entirely but still
                // runs the cleanup after this block.
                if ((ip = ipAddress) != null && bIsRunning)
                {
                    logger.Debug("UnicastThread.run(): Next IP:" + ip);
                    param["address"] = ip;

                    try
                    {
                        logger.Debug("UnicastThread.run(): IP: getting target..." + ip);
                        // If building the target throws, the exception is only logged and t stays
                        // null, so the retry loop below is skipped.
                        t = (SnmpTarget)f.GetTarget("Snmp", param);
                        SnmpListen listen = new SnmpListen();
                        listen.parameters = parameter;
    
                        logger.Debug("UnicastThread.run(): IP: getting target...OK" + ip);

                    }
                    catch (Exception ex)
                    {
                        logger.Debug("UnicastThread.run(): IP: getting target...Exception caught" + ip);
                        logger.Debug("UnicastThread.run(): IP: " + ip + ": " + ex.ToString());
                    }

                    if (t != null)
                    {
                        // The loop runs SnmpRetries + 1 attempts; for example, SnmpRetries = 2
                        // gives tries 0, 1 and 2.
                        for (int i = 0; i <= parameter.SnmpRetries; i++)
                        {
                            logger.Debug("Try# " + i.ToString());
                            // Checked before each attempt so that a kill stops the loop without
                            // starting another SNMP request.
                            lock (this)
                            {
                                if (!bIsRunning)
                                {
                                    logger.Debug("UnicastThread.run(): IP: collector killed" + ip);
                                    break;
                                }
                            }
                            try
                            {
                                logger.Debug("UnicastThread.run(): IP: getting INITIAL_OID..." + ip);

                                DeviceController dc = new DeviceController(ada, t);

                                String value = dc.SnmpGetGeneralReset();
                                // Any non-empty result counts as a device and ends the loop,
                                // whether or not an event is fired.
                                if (value != "")
                                {
                                    logger.Debug("Worker Found " + t.InetAddress + "\n");

                                    // Don't fire IPv6 Multicast addresses
                                    System.Net.IPAddress tmpIPAddress = t.GetAddress().Address;
                                    if (!tmpIPAddress.IsIPv6Multicast)
                                    {
                                        // The event is announced as LocalNetwork mode, with
                                        // modelname and basemodelname left empty.
                                        GlobalEventArgs e = new GlobalEventArgs(MainList.DISCOVERY_NEW_DEVICE_EVENT);
                                        e.GetProperties().Add("parameters", parameter);
                                        e.GetProperties().Add("mode", DiscoveryMode.LocalNetwork);
                                        e.GetProperties().Add("ipaddress", ip);
                                        e.GetProperties().Add("modelname", "");
                                        e.GetProperties().Add("basemodelname", "");

                                        EventManagerFactory.GetEventManager().FireEvent(MainList.DISCOVERY_NEW_DEVICE_EVENT, this, e);
                                    }
                                    else
                                    {
                                        logger.Debug("This ip is IPv6 Multicast" + t.InetAddress + "\n");
                                    }
                                    break;
                                }
                                // Waits 100 ms between attempts, then checks the flag again so a
                                // kill during the pause ends the loop before the next try.
                                System.Threading.Thread.Sleep(100);

                                lock (this)
                                {
                                    if (!bIsRunning)
                                    {
                                        logger.Debug("UnicastThread.run(): IP: collector killed" + ip);
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception in one attempt is logged, and the loop goes on to
                                // the next try until the attempts run out.
                                logger.Debug("UnicastThread.run(): exception " + ex.ToString());
                            }
                        }
                    }
                }
                // The flag is cleared before Stopped is raised, so a handler that checks IsRunning
                // already sees false.
                lock (this)
                {
                    bIsRunning = false;
                }

                logger.Debug("Unicast Finished...");
                if (Stopped != null) Stopped(this, new DiscoveryEventArgs(""));
                // The adaptor is returned to the factory only after Stopped handlers have run.
                f.FreeAdaptor(ada);

            }
            #endregion

            #region Kill Method
            /// <summary>
            /// Only clears the flag; run sees it at its next check, so an SNMP request already in
            /// progress completes first. StopDiscovery waits up to 3 s for that before aborting the
            /// thread.
            /// </summary>
            public void kill()
            {
                lock (this)
                {
                    logger.Debug("killing Unicast...");
                    bIsRunning = false;
                }
            }
            #endregion

            #region Helper Methods
            /// <summary>
            /// Builds a fresh table of target settings on each call. The v3 security level is
            /// chosen as follows: encryption together with authentication gives AUTHPRIV,
            /// authentication alone gives AUTHNOPRIV, and any other combination gives NOAUTH. For
            /// example, encryption enabled without authentication gives NOAUTH.
            /// </summary>
            private Hashtable GetHashtable()
            {
                Hashtable param = new Hashtable();
                // SNMP timeout for discovery is 0.5 sec hard coded
                param.Add("snmp-timeout", 500);
                param.Add("snmp-retry", parameter.SnmpRetries);
                param.Add("snmp-readcomm", parameter.ReadCommunity);
                param.Add("snmp-writecomm", parameter.WriteCommunity);
                param.Add("snmp-version", (int)parameter.SnmpVersion);
                if (parameter.EncryptionEnabled && parameter.AuthenticationEnabled)
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHPRIV);
                else if (parameter.AuthenticationEnabled)
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHNOPRIV);
                else
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.NOAUTH);
                // The v3 user and key settings are added whatever snmp-version is set to.
                param.Add("snmp-v3-usr", parameter.UserName);
                param.Add("snmp-v3-pwd", parameter.Password);
                param.Add("snmp-v3-priv-pwd", parameter.PrivacyPassword);
                param.Add("snmp-v3-hash", parameter.AuthenticationMethod);
                param.Add("snmp-v3-encryption", parameter.EncryptionMode);
                return param;
            }
            #endregion
        }
    }
}
