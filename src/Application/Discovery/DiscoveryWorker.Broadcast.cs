/*
 * Runs one SNMP broadcast probe of a subnet. The run method works out the broadcast address from
 * ipAddress and netmask and sends repeated asynchronous gets through the factory's SNMP adaptor.
 * Replies are handled by a single SnmpListen. Afterwards it stops every session it opened and
 * raises Stopped. kill is meant for another thread: it clears bIsRunning under lock(this), and run
 * reads the flag under that lock before each send. Each of the three exits of run (no broadcast
 * address, no adaptor, normal end) raises Stopped with its own message, which is empty on a normal
 * end.
 */
using System;
using System.Collections;
using System.Threading;

using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Services.Messaging;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    public partial class DiscoveryWorker
    {
        private class Broadcast
        {
            #region Member variables
            private const string OID_GENERAL_RESET = ".1.3.6.1.2.1.43.5.1.1.3.1";

            /// <summary>
            /// Raised on the thread that executes run.
            /// </summary>
            public event EventHandler<DiscoveryEventArgs> Stopped;

            /// <summary>
            /// Written by run and kill, always under lock(this).
            /// </summary>
            private bool bIsRunning = false;
            public Thread MyThread = null;
            private string ipAddress = null;
            private string netmask = null;

            /// <summary>
            /// Holds the nonzero request ids of the gets sent so far; the cleanup phase stops and
            /// removes each one.
            /// </summary>
            private readonly ArrayList reqidList = ArrayList.Synchronized(new ArrayList());
            private DiscoveryParameters parameter = null;
            #endregion 

            #region Construction
            /// <summary>
            /// The address and mask stay strings here. Parsing happens in run, where a bad value
            /// ends the run as "No broadcast ip".
            /// </summary>
            public Broadcast(String ipAddress, String netmask, DiscoveryParameters parameter)
            {
                this.ipAddress = ipAddress;
                this.netmask = netmask;
                this.parameter = parameter;
            }

            #endregion

            #region Properties
            public bool IsRunning
            {
                get
                {
                    // Every read of the property writes a debug log line.
                    logger.Debug("Broadcast Checking... " + bIsRunning);
                    return bIsRunning;
                }
            }
            #endregion

            # region Run Method
            /// <summary>
            /// Sends up to SnmpRetries + 1 asynchronous gets to the subnet broadcast address, 2 s
            /// apart. Replies come in on SnmpListen on the adaptor's side. Afterwards the collected
            /// sessions are stopped.
            /// </summary>
            public void run()
            {
                logger.Debug("Broadcast Start Run()");
                lock (this)
                {
                    // From here IsRunning reports true until one of the exit paths clears it.
                    bIsRunning = true;
                }

                String broadcastAddress = null;
                try
                {
                    // Parse errors are swallowed and handled the same way as a mask of all ones,
                    // where GetBroadcastAddress returns null.
                    broadcastAddress = BaseInetAddress.GetBroadcastAddress(ipAddress, netmask);
                }
                catch (Exception) 
                {
                }

                if (broadcastAddress == null)
                {
                    logger.Debug("No broadcast ip");
                    lock (this)
                    {
                        bIsRunning = false;
                    }

                    // The early exit still raises Stopped, so listeners see the end of every run.
                    if (Stopped != null) Stopped(this, new DiscoveryEventArgs("No broadcast ip"));
                }
                else
                {
                    logger.Debug("broadcastAddress : " + broadcastAddress);

                    AdaptorFactory f = AdaptorFactory.Instance;
                    SnmpAdaptor ada = (SnmpAdaptor)f.GetAdaptor("Snmp");
                    SnmpTarget target = null;
                    // Without an "Snmp" adaptor nothing can be sent, so the run ends at once. It
                    // has nothing to free, because no adaptor was obtained.
                    if (ada == null)
                    {
                        lock (this)
                        {
                            bIsRunning = false;
                        }
                        if (Stopped != null) Stopped(this, new DiscoveryEventArgs("No adaptor"));
                        return;
                    }

                    // The target combines the workspace SNMP settings with the broadcast address
                    // as "address", so each get goes to the whole subnet.
                    Hashtable param = GetHashtable();
                    param["address"] = broadcastAddress;
                    target = (SnmpTarget)f.GetTarget("Snmp", param);
                    // One listener receives the replies to every try, and it is given the same
                    // parameters.
                    SnmpListen listen = new SnmpListen();
                    listen.parameters = parameter;

                    try
                    {
                        // For example, SnmpRetries = 2 gives tries 0, 1 and 2: three gets, with
                        // about 6 s of waiting.
                        for (int i = 0; i <= parameter.SnmpRetries; i++)
                        {
                            logger.Debug("Try# " + i);
                            lock (this)
                            {
                                // After a kill, no further gets are sent, but the loop still falls
                                // through to cleanup, so sessions already opened are stopped.
                                if (!bIsRunning)
                                {
                                    break;
                                }

                            }

                            logger.Debug("Try to get value...");
                            // A reqid of 0 means the get was not sent; nonzero ids are kept so
                            // that the session can be closed later.
                            int reqid = ada.SendGet(target, OID_GENERAL_RESET, listen);
                            if (reqid != 0)
                            {
                                logger.Debug("value found, Listen should get value now"); 
                                lock (reqidList)
                                {
                                    reqidList.Add(reqid);
                                }
                            }
                          
                            // This sleep is the window in which broadcast replies arrive; kill is
                            // only noticed at the next try, so stopping can lag by up to 2 s.
                            System.Threading.Thread.Sleep(2000);
                        }

                        logger.Debug("Clean up broadcast");
                        // RemoveAt inside a forward loop skips the element that shifts into index
                        // i, so each pass removes only about half of the ids. The outer loop
                        // repeats with a 100 ms wait until the list is empty.
                        while (reqidList.Count != 0)
                        {
                            try
                            {
                                lock (reqidList)
                                {
                                    for (int i = 0; i < reqidList.Count; i++)
                                    {
                                        // The send loop never adds an id of 0, so this branch only
                                        // drops such an entry without a stop call.
                                        if ((int)reqidList[i] == 0)
                                            reqidList.RemoveAt(i);
                                        else
                                        {
                                            // Each session is stopped before its id leaves the
                                            // list, so no open session goes untracked.
                                            ada.StopAsyncSession((int)reqidList[i]);
                                            reqidList.RemoveAt(i);
                                        }
                                    }
                                }
                                lock (this)
                                {
                                    // Monitor.Wait needs the lock on this; it acts as an
                                    // interruptible 100 ms pause, and nothing shown pulses it.
                                    Monitor.Wait(this, 100);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A stop that throws sends the sweep here to try the remaining ids
                                // again. An exception thrown in this sweep escapes to the outer
                                // catch.
                                logger.Debug("Clean up: there is an exception " + ex.ToString());
                                lock (reqidList)
                                {
                                    for (int i = 0; i < reqidList.Count; i++)
                                    {
                                        logger.Debug(" Stop reqid : " + reqidList[i]);
                                        if ((int)reqidList[i] == 0)
                                            reqidList.RemoveAt(i);
                                        else
                                        {
                                            ada.StopAsyncSession((int)reqidList[i]);
                                            reqidList.RemoveAt(i);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Debug("some exception" + ex.ToString());
                        lock (reqidList)
                        {
                            // This sweep walks backward, so RemoveAt never shifts an unvisited id,
                            // and one pass empties the list unless a stop throws.
                            for (int i = reqidList.Count - 1; i >= 0; i--)
                            {
                                logger.Debug(" Stop reqid : " + reqidList[i]);

                                if ((int)reqidList[i] == 0)
                                    reqidList.RemoveAt(i);
                                else
                                {
                                    ada.StopAsyncSession((int)reqidList[i]);
                                    reqidList.RemoveAt(i);
                                }
                            }
                        }
                    }

                    // Reached both after normal cleanup and after an exception, so Stopped is
                    // always raised and the adaptor freed on this path.
                    lock (this)
                    {
                        bIsRunning = false;
                    }

                    logger.Debug("Finished...");
                    // Stopped is raised before FreeAdaptor, so handlers run while this run still
                    // holds the adaptor.
                    if (Stopped != null) Stopped(this, new DiscoveryEventArgs(""));
                    f.FreeAdaptor(ada);
                } 
           }
            #endregion

            #region Kill Method
            /// <summary>
            /// Returns without waiting for run to finish. A run stopped this way still cleans up
            /// its sessions and raises Stopped itself.
            /// </summary>
            public void kill()
            {
                lock (this)
                {
                    logger.Debug("killing broadcast...");
                    bIsRunning = false;
                }
            }
            #endregion

            #region Helper Methods
            /// <summary>
            /// Builds a new table on each call from parameter, so the target reflects the settings
            /// at the moment run starts.
            /// </summary>
            private Hashtable GetHashtable()
            {
                Hashtable param = new Hashtable();
                param.Add("snmp-timeout", parameter.SnmpTimeout);
                param.Add("snmp-retry", parameter.SnmpRetries);
                param.Add("snmp-readcomm", parameter.ReadCommunity);
                param.Add("snmp-writecomm", parameter.WriteCommunity);
                // The version goes in as its integer value, not as the enum.
                param.Add("snmp-version", (int)parameter.SnmpVersion);
                // Encryption counts only together with authentication. For example, encryption on
                // with authentication off falls through to NOAUTH.
                if (parameter.EncryptionEnabled && parameter.AuthenticationEnabled)
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHPRIV);
                else if (parameter.AuthenticationEnabled)
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHNOPRIV);
                else
                    param.Add("snmp-v3-level", SnmpWrapper.SecLevel.NOAUTH);
                // The v3 user and passwords are included whatever SNMP version is selected.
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
