/*
 * Drives one setup-wizard page that collects the details of a new workflow on a device: name,
 * owner, access and password, destination share folder, scanned file name, host address and login
 * credentials. Each text box re-runs checkValues on every change to enable or disable Next and
 * strips disallowed characters, and on Next the host entry is validated and every field is copied
 * into the static detailsValue, which all instances share. Device calls go through a SOAP
 * controller chosen from SupportType, and controllerInit/controllerLogout bracket each call.
 * checkHyPasSupport (called from PreLoadWorkflowPage) records that SupportType, and the device
 * calls made by PreProcessWorkflowAddition choose their controller from it, so the type needs to
 * be set first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SELLELOR.Applications.MainDialog.Application.Discovery;

using System.Data;
using System.Net;

using log4net;

using SELLELOR.Controller.SoapController;
using SELLELOR.Applications.MainDialog.GUI;

using SELLELOR.Applications.FrontPanelTemplate.GUI;


using SELLELOR.Applications.CommunicationSettings;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Applications.MonitoringFolder;
using SELLELOR.Data.DistributionHistory.ValueObject;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Controller.SendFileController;
using SELLELOR.Data.SupportModels;
using System.Net.Sockets;
using SELLELOR.Data.FolderOperator;
using System.IO;


namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// WorkflowDetailWizardPage
    /// </summary>
    public class WorkflowDetailWizardPage : SetUpWizardPage
    {
     
        /// <summary>
        /// Device connection settings the page works against. The two-argument constructor replaces
        /// this object, and checkHyPasSupport writes SupportType into it. getLoginUser,
        /// checkAuthentication and getDataCountOnDevice choose between the HyPAS and SheetExtention
        /// controllers from that SupportType.
        /// </summary>
        private DeviceSettingsValue m_deviceSettingsValue = new DeviceSettingsValue();
        /// <summary>
        /// Holds the caller's device scan data set when the two-argument constructor is used;
        /// otherwise an empty DataSet1.
        /// </summary>
        private DataSet1 m_deviceDataSet = new DataSet1();

        /// <summary>
        /// Access level last read from the device by getLoginUser; checkAccessCondition compares it
        /// against AccessLevel.ADMIN1.
        /// </summary>
        private AccessLevel m_AccessLevel;
        /// <summary>
        /// Set to true by any TextChanged on textBox_Password and never reset on this page, so it
        /// reports whether the box was touched at all, not whether its final value differs.
        /// SubWizardNext copies it into detailsValue.
        /// </summary>
        private bool m_bPublicityPWChanged = false;
        /// <summary>
        /// Same rule as the publicity flag, driven by textBox_LoginPassword's TextChanged.
        /// </summary>
        private bool m_bLoginUserPWChanged = false;
        /// <summary>
        /// Set by checkAuthentication: true when the device reports NETWORK or LOCAL
        /// authentication, false for OFF. If the status query throws, the previous value is kept.
        /// It decides whether controller login/logout failures are fatal and how the owner and
        /// access controls are locked.
        /// </summary>
        private bool m_bAuthenticationMode = false;
        /// <summary>
        /// Built only by the two-argument constructor, so it stays null after the parameterless
        /// one; PreProcessWorkflowAddition reads Workflow_Max from it.
        /// </summary>
        SupportModels models;

        /// <summary>
        /// Last status returned by the device's GetAuthStatus; checkAuthentication presets it to
        /// LOCAL before each query.
        /// </summary>
        private AuthenticationStatus m_DeviceAuthentication;
        /// <summary>
        /// Receives the device login user name when SubWizardSetActive fills the locked owner box
        /// in SheetExtention mode.
        /// </summary>
        private string m_sOwnerName = String.Empty;
        /// <summary>
        /// Backing store for WorkflowNameUnique. It starts true.
        /// </summary>
        private bool m_wNameUnique = true;

        /// <summary>
        /// AuthenticationMode: 
        /// </summary>
        public bool AuthenticationMode
        {
            get { return m_bAuthenticationMode; }
            set { m_bAuthenticationMode = value; }
        }

        /// <summary>
        /// WorkflowDetails: contains values displayed on screen
        /// </summary>
        public static WorkflowDetailsValue detailsValue = new WorkflowDetailsValue();
        /// <summary>
        /// Exposes the static detailsValue, so every instance of the page reads and writes one
        /// shared object; its values persist from one Next to the next until overwritten.
        /// </summary>
        public WorkflowDetailsValue WorkflowDetails
        {
            get { return detailsValue; }
        }


        /// <summary>
        /// DeviceSettingsValues:
        /// </summary>
        public DeviceSettingsValue DeviceSettingsValues
        {
            get { return m_deviceSettingsValue; }
            set { m_deviceSettingsValue = value; }
        }

        /// <summary>
        /// DeviceDataSet: contains info recieved on last device scan
        /// </summary>
        public DataSet1 DeviceDataSet
        {
            get { return m_deviceDataSet; }
            set { m_deviceDataSet = value; }
        }

        /// <summary>
        /// PublicityPWChanged:
        /// </summary>
        public bool PublicityPWChanged
        {
            get { return m_bPublicityPWChanged; }
        }

        /// <summary>
        /// LoginUserPWChanged: 
        /// </summary>
        public bool LoginUserPWChanged
        {
            get { return m_bLoginUserPWChanged; }
        }


        #region Public Methods
        /// <summary>
        /// Public accessor for workflow number
        /// </summary>
        public string WorkflowNumber
        {
            // Read-only box. Within this page it is only ever cleared, which makes SubWizardNext
            // fall back to workflow id 1.
            get { return textBox_WorkflowNumber.Text; }
        }

        /// <summary>
        /// Public accessor for workflow name
        /// </summary>
        public string WorkflowName
        {
            get { return textBox_WorkflowName.Text; }
        }

        /// <summary>
        /// Public accessor for workflow owner
        /// </summary>
        public string WorkflowOwner
        {
            get { return textBox_OwnerName.Text; }
        }

        /// <summary>
        /// Public accessor for workflow password
        /// </summary>
        public string WorkflowPassword
        {
            get { return textBox_Password.Text; }
        }

        /// <summary>
        /// Public accessor for workflow accessSettings
        /// </summary>
        public bool AccessSettings
        {
            get { return checkBoxAccessSettings.Checked; }
        }


        /// <summary>
        /// Public accessor for workflow ShareName
        /// </summary>
        public string ShareName
        {
            // Reads and writes the box directly; assigning a value raises its TextChanged handler,
            // which re-runs checkValues and applies the 80-byte cap.
            get { return textBox_ShareFolder.Text; }
            set { textBox_ShareFolder.Text = value; }
        }

        /// <summary>
        /// Interface for worflow filename
        /// </summary>
        public string ScannedFilename
        {
            get { return textBox_FileName.Text; }
        }

        /// <summary>
        /// Public accessor for workflow ipaddress
        /// </summary>
        public string IPAddress
        {
            get { return textBox_IPaddress.Text; }
        }

        /// <summary>
        /// Temporary accessor for login username
        /// </summary>
        public string Username
        {
            get { return textBox_LoginUserName.Text; }
        }

        /// <summary>
        /// Temporary accessor for login password
        /// </summary>
        public string Password
        {
            get { return textBox_LoginPassword.Text; }
        }


        /// <summary>
        /// Contructor
        /// </summary>
        public WorkflowDetailWizardPage()
        {
            // The controls are built here. The replacement error provider assigned below is
            // created only by this constructor, not by the two-argument one.
            InitializeComponent();
            //今回有効なerrorproviderのインスタンスがエラーチップに置き換わることができない
            //デザインビューでエラーチップを作成し、そのインスタンスを再利用することで回避可能
            errorProvider1 = new CustomErrorProvider(components);
            //検索対象のerrorproviderのコンテナを親のデバイス詳しいページを指定する
            errorProvider1.ContainerControl = this;
        }   

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceSettingsValue"></param>
        /// <param name="deviceDataSet"></param>
        public WorkflowDetailWizardPage(DeviceSettingsValue deviceSettingsValue, DataSet1 deviceDataSet) 
        {
            // This constructor keeps the ErrorProvider created by InitializeComponent and does not
            // swap in CustomErrorProvider.
            InitializeComponent();

            m_deviceSettingsValue = deviceSettingsValue;
            m_deviceDataSet = deviceDataSet;
            // SupportModels receives BaseModelName as passed in; the null fallback that follows
            // affects only later readers of the settings object.
            models = new SupportModels(m_deviceSettingsValue.BaseModelName);

            if (m_deviceSettingsValue.BaseModelName == null)
            {
                //Serialに対するNull参照を避ける
                m_deviceSettingsValue.BaseModelName = m_deviceSettingsValue.ModelName;
            }
            if (CountChar(m_deviceSettingsValue.IPAddress, ':') >= 2)
            {
                m_deviceSettingsValue.IPAddress = "[" + m_deviceSettingsValue.IPAddress + "]";
            }
        }

        /// <summary>
        /// WorkflowDetailWizardPage_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkflowDetailWizardPage_Load(object sender, EventArgs e)
        {
            
            // Reads ParentForm, so the page must already be hosted in a form when Load fires.
            this.errorProvider1.RightToLeft = this.ParentForm.RightToLeftLayout;
            // Both boxes are filled with the local PC address and full user name on every load.
            // This raises their TextChanged handlers and replaces any value typed earlier.
            textBox_IPaddress.Text = FrontPanelTemplateDlg.getLocalPCAddress();
            textBox_LoginUserName.Text = FrontPanelTemplateDlg.getFullUsername();

            // Only warns. Load has already finished its other work and continues normally.
            if(m_deviceSettingsValue == null)
            {
                MessageBox.Show("device setttings value NULL on load");
            }

        }
        #endregion Public Methods

        #region Event Consumer

        /// <summary>
        /// buttonBrowse_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {

            // Only PathTooLongException is handled here; any other exception from the dialog or
            // the share lookup reaches the caller.
            try
            {
                //フォルダ選択ダイアログ
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                folderDlg.Description = MainList.resmgr.GetString("IDS_SELECT_FOLDER");
                folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;

                // Starts the dialog at the current box text when there is one; the box may hold a
                // share name rather than a local path.
                if (textBox_ShareFolder.Text != "")
                {
                    folderDlg.SelectedPath = textBox_ShareFolder.Text;
                }

                //フォルダを選択してもらう
                DialogResult result = folderDlg.ShowDialog();

                // Cancelling the dialog leaves the box unchanged.
                if (result == DialogResult.OK)
                {
                    // A path the send-file controller reports as a mapped folder is refused with a
                    // warning and the box is cleared, so the user has to choose a path it does not
                    // treat that way.
                    SELLELOR.Controller.SendFileController.SendFileController tmpSendFileController = new SELLELOR.Controller.SendFileController.SendFileController();
                    if (tmpSendFileController.IsMapFolder(folderDlg.SelectedPath.ToString()))
                    {
                        MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_enter_network_address"), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBox_ShareFolder.Text = "";
                    }
                    else
                    {
                        // GetShareName turns the chosen local folder into its share name. A null
                        // or empty result means no share was found, and the box is cleared rather
                        // than keeping the local path.
                        FolderOperatorController folderOperator = new FolderOperatorController();
                        string sharename = null;
                        sharename = folderOperator.GetShareName(folderDlg.SelectedPath.ToString()); 
                        if (sharename == null || sharename == String.Empty)
                        {
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_sharename"), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBox_ShareFolder.Text = "";
                        }
                        else
                        {
                            // Writing the share name raises TextChanged, which re-evaluates Next.
                            // Select() then moves focus to the box.
                            textBox_ShareFolder.Text = sharename;
                            textBox_ShareFolder.Select();
                        }
                    }
                }
            }
            catch (PathTooLongException ex)
            {
                // Logs the exception text and shows a localized error. The share box keeps
                // whatever it held before.
                MainList.logger.Error("WorkflowDetailWizardPage : buttonBrowse_Click() ex = " + ex.Message);
                MessageBox.Show(this, MainList.resmgr.GetString("exc_path_too_long"), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// WorkflowDetailWizardPage_SubWizardNext
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private SubWizardIndex WorkflowDetailWizardPage_SubWizardNext(
            object sender,
            WizardPageEventArgs e)
        {

            // When checkValues fails, Next is cancelled, but execution still falls through to the
            // name-uniqueness check below, and detailsValue is not updated.
            if (!this.checkValues())
            {
                e.Cancel = true;
            }
            else if (textBox_IPaddress.Text != string.Empty)
            {
                // The text is accepted as an address when it parses as IPv6, or as IPv4 with all
                // four dotted parts. Anything else is treated as a host name. For example, "10.1"
                // parses as IPv4 but splits into only 2 parts, so it is checked as a host name.
                // "fe80::1" is accepted directly, and "printer01" fails TryParse and also goes
                // through the host-name checks.
                IPAddress tmpAddr;
                //以下、IpV6に対応するために変更を加えた。
                if (!System.Net.IPAddress.TryParse(textBox_IPaddress.Text, out tmpAddr)
                    || ((tmpAddr.AddressFamily == AddressFamily.InterNetwork) && (textBox_IPaddress.Text.Split(new char[] { '.' }).Length < 4)))
                {
                    //IP判定できなかった場合、またはIpV4のピリオド区切りが3個以下の場合
                    if (Uri.CheckHostName(textBox_IPaddress.Text.Trim()) == UriHostNameType.Unknown)
                    {
                        //バリデーション(DNS検査)失敗
                        errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        // The error is attached to the host label, the page is cancelled, and the
                        // method returns early, so detailsValue keeps its previous contents.
                        errorProvider1.SetError(labelIPHostname, MainList.resmgr.GetString("IDS_Input_value"));
                        e.Cancel = true;
                        return SubWizardIndex.None;
                    }
                    else if (!DiscoveryHelper.IsHostNameValid(textBox_IPaddress.Text.Trim()))
                    {
                        //DNS検査成功＆入力値が不正
                        errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        // The text passed Uri.CheckHostName but was refused by
                        // DiscoveryHelper.IsHostNameValid; the page is cancelled the same way.
                        errorProvider1.SetError(labelIPHostname, MainList.resmgr.GetString("IDS_Input_value"));
                        e.Cancel = true;
                        return SubWizardIndex.None;
                    }
                    else
                    {
                        //入力値よろしい
                        errorProvider1.SetError(labelIPHostname, "");
                    }
                }
                else
                {
                    //IP判定できた場合
                    //入力値よろしい
                    errorProvider1.SetError(labelIPHostname, "");
                }

                // Reached whenever checkValues passes, because checkValues already requires a
                // non-empty address. Every field is copied into the shared static detailsValue.
                // File name and workflow name are trimmed here, while the other texts are stored
                // as typed.
                detailsValue.AccessSettings = checkBoxAccessSettings.Checked;
                detailsValue.Filename = textBox_FileName.Text.Trim();
                detailsValue.IPAddress = textBox_IPaddress.Text;
                detailsValue.LoginPassword = textBox_LoginPassword.Text;
                detailsValue.LoginUsername = textBox_LoginUserName.Text;
                detailsValue.PublicityPassword = textBox_Password.Text;
                detailsValue.ShareFolder = textBox_ShareFolder.Text;
                // Empty text gives id 1. Otherwise Convert.ToInt32 throws on text that is not a
                // 32-bit integer; on this page the box is only ever set to empty.
                detailsValue.WorkflowId = (textBox_WorkflowNumber.Text == string.Empty) ? 1 : Convert.ToInt32(textBox_WorkflowNumber.Text);
                detailsValue.WorkflowOwner = textBox_OwnerName.Text;
                detailsValue.WorkflowName = textBox_WorkflowName.Text.Trim();
                detailsValue.LoginUserPWChanged = m_bLoginUserPWChanged;
                detailsValue.PublicityPWChanged = m_bPublicityPWChanged;
            }
            // The duplicate-name error is cleared whenever the flag is true, even on the cancelled
            // path.
            if (WorkflowNameUnique)
                errorProvider1.SetError(label_WorkflowName, "");

            // Always returns None; a refusal is reported only through e.Cancel.
            return SubWizardIndex.None;
        }

        /// <summary>
        /// textBox_WorkflowName_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_WorkflowName_TextChanged(object sender, EventArgs e)
        {
            // Every edit re-runs checkValues and toggles Next. Only this field also sets
            // WorkflowNameUnique back to true, so editing the name clears a duplicate-name flag
            // raised elsewhere.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
                WorkflowNameUnique = true;
            }
            else
            {
                this.EnableNextButton(false);

            }

            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// textBox_OwnerName_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_OwnerName_TextChanged(object sender, EventArgs e)
        {
            // Same Next toggling and U+0000 stripping as the workflow name, but without touching
            // WorkflowNameUnique.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }

            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// textBox_Password_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_Password_TextChanged(object sender, EventArgs e)
        {
            // checkValues does not look at the password, so this re-evaluation only reflects the
            // other fields.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }

            //連絡する
            m_bPublicityPWChanged = true;
            // The changed flag set just above is raised on every change, including the re-entrant
            // one caused by stripping a character, and it stays true afterwards.
            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
            
        }

        /// <summary>
        /// textBox_ShareFolder_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_ShareFolder_TextChanged(object sender, EventArgs e)
        {
            // Next is toggled before the length cap below runs, so the trim that follows raises
            // TextChanged again and re-evaluates Next.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }

            this.TextChanged -= new System.EventHandler(this.textBox_ShareFolder_TextChanged);

            // The text is limited to 80 bytes when encoded as Shift-JIS. In that encoding ASCII
            // characters take 1 byte and full-width ones 2, so 80 ASCII or 40 full-width
            // characters fit. Each pass removes the character just before the caret, or the first
            // character when the caret is at the start. For example, 81 bytes with the caret at
            // the end loses its last character.
            Encoding SJIS = Encoding.GetEncoding("shift-jis");
            while (80 < SJIS.GetByteCount(((TextBox)sender).Text))
            {
                int pos = ((TextBox)sender).SelectionStart - 1;
                if (pos < 0)
                    pos = 0;
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(pos, 1);
                ((TextBox)sender).SelectionStart = pos;
            }

            this.TextChanged += new System.EventHandler(this.textBox_ShareFolder_TextChanged);

        }

        /// <summary>
        /// textBox_ScannedFilename_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_FileName_TextChanged(object sender, EventArgs e)
        {
            // Next is toggled first; the character filter below then runs on the same text.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }

            // Unlike the other fields, this filter deletes a character when it matches the
            // bracketed class. Each character is tested alone, so the trailing + never applies.
            Regex regexp = new Regex(@"[\x2F\x2A\x3F\x22\x3C\x3E\x7C]+");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// textBox_IPaddress_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_IPaddress_TextChanged(object sender, EventArgs e)
        {
            // When the form is incomplete, any host-validation error left by SubWizardNext is
            // cleared; a complete form keeps the error until the next Next.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                errorProvider1.SetError(labelIPHostname, "");
                this.EnableNextButton(false);
            }


            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }

        }

        /// <summary>
        /// textBox_LoginUserName_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_LoginUserName_TextChanged(object sender, EventArgs e)
        {
            // Same Next toggling and U+0000 stripping as the other text fields.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }



            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// textBox_LoginPassword_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_LoginPassword_TextChanged(object sender, EventArgs e)
        {
            // checkValues does not include the login password, so this only re-checks the required
            // fields.
            if (this.checkValues())
            {
                this.EnableNextButton(true);
            }
            else
            {
                this.EnableNextButton(false);

            }

            // Raised on every change and never reset; SubWizardNext copies it into
            // detailsValue.LoginUserPWChanged.
            m_bLoginUserPWChanged = true;

            Regex regexp = new Regex(@"^[\u0001-\uffff]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!regexp.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        private void WorkflowDetailWizardPage_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
            }
        }
        #endregion Event Consumer
        /// <summary>
        /// The publicity password is usable only when the checkbox is checked and the device is
        /// HyPAS or authentication is on. For example, a SheetExtention device with authentication
        /// off keeps it disabled whatever the checkbox shows.
        /// </summary>
        private void checkBoxAccessSettings_CheckedChanged(object sender, EventArgs e)
        {
            label_Password.Enabled = textBox_Password.Enabled = false;

            if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HyPAS || m_bAuthenticationMode)
            {
                if (checkBoxAccessSettings.Checked)
                {
                    label_Password.Enabled = textBox_Password.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Leading and trailing blanks are trimmed once focus leaves; checkValues and SubWizardNext
        /// trim this field again.
        /// </summary>
        private void textBox_WorkflowName_Validated(object sender, EventArgs e)
        {
            textBox_WorkflowName.Text = textBox_WorkflowName.Text.Trim();
        }
        private void textBox_OwnerName_Validated(object sender, EventArgs e)
        {
            textBox_OwnerName.Text = textBox_OwnerName.Text.Trim();
        }
        /// <summary>
        /// Keeps the clickable label in step with the checkbox. Because labelPublished_Click
        /// toggles the checkbox, disabling the label stops clicks on it from changing a locked
        /// checkbox.
        /// </summary>
        private void checkBoxAccessSettings_EnabledChanged(object sender, EventArgs e)
        {
            if (checkBoxAccessSettings.Enabled)
            {
                labelPublished.Enabled = true;
            }
            else
            {
                labelPublished.Enabled = false;
            }
        }

        private void textBox_Password_Validated(object sender, EventArgs e)
        {
            textBox_Password.Text.Trim();
        }
        /// <summary>
        /// Trimming raises TextChanged again, which re-runs checkValues and the 80-byte cap.
        /// </summary>
        private void textBox_ShareFolder_Validated(object sender, EventArgs e)
        {
            textBox_ShareFolder.Text = textBox_ShareFolder.Text.Trim();
        }

        /// <summary>
        /// Trimmed again in checkValues and SubWizardNext, so blank-padded names behave the same
        /// before and after validation.
        /// </summary>
        private void textBox_FileName_Validated(object sender, EventArgs e)
        {
            textBox_FileName.Text = textBox_FileName.Text.Trim();
        }
        /// <summary>
        /// The address is trimmed only when focus leaves; SubWizardNext trims a copy for host-name
        /// checks but stores the untrimmed box text.
        /// </summary>
        private void textBox_IPaddress_Validated(object sender, EventArgs e)
        {
            textBox_IPaddress.Text = textBox_IPaddress.Text.Trim();
        }

        /// <summary>
        /// Trimming raises TextChanged, which re-evaluates Next.
        /// </summary>
        private void textBox_LoginUserName_Validated(object sender, EventArgs e)
        {
            textBox_LoginUserName.Text = textBox_LoginUserName.Text.Trim();
        }

        private void textBox_LoginPassword_Validated(object sender, EventArgs e)
        {
            textBox_LoginPassword.Text.Trim();
        }


        #region 設定画面をデフォルトに戻す
        /// <summary>
        /// ToUIDefault
        /// </summary>
        public void ToUIDefault()
        {
            // Clears every field except the share folder and workflow number, and leaves the
            // checkbox as it is. Each cleared box raises TextChanged, which may disable Next; the
            // EnableNextButton(true) at the end runs after those handlers, so Next ends up
            // enabled.
            textBox_WorkflowName.Text = textBox_OwnerName.Text = textBox_Password.Text = textBox_FileName.Text =
                textBox_LoginPassword.Text = "";
            textBox_IPaddress.Text = FrontPanelTemplateDlg.getLocalPCAddress();
            textBox_LoginUserName.Text = FrontPanelTemplateDlg.getFullUsername();
            this.WorkflowNameUnique = true;
            errorProvider1.SetError(this.label_WorkflowName, "");
            EnableNextButton(true);

        }
        #endregion 設定画面をデフォルトに戻す
        #region GetAccessLevelInformation
        /// <summary>
        /// getLoginUser
        /// </summary>
        /// <returns></returns>
        public bool getLoginUser()
        {

            // Chooses the controller from SupportType, logs in, reads the user information and
            // logs out. A failure in GetUserInfomation triggers a silent logout, and the exception
            // is rethrown to the outer catch, which shows the device-access error and returns
            // false.
            try
            {
                SetUpWizardDlg2.logger.Debug("WorfklowDetailWizardPage : getLoginUser(): was called...");

                //デバイスへのSOAPアクセスに実質的に必要な情報を取得する
                //check authentication mode
                ISoapContoller soapController = null;

                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HyPAS)
                {
                    soapController = new HPSoapController(this.m_deviceSettingsValue, nPortNum);
                }
                else if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    soapController = new SESoapController(this.m_deviceSettingsValue, nSheetExtensionPort);
                }

                UserInformation userInfo = new UserInformation();

                // controllerInit also calls checkAuthentication(false), which refreshes
                // m_bAuthenticationMode before the login decision is made.
                if (!controllerInit(soapController, true))
                    return false;

                //device Controller呼び出しのため、Authenticationが異常だと、ごにょごにょする。
                try { soapController.GetUserInfomation(ref userInfo); }
                catch { controllerLogout(soapController, false); throw; }
                if (!controllerLogout(soapController, true))
                    return false;

                // Stored only after a successful logout; if any step fails, the previous access
                // level is kept.
                m_AccessLevel = userInfo.accessLevel;
                SetUpWizardDlg2.logger.Debug("WorfklowDetailWizardPage : getLoginUser() = " + m_AccessLevel.ToString());

            }
            catch (Exception ex)
            {

                SetUpWizardDlg2.logger.Error("WorfklowDetailWizardPage : getLoginUser(): ex = " + ex.Message);
                MessageBox.Show(this,
                                    FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_access_device"),
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the final permission for add, update or delete. Restrictions apply only when
        /// authentication is on and the level is ADMIN1: adding is refused outright, and updating
        /// or deleting is allowed only when the owner box equals the device login user name. For
        /// example, with authentication on, ADMIN1, update=true, owner "abc" and login "abc", it
        /// returns true. Passing both flags true takes the delete branch.
        /// </summary>
        private bool checkAccessCondition(bool update, bool delete)
        {
            if (m_bAuthenticationMode)
            {
                //次の項目変更時に、認証局オーナかどうか見る。
                //①フォルダの追加　　　追加する場合
                //②申し込みフォルダ名の変更　と　③暗証番号の変更
                if (m_AccessLevel == AccessLevel.ADMIN1)
                {
                    if (!update && !delete) //申し込みフォルダ追加
                    {
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : button_ApplyToList_Click(): Don't Admin User");
                        MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_UserError"),
                                            this.Text,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                        return false;
                    }
                    if (delete) //申し込みフォルダ削除
                    {
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : button_ApplyToList_Click(): Don't Admin User");
                        if (!textBox_OwnerName.Text.Equals(m_deviceSettingsValue.CommunicationData.strUserName))
                        {
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_delete_error"),
                                                this.Text,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                    else //申し込みフォルダ更新
                    {
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : button_ApplyToList_Click(): Don't Admin User");
                        if (!textBox_OwnerName.Text.Equals(m_deviceSettingsValue.CommunicationData.strUserName))
                        {
                            MessageBox.Show(this, FrontPanelTemplateDlg.resmgr.GetString("exc_edit_error"),
                                                this.Text,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);
                            return false;
                        }

                    }
                }
            }
            return true;
        }
        /// <summary>
        /// m_authenticateModeを変更する処理。認証モードを確認する
        /// </summary>
        public void checkAuthentication(bool enableMesssageBox)
        {
            // When SupportType is neither HyPAS nor SheetExtention, no controller is created and
            // the GetAuthStatus call throws. That exception, like any other, lands in the catch
            // and leaves m_bAuthenticationMode unchanged.
            try
            {
                //デバイスへのSOAPアクセスに実質的に必要な情報を取得する

                SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : checkAuthentication() was called...");

                ISoapContoller soapController = null;
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HyPAS)
                {
                    soapController = new HPSoapController(m_deviceSettingsValue, nPortNum);
                }
                else if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    soapController = new SESoapController(m_deviceSettingsValue, nSheetExtensionPort);
                }

                // Preset before the by-ref query; the switch below handles NETWORK, LOCAL and OFF,
                // and any other value leaves m_bAuthenticationMode unchanged.
                m_DeviceAuthentication = AuthenticationStatus.LOCAL;

                soapController.GetAuthStatus(ref m_DeviceAuthentication);

                switch (m_DeviceAuthentication)
                {
                    case AuthenticationStatus.NETWORK:
                        SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : checkAuthentication() == NETWORK");
                        m_bAuthenticationMode = true;
                        break;
                    case AuthenticationStatus.LOCAL:
                        SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : checkAuthentication() == LOCAL");
                        m_bAuthenticationMode = true;
                        break;
                    case AuthenticationStatus.OFF:
                        SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : checkAuthentication() == OFF");
                        m_bAuthenticationMode = false;
                        break;
                }

              }

            catch (Exception ex)
            {

                SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : checkAuthentication(): ex = " + ex.Message);
                // Callers inside login sequences pass false, so only direct calls such as the one
                // in PreProcessWorkflowAddition show the dialog.
                if (enableMesssageBox)
                    MessageBox.Show(this,
                                    FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_access_device"),
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }


            SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : checkAuthentication() Finish");
            return;
        }


        /// <summary>
        /// Refreshes the authentication mode first. With authentication on, InitProc must succeed
        /// or false is returned, with an optional warning. With it off, InitProc runs only when a
        /// login user name is configured, and its result is ignored, so this branch returns true.
        /// </summary>
        public bool controllerInit(ISoapContoller soapController, bool enableMessegeBox)
        {

            checkAuthentication(false);

            if (m_bAuthenticationMode)
            {
                if (!soapController.InitProc())
                {
                    SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : controllerInit() : InitProc() ERROR");
                    if (enableMessegeBox)
                        MessageBox.Show(this,
                                    FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"),
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                if (m_deviceSettingsValue.CommunicationData.strUserName != "")
                    soapController.InitProc();
            }
            return true;
        }

        /// <summary>
        /// Mirrors controllerInit using the current m_bAuthenticationMode: with authentication on,
        /// a failed Logout returns false; otherwise Logout runs only when a user name is configured
        /// and its result is ignored.
        /// </summary>
        public bool controllerLogout(ISoapContoller soapController, bool enableMessageBox)
        {
            if (m_bAuthenticationMode)
            {
                if (!soapController.Logout())
                {
                    SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : controllerLogout() : Logout() ERROR");
                    if (enableMessageBox)
                        MessageBox.Show(this,
                                    FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"),
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                if (m_deviceSettingsValue.CommunicationData.strUserName != "")
                    soapController.Logout();
            }
            return true;
        }
        #endregion GetAccessLevelInformation

        /// <summary>
        /// checkDeviceSupportType
        /// </summary>
        /// <param name="settingsValue"></param>
        public DeviceSettingsValue.SUPPORT_TYPE checkHyPasSupport(DeviceSettingsValue settingsValue)
        {
            // Probes the device by trying SheetExtention first and HyPAS second, and records the
            // result in m_deviceSettingsValue even though the probe uses the passed settings.
            // Possible results are SheetExtention, HyPAS, HyPAS_NOT_INSTALL, or NOT_DEFINED on a
            // failed login. Only SoapControllerException drives the fallback; any other exception
            // from the first probe reaches the caller after the finally block runs.
            m_deviceSettingsValue.SupportType = DeviceSettingsValue.SUPPORT_TYPE.NOT_DEFINED;

            ISoapContoller soapController = null;
            try
            {

                // A workflow count of -1 is turned into a SoapControllerException so that it takes
                // the same HyPAS fallback path as a communication failure.
                soapController = new SESoapController(settingsValue, nSheetExtensionPort);
                if (!controllerInit(soapController, false))
                    return DeviceSettingsValue.SUPPORT_TYPE.NOT_DEFINED;
                    //increment workflow to find number of workflows existing on device...
                    if (soapController.GetWorkflowCount() == -1)
                        throw new SoapControllerException(SoapControllerException.COMMUNICATION_ERROR, "GetWorkflowCount() = -1");
                    m_deviceSettingsValue.SupportType = DeviceSettingsValue.SUPPORT_TYPE.SheetExtention;
                    SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage: checkHyPasSupport SUPPORT_TYPE = SeetExtention");
            }
            catch (SoapControllerException sex)
            {
                try
                {
                    //...SheetExtension Checking catch....####################
                    if ((sex.ResultCode == "INVALID_USERID_ERROR" || sex.ResultCode == "INVALID_PASSWORD_ERROR") && !m_bAuthenticationMode)
                    {
                        // With authentication off, a rejected user id or password ends probing as
                        // NOT_DEFINED, which PreLoadWorkflowPage reports as an authentication
                        // error.
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage: checkHyPasSupport SeetExtention LoginError = " + sex.ResultCode);
                        return DeviceSettingsValue.SUPPORT_TYPE.NOT_DEFINED;
                    }
                    // Replaces the controller reference, so the finally block logs out the HyPAS
                    // controller instead of the SheetExtention one.
                    soapController = new HPSoapController(settingsValue, nPortNum);
                    // SOAP Exceptionが想定される
                    soapController.GetServiceInformation();
                    m_deviceSettingsValue.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HyPAS;
                    SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage: checkHyPasSupport SUPPORT_TYPE = HyPAS");
                }
                catch (Exception)
                {
                    //...HyPas Checking catch....####################
                    //SOAP Exceptionが想定される
                    //SOAP ExceptionでNot Installed
                    soapController = null;
                    // Any failure of the HyPAS service query is read as HyPAS not installed.
                    // Clearing the controller above makes the finally block skip logout.
                    m_deviceSettingsValue.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HyPAS_NOT_INSTALL;
                    SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage: checkHyPasSupport SUPPORT_TYPE = HyPASNotInstall");
                    return m_deviceSettingsValue.SupportType;
                }
            }
            finally
            {
                // Runs on every exit, including the early NOT_DEFINED returns. The logout is
                // silent, and its result does not change the returned type.
                if (soapController != null)
                    controllerLogout(soapController, false);
            }


            return m_deviceSettingsValue.SupportType;
        }



        /// <summary>
        /// getWorkflowCountOnDevice
        /// </summary>
        /// <returns></returns>
        public int getDataCountOnDevice()
        {
            // Returns -1 on any failure. When the failure is a login or logout problem,
            // controllerInit or controllerLogout has already shown its own warning; exceptions
            // show the device-access error here.
            int workflowCount = -1;

            try
            {

                ISoapContoller soapController = null;
                //
                //デバイスへのSOAPアクセスに実質的に必要な情報を保存先から取得する
                //
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.HyPAS)
                {
                    soapController = new HPSoapController(this.m_deviceSettingsValue, nPortNum);
                }
                else if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    soapController = new SESoapController(this.m_deviceSettingsValue, nSheetExtensionPort);
                }

                // Passing true lets controllerInit show the authentication warning itself, so this
                // method returns -1 without a second dialog.
                if (!controllerInit(soapController, true))
                    return -1;

                //work out how many items are on the device
                try { workflowCount = soapController.GetWorkflowCount(); }
                catch { controllerLogout(soapController, false); throw; }

                if (!controllerLogout(soapController, true))
                    return -1;
            }

            catch (Exception ex)
            {

                SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : getDataCountOnDevice(): ex = " + ex.Message);
                MessageBox.Show(this,
                                    FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_access_device"),
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

            }
            return workflowCount;
        }







        /// <summary>
        /// ワークフロー追加するための前処理
        /// </summary>
        /// <returns></returns>
        public bool PreProcessWorkflowAddition()
        {
            // Runs before the page is shown for a new workflow: read the login user, refresh the
            // authentication mode (with a dialog on failure), check add permission, then compare
            // the device's workflow count with the model limit. Only after all of these succeed
            // are the fields reset and the owner and access controls locked or unlocked.
            bool successFlag = true;

            SetUpWizardDlg2.logger.Debug("WorkflowDetailWizardPage : dataGridView_WorkflowSettings_SelectionChanged() was called...");
            if (!getLoginUser())
                return false;

            this.checkAuthentication(true);

            if (!this.checkAccessCondition(false, false))
                return false;

            int workflowCount = getDataCountOnDevice();

            // For example, with a Workflow_Max of 100, a count of 100 is refused with the
            // list-full warning, while 99 continues. A count of -1 returns false silently because
            // getDataCountOnDevice has already reported the problem.
            if (workflowCount >= models.Workflow_Max)
            {
                SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : getDataCountOnDevice(): Device have MAX ITEM");
                MessageBox.Show(this,
                                MainList.resmgr.GetString("exc_list_max"),
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                return false;
            }
            else if (workflowCount < 0)
            {
                return false;
            }


            // Clearing the number makes SubWizardNext assign workflow id 1; address and user name
            // are refilled with local defaults, as on Load.
            textBox_WorkflowNumber.Text = "";
            textBox_IPaddress.Text = FrontPanelTemplateDlg.getLocalPCAddress();
            textBox_LoginUserName.Text = FrontPanelTemplateDlg.getFullUsername();


            // Without authentication, the access checkbox is fixed (unchecked for SheetExtention,
            // checked otherwise) and the owner box is locked. Changing Checked and Enabled raises
            // CheckedChanged and EnabledChanged, which update the password box and the label.
            if (!m_bAuthenticationMode)
            {
                //SC3000SHはシートのオーナへ自分のUser名を設定する
                //SC3000SHはシートの申し込み名義に"公開"は存在しないので、強制的に認証局では無い時スキャン値となるので"公開"をチェックすると
                //申し込み名を覆い隠す事象を修正
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    checkBoxAccessSettings.Checked = false;
                }
                else
                {
                    checkBoxAccessSettings.Checked = true;
                }
                checkBoxAccessSettings.Enabled = false;
                textBox_OwnerName.Enabled = false;
            }
            else
            {
                // With authentication on, a SheetExtention device forces the owner to the login
                // user name and locks it; other devices leave the owner editable. The checkbox
                // starts unchecked and enabled in both cases.
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    textBox_OwnerName.Text = m_deviceSettingsValue.CommunicationData.strUserName;
                    textBox_OwnerName.Enabled = false;
                }
                else
                    textBox_OwnerName.Enabled = true;
                checkBoxAccessSettings.Checked = false;
                checkBoxAccessSettings.Enabled = true;
            }

            // Puts focus on the workflow name, the first field the user must fill in.
            textBox_WorkflowName.Select();
            return successFlag;
        }



        /// <summary>
        /// ワークフローページを生成する前処理（WAとのやりとりがメイン）
        /// </summary>
        /// <returns></returns>
        public bool PreLoadWorkflowPage()
        {
            // Runs the support-type probe. A HyPAS_NOT_INSTALL or NOT_DEFINED result shows a
            // warning and returns false, while SheetExtention or HyPAS returns true. Any exception
            // checkHyPasSupport lets through reaches the caller.
            bool successFlag = true;

            DeviceSettingsValue.SUPPORT_TYPE supportType = checkHyPasSupport(m_deviceSettingsValue);

            if (supportType == DeviceSettingsValue.SUPPORT_TYPE.HyPAS_NOT_INSTALL
                || supportType == DeviceSettingsValue.SUPPORT_TYPE.NOT_DEFINED)
            {

                SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : DeviceWizardPage_SubWizardNext() : NotInstalled");
                // NOT_DEFINED comes from a failed login, so it gets the authentication message;
                // HyPAS_NOT_INSTALL gets the not-installed message.
                if (supportType == DeviceSettingsValue.SUPPORT_TYPE.NOT_DEFINED)
                {
                    MessageBox.Show(this,
                                      FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"),
                                      this.Text,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(this,
                                      FrontPanelTemplateDlg.resmgr.GetString("exc_NotInstalled"),
                                      this.Text,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);

                }
                successFlag = false;
            }
            return successFlag;
        }




        private static int CountChar(string s, char c)
        {
            // Counts occurrences by how much the string shrinks when they are removed. For
            // example, "fe80::1" has length 7 and "fe801" has length 5, giving 2. A null string
            // throws.
            return s.Length - s.Replace(c.ToString(), string.Empty).Length;
        }

        /// <summary>
        /// 処理選択ページの「Enter情報の入力をチェック
        /// </summary>
        /// <returns></returns>
        public bool checkValues()
        {
            // Checks only for presence, not format. File name and workflow name must be non-blank
            // after trimming, address and share folder must be non-empty as typed, and the owner
            // is required only while its box is enabled. For example, a name of "   " fails, but
            // an address of " " passes.
            bool successFlag = true;
            if (
                textBox_FileName.Text.Trim() == string.Empty ||
                textBox_IPaddress.Text == string.Empty ||
                textBox_ShareFolder.Text == string.Empty ||
                textBox_WorkflowName.Text.Trim() == string.Empty
                )
            {
                successFlag = false;
            }

            if (this.textBox_OwnerName.Enabled && textBox_OwnerName.Text == string.Empty)
            {
                successFlag = false;
            }


            return successFlag;
        }

        /// <summary>
        /// WorkflowDetailWizardPage_SubWizardSetActive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private SubWizardIndex WorkflowDetailWizardPage_SubWizardSetActive(
            object sender,
            WizardPageEventArgs e)
        {
            //認証モード、機器のサポートタイプによって申し込み名称の設定、変更可否が異なる。
            if (!m_bAuthenticationMode)
            {
                //SC3000SHはシートのオーナへ自分のUser名を設定する
                //SC3000SHはシートの申し込み名義に"公開"は存在しないので、強制的に認証局では無い時スキャン値となるので"公開"をチェックすると
                //申し込み名を覆い隠す事象を修正
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    checkBoxAccessSettings.Checked = false;
                }
                else
                {
                    checkBoxAccessSettings.Checked = true;
                }
                checkBoxAccessSettings.Enabled = false;
                textBox_OwnerName.Enabled = false;
            }
            else
            {
                // Same rules as the PreProcessWorkflowAddition branch, but the forced
                // SheetExtention owner is also kept in m_sOwnerName.
                if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                {
                    textBox_OwnerName.Text = m_sOwnerName = m_deviceSettingsValue.CommunicationData.strUserName;
                    textBox_OwnerName.Enabled = false;
                }
                else
                    textBox_OwnerName.Enabled = true;
                checkBoxAccessSettings.Checked = false;
                checkBoxAccessSettings.Enabled = true;
            }
            //SeetExtensionは暗証番号が16桁なのでその値と合わせる
            if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtention)
                this.textBox_Password.MaxLength = 16;

            // A duplicate-name flag disables Next and shows the overwrite error on the name label;
            // otherwise Next is enabled whether or not the required fields are filled.
            if (!this.WorkflowNameUnique)
            {
                this.EnableNextButton(false);
                this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
                this.errorProvider1.SetError(label_WorkflowName, FrontPanelTemplateDlg.resmgr.GetString("exc_list_ovewrite"));
            }
            else
            {
                this.EnableNextButton(true);
                this.errorProvider1.SetError(this.label_WorkflowName, "");
            }
            return SubWizardIndex.None;
        }
        /// <summary>
        /// Lets a click on the label toggle the checkbox, which in turn raises CheckedChanged and
        /// updates the password box.
        /// </summary>
        private void labelPublished_Click(object sender, EventArgs e)
        {
            checkBoxAccessSettings.Checked = !checkBoxAccessSettings.Checked;
        }
        /// <summary>
        /// 同名ワークフロー存在チェックの結果を持つbool変数
        /// </summary>
        public bool WorkflowNameUnique
        {
            // Within this page it is only ever set to true, by name edits and ToUIDefault.
            // SubWizardSetActive and SubWizardNext read it to decide whether the name error is
            // shown.
            get { return m_wNameUnique; }
            set { m_wNameUnique = value; }
        }


        #region Component Designer generated code

        /// <summary>
        /// Owns the ErrorProvider created in InitializeComponent; Dispose releases it through this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelPublished;
        private System.Windows.Forms.TextBox textBox_WorkflowNumber;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label label_WorkflowName;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.TextBox textBox_WorkflowName;
        private System.Windows.Forms.Label label_OwnerName;
        private System.Windows.Forms.Label label_WorkflowID;
        private System.Windows.Forms.TextBox textBox_OwnerName;
        private System.Windows.Forms.Label label_Publicity;
        private System.Windows.Forms.CheckBox checkBoxAccessSettings;
        private System.Windows.Forms.Label label_FileName;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.TextBox textBox_LoginPassword;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label label_LoginPassword;
        private System.Windows.Forms.TextBox textBox_LoginUserName;
        private System.Windows.Forms.Label label_LoginUsername;
        private System.Windows.Forms.TextBox textBox_ShareFolder;
        private System.Windows.Forms.Label label_ShareFolder;
        private System.Windows.Forms.TextBox textBox_IPaddress;
        private System.Windows.Forms.Label labelIPHostname;
        private System.Windows.Forms.Label label_Ipaddress;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates every control, applies localized resources, marks the
        /// workflow number box read-only, starts the access checkbox checked, and wires each box's
        /// TextChanged and Validated handlers plus the page's Load, SetActive and Next events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowDetailWizardPage));
            this.label5 = new System.Windows.Forms.Label();
            this.labelPublished = new System.Windows.Forms.Label();
            this.textBox_WorkflowNumber = new System.Windows.Forms.TextBox();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.label_WorkflowName = new System.Windows.Forms.Label();
            this.label_Password = new System.Windows.Forms.Label();
            this.textBox_WorkflowName = new System.Windows.Forms.TextBox();
            this.label_OwnerName = new System.Windows.Forms.Label();
            this.label_WorkflowID = new System.Windows.Forms.Label();
            this.textBox_OwnerName = new System.Windows.Forms.TextBox();
            this.label_Publicity = new System.Windows.Forms.Label();
            this.checkBoxAccessSettings = new System.Windows.Forms.CheckBox();
            this.label_FileName = new System.Windows.Forms.Label();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.textBox_LoginPassword = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label_LoginPassword = new System.Windows.Forms.Label();
            this.textBox_LoginUserName = new System.Windows.Forms.TextBox();
            this.label_LoginUsername = new System.Windows.Forms.Label();
            this.textBox_ShareFolder = new System.Windows.Forms.TextBox();
            this.label_ShareFolder = new System.Windows.Forms.Label();
            this.textBox_IPaddress = new System.Windows.Forms.TextBox();
            this.labelIPHostname = new System.Windows.Forms.Label();
            this.label_Ipaddress = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelPublished
            // 
            resources.ApplyResources(this.labelPublished, "labelPublished");
            this.labelPublished.Name = "labelPublished";
            this.labelPublished.Click += new System.EventHandler(this.labelPublished_Click);
            // 
            // textBox_WorkflowNumber
            // 
            resources.ApplyResources(this.textBox_WorkflowNumber, "textBox_WorkflowNumber");
            this.textBox_WorkflowNumber.Name = "textBox_WorkflowNumber";
            this.textBox_WorkflowNumber.ReadOnly = true;
            this.textBox_WorkflowNumber.TabStop = false;
            // 
            // textBox_Password
            // 
            resources.ApplyResources(this.textBox_Password, "textBox_Password");
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.TextChanged += new System.EventHandler(this.textBox_Password_TextChanged);
            this.textBox_Password.Validated += new System.EventHandler(this.textBox_Password_Validated);
            // 
            // label_WorkflowName
            // 
            resources.ApplyResources(this.label_WorkflowName, "label_WorkflowName");
            this.label_WorkflowName.Name = "label_WorkflowName";
            // 
            // label_Password
            // 
            resources.ApplyResources(this.label_Password, "label_Password");
            this.label_Password.Name = "label_Password";
            // 
            // textBox_WorkflowName
            // 
            resources.ApplyResources(this.textBox_WorkflowName, "textBox_WorkflowName");
            this.textBox_WorkflowName.Name = "textBox_WorkflowName";
            this.textBox_WorkflowName.TextChanged += new System.EventHandler(this.textBox_WorkflowName_TextChanged);
            this.textBox_WorkflowName.Validated += new System.EventHandler(this.textBox_WorkflowName_Validated);
            // 
            // label_OwnerName
            // 
            resources.ApplyResources(this.label_OwnerName, "label_OwnerName");
            this.label_OwnerName.Name = "label_OwnerName";
            // 
            // label_WorkflowID
            // 
            resources.ApplyResources(this.label_WorkflowID, "label_WorkflowID");
            this.label_WorkflowID.Name = "label_WorkflowID";
            // 
            // textBox_OwnerName
            // 
            resources.ApplyResources(this.textBox_OwnerName, "textBox_OwnerName");
            this.textBox_OwnerName.Name = "textBox_OwnerName";
            this.textBox_OwnerName.TextChanged += new System.EventHandler(this.textBox_OwnerName_TextChanged);
            this.textBox_OwnerName.Validated += new System.EventHandler(this.textBox_OwnerName_Validated);
            // 
            // label_Publicity
            // 
            resources.ApplyResources(this.label_Publicity, "label_Publicity");
            this.label_Publicity.Name = "label_Publicity";
            // 
            // checkBoxAccessSettings
            // 
            resources.ApplyResources(this.checkBoxAccessSettings, "checkBoxAccessSettings");
            this.checkBoxAccessSettings.Checked = true;
            this.checkBoxAccessSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAccessSettings.Name = "checkBoxAccessSettings";
            this.checkBoxAccessSettings.UseVisualStyleBackColor = true;
            this.checkBoxAccessSettings.CheckedChanged += new System.EventHandler(this.checkBoxAccessSettings_CheckedChanged);
            this.checkBoxAccessSettings.EnabledChanged += new System.EventHandler(this.checkBoxAccessSettings_EnabledChanged);
            // 
            // label_FileName
            // 
            resources.ApplyResources(this.label_FileName, "label_FileName");
            this.label_FileName.Name = "label_FileName";
            // 
            // textBox_FileName
            // 
            resources.ApplyResources(this.textBox_FileName, "textBox_FileName");
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.TextChanged += new System.EventHandler(this.textBox_FileName_TextChanged);
            this.textBox_FileName.Validated += new System.EventHandler(this.textBox_FileName_Validated);
            // 
            // textBox_LoginPassword
            // 
            resources.ApplyResources(this.textBox_LoginPassword, "textBox_LoginPassword");
            this.textBox_LoginPassword.Name = "textBox_LoginPassword";
            this.textBox_LoginPassword.TextChanged += new System.EventHandler(this.textBox_LoginPassword_TextChanged);
            this.textBox_LoginPassword.Validated += new System.EventHandler(this.textBox_LoginPassword_Validated);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label_LoginPassword
            // 
            resources.ApplyResources(this.label_LoginPassword, "label_LoginPassword");
            this.label_LoginPassword.Name = "label_LoginPassword";
            // 
            // textBox_LoginUserName
            // 
            resources.ApplyResources(this.textBox_LoginUserName, "textBox_LoginUserName");
            this.textBox_LoginUserName.Name = "textBox_LoginUserName";
            this.textBox_LoginUserName.TextChanged += new System.EventHandler(this.textBox_LoginUserName_TextChanged);
            this.textBox_LoginUserName.Validated += new System.EventHandler(this.textBox_LoginUserName_Validated);
            // 
            // label_LoginUsername
            // 
            resources.ApplyResources(this.label_LoginUsername, "label_LoginUsername");
            this.label_LoginUsername.Name = "label_LoginUsername";
            // 
            // textBox_ShareFolder
            // 
            resources.ApplyResources(this.textBox_ShareFolder, "textBox_ShareFolder");
            this.textBox_ShareFolder.Name = "textBox_ShareFolder";
            this.textBox_ShareFolder.TextChanged += new System.EventHandler(this.textBox_ShareFolder_TextChanged);
            this.textBox_ShareFolder.Validated += new System.EventHandler(this.textBox_ShareFolder_Validated);
            // 
            // label_ShareFolder
            // 
            resources.ApplyResources(this.label_ShareFolder, "label_ShareFolder");
            this.label_ShareFolder.Name = "label_ShareFolder";
            // 
            // textBox_IPaddress
            // 
            resources.ApplyResources(this.textBox_IPaddress, "textBox_IPaddress");
            this.textBox_IPaddress.Name = "textBox_IPaddress";
            this.textBox_IPaddress.TextChanged += new System.EventHandler(this.textBox_IPaddress_TextChanged);
            this.textBox_IPaddress.Validated += new System.EventHandler(this.textBox_IPaddress_Validated);
            // 
            // labelIPHostname
            // 
            resources.ApplyResources(this.labelIPHostname, "labelIPHostname");
            this.labelIPHostname.Name = "labelIPHostname";
            // 
            // label_Ipaddress
            // 
            resources.ApplyResources(this.label_Ipaddress, "label_Ipaddress");
            this.label_Ipaddress.Name = "label_Ipaddress";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // WorkflowDetailWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_FileName);
            this.Controls.Add(this.textBox_FileName);
            this.Controls.Add(this.textBox_LoginPassword);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.label_LoginPassword);
            this.Controls.Add(this.textBox_LoginUserName);
            this.Controls.Add(this.label_LoginUsername);
            this.Controls.Add(this.textBox_ShareFolder);
            this.Controls.Add(this.label_ShareFolder);
            this.Controls.Add(this.textBox_IPaddress);
            this.Controls.Add(this.labelIPHostname);
            this.Controls.Add(this.label_Ipaddress);
            this.Controls.Add(this.labelPublished);
            this.Controls.Add(this.checkBoxAccessSettings);
            this.Controls.Add(this.textBox_WorkflowNumber);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.label_WorkflowName);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.textBox_WorkflowName);
            this.Controls.Add(this.label_OwnerName);
            this.Controls.Add(this.label_WorkflowID);
            this.Controls.Add(this.textBox_OwnerName);
            this.Controls.Add(this.label_Publicity);
            this.Controls.Add(this.label5);
            this.Name = "WorkflowDetailWizardPage";
            this.Load += new System.EventHandler(this.WorkflowDetailWizardPage_Load);
            this.VisibleChanged += new System.EventHandler(this.WorkflowDetailWizardPage_VisibleChanged);
            this.SubWizardSetActive += new WizardPageEventHandler(this.WorkflowDetailWizardPage_SubWizardSetActive);
            this.SubWizardNext += new WizardPageEventHandler(this.WorkflowDetailWizardPage_SubWizardNext);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
