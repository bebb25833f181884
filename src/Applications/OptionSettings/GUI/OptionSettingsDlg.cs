/*
 * Loads the stored error-folder and recycle-bin settings into the form when it is built, and on OK
 * checks both paths with FolderRules before writing both back. The error folder is checked first
 * and then added to the used folders, so the deleted-files folder is checked against the receiving
 * and distribution folders and the error folder. Any failed check or save shows its message and
 * keeps the form open.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Applications.OptionSettings.GUI
{
    /// <summary>
    /// The preferences: the error folder, which files that could not be distributed go to, and
    /// the deleted-files folder, with whether deleted files are kept there and whether its size is
    /// capped. OK checks both folders as the setup wizard's page for them does, then saves them.
    /// </summary>
    public class OptionSettingsDlg : Form
    {
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());

        private TextBox textBox_ErrorFolder;
        private TextBox textBox_BinFolder;
        private CheckBox checkBox_KeepDeleted;
        private CheckBox checkBox_Capacity;
        private NumericUpDown numericUpDown_CapacitySize;

        public OptionSettingsDlg()
        {
            InitializeComponent();
            ErrorFolderSettingValue error = new ErrorFolderSettings().GetErrorFolderSettings();
            RecycleBinValue bin = new RecycleBinSettings().GetRecycleBinSettings();
            if (error != null)
                textBox_ErrorFolder.Text = error.ErrorFolderPath;
            // Without a stored setting: keep deleted files, no cap, a size of 10, as in the wizard.
            checkBox_KeepDeleted.Checked = bin == null || bin.KeepDeletedFile;
            checkBox_Capacity.Checked = bin != null && bin.Capacity;
            // InitializeComponent runs first and sets the range to 1 through 100000, so the
            // default 10 and any stored size must fall inside it, since NumericUpDown rejects a
            // value outside its range.
            numericUpDown_CapacitySize.Value = bin == null ? 10 : bin.CapacitySize;
            if (bin != null)
                textBox_BinFolder.Text = bin.FolderPath;
        }

        private void Browse(TextBox textBox)
        {
            // A cancelled browse gives null, and the box keeps its text.
            textBox.Text = DialogLayout.BrowseFolder(this, textBox.Text) ?? textBox.Text;
        }

        /// <summary>
        /// The error folder is required; the deleted-files folder may stay empty. Neither may be a
        /// receiving folder or a distribution destination, nor may they be the same folder.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            string errorFolder = textBox_ErrorFolder.Text.Trim();
            string binFolder = textBox_BinFolder.Text.Trim();
            List<string> used = FolderRules.UsedFolders(FolderRules.Use.Receiving | FolderRules.Use.Distribution);
            string error = FolderRules.Check(errorFolder, true, used);
            if (error == null)
            {
                // Adding the error folder keeps the deleted-files folder from being the same
                // folder.
                used.Add(errorFolder);
                // false lets the deleted-files folder stay empty.
                error = FolderRules.Check(binFolder, false, used);
            }
            if (error == null)
            {
                ErrorFolderSettingValue errorValue = new ErrorFolderSettingValue();
                errorValue.ErrorFolderPath = errorFolder;
                RecycleBinValue binValue = new RecycleBinValue();
                binValue.FolderPath = binFolder;
                binValue.KeepDeletedFile = checkBox_KeepDeleted.Checked;
                binValue.Capacity = checkBox_Capacity.Checked;
                binValue.CapacitySize = (int)numericUpDown_CapacitySize.Value;
                // The error folder is written first; if that write fails, || skips the recycle-bin
                // write, and if only the second fails, the error folder stays saved.
                if (!new ErrorFolderSettings().SetErrorFolderSettings(errorValue) || !new RecycleBinSettings().SetRecycleBinSettings(binValue))
                    error = "exc_cannot_access_data";
            }
            if (error != null)
            {
                MessageBox.Show(this, resmgr.GetString(error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // Reached only when both checks passed and both settings were saved.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Sets the size box's range before the constructor assigns its value and starts the box
        /// disabled. The capacity check box enables it, and its CheckedChanged handler also fires
        /// when the constructor turns on a stored cap, so the box matches the loaded setting.
        /// </summary>
        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_ERROR_FOLDER"), 12, 12, 400, 18);
            textBox_ErrorFolder = DialogLayout.Add(this, new TextBox(), "", 12, 32, 350, 20);
            textBox_ErrorFolder.Name = "textBox_ErrorFolder";
            textBox_ErrorFolder.MaxLength = 260;
            DialogLayout.Add(this, new Button(), resmgr.GetString("IDS_BUTTON_BROWSE"), 368, 30, 100, 23).Click += delegate { Browse(textBox_ErrorFolder); };

            GroupBox group = DialogLayout.Add(this, new GroupBox(), resmgr.GetString("IDS_DELETED_FOLDER_GROUP"), 12, 66, 456, 136);
            DialogLayout.Add(group, new Label(), resmgr.GetString("IDS_DELETED_FOLDER"), 10, 22, 400, 18);
            textBox_BinFolder = DialogLayout.Add(group, new TextBox(), "", 10, 42, 330, 20);
            textBox_BinFolder.Name = "textBox_BinFolder";
            textBox_BinFolder.MaxLength = 260;
            DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_BUTTON_BROWSE"), 346, 40, 100, 23).Click += delegate { Browse(textBox_BinFolder); };
            checkBox_KeepDeleted = DialogLayout.Add(group, new CheckBox(), resmgr.GetString("IDS_KEEP_DELETED"), 10, 72, 400, 22);
            checkBox_KeepDeleted.Name = "checkBox_KeepDeleted";
            checkBox_Capacity = DialogLayout.Add(group, new CheckBox(), resmgr.GetString("IDS_CAPACITY"), 10, 100, 260, 22);
            checkBox_Capacity.Name = "checkBox_Capacity";
            checkBox_Capacity.CheckedChanged += delegate { numericUpDown_CapacitySize.Enabled = checkBox_Capacity.Checked; };
            numericUpDown_CapacitySize = DialogLayout.Add(group, new NumericUpDown(), "", 276, 100, 80, 20);
            numericUpDown_CapacitySize.Name = "numericUpDown_CapacitySize";
            numericUpDown_CapacitySize.Minimum = 1;
            numericUpDown_CapacitySize.Maximum = 100000;
            numericUpDown_CapacitySize.Enabled = false;

            DialogLayout.Dialog(this, resmgr.GetString("IDS_OPTION_SETTINGS_TITLE"), 480, 249, new EventHandler(buttonOk_Click));
        }
    }
}
