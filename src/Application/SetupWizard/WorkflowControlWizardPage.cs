/*
 * Builds the workflow control page of the setup wizard. The constructor lays out the controls and
 * then loads the defaults. setSupportModels enables the page only for models with a workflow limit
 * above zero. When the wizard moves on, the handler validates the fields, cancels if one is
 * missing, and otherwise copies them into the static m_workflowControls. The control type decides
 * whether an item list applies: the items group is enabled, and items are saved, only for its
 * first two entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Data.EnvironmentData.ValueObject;
using DistributionStore = SELLELOR.Data.EnvironmentData.DistributionSettings;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// Workflow wizard page: the workflow's control item, that is what the operator does on the
    /// device's panel (the index category, in the order of WorkflowSettingsValue.IndexCategory),
    /// its title, its instruction and, for the two selections, its items. Next keeps them in
    /// m_workflowControls for the end page.
    /// </summary>
    public class WorkflowControlWizardPage : SetUpWizardPage
    {
        /// <summary>
        /// Static, so every page instance and every later wizard run shares it. Each accepted Next
        /// overwrites all of its fields.
        /// </summary>
        public static WorkflowControlValues m_workflowControls = new WorkflowControlValues();

        public ComboBox WorkflowControlType;
        private TextBox textBox_Title;
        private TextBox textBox_Instruction;
        private ListBox listBox_Items;
        private string baseModelName;

        public WorkflowControlWizardPage()
        {
            InitializeComponent();
            // ToUIDefault uses the controls that InitializeComponent creates, so it must come
            // second.
            ToUIDefault();
        }

        public DeviceSettingsValue DeviceSettingsValues { get; set; }

        /// <summary>
        /// The device the workflow goes to; its base model must be one that holds workflows.
        /// </summary>
        public void setSupportModels(string baseModelName)
        {
            this.baseModelName = baseModelName;
            // A Workflow_Max of 0 disables the page together with its Next button.
            this.Enabled = new SELLELOR.Data.SupportModels.SupportModels(baseModelName).Workflow_Max > 0;
            EnableNextButton(this.Enabled);
        }

        /// <summary>
        /// Selecting the final destination, titled and instructed as such, its items the values of
        /// the distribution settings.
        /// </summary>
        public void ToUIDefault()
        {
            // Setting index 0 raises SelectedIndexChanged, which enables the items group, because
            // type 0 takes items.
            WorkflowControlType.SelectedIndex = 0;
            textBox_Title.Text = MainList.resmgr.GetString("IDS_CONTROL_DEFAULT_TITLE");
            textBox_Instruction.Text = MainList.resmgr.GetString("IDS_CONTROL_DEFAULT_INSTRUCTION");
            listBox_Items.Items.Clear();
            // Collects the values of every output condition of every stored setting in first-seen
            // order, with duplicates dropped. A null list from the store leaves the items empty.
            List<DistributionSettingsValue> distribution = new DistributionStore().GetDistributionSettingsList();
            if (distribution != null)
            {
                foreach (DistributionSettingsValue value in distribution)
                {
                    foreach (DistributionSettingsValue.OutputCondition condition in value.OutputConditionList)
                    {
                        foreach (string item in condition.sValueList)
                        {
                            if (!listBox_Items.Items.Contains(item))
                                listBox_Items.Items.Add(item);
                        }
                    }
                }
            }
        }

        private bool HasItems
        {
            // Types 0 and 1 take items; types 2 and 3 do not.
            get { return WorkflowControlType.SelectedIndex <= 1; }
        }

        /// <summary>Keeps the page while the title, or the items of a selection, are missing.</summary>
        private SubWizardIndex WorkflowControlWizardPage_SubWizardNext(object sender, WizardPageEventArgs e)
        {
            // A blank title blocks the page, and so does type 0 or 1 with no items. The
            // instruction may stay empty.
            if (textBox_Title.Text.Trim().Length == 0 || (HasItems && listBox_Items.Items.Count == 0))
            {
                MessageBox.Show(this, MainList.resmgr.GetString("VALUE_CANNOTBE_EMPTY"), MainList.resmgr.GetString("IDS_WORKFLOW_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                // Both paths return WorkflowSetup; only e.Cancel decides whether the page stays
                // open.
                return SubWizardIndex.WorkflowSetup;
            }
            m_workflowControls.ControlCategoryIndex = WorkflowControlType.SelectedIndex;
            m_workflowControls.ControlType = WorkflowControlType.Text;
            m_workflowControls.ControlTitle = textBox_Title.Text.Trim();
            m_workflowControls.ControlInstruction = textBox_Instruction.Text.Trim();
            // A fresh list on each pass, so items from an earlier Next don't pile up, and types 2
            // and 3 end with an empty list.
            m_workflowControls.ItemList = new List<string>();
            if (HasItems)
            {
                foreach (string item in listBox_Items.Items)
                    m_workflowControls.ItemList.Add(item);
            }
            return SubWizardIndex.WorkflowSetup;
        }

        private void button_AddItem_Click(object sender, System.EventArgs e)
        {
            List<string> items = new List<string>();
            // InputDlg is handed a copy of the current items rather than the ListBox collection
            // itself.
            foreach (string item in listBox_Items.Items)
                items.Add(item);
            using (InputDlg dialog = new InputDlg(items))
            {
                dialog.DialogTitle = MainList.resmgr.GetString("IDS_CONTROL_ITEMS");
                dialog.DialogLabel = MainList.resmgr.GetString("IDS_CONTROL_ITEMS");
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    listBox_Items.Items.Add(dialog.InputValue);
            }
        }

        /// <summary>
        /// The four type names come from resource ids with suffixes 0 to 3. Their order must match
        /// the indexes HasItems tests. Delete removes only the selected item and does nothing when
        /// none is selected.
        /// </summary>
        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), MainList.resmgr.GetString("IDS_CONTROL_TYPE"), 12, 14, 150, 18);
            WorkflowControlType = DialogLayout.Add(this, new ComboBox(), "", 170, 11, 250, 21);
            WorkflowControlType.Name = "WorkflowControlType";
            WorkflowControlType.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < 4; i++)
                WorkflowControlType.Items.Add(MainList.resmgr.GetString("IDS_CONTROL_TYPE_" + i));
            WorkflowControlType.SelectedIndexChanged += delegate { listBox_Items.Parent.Enabled = HasItems; };
            DialogLayout.Add(this, new Label(), MainList.resmgr.GetString("IDS_CONTROL_TITLE"), 12, 44, 150, 18);
            textBox_Title = DialogLayout.Add(this, new TextBox(), "", 170, 41, 250, 20);
            textBox_Title.Name = "textBox_Title";
            DialogLayout.Add(this, new Label(), MainList.resmgr.GetString("IDS_CONTROL_INSTRUCTION"), 12, 74, 150, 18);
            textBox_Instruction = DialogLayout.Add(this, new TextBox(), "", 170, 71, 370, 20);
            textBox_Instruction.Name = "textBox_Instruction";
            GroupBox groupBox_Items = DialogLayout.Add(this, new GroupBox(), MainList.resmgr.GetString("IDS_CONTROL_ITEMS"), 12, 104, 528, 180);
            listBox_Items = DialogLayout.Add(groupBox_Items, new ListBox(), "", 10, 22, 400, 148);
            listBox_Items.Name = "listBox_Items";
            Button button_AddItem = DialogLayout.Add(groupBox_Items, new Button(), MainList.resmgr.GetString("IDS_ADD"), 420, 22, 98, 23);
            button_AddItem.Name = "button_AddItem";
            button_AddItem.Click += new System.EventHandler(button_AddItem_Click);
            DialogLayout.Add(groupBox_Items, new Button(), MainList.resmgr.GetString("IDS_DELETE"), 420, 51, 98, 23).Click += delegate
            {
                if (listBox_Items.SelectedIndex >= 0)
                    listBox_Items.Items.RemoveAt(listBox_Items.SelectedIndex);
            };
            this.Name = "WorkflowControlWizardPage";
            this.Size = new System.Drawing.Size(560, 345);
            this.SubWizardNext += new WizardPageEventHandler(WorkflowControlWizardPage_SubWizardNext);
        }
    }
}
