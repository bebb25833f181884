/*
 * Shows a modal progress dialog while network device discovery runs, and closes itself when
 * discovery ends or is cancelled. When the form is first shown, a prepare worker thread reads the
 * DiscoveryParameters mode. It then either starts one DiscoveryWorker per interface address,
 * multicast group or supplied host, or, for address ranges, queries each address over SNMP itself
 * and fires a new-device event for every responder. Once preparation completes, a 500 ms timer
 * polls the started workers until none is active. The timer, the Cancel button and closing the
 * form all end in Cancel, whose work runs only once: it starts a second worker that waits for
 * preparation to finish, stops every worker and then closes the dialog on the UI thread.
 */
using Fenvevo.Core.Services.Messaging;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.GUI;

using Fenvevo.Core.Adaptors.Dns;
using Fenvevo.Core.Adaptors.Snmp;

using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Interfaces;
using SELLELOR.Applications.MainDialog.Controller;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{

    /// <summary>
    /// Expects parameters to be assigned before the form is shown, since the prepare worker reads
    /// it as soon as Shown fires.
    /// </summary>
    public class DiscoveryProgressDlg : Form
    {
        #region Sub-Classes

        /// <summary>
        /// Receives SNMP responses and turns each error-free one into a DISCOVERY_NEW_DEVICE_EVENT,
        /// using only its parameters field as state.
        /// </summary>
        internal class SnmpListen : ISnmpListener
        {
            /// <summary>
            /// Added as the "parameters" property of every event this listener fires, so it stays
            /// null in those events unless assigned.
            /// </summary>
            public DiscoveryParameters parameters;

            public void onSNMPResponse(SnmpData data){
                logger.Debug("Found :"+ data.Target.InetAddress.ToString() +"\n");

                logger.Debug("ip :" + data.Target.InetAddress.ToString() + "\n");
                string ip=data.Target.InetAddress.ToString();
                logger.Debug("Found ip :" + ip + "\n");
                    
                // An SNMP error status of 0 is noError, so only clean responses count as found
                // devices; unlike the range scan, this event always reports LocalNetwork mode and
                // an empty model name.
                if(data.ErrorStatus==0){
                    GlobalEventArgs nevent = new GlobalEventArgs(MainList.DISCOVERY_NEW_DEVICE_EVENT);
                    nevent.GetProperties().Add("parameters",parameters);
                    nevent.GetProperties().Add("mode", DiscoveryMode.LocalNetwork);
                    nevent.GetProperties().Add("ipaddress", ip);
                    nevent.GetProperties().Add("modelname", "");
                    EventManagerFactory.GetEventManager().FireEvent(MainList.DISCOVERY_NEW_DEVICE_EVENT, this, nevent);
                }
            }

            /// <summary>
            /// Only logs the closed request ID; nothing is removed from any list here.
            /// </summary>
            public void onClose(int reqid)
            {
                logger.Debug("Close ReqID " + reqid + "\n");
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Must be set before Shown fires: the prepare worker dereferences it and picks its branch
        /// from Mode. In Auto mode that worker also overwrites LocalMode on this same object.
        /// </summary>
        public DiscoveryParameters parameters;

        readonly ArrayList reqidList=ArrayList.Synchronized(new ArrayList());
        /// <summary>
        /// Set once, inside Cancel under lock(this); the range scan and the prepare completion read
        /// it to stop early.
        /// </summary>
        private bool isCancelled = false;
        private bool isCancelButtonClicked = false;
        /// <summary>
        /// Set once by FormClosed so that the cancel completion does not close a form that is
        /// already closed.
        /// </summary>
        private bool isClosed = false;
        private readonly List<Hashtable> discoveries = new List<Hashtable>();

        /// <summary>
        /// Every DiscoveryWorker the prepare thread started. The list is its own lock because three
        /// threads touch it: the prepare thread adds, the timer on the UI thread polls and clears,
        /// and the cancel worker stops each entry.
        /// </summary>
        readonly List<DiscoveryWorker> discoveriesInProgress = new List<DiscoveryWorker>();
        readonly List<string> submittedAddresses=new List<string>();

        /// <summary>
        /// Tells RemoveMenu to read its second argument as a zero-based item position rather than a
        /// command ID.
        /// </summary>
        const int MF_BYPOSITION = 0x400;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorkerPrepare;
        private System.Windows.Forms.Timer timerPulse;
        [System.Runtime.InteropServices.DllImport("User32")]
        private static extern int RemoveMenu(System.IntPtr hMenu, int nPosition, int wFlags);
        [System.Runtime.InteropServices.DllImport("User32")]
        private static extern System.IntPtr GetSystemMenu(System.IntPtr hWnd, bool bRevert);
        [System.Runtime.InteropServices.DllImport("User32")]
        private static extern int GetMenuItemCount(System.IntPtr hWnd);
        private int foundDeviceCount = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static so the nested SnmpListen can log through it without holding a reference to the
        /// dialog.
        /// </summary>
        internal static readonly ILog logger=LogManager.GetLogger("SELLELOR.log");

        #endregion

        #region Constructor
        public DiscoveryProgressDlg() {
            InitializeComponent();

            // Remove the Close button from the dialog box
            IntPtr hSysMenu = GetSystemMenu(this.Handle, false);
            // Reading Handle just above forces the window handle to be created, so the system menu
            // can be edited here before the form is shown. Position nCnt - 1 is the last item, so
            // whatever item sits last in the system menu is the one removed.
            int nCnt = GetMenuItemCount(hSysMenu);
            RemoveMenu(hSysMenu, nCnt - 1, MF_BYPOSITION);

            // Runs after InitializeComponent so these resource strings replace the Text values
            // that ApplyResources set there.
            LoadStrings();
        }
        #endregion
     
        #region Event Handlers

        /// <summary>
        /// Starting the work in Shown rather than in the constructor means the dialog is already
        /// visible before any interface is enumerated or any host is probed.
        /// </summary>
        private void DiscoveryProgress_Shown(object sender, EventArgs e){
            backgroundWorkerPrepare.RunWorkerAsync(this.Handle);
        }

        private void DiscoveryProgressDlg_FormClosed(object sender, FormClosedEventArgs e){

            // The check and the set happen together under lock(this), so a second FormClosed is
            // ignored. The cancel-button flag is set too, so closing the form counts the same as
            // pressing Cancel.
            lock (this) {
                if (isClosed) return;

                isCancelButtonClicked = true;
                isClosed = true;
            }

            //---------------------------------------------------------------
            // We have been cancelled by the form being closed,
            // so try to cancel the operation, if it's not already
            // in the process of being cancelled.
            //---------------------------------------------------------------
            Cancel();
        }

        private void buttonCancel_Click(object sender, EventArgs e){
            //---------------------------------------------------------------
            // We have been cancelled by the form's Cancel button, 
            // so try to cancel the operation and remember that we were
            // cancelled this way so we can return an appropriate value
            // to the caller.
            //---------------------------------------------------------------
            Cancel();
            // Set after Cancel, which has already disabled the button, so no second click can
            // arrive in between.
            isCancelButtonClicked = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread; nothing here touches controls, only the worker list.
        /// </summary>
        private void backgroundWorkerCancel_DoWork(object sender, DoWorkEventArgs e){
            //---------------------------------------------------------------
            // We're now in the far-off background thread
            //---------------------------------------------------------------

            //---------------------------------------------------------------
            // (Try to) wait until the prepare thread has finished
            //---------------------------------------------------------------
            while (backgroundWorkerPrepare.IsBusy){
                // Polls every 100 ms while the prepare worker may still be starting workers. In
                // range mode that worker checks isCancelled before each address, so this wait
                // covers at most the address being queried when Cancel ran.
                System.Threading.Thread.Sleep(100);
            }

            // When the timer path got here first, the list was already cleared, so no worker is
            // stopped.
            lock(discoveriesInProgress){
                //-----------------------------------------------------------
                // (Try to) mark all discoveries in progress as cancelled
                //-----------------------------------------------------------
                foreach (DiscoveryWorker discovery in discoveriesInProgress) {
                    // The prepare thread has finished adding workers by now, so every worker it
                    // started is in the list and is stopped here.
                    discovery.StopDiscovery();
                }
            }
        }

        /// <summary>
        /// This runs on the UI thread because the cancel worker was started from it. Setting
        /// DialogResult ends ShowDialog and raises FormClosed, which sets isClosed (so the Close
        /// below is skipped) and calls Cancel. Cancel returns at once since isCancelled is already
        /// set. FormClosed is what enables the forms ShowDialog disabled again under Mono, whatever
        /// window is active; a Hide would end ShowDialog without it.
        /// </summary>
        private void backgroundWorkerCancel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            //---------------------------------------------------------------
            // When we get home from cancelling the background work,
            // close the form.
            //---------------------------------------------------------------

            lock(this){
                // Reached after the timer path as well as after a user cancel, so a discovery that
                // finishes on its own also ends ShowDialog with DialogResult.Cancel.
                if (!isClosed) this.DialogResult = DialogResult.Cancel;
            }

            lock(this){
                if (!isClosed) {
                    Close();
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so nothing in here touches controls. At most one mode
        /// branch matches Mode: Auto and LocalNetwork create workers for local interfaces,
        /// ByAddress creates one per supplied host, and ByRange probes every address itself and
        /// creates no workers.
        /// </summary>
        private void backgroundWorkerPrepare_DoWork(object sender, DoWorkEventArgs e){
            //---------------------------------------------------------------
            // We're now in the far-off background thread
            //---------------------------------------------------------------

            if (parameters.Mode == DiscoveryMode.Auto) {
                AdaptorFactory factory = AdaptorFactory.Instance;
                SnmpAdaptor snmp = (SnmpAdaptor)factory.GetAdaptor("Snmp");
                // Auto mode rewrites the shared LocalMode instead of only reading it. With IPv4
                // available it becomes LocalSegment here, and the IPv6 check below then overwrites
                // it with LinkLocal. Example: with both available, the IPv4 pass runs, then the
                // link-local pass, and LocalMode is left as LinkLocal. With neither available the
                // caller's value stays, and Both then matches neither test.
                if(DiscoveryHelper.isIPv4Available)parameters.LocalMode=LocalNetworkMode.LocalSegment;

                if (parameters.LocalMode.Equals(LocalNetworkMode.LocalSegment)) {
                    //---------------------------------------------------------------
                    // Start a local discovery
                    //---------------------------------------------------------------

                    NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface networkinterface in interfaces) {

                        UnicastIPAddressInformationCollection addresses = networkinterface.GetIPProperties().UnicastAddresses;

                        foreach (UnicastIPAddressInformation address in addresses) {
                            if (address.Address.AddressFamily.Equals(AddressFamily.InterNetwork)) {
                                // An address reporting a null mask is skipped, since calling
                                // ToString on the mask would throw.
                                if (address.IPv4Mask != null) {
                                    string sAddr = address.Address.ToString();
                                    string sMask = address.IPv4Mask.ToString();

                                    DiscoveryWorker discovery = new DiscoveryWorker(sAddr, sMask);
                                    // Set to false in the Auto branch only; the LocalNetwork
                                    // branch leaves UnicastFlag at DiscoveryWorker's own default.
                                    discovery.UnicastFlag = false;
                                    discovery.StartNetworkDiscovery(parameters);
                                    lock (discoveriesInProgress) {
                                        discoveriesInProgress.Add(discovery);
                                    }
                                }
                            }
                        }
                    }
                }

                if(DiscoveryHelper.isIPv6Available)parameters.LocalMode=LocalNetworkMode.LinkLocal;
                if (parameters.LocalMode.Equals(LocalNetworkMode.LinkLocal)) {
                    //---------------------------------------------------------------
                    // Start a link-local discovery
                    //---------------------------------------------------------------
                    ArrayList addressesFound = new ArrayList();

                    Hashtable tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff01::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff02::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff05::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff08::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface networkinterface in interfaces) {

                        // GetIPv6Properties throws NetworkInformationException on an interface
                        // without IPv6. The catch keeps one such adapter from ending the loop;
                        // that adapter simply adds no entries.
                        try {
                            if (networkinterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) {
                                // Ethernet interfaces also get the same four groups with a
                                // "%index" zone suffix, e.g. index 4 gives ff02::1%4. With two
                                // Ethernet adapters this yields 4 + 8 = 12 workers.
                                int if_index = networkinterface.GetIPProperties().GetIPv6Properties().Index;

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff01::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff02::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff05::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff08::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);
                            }
                        } catch (Exception exception) {
                            logger.Debug("Local Discovery: IPv6 error : " + exception.ToString());
                        }
                    }
                    foreach (Hashtable address in addressesFound) {
                        string sAddr = (string)address["address"];
                        string sMask = (string)address["mask"];

                        DiscoveryWorker discovery = new DiscoveryWorker(sAddr, sMask);
                        discovery.UnicastFlag = false;

                        discovery.StartNetworkDiscovery(parameters);
                        lock (discoveriesInProgress) {
                            discoveriesInProgress.Add(discovery);
                        }
                    }
                }
                factory.FreeAdaptor(snmp);
            }
            if (parameters.Mode == DiscoveryMode.LocalNetwork) {
                AdaptorFactory factory = AdaptorFactory.Instance;
                SnmpAdaptor snmp = (SnmpAdaptor)factory.GetAdaptor("Snmp");

                // Both matches each test, so LocalNetwork mode with Both runs the IPv4 pass and
                // then the link-local pass; in this branch LocalMode is only read, never changed.
                if (parameters.LocalMode.Equals(LocalNetworkMode.LocalSegment) || parameters.LocalMode.Equals(LocalNetworkMode.Both)) {
                    //---------------------------------------------------------------
                    // Start a local discovery
                    //---------------------------------------------------------------

                    NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface networkinterface in interfaces) {

                        UnicastIPAddressInformationCollection addresses = networkinterface.GetIPProperties().UnicastAddresses;
                        foreach (UnicastIPAddressInformation address in addresses) {
                            if (address.Address.AddressFamily.Equals(AddressFamily.InterNetwork)) {
                                if (address.IPv4Mask != null) {
                                    string sAddr = address.Address.ToString();
                                    string sMask = address.IPv4Mask.ToString();

                                    DiscoveryWorker discovery = new DiscoveryWorker(sAddr, sMask);
                                    discovery.StartNetworkDiscovery(parameters);
                                    lock (discoveriesInProgress) {
                                        discoveriesInProgress.Add(discovery);
                                    }
                                }
                            }
                        }
                    }
                }

                if (parameters.LocalMode.Equals(LocalNetworkMode.LinkLocal) || parameters.LocalMode.Equals(LocalNetworkMode.Both)) {
                    //---------------------------------------------------------------
                    // Start a link-local discovery
                    //---------------------------------------------------------------
                    ArrayList addressesFound = new ArrayList();

                    Hashtable tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff01::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff02::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff05::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    tableParameters = new Hashtable();
                    tableParameters.Add("address", "ff08::1");
                    tableParameters.Add("mask", "0.0.0.0");
                    addressesFound.Add(tableParameters);

                    NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface networkinterface in interfaces) {

                        try {
                            if (networkinterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) {
                                int if_index = networkinterface.GetIPProperties().GetIPv6Properties().Index;

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff01::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff02::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff05::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);

                                tableParameters = new Hashtable();
                                tableParameters.Add("address", "ff08::1%" + if_index);
                                tableParameters.Add("mask", "0.0.0.0");
                                addressesFound.Add(tableParameters);
                            }
                        } catch (Exception exception) {
                            logger.Debug("Local Discovery: IPv6 error : " + exception.ToString());
                        }
                    }
                    foreach (Hashtable address in addressesFound) {
                        string sAddr = (string)address["address"];
                        string sMask = (string)address["mask"];
                        logger.Debug("sAddr =" + sAddr + "\nsMask =" + sMask);
                        DiscoveryWorker discovery = new DiscoveryWorker(sAddr, sMask);

                        discovery.StartNetworkDiscovery(parameters);
                        lock (discoveriesInProgress) {
                            discoveriesInProgress.Add(discovery);
                        }
                    }
                }
                factory.FreeAdaptor(snmp);
            }
            if (parameters.Mode == DiscoveryMode.ByAddress) {
                //-----------------------------------------------------------
                // Start a discovery on every supplied address
                //-----------------------------------------------------------
                foreach (string address in parameters.Addresses) {
                    IPAddress ia;
                    ArrayList hostList = new ArrayList();
                    // A literal address is kept in the form IPAddress prints it. Anything else is
                    // treated as a host name and resolved, so one entry can start several workers,
                    // one per resolved address.
                    if (IPAddress.TryParse(address, out ia)) {
                        hostList.Add(ia.ToString());
                    } else {
                        List<string> hosts=null;
                        if (hosts == null || hosts.Count == 0) hosts = new List<string>(Fenvevo.Core.Adaptors.Dns.Dns.Resolve(address));
                        foreach ( string resolvedAddress in hosts){
                            hostList.Add( resolvedAddress);
                        }
                    }
                    foreach (string sIp in hostList) {
                        DiscoveryWorker discovery = new DiscoveryWorker(sIp, "255.255.255.255");
                        discovery.StartNetworkDiscovery(parameters);
                        lock (discoveriesInProgress) {
                            discoveriesInProgress.Add(discovery);
                        }
                    }
                }
            }
            if (parameters.Mode == DiscoveryMode.ByRange) {
                //-----------------------------------------------------------
                // Start a discovery for every address in every range
                //-----------------------------------------------------------
                logger.Debug("Range");
                AdaptorFactory factory = AdaptorFactory.Instance;
                SnmpAdaptor snmp = (SnmpAdaptor)factory.GetAdaptor("Snmp");
                foreach (IPRange range in parameters.Ranges) {

                    // GetNextIP returns null once the range is exhausted. Because isCancelled is
                    // checked before each address, a Cancel stops the scan after the address in
                    // progress.
                    IPQueue queue = new IPQueue(range.FirstIP, range.LastIP);
                    string sNextIP;
                    while ((sNextIP = queue.GetNextIP()) != null && !isCancelled) {


                        // The target settings are rebuilt for every address; only "address"
                        // differs between iterations.
                        Hashtable tableParameters = new Hashtable();
                        tableParameters.Add("snmp-timeout", parameters.SnmpTimeout);
                        tableParameters.Add("snmp-retry", parameters.SnmpRetries);
                        tableParameters.Add("snmp-readcomm", parameters.ReadCommunity);
                        tableParameters.Add("snmp-writecomm", parameters.WriteCommunity);
                        tableParameters.Add("snmp-version", (int)parameters.SnmpVersion);

                        // The security level follows both flags. Encryption with authentication
                        // gives AUTH_PRIV, and authentication alone gives AUTH_NOPRIV. Every other
                        // combination, including encryption without authentication, gives
                        // NOAUTH_NOPRIV.
                        if (parameters.EncryptionEnabled && parameters.AuthenticationEnabled)
                            tableParameters.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTH_PRIV);
                        else if (parameters.AuthenticationEnabled) tableParameters.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTH_NOPRIV);
                        else tableParameters.Add("snmp-v3-level", SnmpWrapper.SecLevel.NOAUTH_NOPRIV);

                        tableParameters.Add("snmp-v3-usr", parameters.UserName);
                        tableParameters.Add("snmp-v3-pwd", parameters.Password);
                        tableParameters.Add("snmp-v3-priv-pwd", parameters.PrivacyPassword);
                        tableParameters.Add("snmp-v3-hash", parameters.AuthenticationMethod);
                        tableParameters.Add("snmp-v3-encryption", parameters.EncryptionMode);

                        SnmpTarget target = null;
                        // A null adaptor ends DoWork at once; with no adaptor acquired,
                        // FreeAdaptor has nothing to release.
                        if (snmp == null) return;



                        logger.Debug("Next IP: " + sNextIP);
                        logger.Debug("Next IP:" + sNextIP);
                        tableParameters["address"] = sNextIP;
                        try {
                            // Each address is queried in turn on this thread and no
                            // DiscoveryWorker is created. The list therefore stays empty, and the
                            // first timer tick after preparation finds nothing active and closes
                            // the dialog.
                            target = (SnmpTarget)factory.GetTarget("Snmp", tableParameters);

                            DeviceController dc=new DeviceController(snmp,target);
                            string checkdev=dc.SnmpGetGeneralReset();
                            // A non-empty reply to the first query is taken as a live device; only
                            // then are the two model names read, so a silent address costs a
                            // single query.
                            if (checkdev != ""){
                                string modelname=dc.SnmpGetModelname();
                                string basemodelname=dc.SnmpGetBaseModelname();
                                // Unlike the SnmpListen event, this one adds "basemodelname".
                                GlobalEventArgs nevent = new GlobalEventArgs(MainList.DISCOVERY_NEW_DEVICE_EVENT);
                                nevent.GetProperties().Add("parameters", parameters);
                                nevent.GetProperties().Add("mode", parameters.Mode);
                                nevent.GetProperties().Add("ipaddress", sNextIP);
                                nevent.GetProperties().Add("modelname", modelname);
                                nevent.GetProperties().Add("basemodelname", basemodelname);
                                // FireEvent is called on this worker thread, not on the UI thread.
                                EventManagerFactory.GetEventManager().FireEvent(MainList.DISCOVERY_NEW_DEVICE_EVENT, this, nevent);
                            }
                        }catch (Exception){
                        }
                    }
                }
                factory.FreeAdaptor(snmp);
            }
        }

        private void backgroundWorkerPrepare_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            // A cancel during preparation leaves the timer off, since the cancel worker will close
            // the dialog. Otherwise the timer starts polling the workers that were just started.
            if (isCancelled) return;

            logger.Debug("Timer Started\n");
            timerPulse.Enabled = true;
        }
        #endregion

        private void LoadStrings(){
			this.Text = MainList.resmgr.GetString("IDS_DISCOVER_DISCOVERING_DEVICES");
			buttonCancel.Text = MainList.resmgr.GetString("IDS_COMMON_CANCEL");
		}

        /// <summary>
        /// Called on the UI thread from the Cancel button, FormClosed and the timer. The
        /// isCancelled guard lets only the first call through, which also keeps RunWorkerAsync from
        /// being called on a cancel worker that is already busy, where it would throw
        /// InvalidOperationException.
        /// </summary>
        private void Cancel(){
            //---------------------------------------------------------------
            // If we're already cancelling, there's nothing to do, so just return
            //---------------------------------------------------------------
            lock (this) {
                if (isCancelled) return;

                isCancelled = true;
            }

            //---------------------------------------------------------------
            // The background processing must stop now!
            //---------------------------------------------------------------
            logger.Debug("Timer should be stopper\n");
            timerPulse.Enabled = false;
            buttonCancel.Enabled = false;
            this.Text = MainList.resmgr.GetString("IDS_DISCOVER_FINISHING");
            // Repaints right away so the new title shows before control returns to the message
            // loop.
            this.Update();

            //---------------------------------------------------------------
            // Start the far-off background task that cancels the background work.
            // This cancellation task must be in a different thread to the
            // thread that's doing the work, because this thread needs to
            // be responsive while the cancellation is in progress!
            //---------------------------------------------------------------
            backgroundWorkerCancel.RunWorkerAsync();
        }



        private void HandleNewDeviceEvent(object sender, GlobalEventArgs e){
            if ((e != null) && (e.GetProperties() != null)){
            }
        }

        /// <summary>
        /// Driven by the Windows Forms timer, so it runs on the UI thread and can call Cancel
        /// directly.
        /// </summary>
        private void timerPulse_Tick(object sender, EventArgs e) {
            bool anyTaskIsActive = false;
            lock (discoveriesInProgress) {
                // Scans every worker under the list lock; one active worker is enough to wait for
                // another 500 ms tick.
                foreach (DiscoveryWorker task in discoveriesInProgress)if(task.IsDiscoveryActive())anyTaskIsActive=true;
            }

            if (anyTaskIsActive)  logger.Debug("Waiting for discover to finish...");
            if (!anyTaskIsActive) {
                lock(discoveriesInProgress){
                    // Every worker has already finished, so after this clear the cancel worker
                    // started by Cancel finds nothing to stop.
                    discoveriesInProgress.Clear();
                    logger.Debug("should have 0 in discoveriesInProgress = " + discoveriesInProgress.Count);
                }

                Cancel();
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components holds timerPulse, which was created with it, so disposing components also
            // disposes the timer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

       
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscoveryProgressDlg));
            this.labelTop = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.backgroundWorkerCancel = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerPrepare = new System.ComponentModel.BackgroundWorker();
            this.timerPulse = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.Name = "labelTop";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // backgroundWorkerCancel
            // 
            this.backgroundWorkerCancel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCancel_DoWork);
            this.backgroundWorkerCancel.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCancel_RunWorkerCompleted);
            // 
            // backgroundWorkerPrepare
            // 
            this.backgroundWorkerPrepare.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPrepare_DoWork);
            this.backgroundWorkerPrepare.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPrepare_RunWorkerCompleted);
            // 
            // timerPulse
            // 
            this.timerPulse.Interval = 500;
            this.timerPulse.Tick += new System.EventHandler(this.timerPulse_Tick);
            // 
            // DiscoveryProgressDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiscoveryProgressDlg";
            this.Shown += new System.EventHandler(this.DiscoveryProgress_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
