/*
 * Runs the last page of a setup wizard. The page shows a read-only summary of earlier choices, and
 * on Next it can send a new scan workflow to a device. setUpSummary keeps a keyed list of summary
 * entries and rebuilds the whole text on each call. On Next, the UI thread opens a modal progress
 * dialog while a background STA thread runs Run. Run checks the device settings, queries
 * authentication, logs in, rejects a workflow name already on the device, builds a
 * WorkflowSettingsValue with generateSettingValue and sends it. The worker reports back only
 * through the error and nameError flags and by hiding the progress dialog, which ends ShowDialog;
 * the UI thread then stays on the page, returns to the details page or closes the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using log4net.Appender;
using SELLELOR.Data.FolderOperator;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.ValueObject;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// Summary description for EndWizardPage.
    /// </summary>
    public class EndWizardPage : SetUpWizardPage
    {
        /// <summary>
        /// A password field whose value equals this mask is treated as not re-entered. For
        /// SheetExtension devices generateSettingValue then sends an empty string instead of the
        /// mask, for both the share and the login password.
        /// </summary>
        const string DUMMY_PASSWORD = "*****";

        /// <summary>
        /// Run sends a workflow to the device only for WORKFLOW_SUMMARY. For any other value it
        /// just hides the progress dialog, so Next ends with the success message and closes the
        /// wizard.
        /// </summary>
        public EndWizardType EndWizardPageType
        {
            get; set;
        }

        /// <summary>
        /// List of summary item.
        /// </summary>
        List<SummaryVO> summaryList = new List<SummaryVO>();

        /// <summary>
        /// Rebuilt by every generateSettingValue call from the workflow control values. It mirrors
        /// the name, category index and instruction written into the workflow data entry.
        /// </summary>
        ItemName m_itemName;

        /// <summary>
        /// GetWorkflowControle Values
        /// </summary>
        private WorkflowControlValues workflowControls = new WorkflowControlValues();

        /// <summary>
        /// GetWorkflowDetails Values
        /// </summary>
        private WorkflowDetailsValue workflowDetails = new WorkflowDetailsValue();

        /// <summary>
        /// GetDeviceSelection Values
        /// </summary>
        private DeviceSelectionValue deviceSelectionValues = new DeviceSelectionValue();

        /// <summary>
        /// Control Operator
        /// </summary>
        private SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg frontPanel;

        /// <summary>
        /// DeviceDataSet
        /// </summary>
        private DataSet1 deviceDataSet = new DataSet1();

        /// <summary>
        /// Filled by checkAuthentication from the device query. generateSettingValue reads it to
        /// pick the owner type, so checkAuthentication must run first, as it does in Run.
        /// </summary>
        private SELLELOR.Controller.SoapController.AuthenticationStatus m_DeviceAuthentication;

        /// <summary>
        /// Read by checkAccessCondition, where only the GUESTUSER level can make the check fail.
        /// </summary>
        private SELLELOR.Controller.SoapController.AccessLevel m_AccessLevel;

        /// <summary>
        /// DeviceSettingsValue
        /// </summary>
        private DeviceSettingsValue m_deviceSettingsValue = new DeviceSettingsValue();

        private string m_sOwnerName = string.Empty;

        /// <summary>
        /// Read on the worker thread by Run and generateSettingValue. Run compares the workflow
        /// name with the names already on the device. The owner, passwords, address, folder and
        /// file name fill the settings that are sent.
        /// </summary>
        public WorkflowDetailsValue WorkflowDetails
        {
            get
            {
                return workflowDetails;
            }
            set
            {
                workflowDetails = value;
            }
        }

        /// <summary>
        /// Supplies the control title, instruction, category index and item list for the single
        /// workflow data entry that generateSettingValue builds. setUpSummary also reads the item
        /// list through the control page.
        /// </summary>
        public WorkflowControlValues WorkflowControls
        {
            get
            {
                return workflowControls;
            }
            set
            {
                workflowControls = value;
            }
        }

        /// <summary>
        /// Run reports an error when this is null or when its support type is NotInstalled or the
        /// other rejected type. Its SupportType also decides the controller choice, the password
        /// handling and whether the address is bracketed.
        /// </summary>
        public DeviceSettingsValue DeviceSettingsValues
        {
            get
            {
                return m_deviceSettingsValue;
            }
            set
            {
                m_deviceSettingsValue = value;
            }
        }

        /// <summary>
        /// Passed, together with the device settings, to the front panel object that Run creates. A
        /// null value makes Run report an error, but only after that object has been constructed.
        /// </summary>
        public DataSet1 DeviceDataSet
        {
            get
            {
                return deviceDataSet;
            }
            set
            {
                deviceDataSet = value;
            }
        }

        /// <summary>
        /// Its authenticationStatus flag is passed to checkAccessCondition. For SheetExtension
        /// devices the same flag decides whether the owner name is cleared and the publicity set to
        /// NONE.
        /// </summary>
        public DeviceSelectionValue DeviceSelectionValues
        {
            get
            {
                return deviceSelectionValues;
            }
            set
            {
                deviceSelectionValues = value;
            }
        }

        /// <summary>
        /// One summary entry. Key is the heading text shown on its own line, and Value is the
        /// indented text under it; setUpSummary matches entries by Key.
        /// </summary>
        private class SummaryVO
        {
            public string Key
            {
                get; set;
            }

            public string Value
            {
                get; set;
            }
        }

        /// <summary>
        /// FOLDERS_SUMMARY is 0 and WORKFLOW_SUMMARY is 1; only the second makes Run contact the
        /// device.
        /// </summary>
        public enum EndWizardType
        {
            FOLDERS_SUMMARY = 0,
            WORKFLOW_SUMMARY,
        }

        /// <summary>
        /// Only builds the controls. The summary text and the device values are supplied afterwards
        /// through setUpSummary and the public properties.
        /// </summary>
        public EndWizardPage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Hooked to Load in InitializeComponent but does no work, so the summary text comes only
        /// from setUpSummary.
        /// </summary>
        private void EndWizardPage_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts with the distribution path heading from resources and appends each value on a new
        /// line, indented by three spaces. For the values a and b the result is the heading, then "
        /// a", then "   b", with no trailing line break; an empty list gives just the heading.
        /// </summary>
        private string setUpDistributionSummary(List<string> valueList)
        {
            string text = MainList.resmgr.GetString("IDS_DISTRIBUTION_PATH_SUMMARY");
            foreach(string value in valueList)
            {
                text = text + "\r\n" + "   " + value;
            }
            return text;

        }

        /// <summary>
        /// Setup item selection summary
        /// </summary>
        /// <returns>string</returns>
        private string setUpItemSelectionSummary(List<string> itemSelectionList)
        {
            // Builds the same heading-plus-indented-lines block as the distribution summary, with
            // the item selection heading. setUpSummary adds it after the workflow control entry.
            string text = MainList.resmgr.GetString("IDS_ITEM_SELECTION_LIST_SUMMARY");
            foreach (string item in itemSelectionList)
            {
                text = text + "\r\n" + "   " + item;
            }

            return text;
        }

        /// <summary>
        /// Setup summary text.
        /// </summary>
        public void setUpSummary(string key, string value)
        {
            // Inserts or updates the entry for key, then rebuilds the whole confirmation text from
            // the list. Entries therefore keep the order in which their keys were first added.
            // value must not be null, because each entry's Value is compared with "" through
            // Equals.
            string text = "";
            bool newKey = true;

            SummaryVO item = new SummaryVO();
            item.Key = key;
            item.Value = value;

            // Every entry whose key matches takes the new value, and only a new key adds an entry.
            // Calling twice with the same key and the values x and then y leaves one entry showing
            // y.
            foreach (SummaryVO summary in summaryList)
            {
                if (summary.Key.Equals(key))
                {
                    newKey = false;
                    summary.Value = value;
                }
            }

            if (newKey)
            {
                summaryList.Add(item);
            }

            // An entry with an empty value prints nothing of its own, but its key still triggers
            // the extra blocks below. For example, an empty receiving path entry still lists the
            // distribution folders when there are any. Each printed entry is followed by a blank
            // line.
            foreach (SummaryVO summary in summaryList)
            {
                if (!summary.Value.Equals(""))
                    text = text + summary.Key + "\r\n" + "   " + summary.Value + "\r\n\r\n";

                if (summary.Key.Equals(MainList.resmgr.GetString("IDS_RECEIVING_PATH_SUMMARY")))
                {
                    // The distribution paths come from the static summary list of the distribution
                    // folder page and are shown only when that list has at least one entry.
                    if (SELLELOR.Applications.MainDialog.Application.SetupWizard.DistributionFolderWizardPage.summary.Count > 0)
                    {
                        text = text + setUpDistributionSummary(DistributionFolderWizardPage.summary) + "\r\n\r\n";
                    }
                }

                if (summary.Key.Equals(MainList.resmgr.GetString("IDS_WORKFLOW_CONTROL_SUMMARY")))
                {
                    // The item list is shown only for control category index 0, the index that
                    // generateSettingValue maps to SELECT_FINAL_DESTINATION.
                    if (WorkflowControlWizardPage.m_workflowControls.ControlCategoryIndex == 0)
                        text = text + setUpItemSelectionSummary(WorkflowControlWizardPage.m_workflowControls.ItemList) + "\r\n\r\n";
                }
            }

            // The box is read-only, so this text only shows the user what will be applied when
            // Next is pressed.
            textBox_confirm.Text = text;
        }

        #region EndWizardPage_SubWizardNext
        private SubWizardIndex EndWizardPage_SubWizardNext(object sender, WizardPageEventArgs e)
        {
            // Both flags are reset here because the worker only ever sets them to true. A value
            // left over from an earlier attempt would otherwise block or redirect this one.
            error = false;
            nameError = false;
            pb2 = new FrontPanelTemplate.GUI.ProgressBarForm(this);
            // Run works on a background STA thread so the modal progress dialog stays responsive.
            // It reaches the UI only through Invoke, and as a background thread it does not keep
            // the process alive.
            thread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
            thread.IsBackground = true;
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            // Blocks until the progress dialog is hidden by Run or closed by the user. The flags
            // are read only after this returns, which is why Run's failure paths set them before
            // hiding the dialog.
            pb2.ShowDialog(this);
            ParentForm.Activate();
            ParentForm.BringToFront();

            // Cancel is checked before the flags because the worker may still be running. The
            // worker gets up to one second to end before it is aborted, and the page stays open.
            if (pb2.Cancelled)
            {
                // Workaround for a bug that the thread sometimes doesn't finish when pressing Cancel button.
                if (!thread.Join(1000))
                {
                    thread.Abort();
                }

                e.Cancel = true;
                return SubWizardIndex.None;
            }
            else if (error)
            {
                // SetupWizardDlg is shown after MessageBox
                e.Cancel = true;
                return SubWizardIndex.None;
            }
            else if (nameError)
            {
                // A workflow name that already exists on the device sends the user back to the
                // details page to choose another one. Run has already shown the overwrite warning
                // by this point.
                e.NewPage = "WorkflowDetailWizardPage";
                return SubWizardIndex.WorkflowSetup;
            }
            else
            {
                // Reached when Run finished without setting either flag. This includes the
                // FOLDERS_SUMMARY case, in which nothing was sent.
                MessageBox.Show(
                    ParentForm, FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_SET_SUCSESS"),ParentForm.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On success, the wizard closes; there is no further page. The DialogResult closes
                // it under Mono also while another modal window is the active one.
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();

                return SubWizardIndex.None;
            }
        }
        #endregion

        #region Run
        /// <summary>
        /// This is for the progress bar thread.
        /// </summary>
        private void Run()
        {
            try
            {
                // Only WORKFLOW_SUMMARY sends anything. The final else just hides the progress
                // dialog, so Next finishes as a success.
                if (EndWizardPageType == EndWizardType.WORKFLOW_SUMMARY)
                {
                    // The front panel object is built before the null checks below. It is used
                    // later for login, the device's workflow name list and the send.
                    frontPanel = new FrontPanelTemplate.GUI.FrontPanelTemplateDlg(m_deviceSettingsValue, deviceDataSet);
                    if (m_deviceSettingsValue == null)
                    {
                        error = true;
                        // Each failure path sets error before it hides the dialog. After a cancel,
                        // the dialog is neither hidden nor followed by a message.
                        if (!pb2.Cancelled)
                        {
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                        }
                        return;
                    }
                    else if (deviceDataSet == null)
                    {
                        error = true;
                        if (!pb2.Cancelled)
                        {
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                        }
                        return;
                    }
                    else if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.NotInstalled || m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.NotHP)
                    {
                        error = true;
                        SetUpWizardDlg2.logger.Error("EndWizardPage : EndWizardPage_SubWizardNext() : NotInstalled");
                        if (!pb2.Cancelled)
                        {
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                        }

                        if (m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.NotHP)
                        {
                            if (pb2.Cancelled) return;
                            // Invoke runs the message box on the thread that owns this page and
                            // blocks the worker until the box is dismissed.
                            Invoke(new MethodInvoker(delegate()
                            {
                                MessageBox.Show(
                                    this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"), ParentForm.Text,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }));
                        }
                        else
                        {
                            if (pb2.Cancelled) return;
                            Invoke(new MethodInvoker(delegate()
                            {
                                MessageBox.Show(
                                    this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_NotInstalled"), ParentForm.Text,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }));
                        }
                        return;
                    }
                    else
                    {
                        // A new object is filled each time, so no value from an earlier attempt is
                        // carried over.
                        WorkflowSettingsValue m_workflowSettingValue = new WorkflowSettingsValue();

                        #region Access Level
                        // Stays false in this method. checkAccessCondition therefore gets false as
                        // its first argument, and generateSettingValue builds a new workflow with
                        // id -1 rather than an update.
                        bool bAuthenticationMode = false;
                        // checkAuthentication shows its own message on failure. It also stores the
                        // authentication status that generateSettingValue later reads for the
                        // owner type.
                        if (!checkAuthentication(true) || pb2.Cancelled) return;

                        // On a failed login, the front panel's error properties pick the message.
                        // A lockout comes first, then a password policy error, then an expired
                        // password, and otherwise the general authentication error.
                        if (!frontPanel.getLoginUser(true))
                        {
                            error = true;
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                            ParentForm.Invoke(new MethodInvoker(delegate() { ParentForm.Activate(); }));

                            if (pb2.Cancelled) return;
                            if (frontPanel.LockedOutError)
                            {
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_LOCK_ERROR"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }));
                            }
                            else if (frontPanel.PasswordPolicyError)
                            {
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_POLICY_ERROR"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }));
                            }
                            else if (frontPanel.PasswordExpiredError)
                            {
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_PASSWORD_EXPIRED_ERROR"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }));
                            }
                            else
                            {
                                if (pb2.Cancelled) return;
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                       this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_authenticate_error"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }));
                            }

                            return;
                        }

                        // Fails only when the third argument, the selection's
                        // authenticationStatus, is true, the access level is GUESTUSER and the
                        // first two arguments are false. checkAccessCondition shows its own
                        // warning in that case, so this path adds no message.
                        if (!checkAccessCondition(bAuthenticationMode, false, deviceSelectionValues.authenticationStatus))
                        {
                            error = true;
                            if (pb2.Cancelled) return;
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                            ParentForm.Invoke(new MethodInvoker(delegate() { ParentForm.Activate(); }));
                            return;
                        }
                        #endregion

                        // Names are compared with exact, case-sensitive Equals, so a name that
                        // differs only in letter case is not treated as already present.
                        List<string> workflowNameList = this.frontPanel.getWorkflowNamesFromDevice();

                        foreach (string name in workflowNameList)
                        {
                            if (name.Equals(workflowDetails.WorkflowName))
                            {
                                // nameError is set instead of error, which makes the UI thread
                                // return to the details page rather than stay here.
                                nameError = true;
                                if (pb2.Cancelled) return;
                                if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                                ParentForm.Invoke(new MethodInvoker(delegate() { ParentForm.Activate(); }));

                                if (pb2.Cancelled) return;
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        ParentForm, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_list_ovewrite"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }));

                                return;
                            }
                        }

                        // Disable Close Button
                        if (!pb2.Cancelled) pb2.Invoke(new MethodInvoker(delegate() { pb2.DisableCloseButton(); }));
                        else return;

                        // Passed by ref and set to 1 by generateSettingValue. The progress
                        // dialog's close button has already been disabled just above, before the
                        // settings are built and sent.
                        int nListNumber = -1;

                        // Returns the same object, filled in. On an exception it sets error and
                        // shows its own message, so the check on the next line stops Run before
                        // anything is sent.
                        m_workflowSettingValue = generateSettingValue(m_workflowSettingValue, ref nListNumber, bAuthenticationMode);
                        if (pb2.Cancelled || error) return;

                        // A result above zero counts as success. -2 selects the list maximum
                        // message, and zero or any other negative value gets the general set
                        // error.
                        int ret = frontPanel.sendAddDataToDevice(m_workflowSettingValue, true);
                        if (ret <= 0)
                        {
                            error = true;
                            if (pb2.Cancelled) return;
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                            ParentForm.Invoke(new MethodInvoker(delegate() { ParentForm.Activate(); }));

                            if (pb2.Cancelled) return;
                            if (ret == -2)
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        ParentForm, FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_list_max"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }));
                            else
                                Invoke(new MethodInvoker(delegate()
                                {
                                    MessageBox.Show(
                                        ParentForm, FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_SET_ERROR"), ParentForm.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }));
                            return;
                        }

                        // Only the success path reaches this point with both flags false. Hiding
                        // the dialog lets ShowDialog return, and the UI thread then shows the
                        // success message and closes the wizard.
                        if (!error && !nameError)
                        {
                            if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                        }
                    }
                }
                else if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thrown when SubWizardNext or EndProcess aborts this thread. The runtime rethrows
                // it when the catch block ends, so the thread still finishes.
                SetUpWizardDlg2.logger.Debug("EndWizardPage : EndWizardPage_SubWizardNext() : Progress bar canceled.");
            }
            catch (Exception ex)
            {
                // Any other exception counts as a failure with the general set error message,
                // unless the user has already cancelled.
                error = true;
                SetUpWizardDlg2.logger.Error("EndWizardPage : EndWizardPage_SubWizardNext(): Exception ex=" + ex.Message);
                if (pb2.Cancelled) return;
                if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                Invoke(new MethodInvoker(delegate()
                {
                    MessageBox.Show(
                        ParentForm, FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_SET_ERROR"), ParentForm.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }
        #endregion

        #region generateSettingValue
        /// <summary>
        /// Copies the wizard pages' values into the settings sent to the device. radio is always
        /// set to 1. update chooses between the existing workflow id and -1, and between sending
        /// only changed passwords and marking both as specified. If anything throws, error is set,
        /// the progress dialog is hidden and an error message is shown; Run then sends nothing.
        /// </summary>
        private WorkflowSettingsValue generateSettingValue(WorkflowSettingsValue workflowSettingsValue, ref int radio, bool update)
        {
            try
            {
                SetUpWizardDlg2.logger.Debug("EndWizardPage : generateSettingValue() was called...");

                List<ItemName> itemList = new List<ItemName>();
                m_itemName = new ItemName();

                #region
                // With update, the workflow id from the details page is kept; otherwise -1 is
                // sent.
                if (update)
                {
                    workflowSettingsValue.WorkflowNumber = workflowDetails.WorkflowId;
                }
                else
                {
                    workflowSettingsValue.WorkflowNumber = -1;
                }
                workflowSettingsValue.WorkflowName = workflowDetails.WorkflowName;
                workflowSettingsValue.OwnerName = workflowDetails.WorkflowOwner;

                // AccessSettings true makes the workflow PRIVATE and false makes it PUBLIC. For
                // SheetExtension devices, the next block can still clear the owner or change the
                // publicity to NONE.
                if (workflowDetails.AccessSettings)
                {
                    workflowSettingsValue.PublicityData = WorkflowSettingsValue.Publicity.PRIVATE;

                }
                else
                {
                    workflowSettingsValue.PublicityData = WorkflowSettingsValue.Publicity.PUBLIC;
                }

                // On a SheetExtension device with no authenticated selection, the owner name is
                // sent as null. An update in that state also sends publicity NONE instead of
                // PUBLIC or PRIVATE.
                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                {
                    if (!deviceSelectionValues.authenticationStatus)
                        workflowSettingsValue.OwnerName = null;

                    if (update && !deviceSelectionValues.authenticationStatus)
                        workflowSettingsValue.PublicityData = WorkflowSettingsValue.Publicity.NONE;
                }



                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                {
                    // A public workflow never carries a share password. A private one sends the
                    // entered password, unless it is still the mask, in which case an empty string
                    // goes out.
                    if (workflowSettingsValue.PublicityData == WorkflowSettingsValue.Publicity.PUBLIC)
                    {
                        workflowSettingsValue.SharePassword = string.Empty;
                    }
                    else
                    {
                        if (workflowDetails.PublicityPassword != DUMMY_PASSWORD)
                            workflowSettingsValue.SharePassword = workflowDetails.PublicityPassword;
                        else
                            workflowSettingsValue.SharePassword = string.Empty;
                    }

                    // The owner type is set only for new workflows on MFPAUTH devices, using the
                    // status stored by checkAuthentication: network user, local user or unknown.
                    // Any other status or auth type leaves it unset.
                    if (this.m_deviceSettingsValue.CommunicationData.authtype == DeviceSettingsValue.AUTHENTICATION_TYPE.MFPAUTH && !update)
                    {
                        if (this.m_DeviceAuthentication == SELLELOR.Controller.SoapController.AuthenticationStatus.AUTHENTICATED_HP_MFPAUTH_NETWORK)
                        {
                            workflowSettingsValue.OwnerTypeData = WorkflowSettingsValue.OwnerType.NETWORK_USER;
                        }
                        else if (this.m_DeviceAuthentication == SELLELOR.Controller.SoapController.AuthenticationStatus.AUTHENTICATED_HP_LDAP)
                        {
                            workflowSettingsValue.OwnerTypeData = WorkflowSettingsValue.OwnerType.LOCAL_USER;
                        }
                        else if (this.m_DeviceAuthentication == SELLELOR.Controller.SoapController.AuthenticationStatus.NO_AUTHENTICATED_HP)
                        {
                            workflowSettingsValue.OwnerTypeData = WorkflowSettingsValue.OwnerType.UNKNOWN;
                        }
                    }

                }
                else
                {
                    // Other devices get the share password only when the details page marks it as
                    // changed; otherwise an empty string is sent.
                    workflowSettingsValue.SharePassword = string.Empty;
                    if (workflowDetails.PublicityPWChanged)
                        workflowSettingsValue.SharePassword = workflowDetails.PublicityPassword;
                }


                workflowSettingsValue.IPAddress = workflowDetails.IPAddress;
                // For PostScript devices, a value with two or more colons, such as an IPv6
                // literal, is wrapped in square brackets. A value with one colon, such as
                // name:port, is left unchanged. IPAddress must not be null, because CountChar
                // reads its length.
                if (CountChar(workflowDetails.IPAddress, ':') >= 2)
                {
                    if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.PostScript)
                        workflowSettingsValue.IPAddress = "[" + workflowSettingsValue.IPAddress + "]";
                }
                workflowSettingsValue.ShareFolder = workflowDetails.ShareFolder;

                workflowSettingsValue.LoginUserName = workflowDetails.LoginUsername;

                // The login password follows the same rules as the share password. On
                // SheetExtension devices the mask means empty; on other devices the password is
                // sent only when it is marked as changed.
                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                {
                    if (workflowDetails.LoginPassword != DUMMY_PASSWORD)
                        workflowSettingsValue.LoginPassword = workflowDetails.LoginPassword;
                    else
                        workflowSettingsValue.LoginPassword = string.Empty;
                }
                else
                {
                    workflowSettingsValue.LoginPassword = string.Empty;
                    if (workflowDetails.LoginUserPWChanged)
                        workflowSettingsValue.LoginPassword = workflowDetails.LoginPassword;

                }

                // The Specified flags tell the device whether to take the sent passwords. An
                // update marks only the changed ones, with the login flag only on PostScript. A
                // new workflow marks both, and a SheetExtension device always marks the login
                // password, overriding the update case.
                if (update)
                {
                    workflowSettingsValue.WorkflowPasswordSpecified = workflowDetails.PublicityPWChanged;

                    if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.PostScript)
                        workflowSettingsValue.LoginUserPasswordSpecified = workflowDetails.LoginUserPWChanged;
                }
                else
                {
                    workflowSettingsValue.WorkflowPasswordSpecified = workflowSettingsValue.LoginUserPasswordSpecified = true;
                }

                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                    workflowSettingsValue.LoginUserPasswordSpecified = true;


                #endregion

                // The scan settings are fixed rather than taken from the pages: 200 resolution,
                // one file per page, no continued scanning, and a binary TIFF image for text
                // originals. Only the file name comes from the details page.
                WorkflowSettingsValue.CommonSettings commonSettings = new WorkflowSettingsValue.CommonSettings();
                commonSettings.resolution = WorkflowSettingsValue.Resolution._200;
                commonSettings.sFileName = workflowDetails.Filename;
                commonSettings.bOutputPerPage = WorkflowSettingsValue.OnOff.ON;
                commonSettings.bContinueScan = WorkflowSettingsValue.OnOff.OFF;
                workflowSettingsValue.CommonSettingsData = commonSettings;
                radio = 1;
                workflowSettingsValue.ImageModeData = WorkflowSettingsValue.ImageMode.IMAGE_BINARY;

                WorkflowSettingsValue.BlackAndWhite black_and_white = new WorkflowSettingsValue.BlackAndWhite();
                black_and_white.fileType = WorkflowSettingsValue.FileType.Tiff;
                black_and_white.originalImage = WorkflowSettingsValue.OriginalImage.TEXT;
                workflowSettingsValue.BlackAndWhiteData = black_and_white;


                // SheetExtension devices also get this fixed list of six display sheets; other
                // devices get no list.
                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                {
                    List<WorkflowSettingsValue.DisplaySheet> displaySheetList = new List<WorkflowSettingsValue.DisplaySheet>();
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.AddToHome);
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.Workflow);
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.SetUp);
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.Quickset);
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.Setting);
                    displaySheetList.Add(WorkflowSettingsValue.DisplaySheet.Scan);

                    workflowSettingsValue.DisplaySheetList = displaySheetList;
                }


                // Exactly one workflow data entry is sent, built from the workflow control values.
                List<WorkflowSettingsValue.WorkflowData> workflowDataList = new List<WorkflowSettingsValue.WorkflowData>();
                WorkflowSettingsValue.WorkflowData workflowData = new WorkflowSettingsValue.WorkflowData();

                #region workflow data
                m_itemName.Name = workflowData.sItemName = workflowControls.ControlTitle;
                m_itemName.IndexItemCategory = workflowControls.ControlCategoryIndex;
                m_itemName.Property = 0;

                // Category indexes 0 to 3 map to final destination, item from list, metadata and
                // text entry. Any other index, including a negative one, becomes NONE; for
                // example, index 2 gives ENTER_META_DATA.
                switch (m_itemName.IndexItemCategory)
                {
                    case 0:
                        workflowData.indexCategory = WorkflowSettingsValue.IndexCategory.SELECT_FINAL_DESTINATION;
                        break;
                    case 1:
                        workflowData.indexCategory = WorkflowSettingsValue.IndexCategory.SELECT_ITEM_FROM_LIST;
                        break;
                    case 2:
                        workflowData.indexCategory = WorkflowSettingsValue.IndexCategory.ENTER_META_DATA;
                        break;
                    case 3:
                        workflowData.indexCategory = WorkflowSettingsValue.IndexCategory.ENTER_TEXT;
                        break;
                    default:
                        workflowData.indexCategory = WorkflowSettingsValue.IndexCategory.NONE;
                        break;
                }
                m_itemName.InstructionMessage = workflowControls.ControlInstruction;
                workflowData.sInstructionMessage = workflowControls.ControlInstruction;
                // The entry is fixed as single selection, must-select and bNewItem off. The item
                // list is passed on exactly as the control values hold it.
                workflowData.bMultipleSelected = WorkflowSettingsValue.OnOff.OFF;
                workflowData.bMustSelect = WorkflowSettingsValue.OnOff.ON;
                workflowData.bNewItem = WorkflowSettingsValue.OnOff.OFF;
                workflowData.bMultipleSelected = WorkflowSettingsValue.OnOff.OFF;
                workflowData.itemDataList = workflowControls.ItemList;

                #endregion
                itemList.Add(m_itemName);
                workflowDataList.Add(workflowData);
                workflowSettingsValue.WorkFlowList = workflowDataList;

                SetUpWizardDlg2.logger.Debug("EndWizardPage : generateSettingValue() Finish");
            }
            catch (Exception ex)
            {
                SetUpWizardDlg2.logger.Error("EndWizardPage : generateSettingValue(): ex = " + ex.Message);
                error = true;
                if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                Invoke(new MethodInvoker(delegate()
                {
                    MessageBox.Show(
                            this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("IDS_INSTALL_REASON_UNKNOWN"), this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
            return workflowSettingsValue;
        }
        #endregion

        /// <summary>
        /// Returns false only when bAuthenticationMode is true, the access level is GUESTUSER and
        /// both update and delete are false. In that case it first sets error, hides the progress
        /// dialog and shows the user-error warning. Every other combination of arguments passes.
        /// </summary>
        private bool checkAccessCondition(bool update, bool delete, bool bAuthenticationMode)
        {
            if (bAuthenticationMode)
            {
                if (m_AccessLevel == SELLELOR.Controller.SoapController.AccessLevel.GUESTUSER)
                {
                    if (!update && !delete)
                    {
                        SetUpWizardDlg2.logger.Error("WorkflowDetailWizardPage : button_ApplyToList_Click(): Don't Admin User");
                        error = true;
                        if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                        Invoke(new MethodInvoker(delegate()
                        {
                            ParentForm.Activate();

                            MessageBox.Show(this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_UserError"), ParentForm.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));
                        return false;
                    }
                }
            }

            return true;


        }

        /// <summary>
        /// Asks the device for its authentication state through a SOAP controller chosen by support
        /// type, one for PostScript and another for SheetExtension. With enableMesssageBox set, a
        /// failure also sets error, hides the progress dialog and shows the cannot-access message
        /// unless the user cancelled. Without it, the failure is only logged and false is returned.
        /// </summary>
        public bool checkAuthentication(bool enableMesssageBox)
        {

            try
            {
                SetUpWizardDlg2.logger.Debug("EndWizardPage : checkAuthentication() was called...");

                // For a support type other than PostScript or SheetExtension, no controller is
                // created. The call below then throws on null, and the catch makes the method
                // return false.
                ISoapContoller m_oSoapContoller = null;

                if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.PostScript)
                {
                    m_oSoapContoller = new HPSoapController(this.m_deviceSettingsValue, nPortNum);

                }
                else if (this.m_deviceSettingsValue.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension)
                {
                    m_oSoapContoller = new SESoapController(this.m_deviceSettingsValue, nSheetExtensionPort);
                }

                // Reset first, so a status from an earlier call is not left in place if the query
                // does not set it.
                m_DeviceAuthentication = default(AuthenticationStatus);
                m_oSoapContoller.GetAuthStatus(ref m_DeviceAuthentication);

                // The switch only logs the result; any status, including ones not listed here,
                // counts as success.
                switch (m_DeviceAuthentication)
                {

                    case AuthenticationStatus.AUTHENTICATED_HP_MFPAUTH_NETWORK:
                        SetUpWizardDlg2.logger.Debug("EndWizardPage : checkAuthentication() == NETWORK");
                        break;
                    case AuthenticationStatus.AUTHENTICATED_HP_LDAP:
                        SetUpWizardDlg2.logger.Debug("EndWizardPage : checkAuthentication() == LOCAL");
                        break;
                    case AuthenticationStatus.NO_AUTHENTICATED_HP:
                        SetUpWizardDlg2.logger.Debug("EndWizardPage : checkAuthentication() == OFF");
                        break;

                }
            }
            catch (Exception ex)
            {
                SetUpWizardDlg2.logger.Error("EndWizardPage : checkAuthentication(): ex = " + ex.Message);

                if (enableMesssageBox)
                {
                    error = true;
                    if (pb2.Showed) pb2.Invoke(new MethodInvoker(delegate() { pb2.Hide(); }));
                    Invoke(new MethodInvoker(delegate() { ParentForm.Activate(); }));

                    if (pb2.Cancelled) return false;
                    Invoke(new MethodInvoker(delegate()
                    {
                        MessageBox.Show(
                            this, SELLELOR.Applications.FrontPanelTemplate.GUI.FrontPanelTemplateDlg.resmgr.GetString("exc_cannot_access_device"), this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }));
                }

                return false;
            }

            SetUpWizardDlg2.logger.Debug("EndWizardPage : checkAuthentication() Finish");
            return true;
        }

        /// <summary>
        /// Created anew on each Next press. The worker reads its Cancelled and Showed properties
        /// directly, but hides it and changes its close button only through Invoke.
        /// </summary>
        private FrontPanelTemplate.GUI.ProgressBarForm pb2;

        /// <summary>
        /// The worker thread that runs Run. SubWizardNext on cancel and EndProcess each give it one
        /// second to finish before aborting it.
        /// </summary>
        private System.Threading.Thread thread;

        /// <summary>
        /// Counts occurrences by removing every c and comparing lengths. For a:b:c the length drops
        /// from 5 to 3, giving 2; a null s throws.
        /// </summary>
        private static int CountChar(string s, char c)
        {
            return s.Length - s.Replace(c.ToString(), "").Length;
        }

        /// <summary>
        /// Waits up to one second for the worker and aborts it if it is still running. The thread
        /// must already exist, which means Next must have been pressed, or this call throws.
        /// </summary>
        public void EndProcess()
        {
            if (!thread.Join(1000)) thread.Abort();
        }


        #region

        /// <summary>
        /// Mirrors the name, category index, instruction and property of the control that
        /// generateSettingValue places in the workflow data. As a struct it is copied on
        /// assignment, so the value added to that method's local list is a copy.
        /// </summary>
        private struct ItemName
        {
            public String Name;
            public int IndexItemCategory;
            public string InstructionMessage;
            public int Property;
        }

        /// <summary>
        /// Reset by SubWizardNext and set to true on the worker's failure paths, then read by the
        /// UI thread once the progress dialog returns. error keeps the wizard on this page, and
        /// nameError sends it back to the details page.
        /// </summary>
        private bool error = false;
        private bool nameError = false;

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer's component container when called with disposing true, then lets
        /// the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the three controls, applies their localized text and layout from resources, and
        /// hooks the Load and SubWizardNext handlers. Without the SubWizardNext hook, pressing Next
        /// would never start Run.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndWizardPage));
            this.textBox_confirm = new System.Windows.Forms.TextBox();
            this.labelInstruction = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox_confirm
            // 
            resources.ApplyResources(this.textBox_confirm, "textBox_confirm");
            this.textBox_confirm.Name = "textBox_confirm";
            this.textBox_confirm.ReadOnly = true;
            // 
            // labelInstruction
            // 
            resources.ApplyResources(this.labelInstruction, "labelInstruction");
            this.labelInstruction.Name = "labelInstruction";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // EndWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelInstruction);
            this.Controls.Add(this.textBox_confirm);
            this.Name = "EndWizardPage";
            this.Load += new System.EventHandler(this.EndWizardPage_Load);
            this.SubWizardNext += new WizardPageEventHandler(this.EndWizardPage_SubWizardNext);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Control
        /// </summary>
        public System.Windows.Forms.Label labelInstruction;

        /// <summary>
        /// Read-only; setUpSummary replaces its whole text on every call.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_confirm;
        private System.Windows.Forms.Label label3;
        #endregion
    }
}
