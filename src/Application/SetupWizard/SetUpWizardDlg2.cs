/*
 * Runs a setup dialog that opens on a menu of three sub-wizards, for folders, devices and
 * workflows, and then steps through page controls stacked in panelContent. Choosing a sub-wizard
 * sets setupWizardID, fills panelContent with that sub-wizard's pages and calls button_Next_Click,
 * which moves pageIndex from -1 to 0; from then on pageIndex names the visible page. Each Next
 * runs PreNextChangeEvent, which lets the current page veto or redirect the move. It then shows
 * the new page with its title and summary lines, and PostChangeEvent decides whether Next is
 * enabled. Moving past the last page saves the folder settings in the folder sub-wizard. It then
 * asks through WizardDlg whether to chain into the next sub-wizard, return to the menu or stay.
 * The workflow sub-wizard is enabled only when the stored settings hold an error folder and at
 * least one monitoring folder, one distribution and one device.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.Application;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    public partial class SetUpWizardDlg2 : Form
    {
        #region Private Variables
        private const int PAGE_COUNT = 7;
        private const int FOLDER_WIZARD_ID = 0;
        private const int DEVICE_WIZARD_ID = 1;
        private const int WORKFLOW_WIZARD_ID = 2;
        /// <summary>
        /// Index into panelContent.Controls of the page being shown; -1 means no page yet (menu or
        /// fresh start), so the first Next lands on page 0.
        /// </summary>
        private int pageIndex = -1;
        /// <summary>
        /// Chooses which branch of the navigation methods applies; it is set by the three start
        /// handlers and read by Next, Back, PreNextChangeEvent, PostChangeEvent and
        /// updateEndPageSummary.
        /// </summary>
        private int setupWizardID = FOLDER_WIZARD_ID;
        /// <summary>
        /// The four folder pages are created anew each time the folder sub-wizard starts, so each
        /// run begins from fresh page state.
        /// </summary>
        private ReceivingFolderWizardPage receivingFolderWizardPage = null;
        private DistributionFolderWizardPage distributionFolderWizardPage = null;
        private DeleteAndErrorFolderSettings deleteAndErrorSettings = null;
        private EndWizardPage endWizardPage = null;
        /// <summary>
        /// Created once and reused: the device sub-wizard, both workflow starts and the
        /// DeviceListPage property all share this instance, so its list and selection carry over
        /// between sub-wizards.
        /// </summary>
        private DeviceWizardPage m_deviceWizardPage = new DeviceWizardPage();
        /// <summary>
        /// Both workflow pages are replaced on every workflow start; they stay null until then, so
        /// code that dereferences them must only run in the workflow sub-wizard.
        /// </summary>
        private WorkflowDetailWizardPage m_workflowDetailWizardPage = null;
        private WorkflowControlWizardPage m_workflowControlWizardPage = null;
        /// <summary>
        /// Reused workflow end page; its EndWizardPageType is set again on each workflow start.
        /// </summary>
        private EndWizardPage m_workflowEndPage = new EndWizardPage();
        internal static log4net.ILog logger = log4net.LogManager.GetLogger("SELLELOR.log");
        /// <summary>
        /// Compared with the text of cell 7 of the selected device row; a match keeps Next disabled
        /// on the device page.
        /// </summary>
        protected const string NONE = "None";
        #endregion

        #region Properties
        /// <summary>
        /// Replaced with the detail page's WorkflowDetails each time the workflow control page
        /// becomes current in PostChangeEvent.
        /// </summary>
        protected WorkflowDetailsValue m_workflowDetailsValues = new WorkflowDetailsValue();
        protected WorkflowControlValues m_workflowControlsValues = new WorkflowControlValues();
        protected DeviceSelectionValue m_deviceSelectionValues = new DeviceSelectionValue();

        /// <summary>
        /// Exposes the shared device page so callers reach the same instance that the wizards show.
        /// </summary>
        public DeviceWizardPage DeviceListPage
        {
            get { return m_deviceWizardPage; }
        }
        #endregion

        /// <summary>
        /// With a right-to-left layout the title is right-aligned by hand, 34 px in from the form's
        /// right edge at y 18. For example, a 600 px form and a 200 px title give x = 600 - 34 -
        /// 200 = 366. The same computation is repeated after every title change, because the
        /// label's width follows its text.
        /// </summary>
        public SetUpWizardDlg2()
        {
            InitializeComponent();
            
            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);  
        }

        #region Event Handler
        /// <summary>
        /// Resets the dialog to the menu state: no pages, menu panel at the top-left, Next, Back
        /// and the instruction hidden. The same reset runs again when the user answers No in the
        /// continue dialog after a sub-wizard ends.
        /// </summary>
        private void SetUpWizardDlg2_Load(object sender, EventArgs e)
        {
            logger.Debug("SetUpWizardDlg2: SetUpWizardDlg2_Load() called...");
            panelContent.Controls.Clear();
            this.panelContent.Visible = true;
            labelTitle.Text = MainList.resmgr.GetString("IDS_WELCOME_TITLE");
            this.panel_wizardMain.Visible = true;
            this.panel_wizardMain.Location = new Point(0, 0);
            button_Next.Visible = labelInstruction.Visible = button_Back.Visible = false;

            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);

            // The four checks read stored settings each time; && stops at the first one that
            // fails, so later reads are skipped. The workflow button and its label are enabled
            // together.
            if (errorFolderSet() && getMonitoringFolderCount() != 0 && getDistributionCount() != 0 && getDeviceListCount() != 0)
            {
                this.button_workflowWizard.Enabled = labelWorkflowInst.Enabled = true;
            }
            else
            {
                this.button_workflowWizard.Enabled = labelWorkflowInst.Enabled = false;
            }
            logger.Debug("SetUpWizardDlg2: SetUpWizardDlg2_Load() finish...");
        }
  
        /// <summary>
        /// Sets the title and instruction for a folder page by position. The cases compare
        /// pageIndex with FolderSetupWizardPageIndex values, which rely on
        /// button_folderWizard_Click adding the pages in the order receiving, distribution,
        /// delete-and-error, end. An index that matches no case leaves the previous texts in place.
        /// </summary>
        private void setFolderMessage(int pageIndex)
        {
            labelInstruction.Visible = true;
            switch (pageIndex)
            {
                case (int)FolderSetupWizardPageIndex.ReceivingFolderWizardPage:
                    labelTitle.Text = MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE");
                    labelInstruction.Text = MainList.resmgr.GetString("IDS_RECEIVING_SETUP_INST");
                    break;
                case (int)FolderSetupWizardPageIndex.DistributionFolderWizardPage:
                    labelTitle.Text = MainList.resmgr.GetString("IDS_DIST_SETUP_TITLE");
                    labelInstruction.Text = MainList.resmgr.GetString("IDS_DIST_SETUP_INST");
                    break;
                case (int)FolderSetupWizardPageIndex.DeleteAndErrorFolderSettings:
                    labelTitle.Text = MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE");
                    labelInstruction.Text = MainList.resmgr.GetString("IDS_OTHER_FOLDERS_INST");
                    break;
                case (int)FolderSetupWizardPageIndex.EndWizardPage:
                    labelTitle.Text = MainList.resmgr.GetString("IDS_ENDPAGE_TITLE");
                    labelInstruction.Text = "";
                    break;
            }

            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);

            // Done last so that Next reads Finish on the final page and the next-arrow text
            // elsewhere.
            updateFinishButton(pageIndex);
        }

        /// <summary>
        /// Unlike the folder pages, workflow pages are identified by the page control's Name
        /// compared with a WorkflowSetupWizardPageIndex member name. Position alone is not enough
        /// here, because the chained start in button_workflowWizard_2_Click omits the device page
        /// and shifts every page down by one.
        /// </summary>
        private void setWorkflowMessage(int pageIndex)
        {
            labelInstruction.Visible = true;
            // Returns early for a negative index, after the instruction has already been made
            // visible.
            if(pageIndex < 0 ||pageIndex > panelContent.Controls.Count)
                return;
                
            if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.DeviceWizardPage))
            {
                labelTitle.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_TITLE");
                labelInstruction.Text = MainList.resmgr.GetString("IDS_DEVICE_SELECTION_TITLE");
            }

            if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowDetailWizardPage))
            {
                labelTitle.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_TITLE");
                labelInstruction.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_INST1");
            }
            if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowControlWizardPage))
            {
                labelTitle.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_TITLE");
                labelInstruction.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_INST2");
            }
            if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.EndWizardPage))
            {
                labelTitle.Text = MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_TITLE");
                labelInstruction.Text = MainList.resmgr.GetString("IDS_ENDPAGE_TITLE");
            }
            
            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);

            updateFinishButton(pageIndex);
        }

        /// <summary>
        /// Finish is shown only on the last control in panelContent. For example, the folder
        /// sub-wizard has four pages, so index 3 shows Finish and indexes 0 to 2 show the next
        /// arrow.
        /// </summary>
        private void updateFinishButton(int pageIndex)
        {
            if (pageIndex == (this.panelContent.Controls.Count - 1))
            {
                button_Next.Text = MainList.resmgr.GetString("IDS_FINISH");
            }
            else
            {
                button_Next.Text = MainList.resmgr.GetString("IDS_NEXT_ARROW");
            }
        }
        /// <summary>
        /// Called from Next after pageIndex has advanced and before the page is shown. It does
        /// nothing while _activePage is still null, which holds until PreNextChangeEvent has picked
        /// a page. For the detail and control pages it first copies the device page's current
        /// DeviceSettings into them; the detail page also receives the authentication mode. The
        /// share name comes from a receiving folder page that exists only if the folder sub-wizard
        /// ran in this dialog. For the end page no branch matches, so OnSubWizardSetActive goes to
        /// whichever page _activePage last held.
        /// </summary>
        private void SetActiveSubwizardPage()
        {
            WizardPageEventArgs e = new WizardPageEventArgs();

            if(this._activePage == null)
                return;
            if (setupWizardID == WORKFLOW_WIZARD_ID)
            {
                if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowDetailWizardPage))
                {
                    this._activePage = m_workflowDetailWizardPage;
                    m_workflowDetailWizardPage.DeviceSettingsValues = m_deviceWizardPage.DeviceSettings;
                    m_workflowDetailWizardPage.AuthenticationMode = m_deviceWizardPage.AuthenticationMode;

                    if(receivingFolderWizardPage != null)
                        this.m_workflowDetailWizardPage.ShareName = receivingFolderWizardPage.ShareName;
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowControlWizardPage))
                {
                    this._activePage = m_workflowControlWizardPage;
                    m_workflowControlWizardPage.DeviceSettingsValues = m_deviceWizardPage.DeviceSettings;
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.DeviceWizardPage))
                {
                    this._activePage = m_deviceWizardPage;
                }

                this._activePage.OnSubWizardSetActive(e);
            }
        }

        /// <summary>
        /// Returns true to let Next advance and false to keep the current page. An index outside
        /// panelContent, such as -1 when a sub-wizard starts, always allows the move. In the
        /// workflow sub-wizard the current page gets OnSubWizardNext, which can set Cancel or
        /// NewPage on the shared event args. In the folder sub-wizard a page's check method
        /// returning true blocks the move.
        /// </summary>
        private bool PreNextChangeEvent()
        {
            bool bRetVal = true;

            WizardPageEventArgs e = new WizardPageEventArgs();

            if (pageIndex < 0 || pageIndex >= panelContent.Controls.Count)
                return true;

            if (setupWizardID == WORKFLOW_WIZARD_ID)
            {
                // Leaving the device page resets both later workflow pages to their defaults. As a
                // result, changing the device and moving on again never carries detail or control
                // values over from an earlier device. The share name is refilled from the
                // receiving page or cleared.
                if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.DeviceWizardPage))
                {
                    this._activePage = m_deviceWizardPage;

                    m_workflowDetailWizardPage.ToUIDefault();

                    if(receivingFolderWizardPage != null)
                        this.m_workflowDetailWizardPage.ShareName = receivingFolderWizardPage.ShareName;
                    else
                        this.m_workflowDetailWizardPage.ShareName = "";

                    m_workflowControlWizardPage.ToUIDefault();
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowDetailWizardPage))
                {
                    this._activePage = m_workflowDetailWizardPage;
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowControlWizardPage))
                {
                    this._activePage = m_workflowControlWizardPage;
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.EndWizardPage))
                {
                    this._activePage = m_workflowEndPage;
                }
                else
                {
                    this._activePage = null;
                    return bRetVal;
                }

                this._activePage.OnSubWizardNext(e);
            }
            else if (setupWizardID == FOLDER_WIZARD_ID)
            {
                if (pageIndex == (int)FolderSetupWizardPageIndex.ReceivingFolderWizardPage)
                {
                    this._activePage = receivingFolderWizardPage;
                    if (receivingFolderWizardPage.checkReceiving())
                        return false;
                }
                else if (pageIndex == (int)FolderSetupWizardPageIndex.DistributionFolderWizardPage)
                {
                    this._activePage = distributionFolderWizardPage;
                    if (distributionFolderWizardPage.checkDistribution())
                        return false;
                }
                else if (pageIndex == (int)FolderSetupWizardPageIndex.DeleteAndErrorFolderSettings) 
                {
                    this._activePage = deleteAndErrorSettings;
                    if (deleteAndErrorSettings.checkOtherFolder())
                        return false;
                }
                else
                {
                    this._activePage = null;
                    return bRetVal;
                }
            }
            else
            {
                // The device sub-wizard takes this branch: no page is consulted here, and its
                // device page is only asked through OnSubWizardNext when the continue dialog
                // answers Yes.
                this._activePage = null;
            }

            if(e.Cancel == true)
            {
                bRetVal = false;
            }
            
            // A page can redirect to the detail page through NewPage. pageIndex is set one below
            // the detail page because the caller adds one after true is returned. If the detail
            // page is at index 0 (chained start, no device page), -1 becomes 0; otherwise 0
            // becomes 1. The detail page's name check is reset and it gets its own OnSubWizardNext
            // with the same args. The result is forced to true even if a page set Cancel.
            if(e.NewPage == "WorkflowDetailWizardPage")
            {
                if(panelContent.Controls[0].Name  == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowDetailWizardPage))
                    pageIndex = -1;
                else
                    pageIndex = 0;
                
                m_workflowDetailWizardPage.WorkflowNameUnique = false;
                this._activePage = m_workflowDetailWizardPage;
                this._activePage.OnSubWizardNext(e);
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Runs after a page has been shown and mainly decides whether Next is enabled. It returns
        /// at once for an out-of-range index, which covers the -1 set when the user chose to return
        /// to the menu.
        /// </summary>
        private void PostChangeEvent()
        {
            if(pageIndex < 0 ||pageIndex >= panelContent.Controls.Count)
                return;
            
            if (setupWizardID == WORKFLOW_WIZARD_ID)
            {
                if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowDetailWizardPage))
                {
                    // Next stays disabled until the detail page's values pass checkValues and its
                    // workflow name has been marked unique.
                    if (m_workflowDetailWizardPage.checkValues() == false)
                        EnableNextButton(false);
                    else if(m_workflowDetailWizardPage.WorkflowNameUnique == false)
                        EnableNextButton(false);
                    else
                        EnableNextButton(true);
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.DeviceWizardPage))
                {
                    // With no device rows Next is disabled. Without a selection the first row is
                    // selected and its first cell is set to true, so the row that is read below
                    // always exists.
                    if (m_deviceWizardPage.getDataset().DataTable1.Rows.Count == 0)
                    {
                        EnableNextButton(false);
                        return;
                    }

                    if (m_deviceWizardPage.dataGridViewDeviceList.SelectedRows.Count == 0)
                    {
                        m_deviceWizardPage.dataGridViewDeviceList.Rows[0].Selected = true;
                        m_deviceWizardPage.dataGridViewDeviceList[0,0].Value = true;
                    }

                    DataGridViewSelectedRowCollection mySelectedRows = m_deviceWizardPage.dataGridViewDeviceList.SelectedRows;

                    switch (mySelectedRows[0].Cells[7].Value.ToString())
                    {
                        case NONE:
                            EnableNextButton(false);
                            break;
                        default:
                            EnableNextButton(true);
                            break;
                    }
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowControlWizardPage))
                {
                    // Reaching the control page copies the detail page's values into this dialog
                    // and limits the control choices to the selected device's base model name.
                    m_workflowDetailsValues = m_workflowDetailWizardPage.WorkflowDetails;
                    m_workflowControlWizardPage.setSupportModels(m_deviceWizardPage.DeviceSettings.BaseModelName);
                }
                else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.EndWizardPage))
                {
                    // The end page is filled from the device page's dataset and settings, plus
                    // static fields on the page classes, so it shows the values those pages stored
                    // last.
                    m_workflowEndPage.DeviceDataSet = m_deviceWizardPage.getDataset();
                    m_workflowEndPage.DeviceSettingsValues = m_deviceWizardPage.DeviceSettings;
                    m_workflowEndPage.WorkflowDetails = WorkflowDetailWizardPage.detailsValue;
                    m_workflowEndPage.WorkflowControls = WorkflowControlWizardPage.m_workflowControls;
                    m_workflowEndPage.DeviceSelectionValues = DeviceWizardPage.deviceSettingsVal;
                }
            }
            else if(setupWizardID == FOLDER_WIZARD_ID)
            {
                // Each folder page re-runs its own required-value check after it is shown; the
                // results are not read here.
                if (pageIndex == (int)FolderSetupWizardPageIndex.ReceivingFolderWizardPage)			                // receiving
                {
                    receivingFolderWizardPage.checkRequiredValues();
                }
                if (pageIndex == (int)FolderSetupWizardPageIndex.DistributionFolderWizardPage)			                // distribution
                {
                    distributionFolderWizardPage.checkRequiredValues();
                }
                if (pageIndex == (int)FolderSetupWizardPageIndex.DeleteAndErrorFolderSettings)			                // deletion and error
                {
                    deleteAndErrorSettings.checkOtherFolder(); 
                }
            }
            else
            {
                // The device sub-wizard applies the same device-selection rule as the workflow
                // device page above.
                if (m_deviceWizardPage.getDataset().DataTable1.Rows.Count == 0)
                {
                    EnableNextButton(false);
                    return;
                }

                if (m_deviceWizardPage.dataGridViewDeviceList.SelectedRows.Count == 0)
                {
                    m_deviceWizardPage.dataGridViewDeviceList.Rows[0].Selected = true;
                    m_deviceWizardPage.dataGridViewDeviceList[0, 0].Value = true;
                }

                DataGridViewSelectedRowCollection mySelectedRows = m_deviceWizardPage.dataGridViewDeviceList.SelectedRows;

                switch (mySelectedRows[0].Cells[7].Value.ToString())
                {
                    case NONE:
                        EnableNextButton(false);
                        break;
                    default:
                        EnableNextButton(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Central navigation step, also used by every start handler to show the first page. It
        /// advances only when PreNextChangeEvent allows it. It then either shows the page at the
        /// new index or, once the index reaches the page count, ends the sub-wizard. For example,
        /// the device sub-wizard has one page, so Next from index 0 reaches 1, which equals the
        /// count and opens the continue dialog.
        /// </summary>
        public void button_Next_Click(object sender, EventArgs e)
        {
            logger.Debug("SetUpWizardDlg2: button_Next_Click() called...");

            if (PreNextChangeEvent() == true)
                pageIndex++;
            else
                return;
            if (pageIndex < panelContent.Controls.Count)
            {
                if (this.panelContent.Visible == false)
                {
                    this.panelContent.Visible = true;
                }

                // Runs before the page is made visible, so the page gets the device settings
                // before its own Visible change occurs.
                SetActiveSubwizardPage();
                panelContent.Controls[pageIndex].Visible = true;

                if (this.setupWizardID == FOLDER_WIZARD_ID)
                {
                    setFolderMessage(pageIndex);
                    updateEndPageSummary(pageIndex);
                }
                else if (this.setupWizardID == WORKFLOW_WIZARD_ID)
                {
                    setWorkflowMessage(pageIndex);
                    updateEndPageSummary(pageIndex);
                }

                // Hides every other page, so exactly one control in panelContent is visible after
                // the step.
                for (int j = 0; j < panelContent.Controls.Count; j++)
                {
                    if (j != pageIndex)
                    {
                        panelContent.Controls[j].Visible = false;
                    }
                }
            }
            else
            {
                // Folder settings are saved before the continue dialog opens, so the chained
                // device sub-wizard works with stored folders. The workflow sub-wizard steps back
                // to its end page instead and never opens the dialog.
                if (setupWizardID == FOLDER_WIZARD_ID)
                    saveFolderSettings();
                else if (setupWizardID == WORKFLOW_WIZARD_ID)
                {
                    pageIndex--;
                    return;
                }

                WizardDlg continueDlg = new WizardDlg(this.setupWizardID);
                DialogResult dr = continueDlg.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here once its result has been read.
                continueDlg.Dispose();

                if (dr == DialogResult.Yes)
                {
                    // Yes after the folder sub-wizard starts the device sub-wizard from index -1.
                    // The return skips PostChangeEvent, because the chained start already ran its
                    // own Next.
                    if (this.setupWizardID == FOLDER_WIZARD_ID)
                    {
                        pageIndex = -1;
                        button_deviceWizard_Click(sender, e);
                        return;
                    }
                    else if (this.setupWizardID == DEVICE_WIZARD_ID)
                    {
                        // Yes after the device sub-wizard first lets the device page confirm
                        // through OnSubWizardNext. If the page does not cancel, the workflow
                        // sub-wizard starts without the device page, which keeps the device
                        // already chosen. A cancel stays on the device page.
                        this._activePage = m_deviceWizardPage;
                        WizardPageEventArgs args = new WizardPageEventArgs();
                        this._activePage.OnSubWizardNext(args);

                        if(args.Cancel != true)
                        {
                            pageIndex = -1;	
                            button_workflowWizard_2_Click(sender, e);
                        }
                        else
                        {
                            pageIndex--;
                        }
                        return;
                    }
                }
                else if (dr == DialogResult.No)
                {
                    // No returns to the menu through the same reset as Load, which also
                    // re-evaluates the workflow button.
                    pageIndex = -1;
                    SetUpWizardDlg2_Load(sender, e);
                }
                else
                {
                    // Any other result, such as closing the continue dialog, steps back so the
                    // last page stays current.
                    pageIndex--;
                }
            }
            PostChangeEvent();
            logger.Debug("SetUpWizardDlg2: button_Next_Click() finish...");
        }

        public void button_Cancel_Click(object sender, EventArgs e)
        {
            // Closes also while another modal window is the active one, where Mono ignores Close.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Goes back one page without asking PreNextChangeEvent, so leaving a page backwards never
        /// validates it. From the first page (index 0 or lower) it returns to the menu instead,
        /// clearing all pages. Showing the hidden menu panel raises
        /// panel_wizardMain_VisibleChanged, which re-evaluates the workflow button.
        /// </summary>
        public void button_Back_Click(object sender, EventArgs e)
        {
            logger.Debug("SetUpWizardDlg2: button_Back_Click() called...");
            if (pageIndex > 0)
            {
                pageIndex--;
                if (pageIndex < panelContent.Controls.Count)
                {
                    panelContent.Controls[pageIndex].Visible = true;
                    if (this.setupWizardID == FOLDER_WIZARD_ID)
                    {
                        setFolderMessage(pageIndex);
                        updateEndPageSummary(pageIndex);
                    }
                    else if (this.setupWizardID == WORKFLOW_WIZARD_ID)
                    {
                        setWorkflowMessage(pageIndex);
                        updateEndPageSummary(pageIndex);
                    }
                }
                else
                {
                    pageIndex = 0;
                }
                for (int j = 0; j < panelContent.Controls.Count; j++)
                {
                    if (j != pageIndex)
                    {
                        panelContent.Controls[j].Visible = false;
                    }
                }
                // Re-runs the Next-enabling rules for the page now shown, since Back leaves Next
                // enabled or disabled from the page that was left.
                PostChangeEvent();
            }
            else
            {
                this.pageIndex = -1;

                panelContent.Controls.Clear();
                this.panel_wizardMain.Visible = true;
                this.panel_wizardMain.Location = new Point(0, 0);
                this.panelContent.Visible = true;
                labelTitle.Text = MainList.resmgr.GetString("IDS_WELCOME_TITLE");
                button_Next.Visible = labelInstruction.Visible = button_Back.Visible = false;
            }
            
            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);

            logger.Debug("SetUpWizardDlg2: button_Back_Click() finish...");                
        }

        /// <summary>
        /// Default root, error and deleted folders are built by appending resource paths to the
        /// user's Personal folder. If the root is missing all three are created; otherwise only a
        /// missing error or deleted folder is created. Directory.CreateDirectory also creates any
        /// missing parent folders. The instruction label for this button is wired to the same
        /// handler in the designer.
        /// </summary>
        private void button_folderWizard_Click(object sender, EventArgs e)
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (!System.IO.Directory.Exists(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_ROOT_FOLDER_PATH")))
            {
                System.IO.Directory.CreateDirectory(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_ROOT_FOLDER_PATH"));
                System.IO.Directory.CreateDirectory(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_ERROR_FOLDER_PATH"));
                System.IO.Directory.CreateDirectory(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_DELETED_FOLDER_PATH"));
            }
            else
            {
                if (!System.IO.Directory.Exists(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_ERROR_FOLDER_PATH")))
                    System.IO.Directory.CreateDirectory(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_ERROR_FOLDER_PATH"));
                if (!System.IO.Directory.Exists(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_DELETED_FOLDER_PATH")))
                    System.IO.Directory.CreateDirectory(documentsPath + MainList.resmgr.GetString("IDS_DEFAULT_DELETED_FOLDER_PATH"));
            }

            setupWizardID = FOLDER_WIZARD_ID;
            receivingFolderWizardPage = new ReceivingFolderWizardPage();
            distributionFolderWizardPage = new DistributionFolderWizardPage();
            deleteAndErrorSettings = new DeleteAndErrorFolderSettings();
            endWizardPage = new EndWizardPage();
            endWizardPage.EndWizardPageType = EndWizardPage.EndWizardType.FOLDERS_SUMMARY;
            // Changes on the receiving page are forwarded to the distribution page's check against
            // the existing receiving folder. Both pages are new instances, so no earlier
            // subscription is repeated. It comes before the pages are added, because the receiving
            // page's Load raises the first change.
            receivingFolderWizardPage.Changed += new ChangedEventHandler(distributionFolderWizardPage.checkExistingReceivingFolder);

            this.panel_wizardMain.Visible = false;
            button_Next.Visible = button_Back.Visible = true;
            panelContent.Controls.Clear();
            // Added in the order that the FolderSetupWizardPageIndex comparisons in
            // setFolderMessage, PreNextChangeEvent, PostChangeEvent and updateEndPageSummary
            // expect.
            panelContent.Controls.Add(this.receivingFolderWizardPage);
            panelContent.Controls.Add(this.distributionFolderWizardPage);
            panelContent.Controls.Add(this.deleteAndErrorSettings);
            panelContent.Controls.Add(this.endWizardPage);

            // Moves pageIndex from -1 to 0 and shows the receiving page.
            button_Next_Click(sender, e);
        }

        /// <summary>
        /// The device sub-wizard holds the shared device page only, so the first Next shows it at
        /// index 0 and the following Next ends the sub-wizard. Next_Click sets no button text for
        /// this sub-wizard, so Finish is set here after it returns. The add and delete buttons are
        /// shown here because the workflow starts hide them.
        /// </summary>
        private void button_deviceWizard_Click(object sender, EventArgs e)
        {
            this.setupWizardID = DEVICE_WIZARD_ID;
            this.panel_wizardMain.Visible = false;
            this.button_Next.Visible = this.button_Back.Visible = true;
            this.labelTitle.Text = MainList.resmgr.GetString("IDS_ADD_DEVICE_TITLE");
            this.labelInstruction.Visible = true;
            this.labelInstruction.Text = MainList.resmgr.GetString("IDS_DEVICE_INS");

            if (RightToLeftLayout == true)
                this.labelTitle.Location = new Point(this.Width - 34 - this.labelTitle.Width, 18);

            this.panelContent.Controls.Clear();
            this.panelContent.Controls.Add(this.m_deviceWizardPage);
            this.button_Next_Click(sender, e);
            m_deviceWizardPage.buttonAddDevice.Visible = this.m_deviceWizardPage.buttonDeleteDevice.Visible = true;
            button_Next.Text = MainList.resmgr.GetString("IDS_FINISH");
        }

        /// <summary>
        /// Starts the workflow sub-wizard with four pages: the shared device page, new detail and
        /// control pages, and the reused end page. The instruction set here is replaced by
        /// setWorkflowMessage once the first page is shown. Hiding add and delete limits the device
        /// page to choosing an existing device.
        /// </summary>
        private void button_workflowWizard_Click(object sender, EventArgs e)
        {
            this.setupWizardID = WORKFLOW_WIZARD_ID;
            this.panel_wizardMain.Visible = false;
            this.button_Next.Visible = this.button_Back.Visible = true;
            this.labelInstruction.Text = MainList.resmgr.GetString("IDS_DEVICE_INS");
            this.panelContent.Controls.Clear();
            m_workflowDetailWizardPage = new WorkflowDetailWizardPage();
            m_workflowControlWizardPage = new WorkflowControlWizardPage();
            this.m_deviceWizardPage.buttonAddDevice.Visible = this.m_deviceWizardPage.buttonDeleteDevice.Visible = false;
         
            this.m_workflowEndPage.EndWizardPageType = EndWizardPage.EndWizardType.WORKFLOW_SUMMARY;
            m_workflowEndPage.labelInstruction.Visible = true;

            this.panelContent.Controls.Add(this.m_deviceWizardPage);
            this.panelContent.Controls.Add(this.m_workflowDetailWizardPage);
            this.panelContent.Controls.Add(this.m_workflowControlWizardPage);
            this.panelContent.Controls.Add(this.m_workflowEndPage);

            this.button_Next_Click(sender, e);
        }

        /// <summary>
        /// Chained start used after the device sub-wizard ends with Yes: the device page is left
        /// out, so the detail page sits at index 0. The device choice still comes from
        /// m_deviceWizardPage, which the later pages read.
        /// </summary>
        private void button_workflowWizard_2_Click(object sender, EventArgs e)
        {
            this.setupWizardID = WORKFLOW_WIZARD_ID;
            this.panel_wizardMain.Visible = false;
            this.button_Next.Visible = this.button_Back.Visible = true;
            this.panelContent.Controls.Clear();
            m_workflowDetailWizardPage = new WorkflowDetailWizardPage();
            m_workflowControlWizardPage = new WorkflowControlWizardPage();
            
            this.m_workflowEndPage.EndWizardPageType = EndWizardPage.EndWizardType.WORKFLOW_SUMMARY;
            m_workflowEndPage.labelInstruction.Visible = true;

            this.panelContent.Controls.Add(this.m_workflowDetailWizardPage);
            this.panelContent.Controls.Add(this.m_workflowControlWizardPage);
            this.panelContent.Controls.Add(this.m_workflowEndPage);

            this.button_Next_Click(sender, e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds lines to an end page's summary through its setUpSummary method as the pages are
        /// reached. In the folder sub-wizard, reaching the distribution page adds the receiving
        /// path, and reaching the end page adds the error and deleted paths. In the workflow
        /// sub-wizard, reaching the control page adds name, owner (only when not empty), share, IP
        /// address and user name. Reaching the end page adds the chosen control type. Index 0 is
        /// excluded.
        /// </summary>
        public void updateEndPageSummary(int pageIndex)
        {
            if (setupWizardID == FOLDER_WIZARD_ID)
            {
                updateSummary us = new updateSummary(endWizardPage.setUpSummary);
                switch (pageIndex)
                {
                    case (int)FolderSetupWizardPageIndex.DistributionFolderWizardPage:
                        us(MainList.resmgr.GetString("IDS_RECEIVING_PATH_SUMMARY"), ReceivingFolderWizardPage.summary);
                        break;
                    case (int)FolderSetupWizardPageIndex.EndWizardPage:
                        us(MainList.resmgr.GetString("IDS_ERROR_PATH_SUMMARY"), DeleteAndErrorFolderSettings.errorSummary);
                        us(MainList.resmgr.GetString("IDS_DELETED_PATH_SUMMARY"), DeleteAndErrorFolderSettings.deleteSummary);
                        break;
                }
            }
            else if (setupWizardID == WORKFLOW_WIZARD_ID)
            {
                updateSummary us = new updateSummary(m_workflowEndPage.setUpSummary);
                if (pageIndex > 0 && pageIndex <= panelContent.Controls.Count)
                {
                    if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.WorkflowControlWizardPage))
                    {
                        us(MainList.resmgr.GetString("IDS_WORKFLOW_NAME_SUMMARY"), m_workflowDetailWizardPage.WorkflowName);
                        if (m_workflowDetailWizardPage.WorkflowOwner != "")
                            us(MainList.resmgr.GetString("IDS_WORKFLOW_OWNER_SUMMARY"), m_workflowDetailWizardPage.WorkflowOwner);
                        us(MainList.resmgr.GetString("IDS_SHARENAME_SUMMARY"), m_workflowDetailWizardPage.ShareName);
                        us(MainList.resmgr.GetString("IDS_IP_SUMMARY"), m_workflowDetailWizardPage.IPAddress);
                        us(MainList.resmgr.GetString("IDS_USERNAME_SUMMARY"), m_workflowDetailWizardPage.Username);
                    }
                    else if (panelContent.Controls[pageIndex].Name == Enum.GetName(typeof(WorkflowSetupWizardPageIndex), WorkflowSetupWizardPageIndex.EndWizardPage))
                    {
                        us(MainList.resmgr.GetString("IDS_WORKFLOW_CONTROL_SUMMARY"), m_workflowControlWizardPage.WorkflowControlType.Text);
                    }
                }
            }
        }
        /// <summary>
        /// Matches the setUpSummary methods of the end pages: one call adds one key and value line.
        /// </summary>
        public delegate void updateSummary(string key, string value);
        /// <summary>
        /// Each page saves its own part of the settings; the receiving and distribution pages then
        /// reload, so they show what was stored.
        /// </summary>
        public void saveFolderSettings()
        {
            receivingFolderWizardPage.SaveReceiving();
            distributionFolderWizardPage.SaveDistribution();
            deleteAndErrorSettings.SavePreferences();

            this.receivingFolderWizardPage.LoadPage();
            distributionFolderWizardPage.LoadPage();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// These setters are internal, so other classes in the assembly can switch the dialog's
        /// buttons; PostChangeEvent uses EnableNextButton for its page rules.
        /// </summary>
        internal void EnableCancelButton(bool bEnable)
        {
            this.button_Cancel.Enabled = bEnable;
        }

        internal void EnableNextButton(bool bEnable)
        {
            this.button_Next.Enabled = bEnable;
        }

        internal void EnableBackButton(bool bEnable)
        {
            this.button_Back.Enabled = bEnable;
        }

        #endregion


        /// <summary>
        /// When Task Manager closes the form, ExitThread ends the message loop of this thread and
        /// closes its windows.
        /// </summary>
        private void SetUpWizardDlg2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.TaskManagerClosing)
            {
                System.Windows.Forms.Application.ExitThread();
            }
        }

        /// <summary>
        /// Page last chosen by PreNextChangeEvent or SetActiveSubwizardPage; it keeps its value
        /// across sub-wizards and pages until one of them replaces it.
        /// </summary>
        private SetUpWizardPage _activePage = null;

        /// <summary>
        /// Reads the stored error folder settings anew each call; returns true only for a non-null
        /// setting whose path differs from String.Empty.
        /// </summary>
        public static bool errorFolderSet()
        {
            bool bRetVal = false;
            SELLELOR.Data.EnvironmentData.ErrorFolderSettings myErrorfolder = new SELLELOR.Data.EnvironmentData.ErrorFolderSettings();
            SELLELOR.Data.EnvironmentData.ValueObject.ErrorFolderSettingValue errorSetting = myErrorfolder.GetErrorFolderSettings();

            if ((errorSetting != null) && (errorSetting.ErrorFolderPath != String.Empty))
            {
                bRetVal = true;
            }
            return bRetVal;
        }

        /// <summary>
        /// Number of stored monitoring folders, with 0 when the list comes back null.
        /// </summary>
        public static int getMonitoringFolderCount()
        {
            int iRetVal = 0;
            SELLELOR.Data.EnvironmentData.MonitoringFolderSettings myMonFolder = new SELLELOR.Data.EnvironmentData.MonitoringFolderSettings();
            List<SELLELOR.Data.EnvironmentData.ValueObject.MonitoringFolderValue> monitoringFolderList = new List<SELLELOR.Data.EnvironmentData.ValueObject.MonitoringFolderValue>();
            monitoringFolderList = myMonFolder.GetMonitoringFolderList();

            if (monitoringFolderList != null)
                iRetVal = monitoringFolderList.Count;

            return iRetVal;
        }

        /// <summary>
        /// Number of stored distribution settings, with 0 when the list comes back null.
        /// </summary>
        public static int getDistributionCount()
        {
            int iRetVal = 0;
            SELLELOR.Data.EnvironmentData.DistributionSettings myDist = new SELLELOR.Data.EnvironmentData.DistributionSettings();
            List<SELLELOR.Data.EnvironmentData.ValueObject.DistributionSettingsValue> distList = new List<SELLELOR.Data.EnvironmentData.ValueObject.DistributionSettingsValue>();
            distList = myDist.GetDistributionSettingsList();

            if (distList != null)
                iRetVal = distList.Count;

            return iRetVal;
        }

        /// <summary>
        /// Number of stored devices, with 0 when the list comes back null.
        /// </summary>
        public static int getDeviceListCount()
        {
            int iRetVal = 0;
            List<DeviceSettingsValue> devicesList;
            SELLELOR.Data.DeviceInfoData.DeviceInfoData myData = new SELLELOR.Data.DeviceInfoData.DeviceInfoData();
            devicesList = myData.GetDeviceInfoList();

            if(devicesList != null)
                iRetVal = devicesList.Count;
            
            return iRetVal;
        }

        /// <summary>
        /// Enables or disables the folder button and its clickable label together, so they never
        /// disagree.
        /// </summary>
        private void EnableFolderWizard(bool value)
        {
            this.button_folderWizard.Enabled = value;
            this.labelFolderInst.Enabled = value;
        }

        /// <summary>
        /// Same rule as in Load, run each time the menu panel is shown or hidden. It runs again on
        /// every return to the menu, so settings stored by a finished sub-wizard count at once.
        /// </summary>
        private void panel_wizardMain_VisibleChanged(object sender, EventArgs e)
        {
            if (errorFolderSet() && getMonitoringFolderCount() != 0 && getDistributionCount() != 0 && getDeviceListCount() != 0)
            {
                this.button_workflowWizard.Enabled = labelWorkflowInst.Enabled = true;
            }
            else
            {
                this.button_workflowWizard.Enabled = labelWorkflowInst.Enabled = false;
            }
        }
        
    }
}
