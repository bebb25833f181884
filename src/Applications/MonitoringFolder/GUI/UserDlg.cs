/*
 * Asks for the user name and domain of one share account. The caller sets Mode, DialogTitle and,
 * when editing, Username and Domain before ShowDialog, and reads the trimmed Username and Domain
 * once it returns OK. OK closes the form only when a user name is given; otherwise an error mark
 * appears next to the user-name label and the form stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELLELOR.Applications.MonitoringFolder.GUI
{
    /// <summary>
    /// Asks for the Windows account (user name and domain) to allow on a receiving folder's
    /// share. An empty domain means an account of this PC. The lists are the caller's accounts;
    /// the caller itself warns of one already listed, so they are not checked here.
    /// </summary>
    public class UserDlg : Form
    {
        public enum mode { addMode, editMode }

        private TextBox textBox_UserName;
        private TextBox textBox_Domain;
        private Label label_UserName;
        private ErrorProvider errorProvider1;

        public UserDlg(List<string> users, List<string> domains)
        {
            InitializeComponent();
        }

        public mode Mode { get; set; }

        public string DialogTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Username
        {
            // Trimmed on read, so a name of only spaces counts as empty in buttonOk_Click.
            get { return textBox_UserName.Text.Trim(); }
            set { textBox_UserName.Text = value; }
        }

        public string Domain
        {
            // Trimmed like Username; EditUser compares it without case to the machine name.
            get { return textBox_Domain.Text.Trim(); }
            set { textBox_Domain.Text = value; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (Username.Length == 0)
            {
                errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                errorProvider1.SetError(label_UserName, MonitoringFolderDlg.resmgr.GetString("exc_required_item"));
            }
            else
            {
                // Setting DialogResult closes the modal form and makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resmgr = MonitoringFolderDlg.resmgr;
            errorProvider1 = new ErrorProvider();
            errorProvider1.ContainerControl = this;
            label_UserName = DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_COMMUNICATION_USER_NAME"), 12, 15, 90, 18);
            textBox_UserName = DialogLayout.Add(this, new TextBox(), "", 110, 12, 230, 20);
            textBox_UserName.Name = "textBox_UserName";
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_DOMAIN_NAME"), 12, 44, 90, 18);
            textBox_Domain = DialogLayout.Add(this, new TextBox(), "", 110, 41, 230, 20);
            textBox_Domain.Name = "textBox_Domain";
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_DOMAIN_LOCAL_HINT"), 110, 66, 250, 32);
            DialogLayout.Dialog(this, "", 360, 143, new EventHandler(buttonOk_Click));
        }

        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider was created outside any components container, so it is disposed
            // here.
            if (disposing)
                errorProvider1.Dispose();
            base.Dispose(disposing);
        }
    }
}
