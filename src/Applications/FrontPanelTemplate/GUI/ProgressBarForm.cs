using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    /// <summary>
    /// The modal "please wait" form shown while a worker thread talks to a device: a marquee
    /// bar and Cancel. The worker ends ShowDialog by calling Hide through Invoke. The window is
    /// made when the form is, on the caller's thread, so Showed is true from the start and the
    /// worker's Invoke waits for ShowDialog's message loop: a worker that ends before the form
    /// appears still ends it.
    /// </summary>
    public class ProgressBarForm : Form
    {
        private readonly Control owner;
        private bool closeDisabled = false;

        private Label labelMessage;
        private ProgressBar progressBar;
        private Button buttonCancel;

        public ProgressBarForm(Control owner)
        {
            this.owner = owner;
            InitializeComponent();
            CreateHandle();
        }

        /// <summary>The user pressed Cancel or closed the form.</summary>
        public bool Cancelled { get; private set; }

        /// <summary>The form's window exists, so a worker may Invoke on it.</summary>
        public bool Showed
        {
            get { return IsHandleCreated && !IsDisposed; }
        }

        /// <summary>
        /// For work that must not be broken off: Cancel and the title bar's close do nothing.
        /// </summary>
        public void DisableCloseButton()
        {
            closeDisabled = true;
            buttonCancel.Enabled = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Rectangle area = owner.RectangleToScreen(owner.ClientRectangle);
            Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
        }

        /// <summary>
        /// The worker's Hide ends ShowDialog. Under Mono the forms ShowDialog disabled are enabled
        /// again only when the form closes, and a Close is ignored while another modal form is the
        /// active one; setting DialogResult closes it whatever form is active, so a Hide while
        /// shown modally does that.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible && Modal)
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A close while the form is visible is the user's; the close that follows a Hide comes
        /// when it is no longer visible, and only ends the form: Cancelled stays false.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!Visible)
                return;
            if (closeDisabled)
                e.Cancel = true;
            else
                Cancelled = true;
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            progressBar = new ProgressBar();
            buttonCancel = new Button();
            SuspendLayout();

            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(12, 12);
            labelMessage.Name = "labelMessage";
            labelMessage.Text = FrontPanelTemplateDlg.resmgr.GetString("IDS_COMMUNICATING");

            progressBar.Location = new Point(12, 36);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(300, 18);
            progressBar.Style = ProgressBarStyle.Marquee;

            buttonCancel.Location = new Point(237, 64);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 25);
            buttonCancel.TabIndex = 0;
            buttonCancel.Text = FrontPanelTemplateDlg.resmgr.GetString("IDS_COMMON_CANCEL");
            // Like the Hide, Cancel ends the form with a DialogResult, which Mono does not ignore.
            buttonCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(324, 100);
            Controls.Add(labelMessage);
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressBarForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = FrontPanelTemplateDlg.resmgr.GetString("IDS_WORKFLOW_TITLE");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
