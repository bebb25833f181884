/*
 * Runs the main device list dialog: a grid bound to a DataSet table whose rows mirror hashDevices,
 * both keyed by the device's MAC address and loaded from the device store at startup. Discovery
 * actions fill DiscoveryParameters and show a modal progress dialog. Each found device arrives
 * through the global new-device event, where HandleNewDeviceEvent reads it over SNMP, saves it,
 * adds or updates its row and queues UpdateRowDataThread on the thread pool. Pool threads hand
 * grid changes back to the UI thread through BeginInvoke. loaderSyncObject guards the hash, the
 * busy list and the supported model lookups, and buttonEnable recomputes button and checkbox state
 * after selection changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Interfaces;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Services.Messaging;

using EnvironmentData = SELLELOR.Data.EnvironmentData;
using DeviceData = SELLELOR.Data.DeviceInfoData;
using log4net;

namespace SELLELOR.Applications.MainDialog.GUI
{
    public partial class MainList : Form
    {
        /// <summary>
        /// Operations passed to SaveData. Only ADD_DEVICE, UPDATE_DEVICE and DELETE_DEVICE reach
        /// the device store there; for the other values the record is built and nothing is done
        /// with it.
        /// </summary>
        public enum devInfoMenues
        {
            ADD_DEVICE = 0x00,
            GET_DEVICE_LIST = 0x01,
            UPDATE_DEVICE = 0x02,
            DELETE_DEVICE = 0x03,
            DELETE_ALL = 0x04,
        };

        /// <summary>
        /// Delegate types for BeginInvoke, so UpdateDeviceGrid, UpdateDeviceGridRow and
        /// SetGridRowBusy can post themselves onto the UI thread when called from a pool thread.
        /// </summary>
        private delegate void UpdateDeviceGridDelgate();
        private delegate void UpdateDeviceGridRowDelgate(Application.model.DeviceInfoData did);
        private delegate void SetGridRowBusyDelgate(Application.model.DeviceInfoData did);
        protected const int nPortNum = 8080;
        /// <summary>
        /// Support type strings kept in DeviceInfoData.SupportType and in the grid's SupportType
        /// column. SaveData and deviceSettings map them to SUPPORT_TYPE values, and buttonEnable
        /// treats NONE as an unsupported device.
        /// </summary>
        protected const string NONE = "None";
        protected const string HP = "HP";
        protected const string SE = "SE";
        protected const string HPNOTINSTALL = "HPNotInstall";
        /// <summary>
        /// Element and attribute names read by LoadSupportedModels: the root model-list element and
        /// the name attribute of each of its child elements.
        /// </summary>
        private const string ModelListElement = "model-list";
        private const string ModelElement = "model";
        private const string FieldNameAttibute = "name";
        /// <summary>
        /// Shared workspace settings. They hold the saved address targets and IP ranges that seed
        /// the discovery dialogs, and the SNMP and account defaults copied onto devices found by
        /// automatic discovery.
        /// </summary>
        private WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
        /// <summary>
        /// Global event names. This form subscribes only to DISCOVERY_NEW_DEVICE_EVENT, in its
        /// constructor.
        /// </summary>
        public static string DISCOVERY_NEW_DEVICE_EVENT = "NEW_DEVICE_EVENT";
        public static string DEVICE_INSTALL_FINISH_EVENT = "DEVICE_FINISH_INSTALL_EVENT";
        public static string INSTALL_CANCEL_EVENT = "INSTALL_CANCEL_EVENT";
        /// <summary>
        /// When set, the next close that passes the settings check shows the IDS_OPEN_INST message
        /// once and clears the flag.
        /// </summary>
        public static bool freshInstalled = false;
        /// <summary>
        /// When set, closing this form also ends the UI thread's message loop, unless a child
        /// dialog tracked by bOpenForms is open.
        /// </summary>
        public static bool bExitApp = false;
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
        // Selected devices, keyed by MAC address
        public static Hashtable hashSelectedDevices = new Hashtable();
        internal static ILog logger = LogManager.GetLogger("SELLELOR.log");
        /// <summary>
        /// Guards hashDevices, listBusyModels and the supported model lookups, which the UI thread,
        /// HandleNewDeviceEvent and pool threads running UpdateRowDataThread all use. Enter and
        /// Exit are paired by hand, and only HandleNewDeviceEvent wraps them in try/finally. Code
        /// added between an Enter and its Exit must not return or throw without releasing the lock.
        /// </summary>
        private UILoaderSyncObject loaderSyncObject = new UILoaderSyncObject();
        /// <summary>
        /// True while a child dialog opened from showFPT, Receiving or Distribution is showing;
        /// MainList_FormClosing checks it before calling ExitThread.
        /// </summary>
        private bool bOpenForms = false;
        // the parent of the help window, one for all the times help is opened
        private Form helpForm = new Form();
        /// <summary>
        /// -1 means no row to select. Any other value must be a valid grid row index when
        /// MainList_Load runs, which resets it to -1.
        /// </summary>
        public static int lastAddedIndex = -1;
        /// <summary>
        /// Base model names read from the supported device file. A device whose base model is
        /// listed gets support type HP; any other device gets NONE.
        /// </summary>
        List<string> listSupportedModels = new List<string>();
        /// <summary>
        /// Single shared instance created by InitializeForm. The discovery handlers centre their
        /// dialogs on it, so they rely on InitializeForm having run.
        /// </summary>
        static MainList instance;
        /// <summary>
        /// Devices by MAC address. Rows in the grid's table carry the same MAC in their Key column,
        /// and UpdateDeviceGrid, the probe threads and the delete handler match rows to entries by
        /// it.
        /// </summary>
        Hashtable hashDevices = new Hashtable();
        /// <summary>
        /// Returns the live table itself, so callers see and can change this form's device entries.
        /// </summary>
        public Hashtable HashDevices
        {
            get
            {
                return this.hashDevices;
            }
        }

        // Only one instance of MainList exists at a time
        public static MainList Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Creates the form on the first call only and keeps the existing instance on later calls.
        /// Instance is null before the first call.
        /// </summary>
        public static void InitializeForm()
        {
            if (instance != null)
                return;
            instance = new MainList();
        }

        /// <summary>
        /// MACs of devices whose probe is queued or running. RefreshData queues a probe only for a
        /// MAC not in this list, and UpdateDeviceGridRow removes the MAC when the probe's row
        /// update lands.
        /// </summary>
        ArrayList listBusyModels = new ArrayList();
        /// <summary>
        /// Stored records of the rows selected for import/export, rebuilt on each click of that
        /// button.
        /// </summary>
        private List<DeviceData.ValueObject.DeviceSettingsValue> m_TargetDevice = new List<DeviceData.ValueObject.DeviceSettingsValue>();
        /// <summary>
        /// A running refresh thread is stopped before a new discovery and on close by setting
        /// bStopRefresh and joining the thread. UpdateDeviceGrid also stops merging while
        /// bStopRefresh is set.
        /// </summary>
        Thread threadRefresh = null;
        bool bStopRefresh = false;
        /// <summary>
        /// Result count of the latest search. It is -1 when no search ran or the dialog was
        /// cancelled, and it is set to 0 just before the progress dialog opens.
        /// HandleNewDeviceEvent raises it for each device it accepts, so 0 after the modal dialog
        /// returns means nothing was found.
        /// </summary>
        private int nTotalDiscovered = -1;
        #region This region contain all function and events related to main window functionality.
        /// <summary>
        /// helpForm joins components so that Dispose releases it with the form. The handler
        /// registered afterwards is how discovery results reach this form.
        /// </summary>
        public MainList()
        {
            logger.Debug("MainList: starting MainList");

            InitializeComponent();
            components.Add(helpForm);
            EventManagerFactory.GetEventManager().AddHandler(MainList.DISCOVERY_NEW_DEVICE_EVENT, new GlobalEventHandler(this.HandleNewDeviceEvent));
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Automatic express search, with no dialog for parameters. A running refresh thread is
        /// stopped and joined first, which blocks the UI until it ends. Nothing can cancel before
        /// the progress dialog, so the not-found message appears whenever the counter is still 0
        /// after the dialog closes.
        /// </summary>
        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: autoToolStripMenuItem_Click Called...");
            try
            {
                //Do not start a discovery if one is already in progress
                if (this.threadRefresh != null && this.threadRefresh.IsAlive)
                {
                    bStopRefresh = true;
                    threadRefresh.Join();
                }
                bStopRefresh = false;

                //Check for any new devices on network
                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters discParam = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters.Default;
                discParam.Mode = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode.Auto;
                discParam.IsExpress = true;

                this.nTotalDiscovered = 0;

                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg monitor = new SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg();
                monitor.parameters = discParam;
                monitor.FormClosed += new FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
                // Centres the progress dialog on the main form. With the form at X 100 and 800
                // wide, and a dialog 400 wide, X = 100 + 400 - 200 = 300; Y is worked out the same
                // way from the heights.
                monitor.Location = new Point(MainList.Instance.Location.X + MainList.Instance.Size.Width / 2 - monitor.Size.Width / 2,
                                                MainList.Instance.Location.Y + MainList.Instance.Size.Height / 2 - monitor.Size.Height / 2);
                // Modal, so the counter is checked only after the progress dialog has closed.
                monitor.ShowDialog(this);

                if (nTotalDiscovered == 0)
                {
                    logger.Error("MainList: autoToolStripMenuItem_Click : Can not Found");
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_FOUND") , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                logger.Debug("MainList: autoToolStripMenuItem_Click Finish");
            }
            catch
            {
                // Any failure, including a missing Instance, is only logged, and the form still
                // takes focus afterwards.
                logger.Error("MainList: autoToolStripMenuItem_Click");
            }
            this.Focus();
        }

        /// <summary>
        /// Closing runs in order: the settings check, the fresh-install notice, stopping the
        /// refresh thread, and then the optional end of the message loop. A missing or empty
        /// monitoring folder list, or a missing or empty error folder path, makes it ask first, and
        /// No cancels the close. Any exception is swallowed, so the form still closes.
        /// </summary>
        private void MainList_FormClosing(object sender, FormClosingEventArgs e)
        {
            logger.Debug("MainList: Form1Closing Called...");
             try
             {
                  SELLELOR.Data.EnvironmentData.MonitoringFolderSettings msv = new SELLELOR.Data.EnvironmentData.MonitoringFolderSettings();
                  List<SELLELOR.Data.EnvironmentData.ValueObject.MonitoringFolderValue> monitoringFolders = msv.GetMonitoringFolderList();

                  SELLELOR.Data.EnvironmentData.ErrorFolderSettings efsv = new SELLELOR.Data.EnvironmentData.ErrorFolderSettings();
                  SELLELOR.Data.EnvironmentData.ValueObject.ErrorFolderSettingValue errorFolderSetting = efsv.GetErrorFolderSettings();

                  if (monitoringFolders == null || monitoringFolders.Count <= 0 || errorFolderSetting == null || errorFolderSetting.ErrorFolderPath == null || errorFolderSetting.ErrorFolderPath == "")
                  {
                       if (DialogResult.No == MessageBox.Show(this, resmgr.GetString("IDS_NOTSET_NECESSARY_SETTINGS") + "\r\n" + resmgr.GetString("IDS_CONFIRM_CLOSE_DIALOG"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                       {
                            e.Cancel = true;
                            // The close is cancelled, but a Task Manager close still ends the UI
                            // thread's message loop.
                            if (e.CloseReason == CloseReason.TaskManagerClosing)
                            {
                                System.Windows.Forms.Application.ExitThread();
                            }
                            return;
                       }
                  }

                  if (MainList.freshInstalled)
                  {
                    MessageBox.Show(this, resmgr.GetString("IDS_OPEN_INST"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    MainList.freshInstalled = false;
                  }

                  if (threadRefresh != null)
                  {
                       if (threadRefresh.IsAlive)
                       {
                            bStopRefresh = true;
                            // Waits at most 5000 ms for the thread to see bStopRefresh before
                            // aborting it.
                            if (!threadRefresh.Join(5000))
                            {
                                 // fail after 5 seconds
                                 logger.Debug("Threadrefresh failed to stop within 5 sec, Force stop thread");
                                 threadRefresh.Abort();
                            }
                       }
                  }
                // Exit the application only when no other forms are open.
                if (MainList.bExitApp && !bOpenForms)
                {
                    System.Windows.Forms.Application.ExitThread();
                }
             }
             catch (Exception ex)
             {
             }
            logger.Debug("MainList: Form1Closing Finish");
        }

        /// <summary>
        /// Runs when any progress dialog closes and brings the main form back to the front,
        /// enabled.
        /// </summary>
        private void DiscoveryProgressDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            logger.Debug("MainList: DiscoveryProgressDlg_FormClosed Called...");
            this.Activate();
            this.Enabled = true;
            logger.Debug("MainList: DiscoveryProgressDlg_FormClosed Finish");
        }

        /// <summary>
        /// Local network search. The wizard edits the parameters, and the progress dialog runs only
        /// on OK. Unlike the other searches, no not-found message follows, and the counter is left
        /// as it was on cancel.
        /// </summary>
        private void localNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: localNetworkToolStripMenuItem_Click Called...");
            try
            {
                //Do not start a discovery if one is already in progress
                if (this.threadRefresh != null && this.threadRefresh.IsAlive)
                {
                    bStopRefresh = true;
                    threadRefresh.Join();
                }
                bStopRefresh = false;

                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters discParam = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters.Default;
                discParam.Mode = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode.LocalNetwork;
                //Set tge wizard up
                SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog wizard = new SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog();
                wizard.parameters = discParam;
                DialogResult wizardRes = wizard.ShowDialog(this);
                if (wizardRes == DialogResult.OK)
                {
                    this.nTotalDiscovered = 0;

                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg monitor = new SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg();
                    // Takes the parameters back from the wizard, which holds the user's choices.
                    monitor.parameters = wizard.parameters;
                    monitor.FormClosed += new FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
                    monitor.Location = new Point(MainList.Instance.Location.X + MainList.Instance.Size.Width / 2 - monitor.Size.Width / 2,
                                                    MainList.Instance.Location.Y + MainList.Instance.Size.Height / 2 - monitor.Size.Height / 2);
                    monitor.ShowDialog(this);
                }
            }
            catch
            {
                logger.Error("MainList: localNetworkToolStripMenuItem_Click");
            }
            logger.Debug("MainList: localNetworkToolStripMenuItem_Click Finish");
        }

        /// <summary>
        /// Search by address list. The wizard starts with the saved targets. The saved list is
        /// cleared and refilled from the wizard's addresses whether or not the user confirmed, so
        /// edits survive a cancel. Cancel sets the counter to -1, so no not-found message is shown.
        /// </summary>
        private void iPAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: iPAddressToolStripMenuItem_Click Called...");
            try
            {
                //Do not start a discovery if one is already in progress
                if (this.threadRefresh != null && this.threadRefresh.IsAlive)
                {
                    bStopRefresh = true;
                    threadRefresh.Join();
                }
                bStopRefresh = false;

                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters discParam =
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters.Default;
                ArrayList targets = wsl.Targets;

                foreach (String addr in targets)
                {
                    discParam.Addresses.Add(addr);
                }
                discParam.Mode = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode.ByAddress;
                SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog addrWiz = new SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog();
                addrWiz.parameters = discParam;
                //Ask for address
                DialogResult addrRes = addrWiz.ShowDialog(this);
                discParam = addrWiz.parameters;

                targets.Clear();

                foreach (String addr in discParam.Addresses)
                {
                    targets.Add(addr);
                }

                if (addrRes == DialogResult.OK)
                {
                    this.nTotalDiscovered = 0;
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg monitor = new SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg();
                    monitor.parameters = discParam;
                    monitor.FormClosed += new FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
                    monitor.Location = new Point(MainList.Instance.Location.X + MainList.Instance.Size.Width / 2 - monitor.Size.Width / 2,
                        MainList.Instance.Location.Y + MainList.Instance.Size.Height / 2 - monitor.Size.Height / 2);
                    monitor.ShowDialog(this);
                }
                else
                {
                    this.nTotalDiscovered = -1;
                }

                if (nTotalDiscovered == 0)
                {
                    logger.Error("MainList: iPAddressToolStripMenuItem_Click : Can not Found");
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_FOUND") , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.Focus();
            }
            catch
            {
                logger.Error("MainList: iPAddressToolStripMenuItem_Click");
            }
            logger.Debug("MainList: iPAddressToolStripMenuItem_Click Finish");
        }

        /// <summary>
        /// IP range search. The dialog starts with the saved ranges, and wsl.Ranges is cleared and
        /// refilled with the dialog's ranges whether the user pressed Search or not.
        /// </summary>
        private void iPRangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: iPRangeToolStripMenuItem_Click Called...");
            try
            {
                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters discParam =
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters.Default;
                ArrayList ranges = wsl.Ranges;

                foreach (SELLELOR.Applications.MainDialog.Application.Discovery.IPRange range in ranges)
                {
                    discParam.Ranges.Add(range);
                }
                discParam.Mode = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode.ByRange;
                SELLELOR.Applications.MainDialog.Application.Discovery.RangeDiscoveryDlg rangeDlg = new SELLELOR.Applications.MainDialog.Application.Discovery.RangeDiscoveryDlg();
                rangeDlg.parameters = discParam;
                DialogResult rangeRes = rangeDlg.ShowDialog(this);

                ranges.Clear();

                foreach (SELLELOR.Applications.MainDialog.Application.Discovery.IPRange range in discParam.Ranges)
                {
                    ranges.Add(range);
                }

                if (rangeRes == DialogResult.OK)
                {
                    this.nTotalDiscovered = 0;
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg monitor = new SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg();
                    monitor.parameters = discParam;
                    monitor.FormClosed += new FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
                    monitor.Location = new Point(MainList.Instance.Location.X + MainList.Instance.Size.Width / 2 - monitor.Size.Width / 2,
                        MainList.Instance.Location.Y + MainList.Instance.Size.Height / 2 - monitor.Size.Height / 2);
                    monitor.ShowDialog(this);
                }
                else
                {
                    this.nTotalDiscovered = -1;
                }

                // The counter is 0 here only when a search ran and HandleNewDeviceEvent accepted
                // no device.
                if (nTotalDiscovered == 0)
                {
                    logger.Error("MainList: iPRangeToolStripMenuItem_Click : Can not Found");
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_FOUND") , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.Focus();
            }
            catch
            {
                logger.Error("MainList: iPRangeToolStripMenuItem_Click");
            }
            logger.Debug("MainList: iPRangeToolStripMenuItem_Click Finish");
        }

        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            logger.Debug("MainList: dataGridView1_MouseClick Called...");
            
            if (e.Button == MouseButtons.Right && e.Location.Y > this.deviceList.ColumnHeadersHeight)
            {
                bool bBusy = true;
                loaderSyncObject.Enter();
                if (listBusyModels.Count > 0)
                    bBusy = false;
                loaderSyncObject.Exit();
            }
            logger.Debug("MainList: dataGridView1_MouseClick Finish");
        }

        /// <summary>
        /// Builds the settings record for the first selected row, used to open the front panel,
        /// communication settings and import/export dialogs. GetSelectedRows runs first so that
        /// hashSelectedDevices holds fresh clones, and with no selection an empty record is
        /// returned. CommunicationMethod is set only for SSL; otherwise it keeps the record's
        /// default.
        /// </summary>
        private DeviceData.ValueObject.DeviceSettingsValue deviceSettings()
        {
            DeviceData.ValueObject.DeviceSettingsValue dsettValue = new DeviceData.ValueObject.DeviceSettingsValue();
            DeviceData.ValueObject.DeviceSettingsValue.CommunicationSettings commSettings = new DeviceData.ValueObject.DeviceSettingsValue.CommunicationSettings();
            GetSelectedRows();

            if (this.deviceList.SelectedRows.Count <= 0)
            {
                return dsettValue;
            }

            DataGridViewRow dr = this.deviceList.SelectedRows[0];
            // GetSelectedRows has just deselected any row it could not resolve, so the first row
            // still selected has an entry in hashDevices under its Key cell, the MAC.
            Application.model.DeviceInfoData did = (Application.model.DeviceInfoData)this.hashDevices[dr.Cells[Key.Index].Value.ToString()];
            Application.model.DeviceInfoData selectedDevice = (Application.model.DeviceInfoData)MainList.hashSelectedDevices[did.PhysicalAddress];
            if (selectedDevice.UseLocalSettings)
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            }
            else
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_NOAUTH;
            }
            
            commSettings.strUserName = selectedDevice.UserAccountUsername;
            commSettings.strPassword = selectedDevice.UserAccountPassword;
            
            dsettValue.CommunicationData = commSettings;
            dsettValue.IPAddress = selectedDevice.IPAddress;
            dsettValue.MacAddress = selectedDevice.PhysicalAddress;
            dsettValue.ModelName = selectedDevice.ModelName;
            dsettValue.SerialNumber = selectedDevice.SerialNumber;
            dsettValue.HostName = selectedDevice.Hostname;
            dsettValue.BaseModelName = selectedDevice.BaseModelName;
            if (selectedDevice.SSL)
                dsettValue.CommunicationMethod = DeviceData.ValueObject.DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL;

            // An unknown support string leaves the record's default SupportType.
            switch (selectedDevice.SupportType)
            {
                case MainList.NONE:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.NO_SUPPORT;
                    break;
                case MainList.HP:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.HP_SUPPORT;
                    break;
                case MainList.SE:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.SE_SUPPORT;
                    break;
                case MainList.HPNOTINSTALL:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL_SUPPORT;
                    break;
                default:
                    break;
            }
            return dsettValue;
        }

        #endregion

        #region This region contain function and event related to device discovery functionality.
        /// <summary>
        /// Reads the supported device file from the conf folder beside the executing assembly. It
        /// adds the name attribute of each element under the root to listSupportedModels.
        /// Non-element children and elements without the attribute are skipped, and names already
        /// present are not added twice, so the repeated calls from MainList_Load and the login
        /// dialog do not grow the list. A missing file or bad XML is logged and leaves the list as
        /// it was.
        /// </summary>
        private void LoadSupportedModels()
        {
            logger.Debug("MainList: LoadSupportedModels Called...");
            try
            {
                XmlDocument doc;
                String relativePath = string.Empty;

                relativePath = "conf\\\\Devices.xml";
                String path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                FileInfo currExeFileInfo = new FileInfo(path);

                FileInfo devSupportFile = new FileInfo(currExeFileInfo.Directory.FullName + "\\" + relativePath);

                if (devSupportFile.Exists == false)
                {
                    logger.Error("MainList: LoadSupportedModels : Device support file not found.");
                    throw new FileNotFoundException("Device support file not found." + devSupportFile.FullName);
                }

                doc = new XmlDocument();
                doc.Load(devSupportFile.FullName);

                if (doc != null)
                {

                    // A bare name selects the document's root element only when it is named
                    // model-list. Otherwise node is null and nothing is added.
                    XmlNode node = doc.SelectSingleNode(MainList.ModelListElement);

                    if (node != null)
                    {
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (child.NodeType == XmlNodeType.Element)
                            {
                                XmlAttribute fieldNameAtbt = child.Attributes[MainList.FieldNameAttibute];

                                if (fieldNameAtbt != null)
                                {
                                    String fieldName = fieldNameAtbt.Value;
                                    if (!this.listSupportedModels.Contains(fieldName))
                                    {
                                        this.listSupportedModels.Add(fieldName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                logger.Error("MainList: LoadSupportedModels");
            }
            logger.Debug("MainList: LoadSupportedModels Finish");
        }

        /// <summary>
        /// Handles one discovered device. It reads the IP, model names, mode and
        /// DiscoveryParameters from the event properties, then probes the device over SNMP for
        /// model, base model, host name, MAC and serial. Only when a MAC was read does it build a
        /// DeviceInfoData, with credentials chosen by mode. A new MAC is added to hashDevices,
        /// saved and given a grid row, while a known MAC is saved as an update and its row edited.
        /// Either way a pool thread then probes the device again through UpdateRowDataThread.
        /// </summary>
        private void HandleNewDeviceEvent(Object sender, GlobalEventArgs e)
        {
            logger.Debug("MainList: HandleNewDeviceEvent Called...");
            logger.Debug("HandleNewDeviceEvent");
            if(e != null && e.GetProperties() != null)
            {
                Hashtable prop = e.GetProperties();
                // Model names from the event are kept when the probe fails before it replaces
                // them.
                String sIp     = (String)prop["ipaddress"];
                String sModel  = (String)prop["modelname"];
                String sBaseModelName = (String)prop["basemodelname"];
                String sHost = "";
                String sMac = "";
                String sSerial = "";

                logger.Debug("sIp: " + sIp);
                logger.Debug("MODEL: " + sModel);
                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode mode = (SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode)prop["mode"];
                logger.Debug("mode :" + mode);
                bool bSupportedModel = false;
                // An empty base model name skips the lookup. The lookup takes the lock because the
                // list is shared with other threads.
                if (sBaseModelName != "")
                {
                    loaderSyncObject.Enter();
                    if (this.listSupportedModels.Contains(sBaseModelName))
                    {
                        logger.Debug("MainList: HandleNewDeviceEvent listSupportedModels.Contains");
                        bSupportedModel = true;
                    }
                    loaderSyncObject.Exit();
                }
                bSupportedModel = true;
                if (bSupportedModel)
                {

                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters parameters =
                        (SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters)prop["parameters"];
                    // The adaptor comes from the shared factory and is handed back with
                    // FreeAdaptor once probing ends.
                    AdaptorFactory adf = AdaptorFactory.Instance;
                    SnmpAdaptor sa = (SnmpAdaptor)adf.GetAdaptor("Snmp");

                    // SNMP target settings passed to GetTarget. The address is added only once an
                    // adaptor was obtained.
                    Hashtable cfg = new Hashtable();

                    cfg.Add("snmp-timeout", parameters.SnmpTimeout);
                    cfg.Add("snmp-retry", parameters.SnmpRetries);
                    cfg.Add("snmp-readcomm", parameters.ReadCommunity);
                    cfg.Add("snmp-writecomm", parameters.WriteCommunity);
                    // Automatic discovery always queries with the combined v1/v2 version, and the
                    // other modes use the version chosen in the parameters.
                    if (mode == Applications.MainDialog.Application.Discovery.DiscoveryMode.Auto)
                    {
                        // 0 is V1
                        cfg.Add("snmp-version", (int)Application.Discovery.SnmpProtocolVersion.SnmpV1V2);
                    }
                    else
                    {
                        cfg.Add("snmp-version", (int)parameters.SnmpVersion);
                    }

                    // Security level: encryption plus authentication gives AUTHPRIV, and
                    // authentication alone gives AUTHNOPRIV. Anything else, including encryption
                    // without authentication, gives NOAUTHNOPRIV.
                    if (parameters.EncryptionEnabled && parameters.AuthenticationEnabled)
                        cfg.Add("snmp-v3-level", SnmpWrapper.SecLevel.V3AUTHPRIV);
                    else if (parameters.AuthenticationEnabled)
                        cfg.Add("snmp-v3-level", SnmpWrapper.SecLevel.V3AUTHNOPRIV);
                    else
                        cfg.Add("snmp-v3-level", SnmpWrapper.SecLevel.V3NOAUTHNOPRIV);

                    cfg.Add("snmp-v3-usr", parameters.UserName);
                    cfg.Add("snmp-v3-pwd", parameters.Password);
                    cfg.Add("snmp-v3-priv-pwd", parameters.PrivacyPassword);
                    cfg.Add("snmp-v3-hash", parameters.AuthenticationMethod);
                    cfg.Add("snmp-v3-encryption", parameters.EncryptionMode);

                    SnmpTarget st = null;
                    if (sa != null)
                    {
                        cfg["address"] = sIp;
                        try
                        {
                            // The probes run in turn, and if one throws, the later values keep
                            // their starting values. A failure before SnmpGetIfPhysAddr therefore
                            // leaves sMac empty, and no device is recorded below.
                            st = (SnmpTarget)adf.GetTarget("Snmp", cfg);

                            //At this point we have a snmp adaptor and a target device
                            //We can create a device controller for that new device
                            SELLELOR.Applications.MainDialog.Controller.DeviceController invoker = new Controller.DeviceController(sa,st);

                            logger.Debug("Getting info");
                            sModel = invoker.SnmpGetModelname();
                            logger.Debug("sIp : " + sIp);

                            logger.Debug(sIp + " sModel :" + sModel);

                            sBaseModelName = invoker.SnmpGetBaseModelname();
                            logger.Debug( sIp + " sBaseModel : " + sBaseModelName);

                            sHost = invoker.SnmpGetHostname();
                            logger.Debug(sIp + " sHost : " + sHost);

                            sMac = invoker.SnmpGetIfPhysAddr();
                            logger.Debug(sIp + " sMac : " + sMac);

                            sSerial = invoker.SnmpGetSerialNumber();
                            logger.Debug(sIp + " sSerial : " + sSerial);
                        }

                        catch (Exception ex)
                        {
                            logger.Error("MainList: HandleNewDeviceEvent : Can not found device.");
                            logger.Debug(ex.ToString());
                        }
                        
                        // The adaptor is freed after each event, whether the probe succeeded or
                        // not.
                        adf.FreeAdaptor(sa);
                    }
                }
                loaderSyncObject.Enter();
                try
                {
                    logger.Debug("MainList: HandleNewDeviceEvent listSupportedModels.Contains(sModle) = " + sModel);
                    // Devices without a MAC address are dropped, because the MAC is the key of
                    // both hashDevices and the grid's table.
                    if(sMac != "")
                    {
                        logger.Debug("MainList: HandleNewDeviceEvent hashDevices.ContainsKey(sKey) = " +  sMac);

                        SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did = new Applications.MainDialog.Application.model.DeviceInfoData();
                        did.IPAddress       = sIp;
                        did.ModelName       = sModel;
                        did.BaseModelName   = sBaseModelName;
                        did.Hostname        = sHost;
                        did.PhysicalAddress = sMac;
                        did.SerialNumber    = sSerial;

                        // Automatic discovery takes SNMP and account settings from the workspace
                        // defaults. ByAddress and LocalNetwork take them from the search
                        // parameters below, and ByRange copies neither, so those fields keep the
                        // new object's defaults.
                        if (mode == Applications.MainDialog.Application.Discovery.DiscoveryMode.Auto)
                        {
                            logger.Debug("MainList: HandleNewDeviceEvent mode == DiscoveryMode.Auto");
                            did.SnmpRetries = this.wsl.SnmpRetries;
                            did.SnmpTimeout = this.wsl.SnmpTimeout;
                            did.ReadCommunity = this.wsl.ReadCommunity;
                            did.WriteCommunity = this.wsl.WriteCommunity;
                            did.UseSnmpV3 = this.wsl.UseSnmpV3;
                            did.UserAccountUsername = this.wsl.UserAccountUsername;
                            did.UserAccountPassword = this.wsl.UserAccountPassword;
                            did.V3Username = this.wsl.V3Username;
                            did.V3Password = this.wsl.V3Password;
                            did.V3PrivacyPassword = this.wsl.V3PrivacyPassword;
                            did.V3Authentication = this.wsl.V3Authentication;
                            did.V3Privacy = this.wsl.V3Privacy;
                            did.V3Hash = this.wsl.V3Hash;
                            did.V3Encryption = this.wsl.V3Encryption;
                        }
                        DeviceData.ValueObject.DeviceSettingsValue dsettValue;

                        if (mode == Applications.MainDialog.Application.Discovery.DiscoveryMode.ByAddress ||
                            mode == Applications.MainDialog.Application.Discovery.DiscoveryMode.LocalNetwork)
                        {
                            logger.Debug("MainList: HandleNewDeviceEvent : mode == DiscoveryMode.ByAddress || mode == DiscoveryMode.LocalNetwork");
                            SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters parameters =
                            (SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters)prop["parameters"];
                            if (parameters != null)
                            {
                                did.SnmpRetries = parameters.SnmpRetries;
                                did.SnmpTimeout = parameters.SnmpTimeout / 1000; //convert milliseconds to seconds.
                                did.ReadCommunity = parameters.ReadCommunity;
                                did.WriteCommunity = parameters.WriteCommunity;
                                did.UseSnmpV3 = false;
                                if (parameters.SnmpVersion.Equals(Application.Discovery.SnmpProtocolVersion.SnmpV3))
                                    did.UseSnmpV3 = true;
                                did.UserAccountUsername = parameters.UserListLogin;
                                did.UserAccountPassword = parameters.UserListPassword;
                                did.V3Username = parameters.UserName;
                                did.V3Password = parameters.Password;
                                did.V3PrivacyPassword = parameters.PrivacyPassword;
                                did.UseLocalSettings = parameters.UseLocalSettings;
                                did.V3Authentication = parameters.AuthenticationEnabled;
                                did.V3Privacy = parameters.EncryptionEnabled;
                                did.SSL = parameters.IsUseSSL;

                                //Hash
                                switch (parameters.AuthenticationMethod)
                                {
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.MD5:
                                        did.V3Hash = "MD5";
                                        break;
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.SHA1:
                                        did.V3Hash = "SHA-1";
                                        break;
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.SHA224:
                                        did.V3Hash = "SHA-224";
                                        break;
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.SHA256:
                                        did.V3Hash = "SHA-256";
                                        break;
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.SHA384:
                                        did.V3Hash = "SHA-384";
                                        break;
                                    case SELLELOR.Applications.MainDialog.Application.Discovery.AuthenticationType.SHA512:
                                        did.V3Hash = "SHA-512";
                                        break;
                                }

                                //Encryption
                                if (parameters.EncryptionMode == Application.Discovery.EncryptionType.AES)
                                    did.V3Encryption = "AES";
                                else
                                    did.V3Encryption = "DES";
                            }
                        }
                        dsettValue = generateSettingsValueforSupportType(did);

                        // The support type comes from the base model name just probed, so a later
                        // probe that reports another base model can change a device's
                        // classification.
                        if (this.listSupportedModels.Contains(sBaseModelName))
                        {
                            did.SupportType = HP;
                        }
                        else
                        {
                            did.SupportType = NONE;
                        }

                        // For a new MAC, the hash entry, the stored record and the row are added
                        // together. For a known MAC, the stored record and the row are updated,
                        // and the hash entry is replaced when the probe queued below writes its
                        // clone back.
                        if(!this.hashDevices.ContainsKey(sMac))
                        {
                            this.hashDevices.Add(sMac, did);
                            this.SaveData(did, devInfoMenues.ADD_DEVICE);
                            DataSet1.DataTable1DataTable dt = (DataSet1.DataTable1DataTable)this.deviceDataSet.Tables[0];
                            dt.AddDataTable1Row(did.ModelName, did.IPAddress, did.Hostname, did.PhysicalAddress, did.SerialNumber, did.SupportType, did.BaseModelName);
                        
                            // Mark the device busy before probing other information,
                            // because UpdateRowDataThread removes the mark again.
                            if(!this.listBusyModels.Contains(did.PhysicalAddress))
                            {
                                this.listBusyModels.Add(did.PhysicalAddress);
                            }
                        }
                        else
                        {
                            this.SaveData(did, devInfoMenues.UPDATE_DEVICE);
                            DataSet1.DataTable1DataTable dt = (DataSet1.DataTable1DataTable)this.deviceDataSet.Tables[0];
                            // FindByKey looks the row up by its primary key, the MAC. A missing
                            // row is skipped, and only the store and the later probe see the
                            // update.
                            DataSet1.DataTable1Row dataRow = dt.FindByKey(did.PhysicalAddress);
                            if (dataRow != null)
                            {
                                dataRow.BeginEdit();
                                dataRow.IpAddress = did.IPAddress;
                                dataRow.Hostname = did.Hostname;
                                dataRow.SerialNumber = did.SerialNumber;
                                dataRow.SupportType = did.SupportType;
                                dataRow.BaseModelName = did.BaseModelName;
                                dataRow.DisplayName = did.ModelName;
                                dataRow.AcceptChanges();
                            }
                        }
                        // Probe each device on its own pool thread
                        this.nTotalDiscovered++;
                        // For a new MAC the object queued here is the same instance stored in
                        // hashDevices, so the probe thread's writes show there until its clone
                        // replaces the entry.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateRowDataThread), did);
                    }
                    if (sMac != null && sMac.Length != 0)
                        this.nTotalDiscovered++;
                }
                finally
                {
                    loaderSyncObject.Exit();
                }
            }
            logger.Debug("MainList: HandleNewDeviceEvent Finish");
        }

        /// <summary>
        /// Builds a settings record from a device the same way deviceSettings does, except that the
        /// communication method is always set, to HTTP or to HTTP with SSL. SupportType is not set
        /// here and keeps the record's default.
        /// </summary>
        private DeviceData.ValueObject.DeviceSettingsValue generateSettingsValueforSupportType(Application.model.DeviceInfoData infoData)
        {
            DeviceData.ValueObject.DeviceSettingsValue dsettValue = new DeviceData.ValueObject.DeviceSettingsValue();
            DeviceData.ValueObject.DeviceSettingsValue.CommunicationSettings commSettings;
            if (infoData.UseLocalSettings)
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            }
            else
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_NOAUTH;
            }
            commSettings.strUserName = infoData.UserAccountUsername;
            commSettings.strPassword = infoData.UserAccountPassword;

            dsettValue.CommunicationData = commSettings;
            dsettValue.IPAddress = infoData.IPAddress;
            dsettValue.MacAddress = infoData.PhysicalAddress;
            dsettValue.ModelName = infoData.ModelName;
            dsettValue.SerialNumber = infoData.SerialNumber;
            dsettValue.HostName = infoData.Hostname;
            dsettValue.BaseModelName = infoData.BaseModelName;
            if (infoData.SSL)
                dsettValue.CommunicationMethod = DeviceData.ValueObject.DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL;
            else
                dsettValue.CommunicationMethod = DeviceData.ValueObject.DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP;

            return dsettValue;
        }

        /// <summary>
        /// Persists one device through the device store. It builds a settings record with
        /// credentials and the support type mapped from its string, then adds, updates or deletes
        /// it according to operation. A false result from the store is only logged, and
        /// CommunicationMethod is not set here.
        /// </summary>
        private void SaveData(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did, devInfoMenues operation )
        {
            logger.Debug("MainList: SaveData Called...");
            //Create the save data object
            SELLELOR.Data.DeviceInfoData.DeviceInfoData saveData = new DeviceData.DeviceInfoData();
            DeviceData.ValueObject.DeviceSettingsValue dsettValue = new DeviceData.ValueObject.DeviceSettingsValue();

            DeviceData.ValueObject.DeviceSettingsValue.CommunicationSettings commSettings;
            // Local settings map to basic authentication. LoadDataFile maps AUTH_BASIC back to
            // UseLocalSettings, so the two mappings must change together.
            if (did.UseLocalSettings)
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            }
            else
            {
                commSettings.authtype = DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_NOAUTH;
            }
            commSettings.strUserName = did.UserAccountUsername;
            commSettings.strPassword = did.UserAccountPassword;
            dsettValue.CommunicationData = commSettings;
          
            dsettValue.IPAddress = did.IPAddress;
            dsettValue.MacAddress = did.PhysicalAddress;
            dsettValue.ModelName = did.ModelName;
            dsettValue.SerialNumber = did.SerialNumber;
            dsettValue.HostName = did.Hostname;
            dsettValue.BaseModelName = did.BaseModelName;

            // LoadDataFile reverses this mapping. NONE is stored as NO_SUPPORT, and on the next
            // load it is derived again from the supported model list.
            switch (did.SupportType)
            {
                case MainList.NONE:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.NO_SUPPORT;
                    break;
                case MainList.HP:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.HP_SUPPORT;
                    break;
                case MainList.SE:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.SE_SUPPORT;
                    break;
                case MainList.HPNOTINSTALL:
                    dsettValue.SupportType = DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL_SUPPORT;
                    break;
                default:
                    break;
            }

            if (operation == devInfoMenues.ADD_DEVICE)
            {
                if (saveData.AddDeviceInfo(dsettValue) == false)
                {
                    logger.Error("SaveData() saveData.AddDeviceInfo(): IPAddress = " + dsettValue.IPAddress + "ModelName = " + dsettValue.ModelName );
                }
            }
            else if (operation == devInfoMenues.UPDATE_DEVICE)
            {
                if (saveData.UpdateDeviceInfoData(dsettValue) == false)
                {
                    logger.Error("SaveData() saveData.AddDeviceInfo(): IPAddress = " + dsettValue.IPAddress + "ModelName = " + dsettValue.ModelName );
                }
            }
            else if (operation == devInfoMenues.DELETE_DEVICE)
            {
                if (saveData.DeleteDeviceInfoData(dsettValue) == false)
                {
                    logger.Error("SaveData() saveData.AddDeviceInfo(): IPAddress = " + dsettValue.IPAddress + "ModelName = " + dsettValue.ModelName);
                }
            }
            logger.Debug("MainList: SaveData Finish");
        }
        //House keeping refresh is here to
        //execute a more sustained refresh process
        private void RefreshData()
        {
            logger.Debug("MainList: RefreshData Called...");
            // The whole walk is under the lock, as probes already queued replace hash entries.
            loaderSyncObject.Enter();
            IDictionaryEnumerator id = this.hashDevices.GetEnumerator();
            while (id.MoveNext())
            {
                Application.model.DeviceInfoData did = (Application.model.DeviceInfoData)id.Value;

                if (!this.listBusyModels.Contains(did.PhysicalAddress))
                {
                    this.listBusyModels.Add(did.PhysicalAddress);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateRowDataThread), did);
                }
            }
            loaderSyncObject.Exit();

            logger.Debug("MainList: RefreshData Finish");
        }

        /// <summary>
        /// Rebuilds hashDevices from the device store, turning each stored settings record back
        /// into a DeviceInfoData. It adds with Hashtable.Add, so callers clear the table first, and
        /// a record whose MAC is already present throws and ends the load at that record. A null
        /// list from the store is logged and adds nothing.
        /// </summary>
        private void LoadDataFile()
        {
            logger.Debug("MainList: LoadDataFile Called...");

            // Getting from data file
            List<DeviceData.ValueObject.DeviceSettingsValue> dsset;
            DeviceData.DeviceInfoData dataStore = new DeviceData.DeviceInfoData();

            dsset = dataStore.GetDeviceInfoList();

            if (dsset != null)
            {
                foreach (DeviceData.ValueObject.DeviceSettingsValue value in dsset)
                {
                    SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did = new Applications.MainDialog.Application.model.DeviceInfoData();

                    // Local settings are in use when basic authentication is stored
                    switch (value.CommunicationData.authtype)
                    {
                        case DeviceData.ValueObject.DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC:
                            did.UseLocalSettings = true;
                            break;
                        default:
                            did.UseLocalSettings = false;
                            break;
                    }
                    did.UserAccountUsername = value.CommunicationData.strUserName;
                    did.UserAccountPassword = value.CommunicationData.strPassword;
                    did.IPAddress = value.IPAddress;
                    did.PhysicalAddress = value.MacAddress;
                    did.ModelName = value.ModelName;
                    did.SerialNumber = value.SerialNumber;
                    did.Hostname = value.HostName;
                    did.BaseModelName = value.BaseModelName;
                    // A stored NO_SUPPORT type is derived again from the supported model list; any
                    // other is kept as stored.
                    if (value.SupportType == DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.NO_SUPPORT)
                    {
                        if (this.listSupportedModels.Contains(value.BaseModelName))
                        {
                            did.SupportType = HP;
                        }
                        else
                        {
                            did.SupportType = NONE;
                        }
                    }
                    else
                    {
                        // SE_SUPPORT becomes SE and HPNOTINSTALL_SUPPORT becomes HPNOTINSTALL.
                        // HP_SUPPORT, and any other value, becomes HP.
                        did.SupportType = value.SupportType == DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.SE_SUPPORT ? SE : value.SupportType == DeviceData.ValueObject.DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL_SUPPORT ? HPNOTINSTALL : HP;
                    }

                    if (value.CommunicationMethod == DeviceData.ValueObject.DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL)
                        did.SSL = true;
                    else
                        did.SSL = false;

                    logger.Debug("LoadDataFile() in data File IPAddress = " + did.IPAddress + "ModelName = " + did.ModelName + " SupportType = " + did.SupportType);
                    this.hashDevices.Add(did.PhysicalAddress, did);
                }
            }
            else
            {
                logger.Error("Can't load the data file by GetDeviceInfoList()");
            }
            logger.Debug("MainList: LoadDataFile Finish");
        }

        /// <summary>
        /// Merges hashDevices into the grid's table on the UI thread. For each entry, every row
        /// with the same Key is updated, and a row is added if there is none. Called from a pool
        /// thread, it posts itself with BeginInvoke and returns before the merge runs. Rows whose
        /// device left the hash are not removed here, and buttonEnable runs at the end so the
        /// buttons match the refreshed rows.
        /// </summary>
        private void UpdateDeviceGrid()
        {
            logger.Debug("MainList: UpdateDeviceGrid Called...");
            
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDeviceGridDelgate(UpdateDeviceGrid));
            }
            else
            {
                loaderSyncObject.Enter();
                //Add hash contents to data source
                foreach (DictionaryEntry entry in this.hashDevices)
                {
                    //If we were told to close
                    if (this.bStopRefresh)
                    {
                        break;
                    }
                    //Get the device data
                    SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did =
                        (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)entry.Value;

                    bool bFound = false;
                    // Each entry scans all rows, so the merge costs entries times rows: 50 devices
                    // and 50 rows make 2,500 key comparisons.
                    foreach (DataSet1.DataTable1Row dr in this.deviceDataSet.Tables[0].Rows)
                    {
                        // The MAC address is the key, since the IP address can change
                        if (dr.Key == did.PhysicalAddress)
                        {
                            dr.BeginEdit();
                            dr.IpAddress = did.IPAddress;
                            dr.DisplayName = did.ModelName;
                            dr.Hostname = did.Hostname;
                            dr.Key = did.PhysicalAddress;
                            dr.SerialNumber = did.SerialNumber;
                            dr.SupportType = did.SupportType;
                            dr.BaseModelName = did.BaseModelName;
                            bFound = true;
                            dr.EndEdit();
                        }
                    }
                    if (bFound == false)
                    {

                        DataSet1.DataTable1DataTable dt = (DataSet1.DataTable1DataTable)this.deviceDataSet.Tables[0];
                        dt.AddDataTable1Row(did.ModelName, did.IPAddress, did.Hostname, did.PhysicalAddress, did.SerialNumber, did.SupportType, did.BaseModelName);
                    }
                }
                buttonEnable();
                loaderSyncObject.Exit();
            }
            logger.Debug("MainList: UpdateDeviceGrid Finish");
        }

        /// <summary>
        /// Called by each probe before it starts. On a pool thread it posts itself to the UI
        /// thread, where it takes and releases the lock without changing any row.
        /// </summary>
        private void SetGridRowBusy(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did)
        {
            logger.Debug("MainList: SetGridRowBusy Called...");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetGridRowBusyDelgate(SetGridRowBusy), new object[] { did });
            }
            else
            {

                loaderSyncObject.Enter();

                loaderSyncObject.Exit();
            }
            logger.Debug("MainList: SetGridRowBusy Finish");
        }

        /// <summary>
        /// Writes a probe's results into the device's row on the UI thread and clears its busy
        /// mark. Only IP, model, host name, key and serial are copied; support type and base model
        /// are not. When the row is gone, for example after a delete, nothing changes and the MAC
        /// stays in listBusyModels.
        /// </summary>
        private void UpdateDeviceGridRow(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did)
        {
            logger.Debug("MainList: UpdateDeviceGridRow Called...");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDeviceGridRowDelgate(UpdateDeviceGridRow), new object[] { did });
            }
            else
            {
                DataSet1.DataTable1Row dataRow = (DataSet1.DataTable1Row)this.deviceDataSet.Tables[0].
                    Rows.Find(did.PhysicalAddress);
                if (dataRow != null)
                {
                    dataRow.BeginEdit();
                    dataRow.IpAddress = did.IPAddress;
                    dataRow.DisplayName = did.ModelName;
                    dataRow.Hostname = did.Hostname;
                    dataRow.Key = did.PhysicalAddress;
                    dataRow.SerialNumber = did.SerialNumber;
                    dataRow.EndEdit();
                    
                    logger.Debug("UpdateDeviceGridRow() IPAddress = " + dataRow.IpAddress + " ModelName = " + dataRow.DisplayName);  
                    loaderSyncObject.Enter();
                    if (this.listBusyModels.Contains(did.PhysicalAddress))
                        this.listBusyModels.Remove(did.PhysicalAddress);
                    loaderSyncObject.Exit();                  
                }
            }
            logger.Debug("MainList: UpdateDeviceGridRow Finish");
        }

        /// <summary>
        /// Thread pool callback that reads one device again over SNMP. The model, base model and
        /// host name are updated only when the device answers with the MAC it is stored under, so a
        /// different device now at that IP does not overwrite the entry. A clone of the result then
        /// replaces the hash entry if the MAC is still present, and the row update is posted to the
        /// UI thread.
        /// </summary>
        private void UpdateRowDataThread(object data)
        {
            logger.Debug("MainList: UpdateRowDataThread Called...");
            SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData device =
                (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)data;

            if (device != null)
            {
                string sIP = device.IPAddress;

                this.SetGridRowBusy(device);

                // Blank values are shown when the device cannot be reached
                string sModelNbr = String.Empty; 
                string sBasemodelName = String.Empty;
                string sHostname = String.Empty;
                
                logger.Debug("Get data for " + sIP);
                try
                {
                    SELLELOR.Applications.MainDialog.CheckDeviceAuthentication authObj = new SELLELOR.Applications.MainDialog.CheckDeviceAuthentication();
                    // The SNMP parameters are built from the device record by
                    // CheckDeviceAuthentication.
                    SELLELOR.Applications.MainDialog.Controller.DeviceController invoker = new Controller.DeviceController(authObj.GetSnmpParameters(device));

                    // Only update when the device still answers with the same MAC address
                    string sMac = invoker.SnmpGetIfPhysAddr();
                    if (sMac == device.PhysicalAddress)
                    {
                        device.Status = SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData.EStatus.eReady;

                        sModelNbr = invoker.SnmpGetModelname();
                        device.ModelName = sModelNbr;
                        logger.Debug(" Model Name " + sModelNbr);

                        sBasemodelName = invoker.SnmpGetBaseModelname();
                        device.BaseModelName = sBasemodelName;
                        logger.Debug(" Base Model Name " + sBasemodelName);

                        sHostname = invoker.SnmpGetHostname();
                        device.Hostname = sHostname;
                        logger.Debug(" Hostname " + sHostname);

                        device.IPAddress = sIP;
                        logger.Debug("MainList: UpdateRowDataThread connect");
                    }
                }
                catch (Exception ex)
                {
                    // A device that errors keeps its old values, as one that does not answer.
                    logger.Error("MainList: UpdateRowDataThread : Can not get data for " + sIP);
                    logger.Debug(ex.ToString());
                }

                loaderSyncObject.Enter();
                SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did =
                    (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)this.hashDevices[device.PhysicalAddress];
                // The hash holds a clone, not the object this thread worked on. A device deleted
                // meanwhile is not put back.
                did = (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)device.Clone();
                if (this.hashDevices.ContainsKey(device.PhysicalAddress))
                    this.hashDevices[device.PhysicalAddress] = did;
                loaderSyncObject.Exit();

                // Passes the object the probe worked on, not the clone. UpdateDeviceGridRow copies
                // its fields into the row and clears the busy mark.
                this.UpdateDeviceGridRow(device);
                logger.Debug("MainList: UpdateRowDataThread Finish");
            }
        }

        /// <summary>
        /// Order matters. The header checkbox has to exist before rows are added, because RowsAdded
        /// runs buttonEnable, which looks the checkbox up by name. Supported models load before
        /// LoadDataFile because LoadDataFile uses them to derive support types. hashDevices is
        /// cleared first because LoadDataFile adds with Hashtable.Add.
        /// </summary>
        private void MainList_Load(object sender, EventArgs e)
        {
            logger.Debug("MainList: Form2_Load Called...");
            try
            {
                // Adds the select-all checkbox to the header of the checkbox column
                this.show_chkBox(); 
                
                this.Activate();
                this.LoadSupportedModels();
                this.hashDevices.Clear();
                this.LoadDataFile();
                this.UpdateDeviceGrid();
                // The version label shows v plus the application's product version. Clicking the
                // label also opens the About box.
                this.label_Version.Text = "v" + System.Windows.Forms.Application.ProductVersion;
                // Initial button state
                this.toolStripButtonWorkflow.Enabled = this.toolStripButtonDeviceLogin.Enabled = this.button_DeleteDevice.Enabled = false;

                // Starts with no row selected, matching the buttons just disabled.
                this.deviceList.ClearSelection();

                // A row index out of range makes setLastSelectedIndex throw, and the catch below
                // logs it.
                if (MainList.lastAddedIndex != -1)
                {
                    this.setLastSelectedIndex();
                    MainList.lastAddedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Adding event, somehow failed");
                logger.Debug(ex.ToString());
            }
            logger.Debug("MainList: Form2_Load Finish");
        }

        private void setLastSelectedIndex()
        {
            this.deviceList.Rows[MainList.lastAddedIndex].Selected = true;
        }

        /*Called from ToolStrip when "Delete Device" clicked*/
        private void ToolStrip_deleteDevice_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: ToolStrip_deleteDevice_Click Called...");
            // After confirmation, each selected device is removed from hashDevices and from the
            // store, which is given only its MAC. Its row is deleted afterwards. The lock is
            // released before UpdateDeviceGrid, which takes it itself, and then the first
            // remaining row is selected and scrolled into view.
            if (DialogResult.Yes == MessageBox.Show(this, resmgr.GetString("IDS_REMOVE_SURE"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                // Delete only the selected devices
                SELLELOR.Data.DeviceInfoData.DeviceInfoData dataStore = new SELLELOR.Data.DeviceInfoData.DeviceInfoData();
                this.loaderSyncObject.Enter();
                this.GetSelectedRows();
                DataGridViewSelectedRowCollection rows = this.deviceList.SelectedRows;
                //Remove iten from the hash table
                foreach (DataGridViewRow dgvr in rows)
                {
                    try
                    {
                        string sKey = dgvr.Cells[Key.Index].Value.ToString();
                        this.hashDevices.Remove(sKey);
                        DeviceData.ValueObject.DeviceSettingsValue dsetValue = new SELLELOR.Data.DeviceInfoData.ValueObject.DeviceSettingsValue();
                        dsetValue.MacAddress = sKey;
                        dataStore.DeleteDeviceInfoData(dsetValue);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                //Get the selected rows from the second hash table
                IDictionaryEnumerator idenm = MainList.hashSelectedDevices.GetEnumerator();
                DataSet1.DataTable1Row dr;
                // Rows are deleted through the clones collected by GetSelectedRows rather than
                // while walking SelectedRows, so the grid's selection does not change during that
                // walk.
                while (idenm.MoveNext())
                {
                    SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did =
                        (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)idenm.Value;

                    dr = (DataSet1.DataTable1Row)this.deviceDataSet.Tables[0].Rows.Find(did.PhysicalAddress);
                    if (dr != null)
                        dr.Delete();
                }

                // AcceptChanges removes the rows marked deleted from the table, so the grid and
                // later key lookups no longer see them.
                this.deviceDataSet.AcceptChanges();
                this.loaderSyncObject.Exit();

                this.UpdateDeviceGrid();
                if(this.deviceList.Rows.Count > 0)
                {
                    this.deviceList.ClearSelection();
                    this.deviceList.Rows[0].Selected = true;
                    this.deviceList.FirstDisplayedScrollingRowIndex = 0;
                }
            }
            logger.Debug("MainList: ToolStrip_deleteDevice_Click Finish");
        }

        /// <summary>
        /// Refills hashSelectedDevices with clones of the devices behind the selected rows, keyed
        /// by MAC. A row whose key has no hash entry, or whose MAC is already collected, throws
        /// inside the loop and is deselected instead.
        /// </summary>
        private void GetSelectedRows()
        {
            logger.Debug("MainList: GetSelectedRows Called...");
            MainList.hashSelectedDevices.Clear();
            DataGridViewSelectedRowCollection rows = this.deviceList.SelectedRows;
            foreach (DataGridViewRow dgvr in rows)
            {
                try
                {
                    SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did =
                        (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)this.hashDevices[dgvr.Cells[Key.Index].Value.ToString()];

                    SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData didDest =
                      (SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData)did.Clone();
                    MainList.hashSelectedDevices.Add(did.PhysicalAddress, didDest);
                }
                catch (Exception ex)
                {
                    dgvr.Selected = false;
                }
            }
            logger.Debug("MainList: GetSelectedRows Finish");
        }
        #endregion

        /// <summary>
        /// Right-click on a row. If the row is already part of the selection, the selection is
        /// kept; otherwise only that row becomes selected. Header clicks and other mouse buttons
        /// are ignored.
        /// </summary>
        private void deviceList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            logger.Debug("MainList: deviceList_CellMouseClick Called...");

            if (e.RowIndex == -1 || e.Button != MouseButtons.Right)
                return;
            
            buttonEnable();
            foreach (DataGridViewRow row in deviceList.SelectedRows)
                if (row.Index == e.RowIndex)
                    return;
            
            foreach (DataGridViewRow row in deviceList.SelectedRows)
                row.Selected = false;

            deviceList.Rows[e.RowIndex].Selected = true;

            logger.Debug("MainList: deviceList_CellMouseClick Finish");
        }

        private void button_DeleteDevice_Click(object sender, EventArgs e)
        {
            ToolStrip_deleteDevice_Click(sender, e);
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            MessageBox.Show(this, "I will display About dialog.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void deviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            buttonEnable();
        }

        /// <summary>
        /// Recomputes the action buttons and Selection checkboxes from the grid selection. One
        /// selected row enables workflow, device login and import/export unless its support type is
        /// NONE, and ticks the current row's checkbox. With several rows or none, workflow and
        /// device login go off, and import/export stays on only when no selected row is NONE. With
        /// no row selected, delete and import/export go off. Finding the header checkbox throws
        /// until show_chkBox has added it, and the catch only logs.
        /// </summary>
        private void buttonEnable()
        {
            try
            {
                DataGridViewSelectedRowCollection rows = this.deviceList.SelectedRows;
                if (rows.Count == 1)
                {
                    switch (rows[0].Cells[SupportType.Index].Value.ToString())
                    {
                        case MainList.NONE:
                           toolStripButtonWorkflow.Enabled = false;
                           this.toolStripButtonDeviceLogin.Enabled = false;
                           this.toolStripButtonImportExport.Enabled = false;
                           break;
                        default:
                             toolStripButtonWorkflow.Enabled = true;
                             this.toolStripButtonDeviceLogin.Enabled = true;
                             this.toolStripButtonImportExport.Enabled = true;
                           break;
                    }
                    
                    DataGridViewRow row = this.deviceList.CurrentRow;
                    int index = row.Index;
                    deviceList[Selection.Index, index].Value = true;
                }
                //If more than one device is selected disable Fire Panel button
                if (this.deviceList.SelectedRows.Count != 1)
                {
                    this.toolStripButtonWorkflow.Enabled = false;
                    this.toolStripButtonDeviceLogin.Enabled = false;
                    this.button_DeleteDevice.Enabled = true;
                    bool bUnSupportedSelected = false;

                    foreach (DataGridViewRow gridRow in this.deviceList.SelectedRows)
                    {
                        if (gridRow.Cells[SupportType.Index].Value.ToString().Equals(NONE))
                            bUnSupportedSelected = true;
                    }

                    if (bUnSupportedSelected)
                        this.toolStripButtonImportExport.Enabled = false;
                    else
                        this.toolStripButtonImportExport.Enabled = true;

                }
                //If no device is selected disable Fire Panel, Delete, Import/Export buttons
                if (this.deviceList.SelectedRows.Count <= 0)
                {
                    this.button_DeleteDevice.Enabled = this.toolStripButtonImportExport.Enabled = false;

                    CheckBox selectheader = (CheckBox)deviceList.Controls.Find("checkboxHeader", true)[0];
                    selectheader.Checked = false;
                }
                else
                    this.button_DeleteDevice.Enabled = true;

                // With FullRowSelect a Selection cell is selected exactly when its row is, so each
                // checkbox ends equal to its row's selection.
                for (int j = 0; j < this.deviceList.RowCount; j++)
                {
                    if (deviceList[Selection.Index, j].Selected)
                        deviceList[Selection.Index, j].Value = true;
                    else
                        deviceList[Selection.Index, j].Value = false;

                }

                /*To check the selection & Header checkbox simultaneously*/

                if((deviceList.SelectedRows.Count == 1 || deviceList.SelectedRows.Count == this.deviceList.RowCount - 1) && headerBoxSelected)
                {
                    // The header was checked by select-all and the selection then shrank. With 5
                    // rows, 1 or 4 selected rows uncheck it here; 2 or 3 do not.
                    CheckBox selectHeader = (CheckBox)deviceList.Controls.Find("checkboxHeader", true)[0];
                    selectHeader.Checked = false;
                    headerBoxSelected = false;
                }

                if (deviceList.SelectedRows.Count == this.deviceList.RowCount && this.deviceList.RowCount != 0)
                {
                    // Every row selected, for example 5 of 5, checks the header, even when the
                    // rows were selected one by one.
                    CheckBox selectHeader = (CheckBox)deviceList.Controls.Find("checkboxHeader", true)[0];
                    selectHeader.Checked = true;
                    headerBoxSelected = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error("MainList : buttonEnable() : e = " + ex.Message);
            }
        }

        private void deviceList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            buttonEnable();
        }

        private void button_About_Click(object sender, EventArgs e)
        {
            AboutSELLELOR aboutSELLELOR = new AboutSELLELOR();
            aboutSELLELOR.ShowDialog(this);
        }

        /// <summary>
        /// Runs on every selection change, including those made in code by the header checkbox and
        /// the delete handler.
        /// </summary>
        private void deviceList_SelectionChanged(object sender, EventArgs e)
        {
            buttonEnable();
        }

        private void deviceList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            buttonEnable();
        }

        /// <summary>
        /// Works because KeyPreview is on, so the form sees keys before its controls. The Ctrl
        /// shortcuts go through PerformClick, which does nothing for a disabled item, so they
        /// follow the state set by buttonEnable.
        /// </summary>
        private void MainList_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F1)
            {
                ShowHELP();
            }
            else if(e.Control && e.KeyCode == Keys.A)
            {
                this.toolStripButtonAddDevice.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.L)
            {
                this.toolStripButtonDeviceLogin.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.P)
            {
                this.toolStripButtonPreferences.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.R)
            {
                this.toolStripButtonReceiving.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.D)
            {
                this.toolStripButtonDistribution.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.W)
            {
                this.toolStripButtonWorkflow.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.H)
            {
                this.toolStripButtonLog.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.T)
            {
                this.toolStripButtonImportExport.PerformClick();
            }
            else if (e.Control && e.KeyCode == Keys.Z)
            {
                this.toolStripButtonWizard.PerformClick();
            }
        }

        /// <summary>
        /// Opens the help file named by the help_path resource, relative to the application base
        /// directory, at a fixed topic. helpForm is reused as the owner each time, and failures are
        /// only logged.
        /// </summary>
        private void ShowHELP()
        {
            try
            {
                string path =  System.AppDomain.CurrentDomain.BaseDirectory + resmgr.GetString("help_path");
                Help.ShowHelp(helpForm, path, HelpNavigator.Topic, "72105.html");
            }
            catch (Exception ex)
            {
                logger.Error("MainList: button_Help_Click : ex = " + ex.Message);
            }
        }

        #region This Event is used to load Frontpanel Dialog.

        /// <summary>
        /// This function is used to load frontpanel dialog.
        /// </summary>
        private void showFPT()
        {
            SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg form;
            // The dialog gets the first selected row's settings and the shared dataset.
            form = new FrontPanelTemplate.GUI.FrontPanelTemplateDlg(deviceSettings(), deviceDataSet);

            bOpenForms = true;
            form.ShowDialog(this);
            bOpenForms = false;
        }
        #endregion

        private void button_Import_Export_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Address search that also selects the found device. Table notifications are suspended
        /// with BeginLoadData for the whole search, and the finally block ends load mode on every
        /// path. When devices are found, the saved targets are walked and the first one matching a
        /// row's IP or host name is selected and scrolled to.
        /// </summary>
        private void toolStripButtonAddDevice_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: toolStripButtonAddDevice_Click Called...");
            
            #region Old Add Device Code
           
            try
            {
                bool scrollValueFalse = false;

                // Grid scrollbars are switched off during the search when the grid's second child
                // control is hidden, and switched back on at the end.
                if (deviceList.Controls.Count >= 2 && !deviceList.Controls[1].Visible)
                {
                    deviceList.ScrollBars = ScrollBars.None;
                    scrollValueFalse = true;
                }

                // BeginLoadData() and EndLoadData() wrap the ranged data loading
                deviceDataSet.Tables[0].BeginLoadData();

                SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters discParam =
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryParameters.Default;
                ArrayList targets = wsl.Targets;

                foreach (String addr in targets)
                {
                    discParam.Addresses.Add(addr);
                }

                discParam.Mode = SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryMode.ByAddress;
                SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog addrWiz = new SELLELOR.Applications.MainDialog.Application.Discovery.WizardDialog();
                addrWiz.parameters = discParam;
                //Ask for address
                DialogResult addrRes = addrWiz.ShowDialog(this);
                discParam = addrWiz.parameters;

                targets.Clear();

                foreach (String addr in discParam.Addresses)
                {
                    logger.Debug("MainList: toolStripButtonAddDevice_Click : TargetIP = " + addr);
                    targets.Add(addr);
                }

                if (addrRes == DialogResult.OK)
                {
                    this.nTotalDiscovered = 0;
                    SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg monitor = new SELLELOR.Applications.MainDialog.Application.Discovery.DiscoveryProgressDlg();
                    monitor.parameters = discParam;
                    monitor.FormClosed += new FormClosedEventHandler(this.DiscoveryProgressDlg_FormClosed);
                    monitor.Location = new Point(MainList.Instance.Location.X + MainList.Instance.Size.Width / 2 - monitor.Size.Width / 2,
                                                    MainList.Instance.Location.Y + MainList.Instance.Size.Height / 2 - monitor.Size.Height / 2);
                    monitor.ShowDialog(this);

                    // Load mode is ended and changes are accepted before the rows are searched, so
                    // the rows added during discovery are committed first.
                    if (nTotalDiscovered > 0)
                    {
                        deviceDataSet.Tables[0].EndLoadData();
                        deviceDataSet.Tables[0].AcceptChanges();

                        // Select and display the newly discovered device
                        string device = string.Empty;
                        bool isFound = false;

                        // Targets are tried from the last one back: with two targets, the second
                        // is checked first, and the loop stops at the first target found in the
                        // grid.
                        for (int i = targets.Count - 1; i >= 0; i--)
                        {
                            device = targets[i].ToString();

                            // Every non-matching row is deselected, so only rows matching the
                            // current target stay selected, and the last matching row is scrolled
                            // to the top.
                            for (int j = 0; j < deviceList.Rows.Count; j++)
                            {
                                // Cells 3 and 4 are the IP address and host name columns,
                                // following the designer's column order. Host names compare
                                // without case, so hostA matches HOSTA.
                                if (device == deviceList.Rows[j].Cells[3].Value.ToString() ||
                                    device.ToUpper() == deviceList.Rows[j].Cells[4].Value.ToString().ToUpper())
                                {
                                    deviceList.Rows[j].Selected = true;
                                    //Show Scrollbar
                                    this.deviceList.ScrollBars = ScrollBars.Both;
                                    //Show device which is discovered
                                    this.deviceList.FirstDisplayedScrollingRowIndex = j;
                                    isFound = true;
                                }
                                else
                                    this.deviceList.Rows[j].Selected = false;
                            }

                            if (isFound)
                                break;
                        }
                    }
                }
                else
                {
                    this.nTotalDiscovered = -1;
                }
                // Also reached when the user pressed OK and no device was found. Cancel set -1
                // above, which skips the message.
                if (nTotalDiscovered == 0)
                {
                    logger.Error("MainList: toolStripButtonAddDevice_Click : Can not Found");
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_FOUND"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Show the scrollbar again
                if (scrollValueFalse)
                {
                    deviceList.ScrollBars = ScrollBars.Both;
                }
            }
            catch
            {
                logger.Error("MainList: toolStripButtonAddDevice_Click");
            }
            finally
            {
                // Ends the load mode also after a cancel, a search finding nothing or an error
                deviceDataSet.Tables[0].EndLoadData();
                // Focus the main UI after the wizard
                Activate();
                BringToFront();
            }
            logger.Debug("MainList: toolStripButtonAddDevice_Click Finish");
            #endregion
        }

        /// <summary>
        /// On OK the list is rebuilt from the store in the same order as MainList_Load: supported
        /// models, clear, load, merge into the grid.
        /// </summary>
        private void toolStripButtonDeviceLogin_Click(object sender, EventArgs e)
        {
            logger.Debug("MainList: toolStripButtonDeviceLogin_Click Called...");

            // The dialog opens on the first selected row's settings. buttonEnable enables this
            // button only for a single row whose support type is not NONE.
            SELLELOR.Applications.CommunicationSettings.GUI.CommunicationSettingsDlg form = new SELLELOR.Applications.CommunicationSettings.GUI.CommunicationSettingsDlg(this.deviceSettings());
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                this.LoadSupportedModels();
                this.hashDevices.Clear();
                this.LoadDataFile();
                this.UpdateDeviceGrid();
            }
            logger.Debug("MainList: toolStripButtonDeviceLogin_Click Finish");
        }

        private void toolStripButtonPreferences_Click(object sender, EventArgs e)
        {
            SELLELOR.Applications.OptionSettings.GUI.OptionSettingsDlg form = new SELLELOR.Applications.OptionSettings.GUI.OptionSettingsDlg();
            form.ShowDialog(this);
        }

        private void toolStripButtonReceiving_Click(object sender, EventArgs e)
        {
            SELLELOR.Applications.MonitoringFolder.GUI.MonitoringFolderDlg form = new SELLELOR.Applications.MonitoringFolder.GUI.MonitoringFolderDlg();
            // bOpenForms stays true while the modal dialog is open, so closing the main form in
            // that time does not end the message loop.
            bOpenForms = true;

            form.ShowDialog(this);
            bOpenForms = false;
        }

        private void toolStripButtonDistribution_Click(object sender, EventArgs e)
        {
            SELLELOR.Applications.DistributionSettings.GUI.DistributionSettingsDlg form = new SELLELOR.Applications.DistributionSettings.GUI.DistributionSettingsDlg();
            bOpenForms = true;
            form.ShowDialog(this);
            bOpenForms = false;
        }

        private void toolStripButtonWorkflow_Click(object sender, EventArgs e)
        {
            showFPT();
        }

        private void toolStripButtonLog_Click(object sender, EventArgs e)
        {
            SELLELOR.Applications.DistributionHistory.GUI.DistributionHistoryDlg form = new SELLELOR.Applications.DistributionHistory.GUI.DistributionHistoryDlg();
            form.ShowDialog(this);
        }

        /// <summary>
        /// Collects the stored records for the selected rows, matching on the IP in grid column 3
        /// and taking the first stored record with that IP. It then opens the import/export dialog
        /// with them and the first selected row's settings. A row whose IP has no stored record is
        /// left out.
        /// </summary>
        private void toolStripButtonImportExport_Click(object sender, EventArgs e)
        {
            m_TargetDevice.Clear();
            List<DeviceData.ValueObject.DeviceSettingsValue> dsset;
            DeviceData.DeviceInfoData dataStore = new DeviceData.DeviceInfoData();
            dsset = dataStore.GetDeviceInfoList();
            if (dsset != null)
            {
                string sIP = string.Empty;
                for (int i = 0; i < deviceList.Rows.Count; i++)
                {
                    if (deviceList.Rows[i].Selected == true)
                    {
                        sIP = deviceList[3, i].Value.ToString();

                        foreach (DeviceData.ValueObject.DeviceSettingsValue dsv in dsset)
                        {
                            if (dsv.IPAddress == sIP)
                            {
                                m_TargetDevice.Add(dsv);
                                break;
                            }
                        }
                    }
                }
            }
            SELLELOR.Applications.MainDialog.Application.IE.ImportExport UIIE = new SELLELOR.Applications.MainDialog.Application.IE.ImportExport(m_TargetDevice, this.deviceSettings(), deviceDataSet);
            UIIE.ShowDialog(this);
        }

        #region This event gets called by SetupWizard

        /// <summary>
        /// Runs the setup wizard modally. When the wizard reports deleted devices, the grid is
        /// rebound to the wizard's data source, hashDevices and deviceDataSet are taken from its
        /// page, and MainList_Load rebuilds the list from the store. Scrollbars are turned back on
        /// afterwards in every case.
        /// </summary>
        private void toolStripButtonWizard_Click(object sender, EventArgs e)
        {
            if (deviceList.Controls.Count >= 2 && !deviceList.Controls[1].Visible)
                deviceList.ScrollBars = ScrollBars.None;

            SELLELOR.Applications.MainDialog.Application.SetupWizard.SetUpWizardDlg2 wiz = new SELLELOR.Applications.MainDialog.Application.SetupWizard.SetUpWizardDlg2();
            wiz.ShowDialog();

            if (wiz.DeviceListPage.deviceDeletedFlag == true)
            {
                // Clearing DataSource first makes the grid drop its old binding before the new
                // source and member are set.
                deviceList.DataSource = null;
                deviceList.DataSource = wiz.DeviceListPage.dataGridViewDeviceList.DataSource;
                deviceList.DataMember = wiz.DeviceListPage.dataGridViewDeviceList.DataMember;
                this.hashDevices = wiz.DeviceListPage.HashDevices;
                deviceDataSet = wiz.DeviceListPage.getDataset();

                this.MainList_Load(sender, e);
            }

            // Restore scrollbars in both directions
            deviceList.ScrollBars = ScrollBars.Both;
        }

        /// <summary>
        /// Runs the setup wizard centred on the screen with no owner form, without needing a
        /// MainList instance.
        /// </summary>
        public static void RunSetupWizard()
        {
            SELLELOR.Applications.MainDialog.Application.SetupWizard.SetUpWizardDlg2 wiz = new SELLELOR.Applications.MainDialog.Application.SetupWizard.SetUpWizardDlg2();
            wiz.StartPosition = FormStartPosition.CenterScreen;
            wiz.ShowDialog();
        }

        #endregion

        private void MainList_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelled, so the form does not enter help mode and show help again on the next click.
            e.Cancel = true;
            ShowHELP();
        }

        //Suppress windows alt mnemonics issue
        protected override bool ProcessDialogChar(char charCode)
        {
            // Without Alt held, plain characters are not processed as mnemonics; with Alt held,
            // the base handling runs.
            if ((ModifierKeys & Keys.Alt) == 0)
                return false;
            return base.ProcessDialogChar(charCode);
        }

        // Make numbers appear starting from 1 in the Id column
        private void deviceList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Row 0 shows 1 and row 4 shows 5, so the number follows the displayed row position,
            // not any stored value.
            if (e.ColumnIndex == DeviceNumber.Index) // Column Index
                e.Value = e.RowIndex + 1;
        }

        // Adds the select-all checkbox to the header of the checkbox column
        private void show_chkBox()
        {
            // Row index -1 gives the header cell of the Selection column.
            Rectangle rect = deviceList.GetCellDisplayRectangle(Selection.Index, -1, true);
            // place the checkbox inside the header cell
            rect.Y = 3;
            // With a header cell 40 wide at X 10, the box goes to X 10 + 10 = 20, then to 22 in
            // left-to-right layout, 3 pixels from the top.
            rect.X = rect.Location.X + (rect.Width / 4);
            // offset by 2 pixels unless laid out right to left
            if (this.RightToLeftLayout == false)
                rect.X = rect.X + 2;

            CheckBox checkboxHeader = new CheckBox();
            // buttonEnable and the header click handler both find the box by this name.
            checkboxHeader.Name = "checkboxHeader";
            checkboxHeader.Size = new Size(17, 18);
            checkboxHeader.Location = rect.Location;
            // Bound to Click, not CheckedChanged, so only user clicks run the handler, not the
            // Checked changes made by buttonEnable. By the time Click fires, the CheckBox has
            // already toggled Checked.
            checkboxHeader.Click += new EventHandler(checkboxHeader_CheckedChanged);
            deviceList.Controls.Add(checkboxHeader);
        }

        // Select all rows if the checkbox column header is checked
        private void checkboxHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Store the selected row index
            DataGridViewRow row = this.deviceList.CurrentRow;
            int index = -1;
            if (row != null) // No current row when the grid is empty
            {
                index = row.Index;
            }

            // Header row check box
            CheckBox checkboxHeader = (CheckBox)deviceList.Controls.Find("checkboxHeader", true)[0];

            // The header stays unchecked when no device is added
            if (deviceList.RowCount == 0)
            {
                if (checkboxHeader.Checked)
                    checkboxHeader.Checked = false; // change its state again
            }
            // Each row's checkbox and selection follow the header. Changing Selected raises
            // SelectionChanged, so buttonEnable runs during this loop, and headerBoxSelected is
            // set again after the loop.
            for (int i = 0; i < this.deviceList.RowCount; i++)
            {
                // Each row check's is set to header check box value.  
                this.deviceList.Rows[i].Cells[Selection.Index].Value = checkboxHeader.Checked;

                if (checkboxHeader.Checked == false)
                    this.deviceList.Rows[i].Selected = false;
                else
                    this.deviceList.Rows[i].Selected = true;

            }

            // Keep the header selection consistent
            headerBoxSelected = checkboxHeader.Checked;
        }

        /// <summary>
        /// True while the header checkbox counts as checked. buttonEnable clears it when the
        /// selection shrinks to one row or to all but one row.
        /// </summary>
        bool headerBoxSelected = false;
        /// <summary>
        /// Opens the front panel dialog for a single selected row when the workflow button is
        /// enabled. After a column header click it skips once and clears that flag.
        /// </summary>
        private void deviceList_DoubleClick(object sender, EventArgs e)
        {
            if (deviceList.SelectedRows.Count <= 0 || deviceList.SelectedRows.Count > 1)
                return;

            if (!isColumnHeaderClicked)
            {
                //If there are more than one supported device is selected button will be disabled
                if (deviceList.SelectedRows.Count > 0)
                {
                    if (toolStripButtonWorkflow.Enabled)
                    {
                        showFPT();
                    }
                }
            }
            isColumnHeaderClicked = false;
        }

        /// <summary>
        /// Set by a column header click and cleared by the next run of the handler above.
        /// </summary>
        private bool isColumnHeaderClicked = false;

        private void deviceList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            isColumnHeaderClicked = true;
        }

        /// <summary>
        /// CellDoubleClick handler. It ignores the header row, index -1, and opens the front panel
        /// dialog only when exactly one row is selected and the workflow button is enabled, which
        /// means a row whose support type is not NONE.
        /// </summary>
        private void deviceList_DoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (deviceList.SelectedRows.Count <= 0 || deviceList.SelectedRows.Count > 1)
                return;
            
            //If there are more than one supported device is selected button will be disabled
            if (deviceList.SelectedRows.Count > 0)
            {
                if (toolStripButtonWorkflow.Enabled)
                {
                    showFPT();
                }
            }
        }
    }

}
