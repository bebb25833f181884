using System.Drawing;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// Asks, at the end of a sub-wizard, whether to go on with the next one: the device setup
    /// after the folders (0), the workflow setup after the devices (1). Yes goes on, No goes back
    /// to the wizard's start.
    /// </summary>
    public class WizardDlg : Form
    {
        public WizardDlg(int setupWizardID)
        {
            Label labelMessage = new Label();
            Button buttonYes = new Button();
            Button buttonNo = new Button();

            labelMessage.Location = new Point(12, 16);
            labelMessage.Size = new Size(356, 48);
            labelMessage.Text = MainList.resmgr.GetString(setupWizardID == 0 ? "IDS_CONTINUE_DEVICE_SETUP" : "IDS_CONTINUE_WORKFLOW_SETUP");
            buttonYes.Location = new Point(196, 76);
            buttonYes.Size = new Size(80, 26);
            buttonYes.Text = MainList.resmgr.GetString("IDS_YES");
            buttonYes.DialogResult = DialogResult.Yes;
            buttonNo.Location = new Point(288, 76);
            buttonNo.Size = new Size(80, 26);
            buttonNo.Text = MainList.resmgr.GetString("IDS_NO");
            buttonNo.DialogResult = DialogResult.No;

            this.Text = MainList.resmgr.GetString("IDS_WELCOME_TITLE");
            this.ClientSize = new Size(380, 114);
            this.Controls.Add(labelMessage);
            this.Controls.Add(buttonYes);
            this.Controls.Add(buttonNo);
            this.AcceptButton = buttonYes;
            this.CancelButton = buttonNo;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
