/*
 * Shows a grid of devices bound to the first table of dataSet1, where each row is keyed by the
 * device's physical (MAC) address, and keeps a matching DeviceInfoData for each device in
 * hashDevices under the same key. On Load it reads the supported base model names from
 * conf\Devices.xml beside the executing assembly, loads the stored devices into hashDevices, fills
 * the grid and registers HandleNewDeviceEvent for discovery events. Add opens a discovery dialog
 * and then a progress dialog; for each reported device the handler reads details over SNMP, saves
 * the device and adds or updates its row, then queues a thread-pool refresh that reports back to
 * the UI thread. On Next, a background STA thread checks the selected device through a
 * FrontPanelTemplateDlg (support type, login, access level, workflow count) while a modal progress
 * form is shown, and writes the outcome into the static deviceSettingsVal. The shared hashtables
 * and lists are touched only between loaderSyncObject.Enter and Exit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using SELLELOR.Applications.MainDialog.Controller;
using SELLELOR.Controller.SoapController;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Data.EnvironmentData;
using System.Collections.Generic;
using SELLELOR.Data.SupportModels;
using SELLELOR.Applications.FrontPanelTemplate.GUI;
using SELLELOR.Applications.MainDialog.GUI;
using Fenvevo.Core.Services.Messaging;
using SELLELOR.Applications.MainDialog.Application.model;
using System.Reflection;
using System.IO;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    public partial class DeviceWizardPage : SetUpWizardPage
    {
        /// <summary>
        /// Name under which the Load handler registers HandleNewDeviceEvent with the global event
        /// manager. That handler expects the event properties to be a Hashtable with the keys
        /// ipaddress, modelname, basemodelname, mode and parameters.
        /// </summary>
        public static string DISCOVERY_NEW_DEVICE_EVENT = "NEW_DEVICE_EVENT";
        /// <summary>
        /// Base model names read from Devices.xml, each held once. HandleNewDeviceEvent gives a
        /// device whose base model is on this list the support type HP and gives every other device
        /// NONE.
        /// </summary>
        List<string> listSupportedModels = new List<string>();

        /// <summary>
        /// Text support types held in DeviceInfoData.SupportType and shown in grid column 7.
        /// SaveData and deviceSettings turn them into SUPPORT_TYPE values by name. LoadDataFile
        /// goes the other way by indexing the array {NONE, HP, SE, HPNOTINSTALL} with the enum's
        /// integer value, so that order must match the enum's numbering.
        /// </summary>
        protected const string NONE = "None";
        protected const string HP = "HP";
        protected const string SE = "SE";
        protected const string HPNOTINSTALL = "HPNotInstall";
        /// <summary>
        /// XML names used by LoadSupportedModels: the root element must be model-list, and each
        /// element child is read through its name attribute. The child element's own name is not
        /// checked against ModelElement.
        /// </summary>
        private const string ModelListElement = "model-list";
        private const string ModelElement = "model";
        private const string FieldNameAttibute = "name";

        /// <summary>
        /// Maps each MAC address string to the DeviceInfoData of a device known to this page. Its
        /// keys match the Key column of the grid rows, which is also how GetSelectedRows, the
        /// delete handler and UpdateDeviceGrid find devices.
        /// </summary>
        Hashtable hashDevices = new Hashtable();
        /// <summary>
        /// Static, so it is shared by every instance of this page. GetSelectedRows clears it and
        /// refills it with clones of the selected devices, keyed by MAC.
        /// </summary>
        public static Hashtable hashSelectedDevices = new Hashtable();
        /// <summary>
        /// MAC addresses added by discovery whose thread-pool refresh has not yet updated the grid.
        /// UpdateDeviceGridRow removes an entry once its row is updated.
        /// </summary>
        ArrayList listBusyModels = new ArrayList();
        /// <summary>
        /// The page brackets each access to hashDevices, listSupportedModels, listBusyModels and
        /// the grid table with Enter and Exit on this object. These accesses come from the
        /// discovery event, thread-pool workers and the UI thread.
        /// </summary>
        UILoaderSyncObject loaderSyncObject = new UILoaderSyncObject();
        /// <summary>
        /// Workspace settings singleton. Its Targets list seeds the discovery dialog and is
        /// refilled from it afterwards, and Auto-mode discovery copies its SNMP and account
        /// settings into new devices.
        /// </summary>
        WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
        /// <summary>
        /// -1 means no discovery result is pending or the dialog was cancelled, and addDevice sets
        /// it to 0 before showing the progress dialog. HandleNewDeviceEvent increments it for each
        /// device with a MAC. After the dialog, addDevice treats a value above 0 as devices found
        /// and exactly 0 as none found.
        /// </summary>
        private int nTotalDiscovered = -1;

        /// <summary>
        /// The access level and m_bAuthenticationMode are copied from frontPanel in
        /// PreProcessWorkflowAddition, and checkAccessCondition reads them.
        /// </summary>
        SELLELOR.Controller.SoapController.AccessLevel m_AccessLevel;
        /// <summary>
        /// The selected device's settings as prepared by PreLoadWorkflowPage, with IPv6 addresses
        /// bracketed and the support type reported by frontPanel.
        /// </summary>
        DeviceSettingsValue m_deviceSettingsValue;
        /// <summary>
        /// Supported-model data for the selected base model; PreProcessWorkflowAddition compares
        /// the device's workflow count against its Workflow_Max.
        /// </summary>
        private SELLELOR.Data.SupportModels.SupportModels models;
        /// <summary>
        /// Static result of a successful Next run: Run stores the device settings, the data set and
        /// the authentication mode here. The constructor replaces it for selection pages.
        /// </summary>
        public static DeviceSelectionValue deviceSettingsVal;
        /// <summary>
        /// Created anew on every Next from the selected device and dataSet1; the worker thread uses
        /// it for support, login and count checks.
        /// </summary>
        private FrontPanelTemplateDlg frontPanel;
        /// <summary>
        /// Modal progress form shown on the UI thread while Run works. The worker hides it through
        /// Invoke, and its Cancelled and Showed flags steer the error paths.
        /// </summary>
        private ProgressBarForm pb2;
        private Thread thread;
        private DataSet1 m_deviceDataSet = null;
        private bool m_bAuthenticationMode = false;
        private string m_sOwnerName = string.Empty;
        private string m_sWorkflowNumber = string.Empty;
        private bool m_bAccessSettings = false;

        /// <summary>
        /// True only after Run has passed both checks and stored the result in deviceSettingsVal.
        /// SubWizardNext sets it back to false on cancel or error.
        /// </summary>
        private bool m_bNextFlag = false;
        /// <summary>
        /// Set by any check method that has reported a failure. SubWizardNext reads it after the
        /// progress form closes and cancels the page change when it is set.
        /// </summary>
        private bool error = false;

        /// <summary>
        /// Purpose of the page instance, chosen by the constructor from its wizard id.
        /// </summary>
        public enum DeviceWizardType
        {
            ADD_DELETE_DEVICE = 0x00,
            DEVICE_SELECTION = 0x01
        };

        /// <summary>
        /// With this constructor DeviceWizardPageType keeps its default value 0, which is
        /// ADD_DELETE_DEVICE.
        /// </summary>
        public DeviceWizardPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// wizardID 1 selects ADD_DELETE_DEVICE and 2 selects DEVICE_SELECTION. Any other id leaves
        /// the default value 0, which is also ADD_DELETE_DEVICE.
        /// </summary>
        public DeviceWizardPage(int wizardID)
        {
            InitializeComponent();

            if (wizardID == 1)
                DeviceWizardPageType = DeviceWizardType.ADD_DELETE_DEVICE;
            else if (wizardID == 2)
            {
                // Because the field is static, each new selection page resets the shared selection
                // result left by an earlier page.
                deviceSettingsVal = new DeviceSelectionValue();
                DeviceWizardPageType = DeviceWizardType.DEVICE_SELECTION;
            }
        }
        
        #region Device Management
        /// <summary>
        /// Device Add button
        /// </summary>
        public void addDevice()
        {
            // Runs one discovery pass. It shows the discovery dialog seeded with the workspace
            // targets and writes the dialog's addresses back to the list obtained from
            // wsl.Targets. It then shows the progress dialog, during which HandleNewDeviceEvent
            // adds or updates rows, and finally selects and scrolls to the row matching the last
            // entered address that is found.
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: addDevice() called..");

            try
            {
                // While the grid's second child control is hidden, scroll bars are switched off
                // for the run. Both bars are restored at the end and in the catch.
                if (dataGridViewDeviceList.Controls.Count >= 2)
                    if (!dataGridViewDeviceList.Controls[1].Visible)
                        dataGridViewDeviceList.ScrollBars = ScrollBars.None;

                // Suspends notifications, index upkeep and constraint checks while discovery adds
                // rows. It is paired with EndLoadData below once devices were found, and at the
                // end and in the catch for a run that was cancelled, found nothing or failed.
                dataSet1.Tables[0].BeginLoadData();
                // Discovery runs by address, starting from default parameters plus every target
                // address already stored in the workspace settings.
                DiscoveryParameters parameters = DiscoveryParameters.Default;

                ArrayList addresses = wsl.Targets;
                foreach (String address in addresses)
                {
                    parameters.Addresses.Add(address);
                }
                parameters.Mode = DiscoveryMode.ByAddress;

                WizardDialog wizardDiscovery = new WizardDialog();
                wizardDiscovery.parameters = parameters;
                DialogResult discoveryResult = wizardDiscovery.ShowDialog(this);
                // The dialog may change the parameters, including the address list, so they are
                // read back before the addresses are synchronised.
                parameters = wizardDiscovery.parameters;

                //Sync settings with workspace settings;
                addresses.Clear();
                // Refills the list obtained from wsl.Targets with the dialog's addresses, whatever
                // the dialog result was.
                foreach (String address in parameters.Addresses)
                {
                    addresses.Add(address);
                }
                if (discoveryResult == DialogResult.OK)
                {
                    // Starting at 0 lets addDevice tell "none found" apart from a cancelled dialog
                    // (-1). HandleNewDeviceEvent raises the count while the progress dialog is
                    // modal.
                    nTotalDiscovered = 0;
                    DiscoveryProgressDlg discoveryProgressDlg = new DiscoveryProgressDlg();
                    discoveryProgressDlg.parameters = parameters;
                    // When progress ends, the closed handler reactivates the wizard and re-enables
                    // this page.
                    discoveryProgressDlg.FormClosed += new FormClosedEventHandler(DiscoveryProgressDlg_FormClosed);
                    // Centres the dialog over the page. For example, a page at X 100 with width
                    // 600 and a dialog 300 wide gives X = 100 + 300 - 150 = 250, and Y is worked
                    // out the same way from the heights.
                    discoveryProgressDlg.Location = new Point(this.Location.X + this.Size.Width / 2 - discoveryProgressDlg.Size.Width / 2, this.Location.Y + this.Size.Height / 2 - discoveryProgressDlg.Size.Height / 2);
                    discoveryProgressDlg.ShowDialog(this);

                    if (nTotalDiscovered > 0)
                    {
                        // Ends bulk loading and commits the new rows so they count as unchanged
                        // before the selection search.
                        dataSet1.Tables[0].EndLoadData();
                        dataSet1.Tables[0].AcceptChanges();

                        //After Device Add , Scroll bar position move the Added Row 
                        string ValueToBeSearched = string.Empty;
                        bool found = false;
                        for (int i = addresses.Count - 1; i >= 0; i--)
                        {
                            ValueToBeSearched = addresses[i].ToString();


                            for (int j = 0; j < dataGridViewDeviceList.Rows.Count; j++)
                            {

                                if (ValueToBeSearched == dataGridViewDeviceList.Rows[j].Cells[3].Value.ToString() ||
                                    ValueToBeSearched.ToUpper() == dataGridViewDeviceList.Rows[j].Cells[4].Value.ToString().ToUpper())
                                {
                                    // The matched row becomes the only selection, its check box is
                                    // set, it is scrolled to the top, and its index is stored in
                                    // MainList.lastAddedIndex.
                                    dataGridViewDeviceList.ClearSelection();
                                    dataGridViewDeviceList.Rows[j].Selected = true;
                                    dataGridViewDeviceList[0, j].Value = true;
                                    dataGridViewDeviceList.FirstDisplayedScrollingRowIndex = j;
                                    found = true;
                                    MainList.lastAddedIndex = j;
                                    break;
                                }
                                else
                                {
                                    // Rows passed over without a match are deselected as the scan
                                    // moves on.
                                    dataGridViewDeviceList.Rows[j].Selected = false;
                                }
                            }

                            if (found)
                            {
                                break;
                            }
                        }                        
                    }
                }
                else
                {
                    // Marks a cancelled dialog so that the not-found message below is skipped.
                    nTotalDiscovered = -1;
                }

                // Reached only when the progress dialog ran and no device was counted.
                if (nTotalDiscovered == 0)
                {
                    SetUpWizardDlg2.logger.Error("DeviceWizardPage: addDevice : Can not Found");
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_FOUND"),
                                    this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Scroll bars come back and bulk loading ends on every path; after devices were
                // found, EndLoadData was already called above.
                dataGridViewDeviceList.ScrollBars = ScrollBars.Both;
                dataSet1.Tables[0].EndLoadData();
            }
            catch (Exception ex)
            {
                // Any failure is only logged, after the grid's scroll bars and load state have
                // been restored.
                SetUpWizardDlg2.logger.Error("SetupWizard: addDevice() ex: " + ex.Message);
                dataGridViewDeviceList.ScrollBars = ScrollBars.Both;
                dataSet1.Tables[0].EndLoadData();
            }
        }

        /// <summary>
        /// Load Device Supported Models
        /// </summary>
        private void LoadSupportedModels()
        {
            // Reads conf\Devices.xml from the directory of the executing assembly and adds each
            // element child of the model-list root that has a name attribute to
            // listSupportedModels, skipping names already there. The list is never cleared here,
            // so repeated loads only add names.
            SetUpWizardDlg2.logger.Debug("SetUpWizard: LoadSupportedModels Called...");

            try
            {
                XmlDocument doc;
                string _file = string.Empty;
                _file = "conf\\\\Devices.xml";
                string exeFile = Assembly.GetExecutingAssembly().Location;
                FileInfo fiExe = new FileInfo(exeFile);
                FileInfo fi = new FileInfo(fiExe.Directory.FullName + "\\" + _file);
                // A missing file is raised as an exception, so it ends up in the catch below and
                // leaves the list unchanged.
                if (!fi.Exists)
                {
                    SetUpWizardDlg2.logger.Error("SetUpWizard: LoadSupportedModels : Device support file not found.");
                    throw new FileNotFoundException("Device support file not found." + fi.FullName);
                }
                doc = new XmlDocument();
                doc.Load(fi.FullName);

                if (doc != null)
                {
                    // Selecting model-list from the document node finds it only when it is the
                    // root element; otherwise no names are read.
                    XmlNode documentElement = doc.SelectSingleNode(ModelListElement);
                    if (documentElement != null)
                    {
                        foreach (XmlNode node in documentElement.ChildNodes)
                        {
                            if (node.NodeType == XmlNodeType.Element)
                            {
                                XmlAttribute nameAttribute = node.Attributes[FieldNameAttibute];

                                if (nameAttribute != null)
                                {
                                    string modelname = nameAttribute.Value;

                                    if (!listSupportedModels.Contains(modelname))
                                    {
                                        listSupportedModels.Add(modelname);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch
            {
                // A missing file or unreadable XML is only logged, and names added before the
                // failure stay in the list.
                SetUpWizardDlg2.logger.Error("SetUpWizard: LoadSupportedModels");
            }

            SetUpWizardDlg2.logger.Debug("SetUpWizard: LoadSupportedModels Finish");
        }
        /// <summary>
        /// Device Discovery is finish the form will be close.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DiscoveryProgressDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hands focus back to the wizard and its page once the modal progress dialog closes.
            SetUpWizardDlg2.logger.Debug("SetupWizard: DiscoveryProgressDlg_FormClosed Called...");

            this.ParentForm.Activate();
            this.Focus();
            this.Enabled = true;
            SetUpWizardDlg2.logger.Debug("SetupWizard: DiscoveryProgressDlg_FormClosed Finish");
            
        }

        /// <summary>
        /// New New Device Event
        ///    When discovery find a device , make device setting to devinfoData and save  to devinfoData file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleNewDeviceEvent(Object sender, GlobalEventArgs e)
        {
            // Handles one discovered device. It takes the IP and mode from the event properties,
            // re-reads model, base model, hostname, MAC and serial over SNMP with the discovery
            // settings, and builds a DeviceInfoData with credentials that depend on the mode. A
            // new MAC is saved and added as a row, while a known MAC is saved as an update and its
            // row is edited. A thread-pool refresh is then queued.
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent Called...");
            SetUpWizardDlg2.logger.Debug("HandleNewDeviceEvent");
            // Nothing removes this handler, so the page of a wizard that has closed still gets
            // discovery events; a page whose window is gone no longer acts on them.
            if (!this.IsHandleCreated) return;
            // Events without a property table are ignored.
            if (e != null && e.GetProperties() != null)
            {
                Hashtable table = (Hashtable)e.GetProperties();
                string sIp = (string)table["ipaddress"];
                string sModel = (string)table["modelname"];
                string sBaseModel = (string)table["basemodelname"];
                string sHost = "";
                string sMac = "";
                string sSerial = "";

                SetUpWizardDlg2.logger.Debug("sIp: " + sIp);
                SetUpWizardDlg2.logger.Debug("MODEL: " + sModel);

                DiscoveryMode mode = (DiscoveryMode)table["mode"];
                SetUpWizardDlg2.logger.Debug("mode :" + mode.ToString());
                bool addSupportModel = false;
                // An empty base model skips the lookup in the supported list.
                if (sBaseModel != "")
                {
                    loaderSyncObject.Enter();
                    if (listSupportedModels.Contains(sBaseModel)) 
                    {
                        SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent listSupportedModels.Contains");
                        addSupportModel = true;
                    }
                    loaderSyncObject.Exit();
                }
                // Every model is added regardless of support
                addSupportModel = true;
                //Query additional discovery data for supported models
                if ( addSupportModel )
                {
                    // The SNMP target is built from the discovery parameters carried by the event,
                    // not from the workspace settings.
                    DiscoveryParameters parameters = (DiscoveryParameters)table["parameters"];
                    AdaptorFactory factory = AdaptorFactory.Instance;
                    SnmpAdaptor adaptor = (SnmpAdaptor)factory.GetAdaptor("Snmp");

                    Hashtable snmpTargetProps = new Hashtable();
                    snmpTargetProps.Add("snmp-timeout", parameters.SnmpTimeout);
                    snmpTargetProps.Add("snmp-retry", parameters.SnmpRetries);
                    snmpTargetProps.Add("snmp-readcomm", parameters.ReadCommunity);
                    snmpTargetProps.Add("snmp-writecomm", parameters.WriteCommunity);
                    //set to 0 so that we can check for snmpv3, then decrement
                    if (mode == DiscoveryMode.Auto)
                        snmpTargetProps.Add("snmp-version", 0);
                    else
                        snmpTargetProps.Add("snmp-version", (int)parameters.SnmpVersion);

                    // Authentication plus encryption gives AUTHPRIV, authentication alone gives
                    // AUTHNOPRIV, and anything else, including encryption without authentication,
                    // gives NOAUTHNOPRIV.
                    if (parameters.EncryptionEnabled && parameters.AuthenticationEnabled)
                        snmpTargetProps.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHPRIV);
                    else if (parameters.AuthenticationEnabled)
                        snmpTargetProps.Add("snmp-v3-level", SnmpWrapper.SecLevel.AUTHNOPRIV);
                    else
                        snmpTargetProps.Add("snmp-v3-level", SnmpWrapper.SecLevel.NOAUTHNOPRIV);

                    snmpTargetProps.Add("snmp-v3-usr", parameters.UserName);
                    snmpTargetProps.Add("snmp-v3-pwd", parameters.Password);
                    snmpTargetProps.Add("snmp-v3-priv-pwd", parameters.PrivacyPassword);
                    snmpTargetProps.Add("snmp-v3-hash", parameters.AuthenticationMethod);
                    snmpTargetProps.Add("snmp-v3-encryption", parameters.EncryptionMode);

                    SnmpTarget snmpTarget = null;
                    // Without an SNMP adaptor no query is made, so sMac stays empty and the device
                    // is neither added nor counted.
                    if (adaptor != null)
                    {
                        snmpTargetProps["address"] = sIp;

                        try
                        {
                            // If any read throws, values read before it are kept. If the failure
                            // comes before the MAC read, sMac stays empty and the device is
                            // skipped.
                            snmpTarget = (SnmpTarget)factory.GetTarget("Snmp", snmpTargetProps);
                            DeviceController device = new DeviceController(adaptor, snmpTarget);
                            SetUpWizardDlg2.logger.Debug("Getting info");

                            sModel = device.SnmpGetModelname();

                            SetUpWizardDlg2.logger.Debug("sIp : " + sIp);
                            SetUpWizardDlg2.logger.Debug(sIp + " sModel :" + sModel);

                            sBaseModel = device.SnmpGetBaseModelname();
                            SetUpWizardDlg2.logger.Debug(sIp + " sBaseModel : " + sBaseModel);

                            sHost = device.SnmpGetHostname();
                            SetUpWizardDlg2.logger.Debug(sIp + " sHost : " + sHost);

                            sMac = device.SnmpGetIfPhysAddr();
                            SetUpWizardDlg2.logger.Debug(sIp + " sMac : " + sMac);

                            sSerial = device.SnmpGetSerialNumber();
                            SetUpWizardDlg2.logger.Debug(sIp + " sSerial : " + sSerial);
                        }
                        catch (Exception ex)
                        {
                            SetUpWizardDlg2.logger.Error("DeviceWizardPage: HandleNewDeviceEvent : Can not found device.");
                            SetUpWizardDlg2.logger.Debug(ex.ToString());
                        }

                        // Releases the adaptor after the query whether or not it succeeded.
                        factory.FreeAdaptor(adaptor);
                    }
                }

                loaderSyncObject.Enter();
                try
                {
                    SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent listSupportedModels.Contains(sModle) = " + sModel);

                    // The MAC is the device's key, so a device without one is not recorded.
                    if (sMac != "")
                    {
                        SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent hashDevices.ContainsKey(sKey) = " + sMac);

                        DeviceInfoData did = new DeviceInfoData();
                        did.IPAddress = sIp;
                        did.ModelName = sModel;
                        did.BaseModelName = sBaseModel;
                        did.Hostname = sHost;
                        did.PhysicalAddress = sMac;
                        did.SerialNumber = sSerial;

                        // Auto mode copies SNMP and account settings from the workspace settings,
                        // while ByAddress and LocalNetwork copy them from the event's parameters.
                        // Any other mode leaves the DeviceInfoData defaults.
                        if (mode == DiscoveryMode.Auto)
                        {
                            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent mode == DiscoveryMode.Auto");
                            did.SnmpRetries = wsl.SnmpRetries;
                            did.SnmpTimeout = wsl.SnmpTimeout;
                            did.ReadCommunity = wsl.ReadCommunity;
                            did.WriteCommunity = wsl.WriteCommunity;
                            did.UseSnmpV3 = wsl.UseSnmpV3;
                            did.UserAccountUsername = wsl.UserAccountUsername;
                            did.UserAccountPassword = wsl.UserAccountPassword;
                            did.V3Username = wsl.V3Username;
                            did.V3Password = wsl.V3Password;
                            did.V3PrivacyPassword = wsl.V3PrivacyPassword;
                            did.V3Authentication = wsl.V3Authentication;
                            did.V3Privacy = wsl.V3Privacy;
                            did.V3Hash = wsl.V3Hash;
                            did.V3Encryption = wsl.V3Encryption;
                        }
                        if (mode == DiscoveryMode.ByAddress || mode == DiscoveryMode.LocalNetwork)
                        {
                            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent : mode == DiscoveryMode.ByAddress || mode == DiscoveryMode.LocalNetwork");

                            DiscoveryParameters parameters = (DiscoveryParameters)table["parameters"];
                            if (parameters != null)
                            {
                                did.SnmpRetries = parameters.SnmpRetries;
                                // The timeout is stored divided by 1000; for example, 5000 becomes
                                // 5.
                                did.SnmpTimeout = parameters.SnmpTimeout / 1000;
                                did.ReadCommunity = parameters.ReadCommunity;
                                did.WriteCommunity = parameters.WriteCommunity;
                                did.UseSnmpV3 = false;
                                if (parameters.SnmpVersion.Equals(SnmpProtocolVersion.SnmpV3))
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

                                // An authentication method outside these six cases leaves V3Hash
                                // unchanged.
                                switch (parameters.AuthenticationMethod)
                                {
                                    case AuthenticationType.MD5:
                                        did.V3Hash = "MD5";
                                        break;
                                    case AuthenticationType.SHA1:
                                        did.V3Hash = "SHA-1";
                                        break;
                                    case AuthenticationType.SHA224:
                                        did.V3Hash = "SHA-224";
                                        break;
                                    case AuthenticationType.SHA256:
                                        did.V3Hash = "SHA-256";
                                        break;
                                    case AuthenticationType.SHA384:
                                        did.V3Hash = "SHA-384";
                                        break;
                                    case AuthenticationType.SHA512:
                                        did.V3Hash = "SHA-512";
                                        break;
                                }
                                // Any encryption mode other than AES is recorded as DES.
                                if (parameters.EncryptionMode == EncryptionType.AES)
                                    did.V3Encryption = "AES";
                                else
                                    did.V3Encryption = "DES";
                            }
                        }

                        DeviceSettingsValue testsettingsValue = generateSettingsValueforSupportType(did);
                        // Uses the base model name returned by SNMP when the query got that far,
                        // otherwise the one from the event.
                        if (listSupportedModels.Contains(sBaseModel))
                        {
                            did.SupportType = HP;
                        }
                        else
                        {
                            did.SupportType = NONE;
                        }

                        // The first sighting of a MAC stores the device and adds a row. The
                        // arguments to AddDataTable1Row are, in order: display name, IP, hostname,
                        // key (the MAC), serial, support type and base model.
                        if (!hashDevices.ContainsKey(sMac))
                        {
                            hashDevices.Add(sMac, did);
                            SaveData(did, MainList.devInfoMenues.ADD_DEVICE);
                        
                            DataSet1.DataTable1DataTable datatable = (DataSet1.DataTable1DataTable)dataSet1.Tables[0];
                            DataSet1.DataTable1Row newrow = datatable.AddDataTable1Row(did.ModelName,
                                                                                        did.IPAddress,
                                                                                        did.Hostname,
                                                                                        did.PhysicalAddress,
                                                                                        did.SerialNumber,
                                                                                        did.SupportType,
                                                                                        did.BaseModelName);

                            if (!listBusyModels.Contains(did.PhysicalAddress))
                            {
                                // Marks the row as waiting for its thread-pool refresh.
                                listBusyModels.Add(did.PhysicalAddress);
                            }
                        }
                        else
                        {
                            SaveData(did, MainList.devInfoMenues.UPDATE_DEVICE);

                            DataSet1.DataTable1DataTable datatable = (DataSet1.DataTable1DataTable)dataSet1.Tables[0];
                            // FindByKey looks the row up by its primary key, which is the MAC
                            // address.
                            DataSet1.DataTable1Row row = datatable.FindByKey(did.PhysicalAddress);

                            if (row != null)
                            {
                                row.BeginEdit();
                                row.IpAddress = did.IPAddress;
                                row.Hostname = did.Hostname;
                                row.SerialNumber = did.SerialNumber;
                                row.SupportType = did.SupportType;
                                row.BaseModelName = did.BaseModelName;
                                row.DisplayName = did.ModelName;
                                // Committing the row leaves it unchanged rather than modified
                                // after the in-place edit.
                                row.AcceptChanges();
                            }
                        }

                        nTotalDiscovered++;

                        // The refresh gets the same DeviceInfoData object that was just saved and
                        // shown.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateRowDataThread), did);
                    }
                    if ( sMac != null && sMac.Length != 0 )
                        nTotalDiscovered++;
                }
                finally
                {
                    // Exit runs even if saving or the table update throws.
                    loaderSyncObject.Exit();
                }
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: HandleNewDeviceEvent Finish");
        }

        /// <summary>
        //  generateSettingsValueforSupportType
        /// </summary>
        /// <param name="infoData"></param>
        /// <returns></returns>
        private DeviceSettingsValue generateSettingsValueforSupportType(DeviceInfoData infoData)
        {
            // Copies a DeviceInfoData into a new DeviceSettingsValue. The auth type is LOCAL when
            // UseLocalSettings is set and NETWORK otherwise, and the communication method is SSL
            // or NOT_SSL. The support type is left at its default.
            DeviceSettingsValue settingsValue = new DeviceSettingsValue();
            // A struct local used without new must have every field set before it is read, so a
            // field added to CommunicationSettings would need an assignment here.
            DeviceSettingsValue.CommunicationSettings communicationData;

            bool useLocalSettings = infoData.UseLocalSettings;

            if (useLocalSettings)
            {
                communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL;
            }
            else
            {
                communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.NETWORK;
            }

            communicationData.strUserName = infoData.UserAccountUsername;
            communicationData.strPassword = infoData.UserAccountPassword;

            settingsValue.CommunicationData = communicationData;

            settingsValue.IPAddress = infoData.IPAddress;

            settingsValue.MacAddress = infoData.PhysicalAddress;
            settingsValue.ModelName = infoData.ModelName;
            settingsValue.SerialNumber = infoData.SerialNumber;
            settingsValue.HostName = infoData.Hostname;
            settingsValue.BaseModelName = infoData.BaseModelName;
            if (infoData.SSL)
                settingsValue.CommunicationMethod = DeviceSettingsValue.COMMUNICATION_METHOD.SSL;
            else
                settingsValue.CommunicationMethod = DeviceSettingsValue.COMMUNICATION_METHOD.NOT_SSL;
            return settingsValue;
        }

        /// <summary>
        //  save device infodata to file
        /// </summary>
        /// <param name="did"></param>
        /// <param name="working"></param>
        private void SaveData(DeviceInfoData did, MainList.devInfoMenues working)
        {
            // Converts a DeviceInfoData to a DeviceSettingsValue and applies the add, update or
            // delete to the stored device list through a new DeviceInfoData store object. A failed
            // call is only logged, and any other operation value saves nothing.
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: SaveData Called...");

            SELLELOR.Data.DeviceInfoData.DeviceInfoData saveData = new SELLELOR.Data.DeviceInfoData.DeviceInfoData();

            DeviceSettingsValue _devsData = new DeviceSettingsValue();

            DeviceSettingsValue.CommunicationSettings communicationData;

            bool useLocalSettings = did.UseLocalSettings;

            if (useLocalSettings)
            {
                communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL;
            }
            else
            {
                communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.NETWORK;
            }

            communicationData.strUserName = did.UserAccountUsername;
            communicationData.strPassword = did.UserAccountPassword;

            _devsData.CommunicationData = communicationData;

            _devsData.IPAddress = did.IPAddress;

            _devsData.MacAddress = did.PhysicalAddress;

            _devsData.ModelName = did.ModelName; 
            _devsData.SerialNumber = did.SerialNumber; 
            _devsData.HostName = did.Hostname; 
            _devsData.BaseModelName = did.BaseModelName; 
            // A support type text outside the four constants, null included, leaves SupportType at
            // its default.
            switch (did.SupportType)
            {
                case NONE:
                    _devsData.SupportType = DeviceSettingsValue.SUPPORT_TYPE.NONE;
                    break;
                case HP:
                    _devsData.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
                    break;
                case SE:
                    _devsData.SupportType = DeviceSettingsValue.SUPPORT_TYPE.SE;
                    break;
                case HPNOTINSTALL:
                    _devsData.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL;
                    break;
            }
            

            if (working == MainList.devInfoMenues.ADD_DEVICE)
            {
                if (!saveData.AddDeviceInfo(_devsData))
                {
                    SetUpWizardDlg2.logger.Error("SaveData() saveData.AddDeviceInfo(): " + "IPAddress = " + _devsData.IPAddress + "ModelName = " + _devsData.ModelName);
                }
            }
            else if (working == MainList.devInfoMenues.UPDATE_DEVICE)
            {
                if (!saveData.UpdateDeviceInfoData(_devsData))
                {
                    SetUpWizardDlg2.logger.Error("SaveData() saveData.AddDeviceInfo(): " + "IPAddress = " + _devsData.IPAddress + "ModelName = " + _devsData.ModelName);
                }
            }
            else if (working == MainList.devInfoMenues.DELETE_DEVICE)
            {
                if (!saveData.DeleteDeviceInfoData(_devsData))
                {
                    SetUpWizardDlg2.logger.Error("SaveData() saveData.AddDeviceInfo(): " + "IPAddress = " + _devsData.IPAddress + "ModelName = " + _devsData.ModelName);
                }
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: SaveData Finish");
        }

        /// <summary>
        /// Update RowData Thread
        /// </summary>
        /// <param name="data"></param>
        private void UpdateRowDataThread(object data)
        {
            // Runs on the thread pool for each device that discovery added or updated. It asks the
            // device for its MAC using the SNMP parameters derived from the device itself. Only
            // when the MAC still matches does it mark the device ready and refresh model, base
            // model and hostname. It then stores a clone in hashDevices if the key is still
            // present and updates the row on the UI thread.
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateRowDataThread Called...");
            // We use this thread to get device name, we need the device object.
            DeviceInfoData did = (DeviceInfoData)data;
            if (did != null)
            {// Get address from object

                string sModel = "";
                string sBaseModel = "";
                string sHostName = "";

                // Kept so the logs and the reassignment below use the address the refresh started
                // with.
                string sIP = did.IPAddress;

                SetGridRowBusy(did);

                SetUpWizardDlg2.logger.Debug("Get data for " + sIP);

                try
                {
                    CheckDeviceAuthentication checkAuthenAdapter = new CheckDeviceAuthentication();

                    SELLELOR.Applications.MainDialog.Controller.DeviceController device = new
                        SELLELOR.Applications.MainDialog.Controller.DeviceController(checkAuthenAdapter.GetSnmpParameters(did));

                    // get the MAC for this IP
                    String sMacAddress = device.SnmpGetIfPhysAddr();
                                
                    // if device is still the correct mac address
                    if (sMacAddress == did.PhysicalAddress)
                    {
                    
                        // Set the ready status of updates
                        did.Status = DeviceInfoData.EStatus.eReady;

                        // get device name for each device
                        sModel = device.SnmpGetModelname();
                        did.ModelName = sModel;
                        SetUpWizardDlg2.logger.Debug(" Model Name " + sModel);

                        sBaseModel = device.SnmpGetBaseModelname();
                        did.BaseModelName = sBaseModel;
                        SetUpWizardDlg2.logger.Debug(" Base Model Name " + sBaseModel);

                        sHostName = device.SnmpGetHostname();
                        did.Hostname = sHostName;
                        SetUpWizardDlg2.logger.Debug(" Hostname " + sHostName);

                        did.IPAddress = sIP;
                        // all done here
                    }
                }
                catch (Exception ex)
                {
                    // A device that errors keeps its old values, as one that does not answer.
                    SetUpWizardDlg2.logger.Error("DeviceWizardPage: UpdateRowDataThread : Can not get data for " + sIP);
                    SetUpWizardDlg2.logger.Debug(ex.ToString());
                }

                SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateRowDataThread connect");
                loaderSyncObject.Enter();
                
                // The clone replaces the hashtable entry, and did itself goes to
                // UpdateDeviceGridRow.
                DeviceInfoData oldDevice = (DeviceInfoData)hashDevices[did.PhysicalAddress];
                //reassignment the device object
                oldDevice = (DeviceInfoData)did.Clone();
                // A device removed in the meantime, for example by a delete, is not put back.
                if (hashDevices.ContainsKey(did.PhysicalAddress))
                    hashDevices[did.PhysicalAddress] = oldDevice;
                loaderSyncObject.Exit();
                // Called after Exit, and it marshals itself to the UI thread.
                UpdateDeviceGridRow(did);
                SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateRowDataThread Finish");
            }
        }

        private delegate void SetGridRowBusyDelgate(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did);
        /// <summary>
        /// From a worker it posts itself to the UI thread with BeginInvoke and returns at once, so
        /// the refresh goes on with its SNMP reads without waiting. On the UI thread it only enters
        /// and leaves loaderSyncObject.
        /// </summary>
        private void SetGridRowBusy(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did)
        {
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: SetGridRowBusy Called...");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetGridRowBusyDelgate(SetGridRowBusy), new object[] { did });
            }
            else
            {
                loaderSyncObject.Enter();
                loaderSyncObject.Exit();
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: SetGridRowBusy Finish");
        }

        private delegate void UpdateDeviceGridRowDelgate(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did);
        /// <summary>
        /// Find Device by Physical Address, update the device on UI.
        /// </summary>
        /// <param name="did"></param>
        private void UpdateDeviceGridRow(SELLELOR.Applications.MainDialog.Application.model.DeviceInfoData did)
        {
            // From another thread it re-posts itself with BeginInvoke. On the UI thread it finds
            // the row by MAC and writes IP, display name, hostname, key and serial, then removes
            // the MAC from listBusyModels. Support type and base model are not touched, and a row
            // deleted in the meantime is skipped.
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateDeviceGridRow Called...");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDeviceGridRowDelgate(UpdateDeviceGridRow), new object[] { did });
            }
            else
            {
                // Rows.Find searches the table's primary key, which holds the MAC address.
                DataSet1.DataTable1Row row = (DataSet1.DataTable1Row)dataSet1.Tables[0].Rows.Find(did.PhysicalAddress);
                if (row != null)
                {
                    row.BeginEdit();
                    row.IpAddress = did.IPAddress;
                    row.DisplayName = did.ModelName;
                    row.Hostname = did.Hostname;
                    row.Key = did.PhysicalAddress;
                    row.SerialNumber = did.SerialNumber;
                    row.EndEdit();
                    SetUpWizardDlg2.logger.Debug("UpdateDeviceGridRow() IPAddress = " + row.IpAddress + " ModelName = " + row.DisplayName);
                    loaderSyncObject.Enter();

                    if (listBusyModels.Contains(did.PhysicalAddress))
                        listBusyModels.Remove(did.PhysicalAddress);
                    loaderSyncObject.Exit();
                }
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateDeviceGridRow Finish");
        }
        /// <summary>
        /// Load devinfodata from to Hashtable.
        ///     1. Load the specified device to hashDevices(Hashtable)
        /// </summary>
        private void LoadDataFile()
        {
            // Turns each stored device into a DeviceInfoData and adds it to hashDevices under its
            // MAC. A null list is logged and leaves the table empty. A MAC that appears twice
            // makes Hashtable.Add throw, which leaves this method and reaches the Load handler's
            // catch.
            SetUpWizardDlg2.logger.Debug("SetUpWizard: LoadDataFile Called...");

            List<DeviceSettingsValue> list;

            SELLELOR.Data.DeviceInfoData.DeviceInfoData dv = new SELLELOR.Data.DeviceInfoData.DeviceInfoData();
            list = dv.GetDeviceInfoList();

            if (list != null)
            {
                foreach (DeviceSettingsValue _devsData in list)
                {
                    DeviceInfoData did = new DeviceInfoData();

                    switch (_devsData.CommunicationData.authtype)
                    {
                        case DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL:
                            did.UseLocalSettings = true;
                            break;
                        case DeviceSettingsValue.AUTHENTICATION_TYPE.NETWORK:
                        default:
                            did.UseLocalSettings = false;
                            break;
                    }

                    did.UserAccountUsername = _devsData.CommunicationData.strUserName;
                    did.UserAccountPassword = _devsData.CommunicationData.strPassword;
                    did.IPAddress = _devsData.IPAddress;
                    did.PhysicalAddress = _devsData.MacAddress;
                    did.ModelName = _devsData.ModelName;
                    did.SerialNumber = _devsData.SerialNumber;
                    did.Hostname = _devsData.HostName;
                    // Indexes the text constants by the enum's integer value, so value 1 gives
                    // "HP". A value outside 0 to 3 throws.
                    did.SupportType = new string[] { NONE, HP, SE, HPNOTINSTALL }[(int)_devsData.SupportType];
                    did.BaseModelName = _devsData.BaseModelName;
                    // SSL is only ever set to true here; for other methods it keeps the
                    // DeviceInfoData default.
                    if (_devsData.CommunicationMethod == DeviceSettingsValue.COMMUNICATION_METHOD.SSL)
                        did.SSL = true;
                  
                    SetUpWizardDlg2.logger.Debug("LoadDataFile() in data File " + "IPAddress = " + did.IPAddress + "ModelName = " + did.ModelName);
                    hashDevices.Add(did.PhysicalAddress, did);
                }

            }
            else
            {
                SetUpWizardDlg2.logger.Error("Can't load the data file by GetDeviceInfoList()");
            }

            SetUpWizardDlg2.logger.Debug("SetUpWizard: LoadDataFile Finish");
        }

        private delegate void UpdateDeviceGridDelgate();
        /// <summary>
        /// Brings the grid table in line with hashDevices on the UI thread. For each device it
        /// updates every row whose Key equals the device's MAC, or adds a new row when none does.
        /// Rows whose key is not in hashDevices are left alone, and each device scans all rows.
        /// </summary>
        private void UpdateDeviceGrid()
        {
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateDeviceGrid Called...");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDeviceGridDelgate(UpdateDeviceGrid));
            }
            else
            {
                loaderSyncObject.Enter();
                foreach (DictionaryEntry de in hashDevices)
                {
                    DeviceInfoData did = (DeviceInfoData)de.Value;
                    bool bFound = false;

                    foreach (DataSet1.DataTable1Row tempRow in dataSet1.Tables[0].Rows)
                    {
                        if (tempRow.Key == did.PhysicalAddress)
                        {
                            tempRow.BeginEdit();
                            tempRow.IpAddress = did.IPAddress;
                            tempRow.DisplayName = did.ModelName;
                            tempRow.Hostname = did.Hostname;
                            tempRow.Key = did.PhysicalAddress;
                            tempRow.SerialNumber = did.SerialNumber;
                            tempRow.SupportType = did.SupportType;
                            tempRow.BaseModelName = did.BaseModelName;
                            bFound = true;
                            tempRow.EndEdit();
                        }
                    }

                    if (!bFound)
                    {
                        DataSet1.DataTable1DataTable dt = (DataSet1.DataTable1DataTable)dataSet1.Tables[0];
                        DataSet1.DataTable1Row row = dt.AddDataTable1Row(did.ModelName,
                                                                        did.IPAddress,
                                                                        did.Hostname,
                                                                        did.PhysicalAddress,
                                                                        did.SerialNumber,
                                                                        did.SupportType,
                                                                        did.BaseModelName);
                    }
                }
                loaderSyncObject.Exit();
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage: UpdateDeviceGrid Finish");
        }



        /// <summary>
        /// Rebuilds the static hashSelectedDevices with clones of the hashDevices entries for the
        /// selected rows, found through column 6 (the Key column). A row whose key is missing, or
        /// is already in the table, throws inside the loop and is deselected. It returns the grid's
        /// own SelectedRows collection.
        /// </summary>
        private DataGridViewSelectedRowCollection GetSelectedRows()
        {
            SetUpWizardDlg2.logger.Debug("SetupWizard: GetSelectedRows Called...");

            hashSelectedDevices.Clear();
            DataGridViewSelectedRowCollection selectedDevices = dataGridViewDeviceList.SelectedRows;

            foreach (DataGridViewRow selectedDevice in selectedDevices)
            {
                try
                {
                    DeviceInfoData selectedRow = (DeviceInfoData)hashDevices[selectedDevice.Cells[6].Value.ToString()];
                    DeviceInfoData ListSelectedRow = (DeviceInfoData)selectedRow.Clone();
                    
                    hashSelectedDevices.Add(selectedRow.PhysicalAddress, ListSelectedRow);
                }
                catch (Exception)
                {
                    selectedDevice.Selected = false;
                }
            }

            SetUpWizardDlg2.logger.Debug("SetupWizard: GetSelectedRows Finish");
            
            return selectedDevices;
        }

        /// <summary>
        /// Builds settings for the first selected row from that row's clone in hashSelectedDevices.
        /// With no selection it returns a new DeviceSettingsValue whose fields are left at their
        /// defaults.
        /// </summary>
        public DeviceSettingsValue deviceSettings()
        {
            DeviceSettingsValue dsv = new DeviceSettingsValue();
            DeviceSettingsValue.CommunicationSettings communicationData = new DeviceSettingsValue.CommunicationSettings();

            // Called first so hashSelectedDevices holds the clone read below.
            GetSelectedRows();

            if (dataGridViewDeviceList.SelectedRows.Count > 0)
            {
                DataGridViewRow row = dataGridViewDeviceList.SelectedRows[0];
                DeviceInfoData devInfoData = (DeviceInfoData)hashDevices[row.Cells[6].Value.ToString()];
                DeviceInfoData devAccessListInfoData = (DeviceInfoData)hashSelectedDevices[devInfoData.PhysicalAddress];
                bool useLocalSettings = devAccessListInfoData.UseLocalSettings;
                if (useLocalSettings)
                {
                    communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL;
                }
                else
                {
                    communicationData.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.NETWORK;
                }

                communicationData.strUserName = devAccessListInfoData.UserAccountUsername;
                communicationData.strPassword = devAccessListInfoData.UserAccountPassword;

                dsv.CommunicationData = communicationData;

                dsv.IPAddress = devAccessListInfoData.IPAddress;

                dsv.MacAddress = devAccessListInfoData.PhysicalAddress;
                dsv.ModelName = devAccessListInfoData.ModelName;
                dsv.SerialNumber = devAccessListInfoData.SerialNumber;
                dsv.HostName = devAccessListInfoData.Hostname;
                dsv.BaseModelName = devAccessListInfoData.BaseModelName;
                // Only SSL is written; otherwise the communication method stays at its default.
                if (devAccessListInfoData.SSL)
                    dsv.CommunicationMethod = DeviceSettingsValue.COMMUNICATION_METHOD.SSL;
                // Support type text outside the four constants leaves the default SUPPORT_TYPE.
                switch (devAccessListInfoData.SupportType)
                {
                    case NONE:
                        dsv.SupportType = DeviceSettingsValue.SUPPORT_TYPE.NONE;
                        break;
                    case HP:
                        dsv.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
                        break;
                    case SE:
                        dsv.SupportType = DeviceSettingsValue.SUPPORT_TYPE.SE;
                        break;
                    case HPNOTINSTALL:
                        dsv.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL;
                        break;
                }
                return dsv;
            }
            else
            {
                return dsv;
            }

        }

        #endregion Device Management

        #region Event handler
        /// <summary>
        /// AddDeviceWifardPage Load
        ///     1. Load Supported Models
        ///     2. Load the specified device to hashDevices
        ///     3. Update the Device List one the UI.
        ///     4. Select the first device on the UI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddDeviceWizardPage_Load(object sender, EventArgs e)
        {
            // Sets up the page in a fixed order. Supported models are loaded before any discovery
            // event can need them. hashDevices is cleared before LoadDataFile so its Add calls
            // start from an empty table. The grid is filled before the event handler is
            // registered. If any step throws, the catch logs it and the later steps are skipped.
            try
            {
                this.ParentForm.Activate();
                this.Focus();
                // Load the Devices.xml file to the supported model list

                LoadSupportedModels();

                hashDevices.Clear();
                LoadDataFile();
                UpdateDeviceGrid();
                dataGridViewDeviceList.Select();

                EventManagerFactory.GetEventManager().AddHandler(DISCOVERY_NEW_DEVICE_EVENT,
                    new GlobalEventHandler(HandleNewDeviceEvent));

                // Delete is allowed only when the grid has rows and a current row.
                if (dataGridViewDeviceList.Rows.Count == 0 || dataGridViewDeviceList.CurrentRow == null)
                {
                    buttonDeleteDevice.Enabled = false;
                }
                else 
                {
                    buttonDeleteDevice.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                SetUpWizardDlg2.logger.Error("Adding event, somehow failed");
                SetUpWizardDlg2.logger.Debug(ex.ToString());
            }
        }

        /// <summary>
        /// Add is turned off once the grid holds 100 or more rows.
        /// </summary>
        private void disableAddDevice()
        {
            if (dataGridViewDeviceList.Rows.Count >= 100)
                buttonAddDevice.Enabled = false;
            else
                buttonAddDevice.Enabled = true;
        }

        private void buttonAddDevice_Click(object sender, EventArgs e)
        {
            addDevice();

            // The public flag is set after an add as well as after a delete.
            deviceDeletedFlag = true;

            this.ParentForm.Activate();
            this.ParentForm.BringToFront();
        }

        private void dataGridViewDeviceList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The No column shows the 1-based position of the row, so row index 0 shows 1. The
            // value is computed for display only and not stored.
            if (e.ColumnIndex == 1 /* No Column*/)
                e.Value = (e.RowIndex + 1);
        }

        private void buttonDeleteDevice_Click(object sender, EventArgs e)
        {
            // After confirmation it does the following while loaderSyncObject is held. It
            // refreshes hashSelectedDevices, removes each selected key from hashDevices, and
            // deletes it from the stored list through a DeviceSettingsValue that carries only the
            // MAC, ignoring per-row errors. It then deletes the matching table rows and commits
            // the changes.
            SetUpWizardDlg2.logger.Debug("SetupWizard: ToolStrip_deleteDevice_Click Called...");

            if (MessageBox.Show(this, MainList.resmgr.GetString("IDS_REMOVE_SURE"), this.ParentForm.Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {

                SELLELOR.Data.DeviceInfoData.DeviceInfoData dv = new SELLELOR.Data.DeviceInfoData.DeviceInfoData();

                loaderSyncObject.Enter();
                DataGridViewSelectedRowCollection selectedDevices = GetSelectedRows();
                foreach (DataGridViewRow selectedDevice in selectedDevices)
                {
                    try
                    {
                        string key = selectedDevice.Cells[6].Value.ToString();
                        hashDevices.Remove(key);

                        DeviceSettingsValue row = new DeviceSettingsValue();
                        row.MacAddress = key;

                        dv.DeleteDeviceInfoData(row);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The rows are deleted in a second pass over hashSelectedDevices, not while
                // iterating the grid's selected-row collection.
                foreach (DictionaryEntry de in hashSelectedDevices)
                {
                    DeviceInfoData did = (DeviceInfoData)de.Value;
                    DataSet1.DataTable1Row row = (DataSet1.DataTable1Row)dataSet1.Tables[0].Rows.Find(did.PhysicalAddress);
                    if (row != null)
                    {
                        row.Delete();
                    }
                }

                // Committing turns rows marked Deleted into removed rows.
                dataSet1.DataTable1.AcceptChanges();
                dataSet1.AcceptChanges();

                deviceDeletedFlag = true;

                loaderSyncObject.Exit();
                // UpdateDeviceGrid enters loaderSyncObject itself, so it runs after Exit.
                UpdateDeviceGrid();
            }

            SetUpWizardDlg2.logger.Debug("SetupWizard: ToolStrip_deleteDevice_Click Finish");
        }

        private void dataGridViewDeviceList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Handles the page's Next step. It creates the front panel for the selected device, starts
        /// Run on a background STA thread and shows the progress form modally until Run hides it or
        /// the user cancels. On cancel it waits up to one second and then aborts the worker; on
        /// cancel or error it sets e.Cancel. The return value is always SubWizardIndex.None.
        /// </summary>
        private SubWizardIndex DeviceWizardPage_SubWizardNext(object sender, SELLELOR.Applications.MainDialog.Application.Discovery.WizardPageEventArgs e)
        {
            error = false;
            // deviceSettings runs here on the UI thread and also refreshes hashSelectedDevices.
            frontPanel = new FrontPanelTemplateDlg(deviceSettings(), dataSet1);
            
            pb2 = new ProgressBarForm(this);
            thread = new Thread(new ThreadStart(Run));
            // A background thread does not keep the process alive if the wizard closes while it
            // runs.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
           
            
            // Blocks until the worker hides pb2 through Invoke or the user cancels.
            pb2.ShowDialog(this);           

            this.ParentForm.Activate();
            this.ParentForm.BringToFront();

            if (pb2.Cancelled)
            {
                if (!thread.Join(1000))
                {
                    thread.Abort();                    
                }

                m_bNextFlag = false;
                e.Cancel = true;
                return SubWizardIndex.None;
            }
                
            else if (error)
            {
                // error was set by one of the check methods, which has already reported the
                // failure to the user.
                m_bNextFlag = false;
                e.Cancel = true;
                return SubWizardIndex.None;
            }
            return SubWizardIndex.None;           
        }

        private void dataGridViewDeviceList_SelectionChanged(object sender, EventArgs e)
        {
            // Next is disabled when the selected row's support type text (column 7) is "None" and
            // enabled for any other value. The selected row's check box is ticked.
            if (dataGridViewDeviceList.Rows.Count > 0 && dataGridViewDeviceList.SelectedRows.Count > 0)
            {
                //get selected row collection of one device
                DataGridViewSelectedRowCollection selectedDevices = dataGridViewDeviceList.SelectedRows;

                //only one row selected from the grid
                switch (Convert.ToString(selectedDevices[0].Cells[7].Value))
                {
                    case NONE:
                        EnableNextButton(false); 
                        break;

                    default:
                        EnableNextButton(true); 
                        break;
                }
                
                buttonDeleteDevice.Enabled = true;
                int iCurrentRow = selectedDevices[0].Index;

                dataGridViewDeviceList[0, iCurrentRow].Value = true;
            }
            else
            {
                EnableNextButton(false); 
                buttonDeleteDevice.Enabled = false;
            }

            // Clears the check box of each row whose first cell is not selected. With full-row
            // selection, this leaves only the selected row ticked.
            for (int i = 0; i < dataGridViewDeviceList.RowCount; i++)
            {
                if (!dataGridViewDeviceList[0, i].Selected)
                    dataGridViewDeviceList[0, i].Value = false;
            }

        }
        #endregion Event handler

#region FrontPanelTemplate

        /// <summary>
        /// Returns false only when authentication is on, the access level is RESTRICT, and neither
        /// update nor delete is requested. In that case it sets error, hides the progress form and
        /// shows the user-error message on the UI thread. PreProcessWorkflowAddition passes false
        /// for both, so a restricted user always fails there.
        /// </summary>
        private bool checkAccessCondition(bool update, bool delete)
        {
            if (m_bAuthenticationMode)
            {
                if (m_AccessLevel == SELLELOR.Controller.SoapController.AccessLevel.RESTRICT)
                {
                    if (!update && !delete)
                    {
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : button_ApplyToList_Click(): Don't Admin User");
                        error = true;
                        if (pb2.Showed)
                            pb2.Invoke((MethodInvoker)delegate()
                            {                            
                                pb2.Hide();
                            });

                        // Invoke blocks the worker until the message box is closed on the UI
                        // thread.
                        this.Invoke((MethodInvoker)delegate()
                        {
                            this.ParentForm.Activate();
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_UserError"),
                                            this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });

                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the device for its authentication status through a SOAP controller chosen by the
        /// support type of m_deviceSettingsValue. NETWORK and LOCAL set authentication mode on, and
        /// OFF sets it off. On an exception it returns false. If enableMesssageBox is set, it also
        /// flags error and hides the progress form, and it shows the access error unless the user
        /// has cancelled.
        /// </summary>
        public bool checkAuthentication(bool enableMesssageBox)
        {
            try
            {
                SetUpWizardDlg2.logger.Debug("DeviceWizardPage : checkAuthentication() was called...");

                ISoapContoller soapController = null;

                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HP)
                {
                    soapController = new HPSoapController(m_deviceSettingsValue, nPortNum);
                }
                else if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SE)
                {
                    soapController = new SESoapController(m_deviceSettingsValue, nSheetExtensionPort);
                }

                // LOCAL is the starting value passed by reference, so it stays in effect if the
                // controller does not change it.
                AuthenticationStatus authStatus = AuthenticationStatus.LOCAL;
                soapController.GetAuthStatus(ref authStatus);
                
                switch (authStatus)
                {
                    case AuthenticationStatus.NETWORK:
                        {
                            SetUpWizardDlg2.logger.Debug("DeviceWizardPage : checkAuthentication() == NETWORK");
                            m_bAuthenticationMode = true;
                            break;
                        }
                    case AuthenticationStatus.LOCAL:
                        {
                            SetUpWizardDlg2.logger.Debug("DeviceWizardPage : checkAuthentication() == LOCAL");
                            m_bAuthenticationMode = true;
                            break;
                        }
                    case AuthenticationStatus.OFF:
                        {
                            SetUpWizardDlg2.logger.Debug("DeviceWizardPage : checkAuthentication() == OFF");
                            m_bAuthenticationMode = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                SetUpWizardDlg2.logger.Error("DeviceWizardPage : checkAuthentication(): ex = " + ex.Message);

                if (enableMesssageBox)
                {
                    error = true;

                    if (pb2.Showed)
                        pb2.Invoke((MethodInvoker)delegate()
                        {
                            pb2.Hide();                            
                        });

                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.ParentForm.Activate();
                    });

                    if (pb2.Cancelled)
                    {
                        return false; 
                    }

                    this.Invoke((MethodInvoker)delegate()
                        {
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_access_device"),
                                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        });
                    
                }
                return false;
            }
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage : checkAuthentication() Finish");
            return true;
        }

        /// <summary>
        /// Before processing the workflow, check login, authentication mode and maximum count.
        /// </summary>
        /// <returns></returns>
        public bool PreProcessWorkflowAddition()
        {
            // Runs on the worker after PreLoadWorkflowPage. It checks that frontPanel can log in,
            // then checks the authentication status and access level, then compares the device's
            // workflow count with models.Workflow_Max. Each failure hides the progress form and,
            // unless the user cancelled, explains itself, then returns false. After a caught
            // exception the method returns bretVal, which stays true, so the error flag is what
            // makes SubWizardNext cancel.
            bool bretVal = true;
            SetUpWizardDlg2.logger.Debug("DeviceWizardPage : PreProcessWorkflowAddition() was called...");
            
            try
            {
                #region 1. Check Authentication Type (NETWORK or LOCAL )
                
                // A failed login is reported only when the user has not cancelled; the method
                // returns false either way.
                if (!frontPanel.getLoginUser(true))
                {
                    if (!pb2.Cancelled)
                    {
                        error = true;

                        if (pb2.Showed)
                            pb2.Invoke((MethodInvoker)delegate()
                            {
                                pb2.Hide();
                            });

                        this.Invoke((MethodInvoker)delegate()
                        {
                            this.ParentForm.Activate();
                        });


                        this.Invoke((MethodInvoker)delegate()
                        {
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"),
                                            this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });
                    }
                    return false;
                }
                // Its result is not checked here; a failure shows up only through the error flag.
                checkAuthentication(true);

                // The front panel's values replace the mode that checkAuthentication just set.
                m_bAuthenticationMode = frontPanel.AuthenticationMode;
                m_AccessLevel = frontPanel.DeviceAccessLevel;

              
                if (!checkAccessCondition(false, false))
                {
                    error = true;

                    if (pb2.Showed)
                        pb2.Invoke((MethodInvoker)delegate()
                        {
                            pb2.Hide();
                        });

                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.ParentForm.Activate();
                    });
                    return false;
                }
                 
                #endregion

               #region 2.  Check Maximum Count.


                int nMenuDataCount = frontPanel.getDataCountOnDevice(true);

                // A count equal to the maximum already fails; for example, with Workflow_Max 10
                // and 10 on the device, no addition is allowed.
                if (nMenuDataCount >= models.Workflow_Max)
                {
                    error = true;
                    SetUpWizardDlg2.logger.Error("DeviceWizardPage : getDataCountOnDevice(): Device have MAX ITEM");

                    if (pb2.Showed)
                        pb2.Invoke((MethodInvoker)delegate()
                        {
                            pb2.Hide();
                        });

                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.ParentForm.Activate();
                    });

                    if (pb2.Cancelled)
                    {
                        return false;
                    }

                    this.Invoke((MethodInvoker)delegate()
                    {
                        MessageBox.Show(this, MainList.resmgr.GetString("exc_list_max"),
                                            this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                    });
                    return false;
                }
                else if (nMenuDataCount < 0)
                {
                    // A negative count is treated as a failure without a message of its own.
                    error = true;
                    return false;
                }
                m_sWorkflowNumber = "";

                #endregion Check Maximum Count
            }
            catch (ThreadAbortException)
            {
                // An abort raised while the worker is cancelled lands here. The runtime raises it
                // again at the end of this block, so it reaches Run's handler.
                SetUpWizardDlg2.logger.Debug("DeviceWizardPage : PreProcessWorkflowAddition() : Progress bar canceled.");
            }
            catch (Exception ex)
            {
                SetUpWizardDlg2.logger.Error("DeviceWizardPage : PreProcessWorkflowAddition(): ex = " + ex.Message);

                error = true;

                if (pb2.Showed)
                    pb2.Invoke((MethodInvoker)delegate()
                    {
                        pb2.Hide();
                    });

                this.Invoke((MethodInvoker)delegate()
                {
                    this.ParentForm.Activate();
                });

                if (pb2.Cancelled)
                {
                    return false;
                }

                this.Invoke((MethodInvoker)delegate()
                         {
                             MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("IDS_INSTALL_REASON_UNKNOWN")
                                 , this.ParentForm.Text, MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                         });
            }
            return bretVal;
        }

        /// <summary>
        /// Counts c by how much shorter the string gets without it. For example, "fe80::1" is 7
        /// characters and "fe801" is 5, which gives 2.
        /// </summary>
        private static int CountChar(string s, char c)
        {
            return s.Length - s.Replace(c.ToString(), "").Length;
        }

        /// <summary>
        /// Flags error, hides the progress form, brings the wizard forward and shows the message.
        /// Each UI step goes through Invoke, so it is meant for the worker thread, which waits
        /// until the message box is closed.
        /// </summary>
        private void setCommonError(string message, MessageBoxIcon icon)
        {
            error = true;
            if (pb2.Showed)
                pb2.Invoke((MethodInvoker)delegate()
                {
                    pb2.Hide();
                });

            this.Invoke((MethodInvoker)delegate()
            {
                this.ParentForm.Activate();
            });

            this.Invoke((MethodInvoker)delegate()
            {
                MessageBox.Show(this, message, this.ParentForm.Text, MessageBoxButtons.OK, icon);
            });
        }

        /// <summary>
        /// Prepares the selected device on the worker and returns true only when no lock-out or
        /// password error is set and the support type is neither HPNOTINSTALL nor NONE. Lock-out,
        /// password-policy and expired-password errors are checked first, in that order. A NONE or
        /// HPNOTINSTALL result shows its message unless the user has cancelled.
        /// </summary>
        public bool PreLoadWorkflowPage()
        {
            m_deviceSettingsValue = deviceSettings();
            m_deviceDataSet = dataSet1;

            // Without a base model name, the model name stands in for the SupportModels lookup.
            if (m_deviceSettingsValue.BaseModelName == null)
            {
                m_deviceSettingsValue.BaseModelName = m_deviceSettingsValue.ModelName;
            }

            models = new SELLELOR.Data.SupportModels.SupportModels(m_deviceSettingsValue.BaseModelName);

            if (CountChar(m_deviceSettingsValue.IPAddress, ':') >= 2)
            {
                m_deviceSettingsValue.IPAddress = '[' + m_deviceSettingsValue.IPAddress + ']';
            }
            bool ret = false;

            DeviceSettingsValue.SUPPORT_TYPE supporttype = frontPanel.checkHyPasSupport(m_deviceSettingsValue);
            // The support type reported by the front panel replaces the one taken from the grid
            // and decides the result below.
            m_deviceSettingsValue.SupportType = supporttype;

            if (frontPanel.LockedOutError)
                setCommonError(FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_LOCK_ERROR"), MessageBoxIcon.Information);

            else if (frontPanel.PasswordPolicyError)
                setCommonError(FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_POLICY_ERROR"), MessageBoxIcon.Information);
            else if (frontPanel.PasswordExpiredError)
                setCommonError(FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_EXPIRED_ERROR"), MessageBoxIcon.Information);
            else if (supporttype == DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL || supporttype == DeviceSettingsValue.SUPPORT_TYPE.NONE)
            {
                if (supporttype == DeviceSettingsValue.SUPPORT_TYPE.NONE)
                {
                    if (pb2.Cancelled)
                        return false;

                    setCommonError(FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"),
                            MessageBoxIcon.Warning);
                }
                else
                {
                    if (pb2.Cancelled)
                        return false;

                    setCommonError(FrontPanelTemplateDlg.resmgr.GetString("exc_NotInstalled"), MessageBoxIcon.Warning);
                }
            }
            else
                ret = true;
            return ret;
        }

        /// <summary>
        /// Worker thread body. PreProcessWorkflowAddition runs only if PreLoadWorkflowPage
        /// succeeds. On success the settings, data set and authentication mode go into the static
        /// deviceSettingsVal and NextFlag becomes true. Either way it copies the front panel's
        /// authentication mode and hides the progress form, which lets SubWizardNext continue.
        /// </summary>
        private void Run()
        {            
            try 
            {
                if (!PreLoadWorkflowPage() || !PreProcessWorkflowAddition())
                {
                    if (pb2.Showed)
                        pb2.Invoke((MethodInvoker)delegate()
                        {
                            pb2.Hide();
                        });
                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.ParentForm.Activate();
                    });
                }
                else
                {
                    deviceSettingsVal.deviceSettingsValue = m_deviceSettingsValue;
                    deviceSettingsVal.deviceListDataSet = dataSet1;
                    deviceSettingsVal.authenticationStatus = frontPanel.AuthenticationMode;
                    m_bNextFlag = true;
                }
                m_bAuthenticationMode = frontPanel.AuthenticationMode;                

                if (pb2.Showed)
                    pb2.Invoke((MethodInvoker)delegate()
                    {
                        pb2.Hide();
                    });
                
            }
            catch (ThreadAbortException)
            {
                // Reached when SubWizardNext aborts the worker after a cancel.
                SetUpWizardDlg2.logger.Debug("DeviceWizardPage : DeviceWizardPage_SubWizardNext() : Progress bar canceled.");
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Waits up to one second for the Next worker to finish and aborts it if it is still
        /// running.
        /// </summary>
        public void EndProcess()
        {
            if (!thread.Join(1000))
                thread.Abort(); 
        }

#endregion FrontPanelTemplatePage     
        
        /// <summary>
        /// Returns the data set the grid is bound to; rows added, updated or deleted on the page
        /// show up in it.
        /// </summary>
        public DataSet1 getDataset() {
            return dataSet1;
        }

        /// <summary>
        /// Set to true after an add or a delete; this class never resets it.
        /// </summary>
        public bool deviceDeletedFlag = false;

        /// <summary>
        /// Returns the live hashtable, so callers see later changes, and calls through it are not
        /// wrapped in loaderSyncObject.
        /// </summary>
        public Hashtable HashDevices
        {
            get { return hashDevices; }
        }

        /// <summary>
        /// Holds the value from the last PreLoadWorkflowPage, with IPv6 addresses bracketed and the
        /// support type reported by the front panel.
        /// </summary>
        public DeviceSettingsValue DeviceSettings
        {
            get { return m_deviceSettingsValue; }
        }

        /// <summary>
        /// True only after a successful Run.
        /// </summary>
        public bool NextFlag
        {
            get { return m_bNextFlag; }
        }

        public string OwnerName
        {
            get { return m_sOwnerName; }
            set { m_sOwnerName = value; }
        }

        /// <summary>
        /// PreProcessWorkflowAddition sets this to an empty string once all checks pass.
        /// </summary>
        public string WorkflowNumber
        {
            get { return m_sWorkflowNumber; }
            set { m_sWorkflowNumber = value; }
        }

        public bool AccessSettings
        {
            get { return m_bAccessSettings; }
            set { m_bAccessSettings = value; }
        }

        /// <summary>
        /// Reflects the front panel's authentication mode from the last Next run.
        /// </summary>
        public bool AuthenticationMode
        {
            get {return m_bAuthenticationMode;}
        }

        /// <summary>
        /// Set by the constructor from its wizard id.
        /// </summary>
        public DeviceWizardType DeviceWizardPageType
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the MAC key of the current row by column name; with no current row, CurrentRow is
        /// null and the getter throws.
        /// </summary>
        public string DeviceKey
        {
            get { return dataGridViewDeviceList.CurrentRow.Cells["keyDataGridViewTextBoxColumn"].Value.ToString(); }
        }
    }
}
