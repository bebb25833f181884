/*
 * Edits the distribution destinations and their matching rules. The constructor flattens the
 * output conditions of every stored setting into one list, conditions, whose indexes match
 * listBox_Destinations one to one. Every add and delete changes both at the same index, and
 * Selected depends on this. After each change, ShowCondition rebuilds the value and file name
 * lists from the selected condition. Save wraps every condition into a single
 * DistributionSettingsValue and stores it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using SELLELOR.Applications.MainDialog.Application;
using SELLELOR.Data.EnvironmentData.ValueObject;
using DistributionStore = SELLELOR.Data.EnvironmentData.DistributionSettings;

namespace SELLELOR.Applications.DistributionSettings.GUI
{
    /// <summary>
    /// The distribution settings: the destination folders received files are passed on to, each
    /// with the values and the file names that send a file there. OK saves them all as one
    /// distribution setting.
    /// </summary>
    public class DistributionSettingsDlg : Form
    {
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Invariant: conditions[i] is the destination shown at index i of listBox_Destinations.
        /// </summary>
        private List<DistributionSettingsValue.OutputCondition> conditions = new List<DistributionSettingsValue.OutputCondition>();

        private ListBox listBox_Destinations;
        private TextBox textBox_Destination;
        private ListBox listBox_Values;
        private ListBox listBox_FileNames;
        private GroupBox groupBox_Condition;

        public DistributionSettingsDlg()
        {
            InitializeComponent();
            List<DistributionSettingsValue> stored = new DistributionStore().GetDistributionSettingsList();
            if (stored != null)
            {
                foreach (DistributionSettingsValue value in stored)
                    conditions.AddRange(value.OutputConditionList);
            }
            // Added in the same order as conditions, so the indexes line up.
            foreach (DistributionSettingsValue.OutputCondition condition in conditions)
                listBox_Destinations.Items.Add(condition.sDestination);
            ShowCondition();
        }

        private DistributionSettingsValue.OutputCondition Selected
        {
            // Null when nothing is selected. The item buttons sit inside groupBox_Condition, which
            // ShowCondition disables in that case.
            get { return listBox_Destinations.SelectedIndex < 0 ? null : conditions[listBox_Destinations.SelectedIndex]; }
        }

        private void ShowCondition()
        {
            groupBox_Condition.Enabled = Selected != null;
            listBox_Values.Items.Clear();
            listBox_FileNames.Items.Clear();
            if (Selected != null)
            {
                // The list boxes get copies through ToArray, so the condition's own lists change
                // only through EditItem and DeleteItem.
                listBox_Values.Items.AddRange(Selected.sValueList.ToArray());
                listBox_FileNames.Items.AddRange(Selected.sFileNameList.ToArray());
            }
        }

        /// <summary>
        /// A destination is a folder of this PC that is no receiving, error or deleted-files
        /// folder and no other destination.
        /// </summary>
        private void button_Add_Click(object sender, EventArgs e)
        {
            string path = textBox_Destination.Text.Trim();
            // For example, a path already used as a receiving, error or deleted-files folder, by
            // unsaved settings of another page, or as another destination is refused. The message
            // uses the resource id that FolderRules.Check returns.
            List<string> used = FolderRules.UsedFolders(FolderRules.Use.Receiving | FolderRules.Use.Error | FolderRules.Use.Deleted);
            used.AddRange(OtherUsedFolders);
            used.AddRange(Destinations);
            string error = FolderRules.Check(path, true, used);
            if (error != null)
            {
                MessageBox.Show(this, resmgr.GetString(error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DistributionSettingsValue.OutputCondition condition = new DistributionSettingsValue.OutputCondition();
            condition.sDestination = path;
            // The condition is added before the list entry, so the SelectedIndexChanged raised by
            // selecting the new entry finds it at that index. Items.Add returns the new index, and
            // selecting it shows its empty value and file name lists.
            conditions.Add(condition);
            textBox_Destination.Text = "";
            listBox_Destinations.SelectedIndex = listBox_Destinations.Items.Add(path);
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            int index = listBox_Destinations.SelectedIndex;
            if (index < 0)
                return;
            // Removed from both lists at the same index. ShowCondition then brings the group into
            // line with whatever is selected afterwards.
            conditions.RemoveAt(index);
            listBox_Destinations.Items.RemoveAt(index);
            ShowCondition();
        }

        /// <summary>
        /// Adds a value or file name of the selected destination through InputDlg, or edits the
        /// one selected in list; InputDlg refuses one the destination has already.
        /// </summary>
        private void EditItem(ListBox list, bool add)
        {
            bool values = list == listBox_Values;
            // The condition's own list, changed in place. It also goes to InputDlg so the dialog
            // sees the existing entries.
            List<string> items = values ? Selected.sValueList : Selected.sFileNameList;
            int index = list.SelectedIndex;
            // Edit needs a selected entry; Add does not.
            if (!add && index < 0)
                return;
            using (InputDlg dialog = new InputDlg(items))
            {
                dialog.Mode = add ? InputDlg.mode.ADD_OPERATION : InputDlg.mode.EDIT_OPERATION;
                dialog.DialogTitle = resmgr.GetString(values ? (add ? "IDS_ADD_VALUE" : "IDS_EDIT_VALUE") : (add ? "IDS_ADD_FILENAME" : "IDS_EDIT_FILENAME"));
                dialog.DialogLabel = resmgr.GetString(values ? "IDS_VALUE" : "IDS_FILENAME");
                // In edit mode the dialog opens showing the current text.
                if (!add)
                    dialog.InputValue = items[index];
                // Cancel leaves the condition untouched.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (add)
                    items.Add(dialog.InputValue);
                else
                    items[index] = dialog.InputValue;
            }
            ShowCondition();
        }

        private void DeleteItem(ListBox list)
        {
            // With nothing selected, the list is only refreshed.
            if (list.SelectedIndex >= 0)
                (list == listBox_Values ? Selected.sValueList : Selected.sFileNameList).RemoveAt(list.SelectedIndex);
            ShowCondition();
        }

        /// <summary>Folders that settings not saved yet use (the setup wizard's other pages).</summary>
        internal List<string> OtherUsedFolders = new List<string>();

        internal List<string> Destinations
        {
            // Builds a new list of paths in display order on each read; changing it does not
            // change conditions.
            get { return conditions.ConvertAll<string>(delegate(DistributionSettingsValue.OutputCondition c) { return c.sDestination; }); }
        }

        /// <summary>Stores the destinations; false, after a message, when the store refuses them.</summary>
        internal bool Save()
        {
            List<DistributionSettingsValue> list = new List<DistributionSettingsValue>();
            // With no destinations an empty list is stored, which removes every saved destination.
            if (conditions.Count > 0)
            {
                DistributionSettingsValue value = new DistributionSettingsValue();
                // The list is assigned by reference, not copied.
                value.OutputConditionList = conditions;
                list.Add(value);
            }
            if (new DistributionStore().SetDistributionSettingsList(list))
                return true;
            MessageBox.Show(this, resmgr.GetString("exc_cannot_access_data"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A failed save has already shown its message and keeps the dialog open.
            if (Save())
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Places a label, a list and Add, Edit and Delete buttons at offset x inside the condition
        /// group. The handlers capture this list, so each set of buttons acts only on its own list.
        /// </summary>
        private ListBox AddItemList(string labelId, string name, int x)
        {
            DialogLayout.Add(groupBox_Condition, new Label(), resmgr.GetString(labelId), x, 22, 250, 18);
            ListBox list = DialogLayout.Add(groupBox_Condition, new ListBox(), "", x, 42, 160, 108);
            list.Name = "listBox_" + name;
            Button add = DialogLayout.Add(groupBox_Condition, new Button(), resmgr.GetString("IDS_BUTTON_ADD"), x + 166, 42, 80, 23);
            add.Name = "button_Add" + name;
            add.Click += delegate { EditItem(list, true); };
            DialogLayout.Add(groupBox_Condition, new Button(), resmgr.GetString("IDS_BUTTON_EDIT"), x + 166, 71, 80, 23).Click += delegate { EditItem(list, false); };
            DialogLayout.Add(groupBox_Condition, new Button(), resmgr.GetString("IDS_DELETE"), x + 166, 100, 80, 23).Click += delegate { DeleteItem(list); };
            return list;
        }

        /// <summary>
        /// Destination text is limited to 260 characters. Browse keeps the typed text when
        /// BrowseFolder returns null.
        /// </summary>
        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_DESTINATION_FOLDERS"), 12, 9, 400, 18);
            listBox_Destinations = DialogLayout.Add(this, new ListBox(), "", 12, 29, 430, 108);
            listBox_Destinations.Name = "listBox_Destinations";
            listBox_Destinations.SelectedIndexChanged += delegate { ShowCondition(); };
            Button button_Delete = DialogLayout.Add(this, new Button(), resmgr.GetString("IDS_DELETE"), 448, 29, 100, 23);
            button_Delete.Click += new EventHandler(button_Delete_Click);
            textBox_Destination = DialogLayout.Add(this, new TextBox(), "", 12, 145, 324, 20);
            textBox_Destination.Name = "textBox_Destination";
            textBox_Destination.MaxLength = 260;
            DialogLayout.Add(this, new Button(), resmgr.GetString("IDS_BUTTON_BROWSE"), 342, 143, 100, 23).Click += delegate { textBox_Destination.Text = DialogLayout.BrowseFolder(this, textBox_Destination.Text) ?? textBox_Destination.Text; };
            Button button_Add = DialogLayout.Add(this, new Button(), resmgr.GetString("IDS_ADD"), 448, 143, 100, 23);
            button_Add.Name = "button_Add";
            button_Add.Click += new EventHandler(button_Add_Click);

            groupBox_Condition = DialogLayout.Add(this, new GroupBox(), resmgr.GetString("IDS_DISTRIBUTION_CONDITION"), 12, 178, 536, 160);
            listBox_Values = AddItemList("IDS_VALUES", "Values", 10);
            listBox_FileNames = AddItemList("IDS_FILENAMES", "FileNames", 276);

            DialogLayout.Dialog(this, resmgr.GetString("IDS_DISTRIBUTION_SETTINGS_TITLE"), 560, 385, new EventHandler(buttonOk_Click));
        }
    }
}
