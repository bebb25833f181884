using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using log4net;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Controller.SoapController.ValueObject;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    /// <summary>
    /// The Workflow dialog: the workflows on one device (number, name, owner), read when it is
    /// shown. The setup wizard and Import/Export use it unshown, as their way to the device's SOAP
    /// services. Each device call picks the service by the device's SupportType (the application
    /// platform, else the sheet extension), reads the device's authentication first when asked
    /// to or when it was not read yet, logs in while authentication is on, and logs out after.
    /// A login the device refuses sets the error flag of its reason.
    /// </summary>
    public class FrontPanelTemplateDlg : Form
    {
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
        private static readonly ILog logger = LogManager.GetLogger("SELLELOR.log");

        private const int nPortNum = 8080;
        private const int nSheetExtensionPort = 9090;

        private readonly DeviceSettingsValue device;
        private bool authenticationRead = false;
        // The id of the message telling why the list could not be read, shown once the dialog is.
        private string listError;

        private ListView listViewWorkflow;
        private ColumnHeader columnNumber;
        private ColumnHeader columnName;
        private ColumnHeader columnOwner;
        private Button buttonClose;

        /// <summary>
        /// deviceList is the device list the caller shows; the dialog needs only the device.
        /// </summary>
        public FrontPanelTemplateDlg(DeviceSettingsValue device, DataSet1 deviceList)
        {
            this.device = device;
            InitializeComponent();
            Text = resmgr.GetString("IDS_WORKFLOW_TITLE") + " - " + device.IPAddress;
        }

        public bool LockedOutError { get; private set; }
        public bool PasswordPolicyError { get; private set; }
        public bool PasswordExpiredError { get; private set; }
        /// <summary>The device does not know the user or its password.</summary>
        public bool AuthError { get; private set; }

        public AuthenticationStatus DeviceAuthentication { get; private set; }

        public bool AuthenticationMode
        {
            get { return DeviceAuthentication != AuthenticationStatus.OFF; }
        }

        public AccessLevel AccessLevelSetting { get; private set; }

        public AccessLevel DeviceAccessLevel
        {
            get { return AccessLevelSetting; }
        }

        /// <summary>
        /// Set by Import/Export before it reads workflow details; nothing here depends on it.
        /// </summary>
        public bool Opened { get; set; }

        /// <summary>
        /// This PC's IPv4 address, where the device sends scans: the first that is not a loopback
        /// address, else the first; empty when there is none.
        /// </summary>
        public static string getLocalPCAddress()
        {
            string first = string.Empty;
            try
            {
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    if (!IPAddress.IsLoopback(address))
                        return address.ToString();
                    if (first.Length == 0)
                        first = address.ToString();
                }
            }
            catch (SocketException ex)
            {
                logger.Error("FrontPanelTemplateDlg : getLocalPCAddress() : " + ex.Message);
            }
            return first;
        }

        /// <summary>
        /// The current user as DOMAIN\user, the login the device uses for this PC's share.
        /// </summary>
        public static string getFullUsername()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }

        /// <summary>
        /// Which service the device runs: HP for the application platform, else SE for the sheet
        /// extension, else HPNOTINSTALL. With a service, it then reads the authentication and the
        /// user's access level; NONE when that fails (the flags tell a refused login's reason).
        /// The dialog's device takes the service found as its SupportType.
        /// </summary>
        public DeviceSettingsValue.SUPPORT_TYPE checkHyPasSupport(DeviceSettingsValue settingsValue)
        {
            LockedOutError = PasswordPolicyError = PasswordExpiredError = AuthError = false;
            if (runsService(settingsValue, false))
                device.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
            else if (runsService(settingsValue, true))
                device.SupportType = DeviceSettingsValue.SUPPORT_TYPE.SE;
            else
            {
                device.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL;
                return device.SupportType;
            }
            return getLoginUser(true) ? device.SupportType : DeviceSettingsValue.SUPPORT_TYPE.NONE;
        }

        /// <summary>
        /// Reads the device's authentication status into DeviceAuthentication.
        /// </summary>
        public bool checkAuthentication()
        {
            try
            {
                readAuthentication(controller());
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("FrontPanelTemplateDlg : checkAuthentication() : " + ex.Message);
                return false;
            }
        }

        public bool getLoginUser()
        {
            return getLoginUser(false);
        }

        /// <summary>
        /// Logs in (while authentication is on) and reads the user's access level into
        /// AccessLevelSetting; bReadAuthentication reads the authentication status first.
        /// </summary>
        public bool getLoginUser(bool bReadAuthentication)
        {
            return onDevice("getLoginUser()", bReadAuthentication, false, delegate(ISoapContoller soap)
            {
                UserInformation user = new UserInformation();
                soap.GetUserInfomation(ref user);
                AccessLevelSetting = user.accessLevel;
                return true;
            });
        }

        public int getDataCountOnDevice()
        {
            return getDataCountOnDevice(false);
        }

        /// <summary>
        /// The number of workflows on the device; negative when it cannot be read.
        /// </summary>
        public int getDataCountOnDevice(bool bReadAuthentication)
        {
            return onDevice("getDataCountOnDevice()", bReadAuthentication, -1, delegate(ISoapContoller soap)
            {
                return soap.GetWorkflowCount();
            });
        }

        public int sendAddDataToDevice(WorkflowSettingsValue value)
        {
            return sendAddDataToDevice(value, false);
        }

        /// <summary>
        /// Adds the workflow: the number the device gave it, -2 when the device holds no more
        /// workflows, -1 on another failure.
        /// </summary>
        public int sendAddDataToDevice(WorkflowSettingsValue value, bool bReadAuthentication)
        {
            return onDevice("sendAddDataToDevice()", bReadAuthentication, -1, delegate(ISoapContoller soap)
            {
                try
                {
                    return soap.AddWorkflow(value);
                }
                catch (SoapControllerException ex) when (ex.ResultCode == "LIST_FULL_ERROR")
                {
                    return -2;
                }
            });
        }

        /// <summary>
        /// Adds the device's workflows (number, name, owner, publicity, access permission, share
        /// password) to the list and returns it; null when they cannot be read.
        /// </summary>
        public List<WorkflowSettingsValue> getWorkFlowData_from_controller(List<WorkflowSettingsValue> workflows)
        {
            return onDevice("getWorkFlowData_from_controller()", false, null, delegate(ISoapContoller soap)
            {
                workflows.AddRange(soap.GetWorkflowList());
                return workflows;
            });
        }

        /// <summary>
        /// The names of the device's workflows; empty when they cannot be read.
        /// </summary>
        public List<string> getWorkflowNamesFromDevice()
        {
            List<string> names = new List<string>();
            List<WorkflowSettingsValue> workflows = getWorkFlowData_from_controller(new List<WorkflowSettingsValue>());
            if (workflows != null)
            {
                foreach (WorkflowSettingsValue workflow in workflows)
                    names.Add(workflow.WorkflowName);
            }
            return names;
        }

        /// <summary>
        /// Reads all of one workflow into value; a workflow whose access permission is "PASSWORD"
        /// is opened with sharePassword.
        /// </summary>
        public bool getWorkFlowDitailData(int workflowNumber, string sharePassword, string accessPermission, bool bReadAuthentication, ref WorkflowSettingsValue value)
        {
            string password = accessPermission == "PASSWORD" ? sharePassword : null;
            WorkflowSettingsValue read = onDevice("getWorkFlowDitailData()", bReadAuthentication, null, delegate(ISoapContoller soap)
            {
                return soap.GetWorkflow(workflowNumber, password);
            });
            if (read == null)
                return false;
            value = read;
            return true;
        }

        public bool deleteAllWorkflow()
        {
            return onDevice("deleteAllWorkflow()", false, false, delegate(ISoapContoller soap)
            {
                foreach (WorkflowSettingsValue workflow in soap.GetWorkflowList())
                    soap.DeleteWorkflow(workflow.WorkflowNumber);
                return true;
            });
        }

        private static bool runsService(DeviceSettingsValue settingsValue, bool sheetExtension)
        {
            try
            {
                ISoapContoller soap;
                if (sheetExtension)
                    soap = new SESoapController(settingsValue, nSheetExtensionPort);
                else
                    soap = new HPSoapController(settingsValue, nPortNum);
                soap.GetServiceInformation();
                return true;
            }
            catch (Exception ex)
            {
                logger.Debug("FrontPanelTemplateDlg : checkHyPasSupport() : " + ex.Message);
                return false;
            }
        }

        private ISoapContoller controller()
        {
            if (device.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HP)
                return new HPSoapController(device, nPortNum);
            if (device.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SE)
                return new SESoapController(device, nSheetExtensionPort);
            throw new SoapControllerException("NOT_SUPPORTED", "the device runs no workflow service (" + device.SupportType + ")");
        }

        private void readAuthentication(ISoapContoller soap)
        {
            AuthenticationStatus status = AuthenticationStatus.OFF;
            soap.GetAuthStatus(ref status);
            DeviceAuthentication = status;
            authenticationRead = true;
        }

        /// <summary>
        /// Runs one device call in its own session; failure is returned when anything fails.
        /// </summary>
        private T onDevice<T>(string caller, bool bReadAuthentication, T failure, Func<ISoapContoller, T> call)
        {
            ISoapContoller soap = null;
            LockedOutError = PasswordPolicyError = PasswordExpiredError = AuthError = false;
            try
            {
                ISoapContoller opened = controller();
                if (bReadAuthentication || !authenticationRead)
                    readAuthentication(opened);
                if (AuthenticationMode)
                    logIn(opened);
                soap = opened;
                return call(soap);
            }
            catch (Exception ex)
            {
                logger.Error("FrontPanelTemplateDlg : " + caller + " : " + ex.Message);
                return failure;
            }
            finally
            {
                if (soap != null)
                    soap.Logout();
            }
        }

        private void logIn(ISoapContoller soap)
        {
            try
            {
                soap.InitProc();
            }
            catch (SoapControllerException ex)
            {
                AuthError = ex.ResultCode == "INVALID_USERID_ERROR" || ex.ResultCode == "INVALID_PASSWORD_ERROR";
                LockedOutError = ex.ResultCode == "LOCKED_OUT_ERROR";
                PasswordPolicyError = ex.ResultCode == "PASSWORD_POLICY_ERROR";
                PasswordExpiredError = ex.ResultCode == "PASSWORD_EXPIRED_ERROR";
                throw;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Cursor.Current = Cursors.WaitCursor;
            listError = listWorkflows();
            Cursor.Current = Cursors.Default;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (listError != null)
                MessageBox.Show(this, resmgr.GetString(listError), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Fills the list from the device; the id of the message to show when it cannot.
        /// </summary>
        private string listWorkflows()
        {
            DeviceSettingsValue.SUPPORT_TYPE supportType = checkHyPasSupport(device);
            if (LockedOutError)
                return "IDS_PASSWORD_LOCK_ERROR";
            if (PasswordPolicyError)
                return "IDS_PASSWORD_POLICY_ERROR";
            if (PasswordExpiredError)
                return "IDS_PASSWORD_EXPIRED_ERROR";
            if (supportType == DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL)
                return "exc_NotInstalled";
            if (supportType == DeviceSettingsValue.SUPPORT_TYPE.NONE)
                return "exc_authenticate_error";
            List<WorkflowSettingsValue> workflows = getWorkFlowData_from_controller(new List<WorkflowSettingsValue>());
            if (workflows == null)
                return "exc_cannot_access_device";
            foreach (WorkflowSettingsValue workflow in workflows)
                listViewWorkflow.Items.Add(new ListViewItem(new string[] { workflow.WorkflowNumber.ToString(), workflow.WorkflowName, workflow.OwnerName }));
            return null;
        }

        private void InitializeComponent()
        {
            listViewWorkflow = new ListView();
            columnNumber = new ColumnHeader();
            columnName = new ColumnHeader();
            columnOwner = new ColumnHeader();
            buttonClose = new Button();
            SuspendLayout();

            columnNumber.Text = resmgr.GetString("IDS_COLUMN_WORKFLOW_NUMBER");
            columnNumber.Width = 50;
            columnName.Text = resmgr.GetString("IDS_COLUMN_WORKFLOW_NAME");
            columnName.Width = 230;
            columnOwner.Text = resmgr.GetString("IDS_COLUMN_OWNER");
            columnOwner.Width = 150;

            listViewWorkflow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewWorkflow.Columns.AddRange(new ColumnHeader[] { columnNumber, columnName, columnOwner });
            listViewWorkflow.FullRowSelect = true;
            listViewWorkflow.Location = new Point(12, 12);
            listViewWorkflow.Name = "listViewWorkflow";
            listViewWorkflow.Size = new Size(456, 250);
            listViewWorkflow.TabIndex = 0;
            listViewWorkflow.View = View.Details;

            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(393, 272);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(75, 25);
            buttonClose.TabIndex = 1;
            buttonClose.Text = resmgr.GetString("IDS_CLOSE");

            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            ClientSize = new Size(480, 309);
            Controls.Add(listViewWorkflow);
            Controls.Add(buttonClose);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(320, 200);
            Name = "FrontPanelTemplateDlg";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
