/*
 * Edits a stored device's login in a modal dialog. The constructor loads the device's login into
 * the controls. OK first writes the controls back into the same DeviceSettingsValue. It then
 * converts that object with ToDeviceInfoData, checks the login against the device, and saves
 * through the device store only after the device accepts it. Every failure shows a localized
 * message and keeps the dialog open for another try.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using log4net;

using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application.model;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using DeviceStore = SELLELOR.Data.DeviceInfoData.DeviceInfoData;

namespace SELLELOR.Applications.CommunicationSettings.GUI
{
    /// <summary>
    /// The login of one stored device: user and password, whether they are the device's local
    /// account or the user setting on the device, and SSL. OK checks the login on the device and
    /// saves it in the device store; a login the device refuses keeps the dialog open.
    /// </summary>
    public class CommunicationSettingsDlg : Form
    {
        /// <summary>
        /// Strings come from the main dialog's resource set in this assembly.
        /// </summary>
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
        private static ILog logger = LogManager.GetLogger("SELLELOR.log");

        /// <summary>
        /// The caller's device object; OK writes the edited login and SSL choice straight into it.
        /// </summary>
        private DeviceSettingsValue device;

        private TextBox textBox_UserName;
        private TextBox textBox_Password;
        private RadioButton radioButton_UserLocalAuthentication;
        private RadioButton radioButton_UserSettingOnTheDevice;
        private CheckBox checkBox_SSL;

        public CommunicationSettingsDlg(DeviceSettingsValue device)
        {
            this.device = device;
            InitializeComponent();
            textBox_UserName.Text = device.CommunicationData.strUserName;
            textBox_Password.Text = device.CommunicationData.strPassword;
            radioButton_UserLocalAuthentication.Checked = device.CommunicationData.authtype == DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            // Exactly one mode is checked: AUTH_BASIC selects local authentication, and every
            // other type selects the device setting.
            radioButton_UserSettingOnTheDevice.Checked = !radioButton_UserLocalAuthentication.Checked;
            checkBox_SSL.Checked = device.CommunicationMethod == DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL;
        }

        /// <summary>
        /// The device as the main window holds it for a login check: the stored values, with the
        /// SNMP settings of the workspace.
        /// </summary>
        private static DeviceInfoData ToDeviceInfoData(DeviceSettingsValue value)
        {
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            DeviceInfoData did = new DeviceInfoData();
            // Local settings are used only for AUTH_BASIC, matching the radio buttons in the
            // dialog.
            did.UseLocalSettings = value.CommunicationData.authtype == DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            did.UserAccountUsername = value.CommunicationData.strUserName;
            did.UserAccountPassword = value.CommunicationData.strPassword;
            did.IPAddress = value.IPAddress;
            did.PhysicalAddress = value.MacAddress;
            did.ModelName = value.ModelName;
            did.BaseModelName = value.BaseModelName;
            did.SSL = value.CommunicationMethod == DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL;
            // The SNMP fields come from the WorkspaceSettingsLoader singleton, never from the
            // device.
            did.SnmpRetries = wsl.SnmpRetries;
            did.SnmpTimeout = wsl.SnmpTimeout;
            did.ReadCommunity = wsl.ReadCommunity;
            did.WriteCommunity = wsl.WriteCommunity;
            did.UseSnmpV3 = wsl.UseSnmpV3;
            did.V3Username = wsl.V3Username;
            did.V3Password = wsl.V3Password;
            did.V3PrivacyPassword = wsl.V3PrivacyPassword;
            did.V3Authentication = wsl.V3Authentication;
            did.V3Privacy = wsl.V3Privacy;
            did.V3Hash = wsl.V3Hash;
            did.V3Encryption = wsl.V3Encryption;
            return did;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A struct declared without new: the language requires all three fields to be set
            // before it is copied into the device.
            DeviceSettingsValue.CommunicationSettings login;
            // The device-setting radio maps to AUTH_NOAUTH.
            login.authtype = radioButton_UserLocalAuthentication.Checked ? DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC : DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_NOAUTH;
            login.strUserName = textBox_UserName.Text;
            login.strPassword = textBox_Password.Text;
            device.CommunicationData = login;
            device.CommunicationMethod = checkBox_SSL.Checked ? DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL : DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP;

            string error = null;
            Cursor = Cursors.WaitCursor;
            // The check blocks the UI thread; the wait cursor is the only sign of it.
            CheckDeviceAuthentication.EStatus status = new CheckDeviceAuthentication().IsAuthenticated(ToDeviceInfoData(device));
            Cursor = Cursors.Default;
            // The login check comes before the store. For example, a refused login shows
            // IDS_DEVICE_LOGIN_FAILED and is never saved, while a store failure shows
            // exc_cannot_access_data.
            if (status != CheckDeviceAuthentication.EStatus.SUCCESS)
                error = "IDS_DEVICE_LOGIN_FAILED";
            else if (!new DeviceStore().UpdateDeviceInfoData(device))
                error = "exc_cannot_access_data";
            if (error != null)
            {
                // The log line carries the address and the resource id of the error, not the user
                // name or password.
                logger.Error("CommunicationSettingsDlg : buttonOk_Click() " + device.IPAddress + " " + error);
                MessageBox.Show(this, resmgr.GetString(error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // Setting DialogResult closes the modal dialog; only this path does so.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// The header label shows the model and address. The password box masks its input.
        /// </summary>
        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), device.ModelName + "  " + device.IPAddress, 12, 12, 356, 18);
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_COMMUNICATION_USER_LOGIN_NAME"), 12, 41, 120, 18);
            textBox_UserName = DialogLayout.Add(this, new TextBox(), "", 140, 38, 228, 20);
            textBox_UserName.Name = "textBox_UserName";
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_COMMUNICATION_PASSWORD"), 12, 69, 120, 18);
            textBox_Password = DialogLayout.Add(this, new TextBox(), "", 140, 66, 228, 20);
            textBox_Password.Name = "textBox_Password";
            textBox_Password.UseSystemPasswordChar = true;

            GroupBox group = DialogLayout.Add(this, new GroupBox(), resmgr.GetString("IDS_AUTHENTICATION_MODE"), 12, 98, 356, 74);
            radioButton_UserLocalAuthentication = DialogLayout.Add(group, new RadioButton(), resmgr.GetString("IDS_LOCAL_AUTHENTICATION"), 10, 20, 330, 22);
            radioButton_UserLocalAuthentication.Name = "radioButton_UserLocalAuthentication";
            radioButton_UserSettingOnTheDevice = DialogLayout.Add(group, new RadioButton(), resmgr.GetString("IDS_DEVICE_AUTHENTICATION"), 10, 44, 330, 22);
            checkBox_SSL = DialogLayout.Add(this, new CheckBox(), resmgr.GetString("IDS_USE_SSL"), 12, 180, 356, 22);

            DialogLayout.Dialog(this, resmgr.GetString("IDS_COMMUNICATOIN_SETTINGS"), 380, 247, new EventHandler(buttonOk_Click));
        }
    }
}
