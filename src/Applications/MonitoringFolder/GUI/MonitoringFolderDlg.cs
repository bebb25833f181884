/*
 * Lists the stored receiving folders and lets the user add or remove one. LoadFolders reads the
 * stored list into the folders field and redraws the list view; every add or remove first works on
 * the share through FolderOperatorController, then writes the stored settings, then reloads. The
 * users field holds the accounts for the folder being entered, kept in step with listBox_Users by
 * EditUser and the delete handler. Adding runs CheckFolder, then shares the folder or extends its
 * existing share, and stores it only when that step succeeds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using log4net;

using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using SELLELOR.Data.FolderOperator;

namespace SELLELOR.Applications.MonitoringFolder.GUI
{
    /// <summary>
    /// The receiving (monitored) folders: each one a folder of this PC shared for the devices to
    /// scan into. Add shares a new folder for its users and stores it; Remove stores it no more
    /// and stops its share. Both take effect at once.
    /// </summary>
    public class MonitoringFolderDlg : Form
    {
        /// <summary>
        /// Public because UserDlg also reads its labels and messages from this resource manager.
        /// </summary>
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
        private static ILog logger = LogManager.GetLogger("SELLELOR.log");

        /// <summary>
        /// The file types a new folder picks up, as the setup wizard sets them.
        /// </summary>
        private static readonly string[] DEFAULT_FILTER = { "pdf", "tiff", "tif", "jpeg", "jpg", "xps" };

        /// <summary>
        /// The list last read by LoadFolders, in the same order as the rows of listView_Folders,
        /// which button_Delete_Click relies on to map a selected row to its folder.
        /// </summary>
        private List<MonitoringFolderValue> folders = new List<MonitoringFolderValue>();
        /// <summary>
        /// Accounts for the folder being entered, in the same order as the items of listBox_Users;
        /// both are changed together so an index into one is valid for the other.
        /// </summary>
        private List<MonitoringFolderValue.UserNameParam> users = new List<MonitoringFolderValue.UserNameParam>();

        private ListView listView_Folders;
        private TextBox textBox_FolderPath;
        private TextBox textBox_ShareName;
        private ListBox listBox_Users;
        private Button button_User_Apply;
        private Button button_User_Delete;
        private Button button_Delete;

        public MonitoringFolderDlg()
        {
            InitializeComponent();
            LoadFolders();
        }

        private void LoadFolders()
        {
            // A null list from settings counts as no folders, so the loop here and the Exists
            // checks in button_Add_Click and CheckFolder never meet null.
            folders = new MonitoringFolderSettings().GetMonitoringFolderList() ?? new List<MonitoringFolderValue>();
            listView_Folders.Items.Clear();
            foreach (MonitoringFolderValue folder in folders)
            {
                List<string> names = folder.UserName.ConvertAll<string>(UserText);
                listView_Folders.Items.Add(new ListViewItem(new string[] { folder.FolderPath, folder.ShareName, string.Join(", ", names.ToArray()) }));
            }
            // Clearing the items drops the selection, so Delete stays off until a row is picked
            // again.
            button_Delete.Enabled = false;
        }

        /// <summary>
        /// "user (MACHINE\user)" for an account of this PC, "user (user@DOMAIN)" otherwise, as the
        /// setup wizard lists them.
        /// </summary>
        private static string UserText(MonitoringFolderValue.UserNameParam user)
        {
            // An empty domain is how EditUser stores an account of this PC; for example user
            // "scan" with domain "" on machine PC01 shows as "scan (PC01\scan)", and with domain
            // "CORP" as "scan (scan@CORP)".
            if (user.sDomainName.Length == 0)
                return user.sUserName + " (" + Environment.MachineName + @"\" + user.sUserName + ")";
            return user.sUserName + " (" + user.sUserName + "@" + user.sDomainName + ")";
        }

        private void ShowMessage(string id, MessageBoxIcon icon)
        {
            MessageBox.Show(this, resmgr.GetString(id), this.Text, MessageBoxButtons.OK, icon);
        }

        private void button_browse_Click(object sender, EventArgs e)
        {
            string path = DialogLayout.BrowseFolder(this, textBox_FolderPath.Text);
            // Null means the browse was cancelled, and both text boxes keep their text.
            if (path == null)
                return;
            textBox_FolderPath.Text = path;
            // A shared folder keeps its share name; any other is named after itself.
            textBox_ShareName.Text = new FolderOperatorController().GetShareName(path) ?? System.IO.Path.GetFileName(path);
        }

        private void button_User_New_Click(object sender, EventArgs e)
        {
            EditUser(-1);
        }

        private void button_User_Apply_Click(object sender, EventArgs e)
        {
            EditUser(listBox_Users.SelectedIndex);
        }

        /// <summary>
        /// Adds an account (index -1) or replaces the one at index with what UserDlg gives. An
        /// account already listed is not added again.
        /// </summary>
        private void EditUser(int index)
        {
            // Names and domains in the same order as users, handed to UserDlg.
            List<string> names = users.ConvertAll<string>(delegate(MonitoringFolderValue.UserNameParam u) { return u.sUserName; });
            List<string> domains = users.ConvertAll<string>(delegate(MonitoringFolderValue.UserNameParam u) { return u.sDomainName; });
            using (UserDlg dialog = new UserDlg(names, domains))
            {
                dialog.Mode = index < 0 ? UserDlg.mode.addMode : UserDlg.mode.editMode;
                dialog.DialogTitle = resmgr.GetString(index < 0 ? "ADD_USER_TITLE" : "EDIT_USER_TITLE");
                if (index >= 0)
                {
                    dialog.Username = users[index].sUserName;
                    dialog.Domain = users[index].sDomainName;
                }
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                MonitoringFolderValue.UserNameParam user = new MonitoringFolderValue.UserNameParam();
                user.sUserName = dialog.Username;
                // An account of this PC is stored with an empty domain.
                user.sDomainName = dialog.Domain.ToUpper() == Environment.MachineName.ToUpper() ? "" : dialog.Domain;
                // IndexOf compares with the Equals of UserNameParam, so this finds an already
                // listed entry equal to the new account.
                int same = users.IndexOf(user);
                // Editing entry 2 into the account held at entry 0 gives same = 0 and is refused;
                // saving entry 2 unchanged gives same = 2 and passes.
                if (same >= 0 && same != index)
                {
                    ShowMessage("exc_list_overwrite_combination", MessageBoxIcon.Exclamation);
                    return;
                }
                // The list and the list box are changed together so that their indices stay
                // aligned.
                if (index < 0)
                {
                    users.Add(user);
                    listBox_Users.Items.Add(UserText(user));
                }
                else
                {
                    users[index] = user;
                    listBox_Users.Items[index] = UserText(user);
                }
            }
        }

        private void button_User_Delete_Click(object sender, EventArgs e)
        {
            int index = listBox_Users.SelectedIndex;
            // -1 means no account is selected, so there is nothing to remove.
            if (index < 0)
                return;
            users.RemoveAt(index);
            listBox_Users.Items.RemoveAt(index);
        }

        private void listBox_Users_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete work on the selected account, so they are enabled only while one is
            // selected.
            button_User_Apply.Enabled = button_User_Delete.Enabled = listBox_Users.SelectedIndex >= 0;
        }

        private void listView_Folders_SelectedIndexChanged(object sender, EventArgs e)
        {
            button_Delete.Enabled = listView_Folders.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Refuses the folder as the setup wizard's receiving page does, then shares it (or, when
        /// it is shared already, allows the users on its share) and stores it.
        /// </summary>
        private void button_Add_Click(object sender, EventArgs e)
        {
            string path = textBox_FolderPath.Text.Trim();
            string shareName = textBox_ShareName.Text.Trim();
            FolderOperatorController folderOperator = new FolderOperatorController();
            // Null when the path is not shared yet; otherwise its current share name. This value
            // steers both the rules in CheckFolder and whether the folder is newly shared or its
            // share is given the users.
            string actualShareName = folderOperator.GetShareName(path);

            string error = CheckFolder(path, shareName, actualShareName, folderOperator);
            if (error != null)
            {
                ShowMessage(error, MessageBoxIcon.Exclamation);
                return;
            }

            MonitoringFolderValue value = new MonitoringFolderValue();
            // The lowest free ID.
            int id = 1;
            // With stored IDs 1, 2 and 4 this ends at 3; with no folders it stays 1.
            while (folders.Exists(delegate(MonitoringFolderValue f) { return f.FolderID == id; }))
                id++;
            value.FolderID = id;
            value.FolderPath = path;
            // A folder that is shared already keeps the share name it has, in that name's own
            // case.
            value.ShareName = actualShareName ?? shareName;
            // A share name ending in "$" marks the folder as hidden.
            value.HidenFolder = shareName.EndsWith("$");
            value.DisplayPopup = true;
            // Fixed defaults for a new folder: popup shown, an interval of 60 and the
            // DEFAULT_FILTER file types.
            value.IntervalValue = 60;
            value.FilterInfo = new MonitoringFolderValue.FilterParam();
            value.FilterInfo.filterType = MonitoringFolderValue.FilterType.OTHERFILTER;
            value.FilterInfo.sFilterList = new List<string>(DEFAULT_FILTER);
            // A copy, so clearing users after the add leaves the stored folder's accounts intact.
            value.UserName = new List<MonitoringFolderValue.UserNameParam>(users);

            // Nonzero is a failure, and then nothing is stored.
            int result = actualShareName == null ? folderOperator.SetShareFolder(value) : folderOperator.AddFolderUserData(value);
            if (result != 0)
            {
                logger.Error("MonitoringFolderDlg : button_Add_Click() share result = " + result);
                ShowMessage("exc_set_share_folder", MessageBoxIcon.Error);
                return;
            }
            if (!new MonitoringFolderSettings().AddMonitoringFolder(value))
            {
                ShowMessage("exc_cannot_access_data", MessageBoxIcon.Error);
                return;
            }
            // Empties the entry for the next folder, then reloads from storage so the list shows
            // what was saved.
            textBox_FolderPath.Text = textBox_ShareName.Text = "";
            users.Clear();
            listBox_Users.Items.Clear();
            LoadFolders();
        }

        /// <summary>
        /// The id of the message for the first rule the new folder breaks; null when it keeps
        /// them all. A folder already shared keeps its share name; any other takes a share name
        /// that no share has yet.
        /// </summary>
        private string CheckFolder(string path, string shareName, string actualShareName, FolderOperatorController folderOperator)
        {
            // The second argument true makes the path required, and the path may not be any folder
            // already used for receiving, distribution, errors or deleted files.
            string error = FolderRules.Check(path, true, FolderRules.UsedFolders(FolderRules.Use.Receiving | FolderRules.Use.Distribution | FolderRules.Use.Error | FolderRules.Use.Deleted));
            if (error != null)
                return error;
            // Both a share name and at least one account are needed.
            if (shareName.Length == 0 || users.Count == 0)
                return "exc_required_item";
            // Compared without case against the stored folders, so "Scan" and "SCAN" clash.
            if (folders.Exists(delegate(MonitoringFolderValue f) { return f.ShareName.ToUpper() == shareName.ToUpper(); }))
                return "IDS_SHARENAME_DUPLICATION";
            // A new share needs a name that FolderOperatorController does not report as taken.
            if (actualShareName == null && folderOperator.CheckDuplicateKey("Name", shareName))
                return "exc_set_share_name";
            // A folder that is shared already must be entered under its current share name, in any
            // case.
            if (actualShareName != null && actualShareName.ToUpper() != shareName.ToUpper())
                return "exc_set_share_folder";
            return null;
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            if (listView_Folders.SelectedIndices.Count == 0)
                return;
            // MultiSelect is off, so the first selected index is the only one.
            MonitoringFolderValue value = folders[listView_Folders.SelectedIndices[0]];
            FolderOperatorController folderOperator = new FolderOperatorController();
            // The share is stopped only while one by this name still exists. A share already gone
            // leads straight to removing the stored entry, and a failed stop keeps the entry
            // stored.
            if (folderOperator.CheckDuplicateKey("Name", value.ShareName) && folderOperator.DeleteShareFolder(value) != 0)
            {
                ShowMessage("exc_set_share_folder", MessageBoxIcon.Error);
                return;
            }
            if (!new MonitoringFolderSettings().DeleteMonitoringFolder(value))
                ShowMessage("exc_cannot_access_data", MessageBoxIcon.Error);
            // Reloads even when the settings write failed, so the list shows what storage holds.
            LoadFolders();
        }

        /// <summary>
        /// Lays out the folder list with its Delete button above the new-folder group, wiring each
        /// button to its handler; Edit and Delete for accounts start disabled until an account is
        /// selected, and the path and share-name boxes are capped at 260 and 80 characters.
        /// </summary>
        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_RECEIVING_FOLDERS"), 12, 9, 300, 18);
            listView_Folders = DialogLayout.Add(this, new ListView(), "", 12, 29, 536, 130);
            listView_Folders.Name = "listView_Folders";
            listView_Folders.View = View.Details;
            listView_Folders.FullRowSelect = true;
            listView_Folders.HideSelection = false;
            listView_Folders.MultiSelect = false;
            listView_Folders.Columns.Add(resmgr.GetString("IDS_COLUMN_FOLDER"), 230);
            listView_Folders.Columns.Add(resmgr.GetString("IDS_COLUMN_SHARE_NAME"), 110);
            listView_Folders.Columns.Add(resmgr.GetString("IDS_COLUMN_USERS"), 190);
            listView_Folders.SelectedIndexChanged += new EventHandler(listView_Folders_SelectedIndexChanged);
            button_Delete = DialogLayout.Add(this, new Button(), resmgr.GetString("IDS_DELETE"), 448, 165, 100, 23);
            button_Delete.Name = "button_Delete";
            button_Delete.Click += new EventHandler(button_Delete_Click);

            GroupBox group = DialogLayout.Add(this, new GroupBox(), resmgr.GetString("IDS_NEW_RECEIVING_FOLDER"), 12, 196, 536, 190);
            DialogLayout.Add(group, new Label(), resmgr.GetString("IDS_FOLDER_PATH"), 10, 25, 90, 18);
            textBox_FolderPath = DialogLayout.Add(group, new TextBox(), "", 105, 22, 318, 20);
            textBox_FolderPath.Name = "textBox_FolderPath";
            textBox_FolderPath.MaxLength = 260;
            Button button_browse = DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_BUTTON_BROWSE"), 430, 20, 95, 23);
            button_browse.Click += new EventHandler(button_browse_Click);
            DialogLayout.Add(group, new Label(), resmgr.GetString("IDS_SHARE_NAME"), 10, 53, 90, 18);
            textBox_ShareName = DialogLayout.Add(group, new TextBox(), "", 105, 50, 200, 20);
            textBox_ShareName.Name = "textBox_ShareName";
            textBox_ShareName.MaxLength = 80;
            DialogLayout.Add(group, new Label(), resmgr.GetString("IDS_SHARE_USERS"), 10, 81, 90, 18);
            listBox_Users = DialogLayout.Add(group, new ListBox(), "", 105, 78, 318, 82);
            listBox_Users.Name = "listBox_Users";
            listBox_Users.SelectedIndexChanged += new EventHandler(listBox_Users_SelectedIndexChanged);
            Button button_User_New = DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_BUTTON_ADD"), 430, 78, 95, 23);
            button_User_New.Name = "button_User_New";
            button_User_New.Click += new EventHandler(button_User_New_Click);
            button_User_Apply = DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_BUTTON_EDIT"), 430, 107, 95, 23);
            button_User_Apply.Enabled = false;
            button_User_Apply.Click += new EventHandler(button_User_Apply_Click);
            button_User_Delete = DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_DELETE"), 430, 136, 95, 23);
            button_User_Delete.Enabled = false;
            button_User_Delete.Click += new EventHandler(button_User_Delete_Click);
            Button button_Add = DialogLayout.Add(group, new Button(), resmgr.GetString("IDS_ADD_FOLDER"), 105, 162, 120, 23);
            button_Add.Name = "button_Add";
            button_Add.Click += new EventHandler(button_Add_Click);

            DialogLayout.Dialog(this, resmgr.GetString("IDS_MONITORING_FOLDER_TITLE"), 560, 430, resmgr.GetString("IDS_CLOSE"));
        }
    }
}
