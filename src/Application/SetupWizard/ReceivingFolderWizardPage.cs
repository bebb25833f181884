/*
 * Lets the user pick one receiving folder, give it a share name and list the users who may access
 * it, then validates these and stores them as a monitored folder with a matching network share. On
 * Load, LoadPage resets the page state. GetMonitoringFolderData then reads the stored folders and
 * drops any that are no longer shared. checkExistingReceiving shows the first remaining folder as
 * read-only, or else a default folder with the current user. listBox_Users rows are kept
 * index-aligned with m_lstUsers and m_lstDomains by every add, edit and delete. The public entry
 * points checkReceiving and SaveReceiving do not call each other; SaveReceiving repeats its own
 * checks before SetMonitoringFolderData creates or updates the share and the stored record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SELLELOR.Applications.MonitoringFolder.GUI;
using SELLELOR.Applications.MainDialog.GUI;
using SVCD = SELLELOR.Data.EnvironmentData.ValueObject;
using DSSA = SELLELOR.Data.EnvironmentData;
using FSO = SELLELOR.Data.FolderOperator;
using SFC = SELLELOR.Controller.SendFileController;
using System.Text;
using System.Text.RegularExpressions;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    public partial class ReceivingFolderWizardPage : SetUpWizardPage
    {
        #region メンバ変数

        /// <summary>
        /// Static, so it is shared by every instance of the page. LoadPage, the browse handler and
        /// the folder path TextChanged handler each set it to the current folder path text.
        /// </summary>
        public static string summary;

        /// <summary>
        /// A single static logger shared by every instance; the methods below log both progress and
        /// caught exceptions through it.
        /// </summary>
        internal static log4net.ILog logger = LogManager.GetLogger("SELLELOR.log");

        /// <summary>
        /// Static resource manager for this page's strings. The messages below mostly go through
        /// the managers of MonitoringFolderDlg and MainList instead.
        /// </summary>
        public static System.Resources.ResourceManager resmgr = new System.Resources.ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Static ID of the folder being edited or created. checkExistingReceiving copies it from
        /// the stored folder, and loadFolderId picks a free one. SetMonitoringFolderData writes it
        /// into the record and uses it to find the stored entry on update.
        /// </summary>
        public static int folderID;

        /// <summary>
        /// This constant and the five after it are the file extensions that SetMonitoringFolderData
        /// puts into the filter list of a newly created folder record.
        /// </summary>
        public static string DEFAULT_PDF = "pdf";

        public static string DEFAULT_TIFF = "tiff";

        public static string DEFAULT_TIF = "tif";

        public static string DEFAULT_JPEG = "jpeg";

        public static string DEFAULT_JPG = "jpg";

        public static string DEFAULT_XPS = "xps";

        /// <summary>
        /// Keys are stored folder IDs as strings, values are their paths. Only
        /// GetMonitoringFolderData writes it, and only for folders that are still shared.
        /// loadFolderId reads the keys to find a free ID.
        /// </summary>
        private Hashtable m_hashFolderIds = new Hashtable();

        /// <summary>
        /// User names, index-aligned with m_lstDomains and with the rows of listBox_Users. Every
        /// add, edit and delete changes all three at the same index, and the edit and delete
        /// handlers read the selected row's index into these lists.
        /// </summary>
        private List<string> m_lstUsers = new List<string>();

        /// <summary>
        /// Domain per user, at the same index as m_lstUsers. The local machine is stored as
        /// Environment.MachineName here, never as an empty string; SetMonitoringFolderData maps it
        /// back to "" when saving.
        /// </summary>
        private List<string> m_lstDomains = new List<string>();

        /// <summary>
        /// Paths of the stored folders that are still shared. checkFolderPath, checkShareName and
        /// SaveReceiving use membership here to tell an existing folder from a new one.
        /// </summary>
        private List<string> m_lstFolderPaths = new List<string>();

        /// <summary>
        /// Share names of the stored shared folders. checkShareName rejects a new folder whose
        /// share name is already in this list.
        /// </summary>
        private List<string> m_lstShareName = new List<string>();

        /// <summary>
        /// Stored folders that are still shared, with ShareName refreshed from the system. When it
        /// is not empty, the page edits its first entry instead of creating a folder.
        /// </summary>
        private List<SVCD::MonitoringFolderValue> m_monitoringFolder = new List<SVCD::MonitoringFolderValue>();

        /// <summary>
        /// This flag and the two after it are set by checkFolderPath, checkShareName and
        /// checkUserList. setNextAccess reads them to clear icons, and checkReceiving reads them
        /// for its result.
        /// </summary>
        private bool folderPathError;

        private bool userListError;

        private bool shareNameError;

        /// <summary>
        /// The user dialog last opened by the New or Edit handler. addUser and editUser read its
        /// Domain again, so they must run while this still refers to the dialog that produced their
        /// arguments.
        /// </summary>
        private UserDlg m_userDlg = null;

        /// <summary>
        /// Backing field for ShareName; it stays empty until SaveReceiving gets through all of its
        /// checks.
        /// </summary>
        private string sharename = string.Empty;

        #endregion

        #region プロパティ

        /// <summary>
        /// Share name of the folder as last saved. It is set only at the end of a SaveReceiving run
        /// that reached past every early return.
        /// </summary>
        public string ShareName
        {
            get
            {
                return sharename;
            }
            set
            {
                sharename = value;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReceivingFolderWizardPage()
        {
            // Must come first, because the two lines below replace a field that
            // InitializeComponent has already created.
            InitializeComponent();

            // Swaps the designer-created ErrorProvider for a CustomErrorProvider in the same
            // container. Every later SetError call on this page goes to the new instance.
            this.errorProvider1 = new CustomErrorProvider(this.components);
            // The new instance needs its own ContainerControl, since the designer set this
            // property only on the one it created.
            this.errorProvider1.ContainerControl = this;
        }

        #endregion

        #region イベントハンドラ

        #region 監視フォルダ設定

        /// <summary>
        /// 監視フォルダ設定のロード
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void ReceivingFolderWizardPage_Load(object sender, EventArgs e)
        {
            // All loading work is in the public LoadPage, so the page can be reloaded without
            // raising Load again.
            LoadPage();
        }

        /// <summary>
        /// 監視フォルダ設定のロード
        /// </summary>
        public void LoadPage()
        {
            // Fresh collections so that a repeat LoadPage does not append to lists from the
            // previous run. GetMonitoringFolderData only ever adds to them.
            m_hashFolderIds = new Hashtable();
            m_lstUsers = new List<string>();
            m_lstDomains = new List<string>();
            m_lstFolderPaths = new List<string>();
            m_lstShareName = new List<string>();
            m_monitoringFolder = new List<SELLELOR.Data.EnvironmentData.ValueObject.MonitoringFolderValue>();
            // Reads ParentForm, so the page must already sit in a form. If LoadPage is called
            // before that, this line throws NullReferenceException.
            this.errorProvider1.RightToLeft = this.ParentForm.RightToLeftLayout;

            //監視フォルダ設定ボタンの使用可/不可
            enableUserButtons();

            // Monitoring data 取得
            GetMonitoringFolderData();

            //コントロールの初期化
            m_lstDomains = new List<string>();
            // GetMonitoringFolderData has now filled m_monitoringFolder, the ID table and the path
            // and share name lists. checkExistingReceiving, called next, fills the user lists and
            // the text boxes from them.
            m_lstUsers = new List<string>();

            //受信可能フォルダリストの作成
            checkExistingReceiving();

            // checkExistingReceiving has just set the path text, so summary holds the path that is
            // shown, either the stored folder's or the default one.
            summary = textBox_FolderPath.Text;

            //シェアフォルダパスのチェック
            folderPathError = false;
            //ユーザーのチェック
            userListError = false;
            //シェアフォルダ名のチェック
            shareNameError = false;
        }

        #region 権限付与ユーザ

        /// <summary>
        /// 登録されているユーザーをリストに追加する
        /// </summary>
        /// <param name="userName">ユーザ名</param>
        /// <param name="domainName">ドメイン名</param>
        private void LoadUser(string userName, string domainName)
        {
            // Called only while showing stored or default users, so it does not check for
            // duplicate rows, unlike addUser.
            string sUserName;
            string sDomainName;
            string sShareUser;

            sUserName = userName;
            // Upper-casing makes a domain read from the share match Environment.MachineName in the
            // test below. It also means rows made here always show an upper-case domain.
            sDomainName = domainName.ToUpper();
            sShareUser = null;

            m_lstUsers.Add(sUserName);
            m_lstDomains.Add(sDomainName);

            // For user "taro" and domain "pc01" on machine "PC01", the row is "taro (PC01\taro)".
            // With domain "corp" the row is "taro (taro@CORP)".
            if (sDomainName.Equals(Environment.MachineName))
            {
                sShareUser = sUserName + " (" + sDomainName + @"\" + sUserName + ")";
                this.listBox_Users.Items.Add(sShareUser);
            }
            else
            {
                sShareUser = sUserName + " (" + sUserName + "@" + sDomainName + ")";
                this.listBox_Users.Items.Add(sShareUser);
                
            }
            // Clears the required-item icon that checkUserList sets on label11 when the list is
            // empty.
            this.errorProvider1.SetError(this.label11, "");
            
            // GetWizard casts ParentForm, so this needs the page to be inside a SetUpWizardDlg2.
            GetWizard().EnableNextButton(true);
        }

        /// <summary>
        /// フォルダダイアログの表示
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void button_browse_Click(object sender, EventArgs e)
        {
            // The dialog is disposed in the finally block, on success, on cancel and on a
            // PathTooLongException alike.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            try {
                dialog.Description = MonitoringFolderDlg.resmgr.GetString("IDS_SELECT_FOLDER");
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;

                // Starts the browser at the current path when there is one; an empty box leaves
                // the dialog at its MyComputer root.
                if (this.textBox_FolderPath.Text != "")
                {
                    dialog.SelectedPath = this.textBox_FolderPath.Text;
                }

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SFC::SendFileController sfc = new SFC::SendFileController();

                    // A path for which IsMapFolder is true is refused with the network-address
                    // message, and the path box is emptied.
                    if (sfc.IsMapFolder(dialog.SelectedPath.ToString()))
                    {
                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_enter_network_address"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.textBox_FolderPath.Text = "";
                        return;
                    }

                    // Setting Text raises textBox_FolderPath_TextChanged, which may already fill
                    // the share name. The two assignments below then set it again explicitly.
                    this.textBox_FolderPath.Text = dialog.SelectedPath.ToString();
                    this.textBox_FolderPath.Select();
                    // The share name defaults to the last path segment, so "C:\Data\Scan" gives
                    // "Scan". A drive root such as "D:\" gives an empty name, which leaves Next
                    // disabled.
                    this.textBox_ShareName.Text = Path.GetFileName(dialog.SelectedPath.ToString());

                    FSO::FolderOperatorController folderOperator = new FSO::FolderOperatorController();
                    if (folderOperator.IsShareFolder(this.textBox_FolderPath.Text))
                    {
                        // An already shared folder keeps its existing share name in place of the
                        // segment name.
                        this.textBox_ShareName.Text = folderOperator.GetShareName(this.textBox_FolderPath.Text);
                    }
                    summary = this.textBox_FolderPath.Text;
                }
            } catch (PathTooLongException ex) {
                // Only PathTooLongException is caught here. It is logged and shown with the parent
                // form's title.
                logger.Error("ReceivingFolderWizardPage : button_browse_Click ex = " + ex.Message);
                MessageBox.Show(this,
                    MainList.resmgr.GetString("exc_path_too_long"),
                    this.ParentForm.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            } finally {
                dialog.Dispose();
            }
        }

        /// <summary>
        /// ユーザー追加ボタン 
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void button_User_New_Click(object sender, EventArgs e)
        {
            // The dialog gets both lists; what it does with them is up to UserDlg.
            m_userDlg = new UserDlg(m_lstUsers, m_lstDomains);
            m_userDlg.Mode = UserDlg.mode.addMode;
            m_userDlg.DialogTitle = MonitoringFolderDlg.resmgr.GetString("ADD_USER_TITLE");

            if (m_userDlg.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog is read only on OK. Cancel leaves all three user collections
                // unchanged.
                addUser(m_userDlg.Username, m_userDlg.Domain);
            }
            m_userDlg.Dispose();
            // Runs whether or not a user was added, so the Next button always matches the current
            // list.
            checkRequiredValues();
        }

        /// <summary>
        /// ユーザーダイアログ結果を処理する
        /// </summary>
        /// <param name="sUser">ユーザ名</param>
        /// <param name="sDomain">ドメイン名</param>
        private void addUser(string sUser, string sDomain)
        {
            string sShareUser;
            bool bSameUser=false;

            sShareUser= null;

            // An empty domain from the dialog means the local machine, which is stored as
            // Environment.MachineName so that the lists never hold "".
            if (sDomain.Equals("") || sDomain.Equals(null))
            {
                sDomain = Environment.MachineName;
            }

            // This test reads the dialog's Domain again, not sDomain. "" from the dialog and the
            // machine name both give the backslash form, for example "taro (PC01\taro)"; "corp"
            // gives "taro (taro@corp)".
            if (m_userDlg.Domain.Equals("") || m_userDlg.Domain.Equals(null)
        || m_userDlg.Domain.Equals(Environment.MachineName))
            {
                sShareUser = sUser + " (" + sDomain + @"\" + sUser + ")";
                // Contains compares exact strings, so "corp" and "CORP" give two different rows
                // and both can be added.
                if (this.listBox_Users.Items.Contains(sShareUser))
                    bSameUser = true;
            }
            else
            {
                sShareUser = sUser + " (" + sUser + "@" + sDomain + ")";
                if (this.listBox_Users.Items.Contains(sShareUser))
                    bSameUser = true;
            }
            // A row matching an existing entry is not added to the list box or the lists; the
            // user is warned instead.
            if(!bSameUser)
            {
                // Appends to all three collections in the same order, keeping row i of the list
                // box paired with index i of both lists.
                m_lstUsers.Add(sUser);
                m_lstDomains.Add(sDomain);
                this.listBox_Users.Items.Add(sShareUser);
            }
            else
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_list_overwrite_combination"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            // The list holds at least one row at this point, even after a duplicate, so the
            // user-list error is cleared in every case.
            this.errorProvider1.SetError(this.label11, "");
            this.userListError = false;
            setNextAccess();
        }

        /// <summary>
        /// ユーザー編集ボタン
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void button_User_Apply_Click(object sender, EventArgs e)
        {
            // The dialog again gets both lists, this time in edit mode with the selected user
            // filled in below.
            m_userDlg = new UserDlg(m_lstUsers, m_lstDomains);
            m_userDlg.Mode = UserDlg.mode.editMode;
            m_userDlg.DialogTitle = MonitoringFolderDlg.resmgr.GetString("EDIT_USER_TITLE");


            // Relies on a selected row, since SelectedIndex -1 would throw here.
            // enableUserButtons disables this button when nothing is selected.
            if (Environment.MachineName.Equals(m_lstDomains[this.listBox_Users.SelectedIndex]))
            {
                // The local machine is shown to the dialog as an empty domain. editUser maps an
                // empty result back to the machine name.
                m_userDlg.Domain = ""; //LDAP
            }
            else
            {
                m_userDlg.Domain = m_lstDomains[this.listBox_Users.SelectedIndex];
            }
            // Uses the same selected index as the domain lookup above, so name and domain come
            // from one row.
            m_userDlg.Username = m_lstUsers[this.listBox_Users.SelectedIndex];

            
            if (m_userDlg.ShowDialog(this) == DialogResult.OK)
            {

                // Nothing changes on cancel; only OK rewrites the selected row.
                editUser(m_userDlg.Username, m_userDlg.Domain);
            }
            m_userDlg.Dispose();
            checkRequiredValues();
        }

        /// <summary>
        /// ユーザーダイアログ結果を処理する
        /// </summary>
        /// <param name="sUser">ユーザ名</param>
        /// <param name="sDomain">ドメイン名</param>
        private void editUser(string sUser, string sDomain)
        {
            string sShareUser;

            sShareUser = null;

            if (sDomain.Equals("") || sDomain.Equals(null))
            {
                sDomain = Environment.MachineName;
            }

            // The dialog was opened for this selection and was modal, so the index still points at
            // the row being edited.
            int index = this.listBox_Users.SelectedIndex;

            // Replaces the entry at the same position in both lists, so the index alignment with
            // the list box is kept.
            this.m_lstUsers.RemoveAt(index);
            this.m_lstUsers.Insert(index, sUser);
            this.m_lstDomains.RemoveAt(index);
            this.m_lstDomains.Insert(index, sDomain);
            
            // Uses the dialog's Domain for the row format, as addUser does. An empty or machine
            // domain gives "name (MACHINE\name)", any other gives "name (name@domain)".
            if (m_userDlg.Domain.Equals("") || m_userDlg.Domain.Equals(null)
        || m_userDlg.Domain.Equals(Environment.MachineName))
            {
                sShareUser = sUser + " (" + sDomain + @"\" + sUser + ")";
            }
            else
            {
                sShareUser = sUser + " (" + sUser + "@" + sDomain + ")";
              
            }
            // The row is removed and inserted at the same index rather than changed in place.
            this.listBox_Users.Items.RemoveAt(index);
            this.listBox_Users.Items.Insert(index, sShareUser);

            // Selects the rewritten row. This raises SelectedIndexChanged, which runs
            // enableUserButtons through mouseDown_listBox_Users.
            this.listBox_Users.SelectedIndex = index;
        }

        /// <summary>
        /// ユーザー削除ボタン
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void button_User_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection the handler does nothing, so the context-menu path cannot
                // reach RemoveAt with index -1.
                if (this.listBox_Users.SelectedItems.Count > 0)
                {
                    // Both lists are trimmed before the list box row is removed, because that
                    // removal changes SelectedIndex. Swapping the order would make these lines use
                    // the wrong index.
                    this.m_lstUsers.RemoveAt(this.listBox_Users.SelectedIndex);
                    this.m_lstDomains.RemoveAt(this.listBox_Users.SelectedIndex);
                    // Items.Remove takes out the first row equal to the selected text.
                    this.listBox_Users.Items.Remove(this.listBox_Users.SelectedItem);

                    // The removal leaves nothing selected, so this disables Edit and Delete.
                    // Selecting row 0 below re-enables them through SelectedIndexChanged.
                    enableUserButtons();

                    // 一個以上項目が存在する場合は 先頭位置にフォーカスを設定
                    if (this.listBox_Users.Items.Count > 0)
                        this.listBox_Users.SelectedIndex = 0;
                    // Disables Next when the last user has just been removed.
                    checkRequiredValues();
                }
            }
            catch (Exception ex)
            {
                // Any failure while deleting is logged and shown with a generic message, and the
                // page stays open.
                logger.Error("button_User_Delete_Click(): ex.Message" + ex.Message);
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("IDS_INSTALL_REASON_UNKNOWN"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 編集・削除ボタンの使用可/不可
        /// </summary>
        private void enableUserButtons()
        {
            //削除ボタンの有効化 無効
            if (this.listBox_Users.Items.Count == 0 || this.listBox_Users.SelectedItems.Count <= 0)
            {
                // Edit and Delete both act on the selected row, so they are available only while
                // one is selected.
                this.button_User_Apply.Enabled = false;
                this.button_User_Delete.Enabled = false;
            }
            else
            {
                this.button_User_Apply.Enabled = true;
                this.button_User_Delete.Enabled = true;
            }
        }

        /// <summary>
        /// ユーザー名リストボックスの選択行変更
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void listBox_Users_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Button None routes the call into the non-right-click branch of
            // mouseDown_listBox_Users, which only refreshes the Edit and Delete buttons.
            MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
            mouseDown_listBox_Users(sender, me);
        }

        /// <summary>
        /// Setting mouse_down event of ListBox
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void mouseDown_listBox_Users(object sender, MouseEventArgs e)
        {
            // 右クリック以外の場合
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                // 削除ボタンの使用可/不可
                enableUserButtons();
            }
            else
            {
                // クリック位置の項目を選択する
                int selected = this.listBox_Users.IndexFromPoint(e.X, e.Y);
                // IndexFromPoint returns -1 when no row lies under the pointer, so a right-click
                // on empty space leaves the selection as it is.
                if (selected >= 0)
                {
                    // Selecting the row under the pointer raises SelectedIndexChanged, which
                    // enables Edit and Delete for that row.
                    this.listBox_Users.SetSelected(selected, true);
                }
            }
        }

        /// <summary>
        /// ユーザー削除ボタン
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same checks and effects as the Delete button, including the no-selection case.
            button_User_Delete_Click(sender, e);
        }

        #endregion

        #endregion

        #endregion

        #region メッソッド

        #region 共通メッソド

        /// <summary>
        /// 監視フォルダのIDを取得する
        /// </summary>
        private void loadFolderId()
        {
            // Picks the lowest ID from 1 to 10 that is not a key of m_hashFolderIds, where keys are
            // the ID as a string. Keys "1" and "2" give 3. With all ten taken, folderID keeps its
            // previous value.
            for (int ii = 1; ii <= 10; ii++)
            {
                // Keys come only from GetMonitoringFolderData. A stored folder that was dropped
                // there for no longer being shared leaves its ID free for reuse.
                if (!m_hashFolderIds.Contains(ii.ToString()))
                {
                    folderID = ii;
                    break;
                }
            }
        }

        /// <summary>
        /// ボタンコントロール
        /// </summary>
        /// <param name="value">使用可/不可</param>
        private void enableControls(bool value)
        {
            // Disabled when a stored folder is shown, so its path and share name cannot change;
            // only the user list stays editable.
            this.textBox_ShareName.Enabled = this.button_browse.Enabled = this.textBox_FolderPath.Enabled = value;
        }

        #region 連携フォルダの種類

        /// <summary>
        /// 監視フォルダリストの作成
        /// </summary>
        private void checkExistingReceiving()
        {
            // Clears the rows and both lists together so that they start aligned at zero entries.
            this.listBox_Users.Items.Clear();
            m_lstDomains = new List<string>();
            m_lstUsers = new List<string>();

            if (m_monitoringFolder.Count > 0)
            {
                FSO::FolderOperatorController folderOperator = new FSO::FolderOperatorController();
                List<SVCD::MonitoringFolderValue.UserNameParam> userLst = new List<SVCD::MonitoringFolderValue.UserNameParam>();
                // The break at the end of the body means only the first stored folder is ever
                // shown.
                foreach (SVCD::MonitoringFolderValue monitoringFolder in m_monitoringFolder)
                {
                    // The path is set before the share name because setting the path raises its
                    // TextChanged handler, which may rewrite the share name. The stored name
                    // written next is the one that stays.
                    this.textBox_FolderPath.Text = monitoringFolder.FolderPath;
                    this.textBox_ShareName.Text = monitoringFolder.ShareName;

                    // A null or empty user list from the share falls back to the current Windows
                    // user, so the list never starts empty.
                    userLst = folderOperator.GetFolderUserData(monitoringFolder.ShareName, false);
                    if (userLst != null)
                    {
                        if (userLst.Count > 0)
                        {
                            foreach (SVCD::MonitoringFolderValue.UserNameParam userItem in userLst)
                                LoadUser(userItem.sUserName, userItem.sDomainName);
                        }
                        else
                        {
                            LoadUser(Environment.UserName, Environment.UserDomainName);
                        }
                    }
                    else
                    {
                        LoadUser(Environment.UserName, Environment.UserDomainName);
                    }

                    // The stored folder's ID is used here; loadFolderId runs only for a new
                    // folder.
                    folderID = monitoringFolder.FolderID;
                    this.enableControls(false);
                    break;
                }
            }
            else
            {
                // Default folder: the Personal folder path followed by a resource string. It is
                // created if missing, so the checks in checkFolderPath find an existing directory.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + MainList.resmgr.GetString("IDS_DEFAULT_RECEIVING_FOLDER_PATH");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                // Raises the path TextChanged handler, which can set the share name from the
                // folder name. The next line then sets the resource default over it.
                this.textBox_FolderPath.Text = path;
                this.textBox_ShareName.Text = MainList.resmgr.GetString("IDS_DEFAULT_RECEIVING_NAME");

                FSO::FolderOperatorController folderOperator = new FSO::FolderOperatorController();
                if (folderOperator.IsShareFolder(this.textBox_FolderPath.Text))
                {
                    // An already shared default folder keeps its real share name, which also
                    // passes checkShareName for a shared folder.
                    this.textBox_ShareName.Text = folderOperator.GetShareName(this.textBox_FolderPath.Text);
                }
                else
                {
                    // An unshared default folder gets a share name that is not yet in use, made by
                    // checkDuplicateShareName.
                    checkDuplicateShareName();
                }

                // A new folder always starts with the current Windows user as its one permitted
                // user.
                LoadUser(Environment.UserName, Environment.UserDomainName);

                this.enableControls(true);

                // Picks the ID that SaveReceiving recomputes and SetMonitoringFolderData writes.
                loadFolderId();
            }

            // Tells any Changed subscribers which path is now shown, in both branches.
            OnChanged(EventArgs.Empty, textBox_FolderPath.Text);
        }

        /// <summary>
        /// 重複する共有名の修正
        /// </summary>
        private void checkDuplicateShareName()
        {
            // Leaves the name unchanged unless CheckDuplicateKey reports it as taken.
            bool duplicationStatus = true;
            string name = this.textBox_ShareName.Text;
            string character = "";
            int number = 0;
            string num = "0";

            FSO::FolderOperatorController fsOperator = new FSO::FolderOperatorController();
            if (fsOperator.CheckDuplicateKey("Name", this.textBox_ShareName.Text))
            {
                //数字＋文字列の場合
                for (int ii = 0; ii < name.Length; ii++)
                {
                    // Splits the name into its digits and its other characters. "Scan2" gives
                    // "Scan" and "02"; "A1B2" gives "AB" and "012".
                    if (Char.IsDigit(name[ii]))
                        num += name[ii].ToString();
                    else
                        character += name[ii].ToString();
                }
                // num starts as "0", so a name without digits parses to 0 rather than failing on
                // "". A digit run beyond int.MaxValue makes int.Parse throw OverflowException.
                number = int.Parse(num);
                ++number;
                // "Scan" becomes "Scan1", "Scan2" becomes "Scan3", and "A1B2" becomes "AB13".
                string shareName = character + number.ToString();

                // Keeps counting up until CheckDuplicateKey returns false. "Scan1" already taken
                // gives "Scan2", and so on.
                while (duplicationStatus)
                {
                    if (!fsOperator.CheckDuplicateKey("Name", shareName))
                    {
                        this.textBox_ShareName.Text = shareName;
                        duplicationStatus = false;
                        break;
                    }
                    else
                    {
                        ++number;
                        shareName = character + number.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 実際のユーザーデータを更新する
        /// </summary>
        /// <param name="monitoringValue"></param>
        /// <param name="folderOperator"></param>
        /// <param name="update"></param>
        /// <returns></returns>
        private bool updateActualUserdata(SVCD::MonitoringFolderValue monitoringValue,FSO::FolderOperatorController folderOperator,bool update)
        {
            // Brings the share's real user list in line with monitoringValue.UserName, in two
            // passes: remove users who are no longer wanted, then add missing ones. Returns false
            // after showing an error.
            logger.Debug("MonitoringFolderDlg : updateActualUserdata() was called...");

            try
            {
                //指定フォルダのユーザー情報を取得する
                List<SVCD::MonitoringFolderValue.UserNameParam> actualUser = new List<SVCD::MonitoringFolderValue.UserNameParam>();
                logger.Debug("MonitoringFolderDlg : updateActualUserdata() GetFolderUserData");
                // Users currently set on the share, looked up by share name.
                actualUser = folderOperator.GetFolderUserData(monitoringValue.ShareName, false);

                //ユーザーの削除
                if (update)
                {
                    // The removal pass runs only for an update; adding a folder never takes users
                    // off an existing share.
                    if (actualUser.Count != 0)
                    {
                        SVCD::MonitoringFolderValue deleteValue = new SVCD::MonitoringFolderValue();
                        deleteValue.ShareName = monitoringValue.ShareName;
                        deleteValue.UserName = new List<SVCD::MonitoringFolderValue.UserNameParam>();

                        //設定されていないユーザーを探して削除対象に登録する
                        foreach (SVCD::MonitoringFolderValue.UserNameParam actualValue in actualUser)
                        {
                            // Contains uses the Equals of UserNameParam, so matching goes by
                            // whatever equality that type defines.
                            if (!monitoringValue.UserName.Contains(actualValue))
                            {
                                deleteValue.UserName.Add(actualValue);
                            }
                        }

                        if (deleteValue.UserName.Count > 0)
                        {
                            logger.Debug("MonitoringFolderDlg : updateActualUserdata() DeleteFolderUserData()");
                            // A non-zero result is treated as failure; the message is shown and
                            // nothing is added.
                            if (folderOperator.DeleteFolderUserData(deleteValue) != 0)
                            {
                                logger.Error("MonitoringFolderDlg : updateActualUserdata() : DeleteFolderUserData ERROR");
                                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }

                //ユーザーの追加
                //指定フォルダのユーザー情報を取得する
                actualUser = folderOperator.GetFolderUserData(monitoringValue.ShareName, false);
                SVCD::MonitoringFolderValue addValue = new SVCD::MonitoringFolderValue();
                addValue.ShareName = monitoringValue.ShareName;
                addValue.UserName = new List<SVCD::MonitoringFolderValue.UserNameParam>();

                //まだ設定されていないユーザーを探して追加対象に登録する
                foreach (SVCD::MonitoringFolderValue.UserNameParam value in monitoringValue.UserName)
                {
                    // Collects only the wanted users that the share does not have yet.
                    if (!actualUser.Contains(value))
                    {
                        addValue.UserName.Add(value);
                    }
                }

                if (addValue.UserName.Count > 0)
                {
                    logger.Debug("MonitoringFolderDlg : updateActualUserdata() AddFolderUserData");
                    // When anything is missing, the whole wanted list is passed to
                    // AddFolderUserData, not only the missing users.
                    addValue.UserName = monitoringValue.UserName;
                    if (folderOperator.AddFolderUserData(addValue) != 0)
                    {
                        logger.Error("MonitoringFolderDlg : updateActualUserdata() AddFolderUserData ERROR");

                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in either pass is logged, shown and reported as false, so callers
                // stop saving.
                logger.Error("MonitoringFolderDlg : updateActualUserdata(): ex.Message" + ex.Message);
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// フォルダパス指定のイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void textBox_FolderPath_TextChanged(object sender, EventArgs e)
        {
            // チェックする文字の取得
            Regex regex = new Regex(@"[*?""<>|]+");
            // Strips * ? " < > |. Colon, slash and backslash stay because paths need them, so
            // "C:\Scan*" becomes "C:\Scan". Each assignment to Text re-enters this handler, which
            // then scans the shorter string.
            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (regex.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }

            this.TextChanged -= new System.EventHandler(this.textBox_FolderPath_TextChanged);

            // Trims the text from the end until it is 260 characters long; 263 characters lose
            // their last three. The caret moves back one place per removal but not below 0.
            while (260<((TextBox)sender).Text.Length)
            {
		        int selStart =  ((TextBox)sender).SelectionStart-1;
		        if (selStart < 0) 
		        {
			        selStart = 0;
		        }
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(((TextBox)sender).Text.Length - 1, 1);
                ((TextBox)sender).SelectionStart = selStart;
            }

            // Only a rooted path to an existing directory updates the share name. "C:\Scan" that
            // is shared gives its share name, an unshared one gives "Scan", and a relative "Scan"
            // changes nothing.
            if (Path.IsPathRooted(this.textBox_FolderPath.Text) && Directory.Exists(this.textBox_FolderPath.Text))
            {
                FSO::FolderOperatorController fsOperator = new FSO::FolderOperatorController();
                if (fsOperator.IsShareFolder(this.textBox_FolderPath.Text))
                    this.textBox_ShareName.Text = fsOperator.GetShareName(this.textBox_FolderPath.Text);
				else
                this.textBox_ShareName.Text = System.IO.Path.GetFileName(this.textBox_FolderPath.Text);
            }

            // Updates Next from the new text, then summary and the Changed subscribers get the
            // path.
            checkRequiredValues();
            //フォルダパスのチェック
            summary = textBox_FolderPath.Text;

            //連携先フォルダ設定ソフトにフォルダパスを知らせる
            OnChanged(EventArgs.Empty, textBox_FolderPath.Text);
        }

        #endregion

        /// <summary>
        /// 次へボタン状態
        /// </summary>
        private void setNextAccess()
        {
            // Clears the icon of every check that passed and leaves failing ones in place. It does
            // not change the Next button.
            if (!this.shareNameError)
                this.errorProvider1.SetError(this.label_ShareName, "");
            if (!this.folderPathError)
                this.errorProvider1.SetError(this.label_FolderPath, "");
            if (!this.userListError)
                this.errorProvider1.SetError(this.label11, "");
        }

        #region 設定チェック

        /// <summary>
        /// ユーザリスト
        /// </summary>
        private void checkUserList()
        {
            // Cleared first, so an earlier failure does not stick once users exist.
            userListError = false;
            //ユーザー
            if (this.listBox_Users.Items.Count == 0)
            {
                this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                this.errorProvider1.SetError(label11, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));

                userListError = true;
            }
        }

        /// <summary>
        /// チェック共有名
        /// </summary>
        private void checkShareName()
        {
            // Reset first; each failing rule below sets the flag again. A later rule's SetError
            // replaces an earlier message, so the last failing rule's text is the one shown.
            shareNameError = false;

            //共有名
            if (this.textBox_ShareName.Text.Length == 0)
            {
                this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));

                shareNameError = true;
            }
                //フォルダパスが設定されている場合
            else if (!this.textBox_FolderPath.Text.Equals("") && Path.IsPathRooted(this.textBox_FolderPath.Text) && Directory.Exists(this.textBox_FolderPath.Text))
            {
                //新しく作るフォルダかどうかをチェック
                if (!m_lstFolderPaths.Contains(this.textBox_FolderPath.Text))
                {
                    //今回の保存で作成したフォルダに共有名が存在するかどうか
                    if (m_lstShareName.Contains(this.textBox_ShareName.Text))
                    {
                        // Among stored folders this name already belongs to another path, so a new
                        // folder cannot use it.
                        this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("IDS_SHARENAME_DUPLICATION"));

                        shareNameError = true;
                    }

                    // For a new path: an unshared folder needs a name that is not in use, while a
                    // shared folder needs a name that does exist.
                    FSO::FolderOperatorController fsOperator = new FSO::FolderOperatorController();

                    //指定したフォルダが共有フォルダかどうか
                    if (!fsOperator.IsShareFolder(this.textBox_FolderPath.Text))
                    {
                        //指定した共有名が実際にすでに設定されている共有名かどうかをチェックする
                        if (fsOperator.CheckDuplicateKey("Name", this.textBox_ShareName.Text))
                        {
                            this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                            this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("exc_set_share_name"));

                            shareNameError = true;
                        }
                    }
                    else
                    {
                        //指定したフォルダの共有名が実際に設定されているかどうかをチェックする
                        if (!fsOperator.CheckDuplicateKey("Name", this.textBox_ShareName.Text))
                        {
                            this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                            this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"));

                            shareNameError = true;
                        }
                    }
                }

                else
                {
                    //既に存在するフォルダの場合
                    FSO::FolderOperatorController fsOperator = new FSO::FolderOperatorController();
                    // For a stored path, the typed name must equal the folder's real share name.
                    // No error is set when GetShareName returns null.
                    string actualShareName = fsOperator.GetShareName(this.textBox_FolderPath.Text);
                    //指定したフォルダの共有名が実際に設定されている共有名と一致しているかどうか
                    if (actualShareName != null)
                    {
                        if (!actualShareName.Equals(this.textBox_ShareName.Text))
                        {
                            this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                            this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"));

                            shareNameError = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// フォルダパスチェック
        /// </summary>
        private void checkFolderPath()
        {
            // Every rule below applies only to a path that is not a stored folder; a stored path
            // always passes.
            folderPathError = false;
            // 新しく作るフォルダかどうかをチェック
            if (!m_lstFolderPaths.Contains(this.textBox_FolderPath.Text))
            {
                // The three basic rules are exclusive: empty, then not rooted, then not an
                // existing directory. The conflict rules below still run afterwards.
                if (this.textBox_FolderPath.Text.Length == 0)
                {
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));

                    folderPathError = true;
                }
                else if (!Path.IsPathRooted(this.textBox_FolderPath.Text))
                {
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_Input_value"));

                    folderPathError = true;
                }
                else if (!Directory.Exists(this.textBox_FolderPath.Text))
                {
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_folder"));

                    folderPathError = true;
                }

                // The conflict rules compare ToUpper forms, so "c:\scan" matches "C:\Scan", but
                // "C:\Scan\" does not match "C:\Scan" because of the trailing separator.
                DSSA::DistributionSettings distSetting = new DSSA::DistributionSettings();
                List<SVCD::DistributionSettingsValue> DistributionFolderList = new List<SVCD::DistributionSettingsValue>();

                DistributionFolderList = distSetting.GetDistributionSettingsList();

                //Distribution Path Checking
                if (DistributionFolderList != null && textBox_FolderPath.Text != "")
                {
                    foreach (SVCD::DistributionSettingsValue distributionFolder in DistributionFolderList)
                    {
                        foreach (SVCD::DistributionSettingsValue.OutputCondition outputCond in distributionFolder.OutputConditionList)
                        {
                            // The receiving folder must not be a destination of any distribution
                            // output condition.
                            if (outputCond.sDestination.ToUpper() == textBox_FolderPath.Text.ToUpper())
                            {
                                this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                                this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"));

                                folderPathError = true;
                            }
                        }
                    }

                }

                //Check Distribution Folder Directory is Default Directory
                foreach (string distributionSummary in DistributionFolderWizardPage.summary)
                {
                    // Also compares with every path in DistributionFolderWizardPage.summary.
                    if (textBox_FolderPath.Text.ToUpper().Equals(
                        distributionSummary.ToUpper()))
                    {
                        this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"));

                        folderPathError = true;
                    }
                }

                //Error Folder Checking
                DSSA::ErrorFolderSettings errSettings = new DSSA::ErrorFolderSettings();
                // The error folder from settings is compared only when settings exist and the path
                // is not empty.
                SVCD::ErrorFolderSettingValue errFolderVal = errSettings.GetErrorFolderSettings();
                if (errFolderVal != null && textBox_FolderPath.Text != "")
                {
                    if (textBox_FolderPath.Text.ToUpper() == errFolderVal.ErrorFolderPath.ToUpper())
                    {
                        this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"));

                        folderPathError = true;
                    }
                }

                //Check Error Folder Directory is Default Directory
                if (textBox_FolderPath.Text.ToUpper().Equals(
                    DeleteAndErrorFolderSettings.errorSummary.ToUpper()))
                {
                    // Compared with DeleteAndErrorFolderSettings.errorSummary, the error folder
                    // path held there.
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"));

                    folderPathError = true;
                }

                //Recycle Bin Folder Checking
                DSSA::RecycleBinSettings rcSettings = new DSSA::RecycleBinSettings();
                // The recycle bin folder from settings is compared the same way as the error
                // folder.
                SVCD::RecycleBinValue rcFolderVal = rcSettings.GetRecycleBinSettings();
                if (rcFolderVal != null && textBox_FolderPath.Text != "")
                {
                    if (textBox_FolderPath.Text.ToUpper() == rcFolderVal.FolderPath.ToUpper())
                    {
                        this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"));

                        folderPathError = true;
                    }
                }
            }
        }

        #endregion
 
        /// <summary>
        /// 共有名テキストボックスのテキスト変更
        /// </summary>
        /// <param name="sender">呼出し元のインスタンス</param>
        /// <param name="e">発生したイベント</param>
        private void textBox_ShareName_TextChanged(object sender, EventArgs e)
        {
            this.TextChanged -= new System.EventHandler(this.textBox_ShareName_TextChanged);

            // Japanese Character occupies 2 chars
            Encoding enc = Encoding.GetEncoding("shift-jis");

            // Limits the name to 80 bytes in Shift-JIS, where ASCII letters take 1 byte and
            // full-width characters 2, so at most 80 ASCII or 40 full-width characters. 41
            // full-width characters, 82 bytes, lose one.
            while (80 < enc.GetByteCount(((TextBox)sender).Text))
            {
                // Each pass removes the character before the caret, or the first character when
                // the caret is at 0. The Text assignment raises this handler again inside the
                // loop.
                int selStart = ((TextBox)sender).SelectionStart - 1;
                if (selStart < 0)
                {
                    selStart = 0;
                }
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(selStart, 1);
                ((TextBox)sender).SelectionStart = selStart;
            }

            this.TextChanged += new System.EventHandler(this.textBox_ShareName_TextChanged);
            checkRequiredValues();
        }

        private void ChangeNextButtonState(bool state)
        {
            // The cast throws InvalidCastException when the parent is some other form; with no
            // parent at all, nothing happens.
            SetUpWizardDlg2 setUpWizardDlg2 = (SetUpWizardDlg2)this.ParentForm;
            if (setUpWizardDlg2 != null)
                setUpWizardDlg2.EnableNextButton(state);
        }

        public void checkRequiredValues()
        {
            // Tests only for empty fields. Path rules, share-name rules and conflicts are checked
            // in checkReceiving and SaveReceiving.
            if (textBox_FolderPath.Text == "" || textBox_ShareName.Text == "" || listBox_Users.Items.Count == 0)
                ChangeNextButtonState(false);
            else
                ChangeNextButtonState(true);
        }

        #endregion

        #region 連携フォルダの設定

        /// <summary>
        /// Share folder,監視フォルダアクセス権限の設定
        /// </summary>
        public void SaveReceiving()
        {
            // Does its own required-value and path-conflict checks and returns early on any of
            // them. Then it either adds a folder, updates a stored one or writes nothing, and
            // finally records ShareName.
            logger.Debug("ReceivingFolderWizardPage : SaveReceiving() Called...");
            try {
                bool check = false;
                SFC::SendFileController sfc = new SFC::SendFileController();
                // Rejects a path for which IsMapFolder is true and any path starting with two
                // backslashes, with the network-address message.
                if (sfc.IsMapFolder(this.textBox_FolderPath.Text) ||
                    this.textBox_FolderPath.Text.StartsWith(@"\\"))
                {
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("exc_enter_network_address"));
                    check = true;
                }
                else
                {
                    // Clears the folder-path icon from an earlier run once the path passes.
                    this.errorProvider1.SetError(label_FolderPath, null);
                }

                //フォルダパスの指定がなかった場合
                if (!check)
                {
                    // These checks set error icons, and any of them stops the save below with
                    // the error's message, as the conflict checks after it do.
                    if (this.textBox_FolderPath.Text.Equals(""))
                    {
                        this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                        this.errorProvider1.SetError(label_FolderPath, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));

                        check = true;
                    }
                    else
                    {
                        this.errorProvider1.SetError(label_FolderPath, null);
                    }
                }

                //共有名が設定されていない場合
                if (textBox_ShareName.Text.Equals(""))
                {
                    // Checked even when the path already failed, so both icons and both messages
                    // can show at once.
                    this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    this.errorProvider1.SetError(label_ShareName, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));

                    check = true;
                }
                else
                {
                    this.errorProvider1.SetError(label_ShareName, null);
                }

                if (check)
                {
                    // Joins both label errors into one warning; a label that passed has no error
                    // text and adds nothing.
                    MessageBox.Show(this, this.errorProvider1.GetError(label_FolderPath) + this.errorProvider1.GetError(label_ShareName), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // These conflict checks repeat some of checkFolderPath's rules, but here a match
                // only shows a warning and returns, without setting any icon.
                DSSA::DistributionSettings distSetting = new DSSA::DistributionSettings();
                List<SVCD::DistributionSettingsValue> DistributionFolderList = new List<SVCD::DistributionSettingsValue>();

                DistributionFolderList = distSetting.GetDistributionSettingsList();

                //Distribution Path Checking
                if (DistributionFolderList != null && textBox_FolderPath.Text != "")
                {
                    foreach (SVCD::DistributionSettingsValue distributionFolder in DistributionFolderList)
                    {
                        foreach (SVCD::DistributionSettingsValue.OutputCondition outputCond in distributionFolder.OutputConditionList)
                        {
                            if (outputCond.sDestination.ToUpper() == textBox_FolderPath.Text.ToUpper())
                            {
                                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }

                //Error Folder Checking
                DSSA::ErrorFolderSettings errSettings = new DSSA::ErrorFolderSettings();
                SVCD::ErrorFolderSettingValue errFolderVal = errSettings.GetErrorFolderSettings();
                if (errFolderVal != null && textBox_FolderPath.Text != "")
                {
                    if (textBox_FolderPath.Text.ToUpper() == errFolderVal.ErrorFolderPath.ToUpper())
                    {
                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                //Recycle Bin Folder Checking
                DSSA::RecycleBinSettings rcSettings = new DSSA::RecycleBinSettings();
                SVCD::RecycleBinValue rcFolderVal = rcSettings.GetRecycleBinSettings();
                if (rcFolderVal != null && textBox_FolderPath.Text != "")
                {
                    if (textBox_FolderPath.Text.ToUpper() == rcFolderVal.FolderPath.ToUpper())
                    {
                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                //新しく作るフォルダかどうかをチェック
                if (m_monitoringFolder.Count == 0)
                {
                    // The ID is picked again just before adding, from the table that LoadPage
                    // filled.
                    loadFolderId();
                    // Adds the folder: shares it, or updates users on an existing share, then
                    // writes the record. On false, the message has already been shown.
                    if (!SetMonitoringFolderData(false))
                        return;

                    //Delete default Receiving Folder when this folder is not monitoring folder
                    string defaultReceivingPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                        + MainList.resmgr.GetString("IDS_DEFAULT_RECEIVING_FOLDER_PATH");
                    // After the add, the stored list includes the new folder. So the default
                    // folder is kept when it was chosen and deleted only when another path was
                    // used.
                    bool keepDefaultFolder = false;
                    DSSA::MonitoringFolderSettings monConfig = new DSSA::MonitoringFolderSettings();
                    List<SVCD::MonitoringFolderValue> monitoringFolderList = monConfig.GetMonitoringFolderList();
                    if (monitoringFolderList != null)
                    {
                        foreach (SVCD::MonitoringFolderValue monitoringFolder in monitoringFolderList)
                        {
                            if (monitoringFolder.FolderPath.ToUpper() == defaultReceivingPath.ToUpper())
                                keepDefaultFolder = true;
                        }
                    }
                    if (!keepDefaultFolder)
                    {
                        try
                        {
                            // Directory.Delete without recursion fails on a non-empty folder. The
                            // exception is logged and saving goes on.
                            if (Directory.Exists(defaultReceivingPath))
                                Directory.Delete(defaultReceivingPath);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("ReceivingFolderWizardPage : Cannot delete default distribution folder. " + ex.Message);
                        }
                    }
                }
                else if (m_lstFolderPaths.Contains(this.textBox_FolderPath.Text))
                {
                    // A stored folder is updated in place: its share users are synced and its
                    // record rewritten. A stored path not in the list reaches neither branch and
                    // writes nothing.
                    if (!SetMonitoringFolderData(true))
                        return;
                }

                // The early returns above skip the ShareName assignment after this log call, so
                // ShareName keeps its previous value whenever saving stops.
                logger.Debug("ReceivingFolderWizardPage : SaveReceiving() \r\nFolder path = " + folderID.ToString() +
                    "\r\nFolder path = " + textBox_FolderPath.Text +
                    "\r\nShareName = " + textBox_ShareName.Text);

                // Shareフォルダ名を取得
                ShareName = textBox_ShareName.Text;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and shown as a data-access error, and ShareName is
                // left unchanged.
                logger.Error("ReceivingFolderWizardPage : SaveReceiving(): ex.Message :" + ex.Message);
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            logger.Debug("ReceivingFolderWizardPage : SaveReceiving() Finish");
        }

        /// <summary>
        /// 追加チェック
        /// </summary>
        /// <returns>エラーがある場合はtrue</returns>
        public bool checkReceiving()
        {
            // All three checks run, so every failing field gets its icon. setNextAccess then
            // clears the icons of the ones that passed. The result is true when any check failed,
            // not when all passed.
            checkFolderPath();
            checkShareName();
            checkUserList();
            setNextAccess();

            if (shareNameError || folderPathError || userListError)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 監視フォルダリストの設定
        /// </summary>
        /// <param name="update"></param>
        /// <returns></returns>
        public bool SetMonitoringFolderData(bool update)
        {
            // Builds a MonitoringFolderValue from the page and either adds it with sharing set up,
            // or updates a stored one. It returns false after showing an error, or true.
            logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() called...");

            try
            {
                //設定ファイルのeConfigurationﾃｰﾀﾌｧｲﾙに保存を行う
                SVCD::MonitoringFolderValue valueObject = new SVCD::MonitoringFolderValue();
                DSSA::MonitoringFolderSettings monitoringFolder = new DSSA::MonitoringFolderSettings();
                SVCD::MonitoringFolderValue.FilterParam filterParam;
                filterParam = new SVCD::MonitoringFolderValue.FilterParam();
                SVCD::MonitoringFolderValue.UserNameParam user;
                user = new SVCD::MonitoringFolderValue.UserNameParam();

                this.errorProvider1.SetError(textBox_FolderPath, "");
                this.errorProvider1.SetError(textBox_ShareName, "");

                //共有設定値
                if (this.textBox_ShareName.Text.EndsWith("$"))
                {
                    // A share name ending in "$", such as "Scan$", is marked hidden.
                    valueObject.HidenFolder = true;
                }
                else
                {
                    valueObject.HidenFolder = false;
                }

                //ポップアップ設定値
                valueObject.DisplayPopup = true;

                List<SVCD::MonitoringFolderValue.UserNameParam> lstFolderUserData = new List<SVCD::MonitoringFolderValue.UserNameParam>();

                //初期設定を導入
                filterParam.sFilterList = new List<string>();
                // folderID must already be set, by loadFolderId for a new folder or by
                // checkExistingReceiving for a stored one.
                valueObject.FolderID = folderID;
                valueObject.FolderPath = this.textBox_FolderPath.Text;
                valueObject.ShareName = this.textBox_ShareName.Text;
                // Defaults for a new record; on update, DisplayPopup, IntervalValue and FilterInfo
                // are replaced below by the stored values.
                valueObject.IntervalValue = 60;

                filterParam.filterType = SVCD::MonitoringFolderValue.FilterType.OTHERFILTER;
                filterParam.sFilterList.Add(DEFAULT_PDF);
                filterParam.sFilterList.Add(DEFAULT_TIFF);
                filterParam.sFilterList.Add(DEFAULT_TIF);
                filterParam.sFilterList.Add(DEFAULT_JPEG);
                filterParam.sFilterList.Add(DEFAULT_JPG);
                filterParam.sFilterList.Add(DEFAULT_XPS);

                if (m_lstUsers.Count != 0)
                {
                    //ユーザー名
                    for (int ii = 0; ii < m_lstUsers.Count; ii++)
                    {
                        user = new SVCD::MonitoringFolderValue.UserNameParam();
                        user.sUserName = m_lstUsers[ii];
                        logger.Debug("MonitoringFolderDlg : SetMonitoringFolderData() FolderID = " + valueObject.FolderID.ToString() + " UserName" + (ii + 1).ToString() + " = " + user.sUserName);
                        // Reverses the mapping used when the user was added: the machine name is
                        // saved as an empty domain, any other domain as it is.
                        if (Environment.MachineName.Equals(m_lstDomains[ii]))
                        {
                            user.sDomainName = "";
                        }
                        else
                        {
                            user.sDomainName = m_lstDomains[ii];
                        }
                        logger.Debug("MonitoringFolderDlg : SetMonitoringFolderData() DomainName" + (ii + 1).ToString() + " = " + user.sDomainName);
                        lstFolderUserData.Add(user);
                    }
                    valueObject.FilterInfo = filterParam;
                    valueObject.UserName = lstFolderUserData;
                }
                else
                {
                    // Runs only when the list is empty. The user comes from the USERNAME variable
                    // and the domain from the network's IP properties.
                    user = new SVCD::MonitoringFolderValue.UserNameParam();
                    user.sUserName = System.Environment.GetEnvironmentVariable("USERNAME");
                    logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() FolderID = " + valueObject.FolderID.ToString() + " UserName = " + user.sUserName);
                    user.sDomainName = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
                    logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() DomainName = " + user.sDomainName);
                    lstFolderUserData.Add(user);
                    valueObject.FilterInfo = filterParam;
                    valueObject.UserName = lstFolderUserData;

                }

                FSO::FolderOperatorController folderOperator = new FSO::FolderOperatorController();
                //更新
                if (update)
                {
                    // Copies the popup, interval and filter settings from the stored entry with
                    // the same ID, so editing users does not reset them.
                    foreach (SVCD::MonitoringFolderValue storedFolder in m_monitoringFolder)
                    {
                        if (storedFolder.FolderID.Equals(folderID))
                        {
                            valueObject.DisplayPopup = storedFolder.DisplayPopup;
                            valueObject.IntervalValue = storedFolder.IntervalValue;
                            valueObject.FilterInfo = storedFolder.FilterInfo;
                        }
                    }

                    logger.Debug("MonitoringFolderDlg : SetMonitoringFolderData() Update Folder");
                    // Syncs the share's users with deletions before the record is written. A
                    // failed sync leaves the record untouched.
                    if (!updateActualUserdata(valueObject, folderOperator, update))
                        return false;
                    if (!monitoringFolder.UpdateMonitoringFolder(valueObject))
                    {
                        logger.Error("MonitoringFolderDlg : AddMonitoringFolder ERROR");
                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                //追加
                else
                {
                    logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() Add Folder");
                    //すでにシェア共有されたフォルダ
                    if (folderOperator.IsShareFolder(valueObject.FolderPath))
                    {
                        logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() Already shared folder");
                        if (!updateActualUserdata(valueObject, folderOperator, update))
                            return false;
                    }
                    //シェア共有されていないフォルダの場合
                    //共有設定を行い、ユーザーをsetに追加する
                    else
                    {
                        logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() SetShareFolder");
                        // A non-zero result means sharing failed; the record is then not added.
                        if (folderOperator.SetShareFolder(valueObject) != 0)
                        {
                            logger.Error("SetMonitoringFolderData() : SetShareFolder ERROR");
                            MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_set_share_folder"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    //監視フォルダへ追加
                    logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() AddMonitoringFolder");
                    // Writes the record once the share exists with its users.
                    if (!monitoringFolder.AddMonitoringFolder(valueObject))
                    {
                        logger.Error("AddMonitoringFolder ERROR");
                        MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                logger.Debug("ReceivingFolderWizardPage : SetMonitoringFolderData() Finish");
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("ReceivingFolderWizardPage : SetMonitoringFolderData(): ex.Message:)" + ex.Message);
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// 監視フォルダ情報取得
        /// </summary>
        public void GetMonitoringFolderData()
        {
            try
            {
                logger.Debug("ReceivingFolderWizardPage : GetMonitoringFolderData was called...");

                // Loads the stored folders, removes records of folders that are no longer shared,
                // and fills the page's lists with the rest.
                DSSA::MonitoringFolderSettings monitoringFolder = new DSSA::MonitoringFolderSettings();

                List<SVCD::MonitoringFolderValue> monitoringFolderList;

                monitoringFolderList = monitoringFolder.GetMonitoringFolderList();
                if (monitoringFolderList == null)
                {
                    // No stored list leaves everything empty, so checkExistingReceiving falls back
                    // to the default folder.
                    return;
                }

                foreach (SVCD::MonitoringFolderValue value in monitoringFolderList)
                {
                    FSO::FolderOperatorController folderOperator = new FSO::FolderOperatorController();
                    // A stored path that is not shared, for example because the folder was
                    // deleted, has its record removed and is not shown.
                    if (!folderOperator.IsShareFolder(value.FolderPath))
                    {
                        //共有設定してないフォルダ フォルダが削除された場合
                        logger.Error("MonitoringFolderDlg : GetMonitoringfolderData : IsShareFolder = " + value.FolderPath);

                        //設定データファイル内のデータを削除する
                        if (!monitoringFolder.DeleteMonitoringFolder(value))
                        {
                            // A failed removal stops the whole scan, so later folders are not
                            // loaded.
                            logger.Error("MonitoringFolderDlg : GetMonitoringfolderData : DeleteMonitoringFolder ERROR");
                            MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        // Its ID stays taken in the configuration, so loadFolderId skips it.
                        m_hashFolderIds[value.FolderID.ToString()] = value.FolderPath;
                        // A null share name skips the folder, although its ID is already recorded
                        // above and stays taken.
                        string shareName = folderOperator.GetShareName(value.FolderPath);
                        if (shareName == null)
                        {
                            continue;
                        }
                        // The share name is refreshed from the system before the folder is added
                        // to the three lists.
                        value.ShareName = shareName;

                        m_monitoringFolder.Add(value);
                        m_lstShareName.Add(value.ShareName);
                        m_lstFolderPaths.Add(value.FolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the scan; folders added before it stay in the lists.
                logger.Error("ReceivingFolderWizardPage : GetMonitoringFolderData():ex.Message: " + ex.Message);
                MessageBox.Show(this, MonitoringFolderDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_RECEIVING_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        #endregion

        #region ウィザード連携


        /// <summary>
        /// SetUpWizardDlgの取得
        /// </summary>
        /// <returns>ダイアログダイアログ</returns>
        protected SetUpWizardDlg2 GetWizard()
        {
            // A direct cast: a parent of another form type throws InvalidCastException, and no
            // parent gives null.
            SetUpWizardDlg2 wizard = (SetUpWizardDlg2)this.ParentForm;
            return wizard;
        }

        /// <summary>
        /// 変更イベント
        /// </summary>
        /// <param name="e">イベント</param>
        /// <param name="path">フォルダパス</param>
        protected virtual void OnChanged(EventArgs e, string path)
        {
            // Subscribers get the event args and the current folder path; with no subscribers
            // nothing is raised.
            if (this.Changed != null)
                this.Changed(e, path);
        }

        #endregion

        /// <summary>
        /// 変更イベントハンドラ
        /// </summary>
        public event ChangedEventHandler Changed;

        #endregion
    }
}
