namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    partial class SetUpWizardDlg2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetUpWizardDlg2));
            this.panelHead = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelInstruction = new System.Windows.Forms.Label();
            this.button_Back = new System.Windows.Forms.Button();
            this.button_Next = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panelWizardPage = new System.Windows.Forms.Panel();
            this.panel_wizardMain = new System.Windows.Forms.Panel();
            this.labelFolderInst = new System.Windows.Forms.Label();
            this.labelWorkflowInst = new System.Windows.Forms.Label();
            this.button_folderWizard = new System.Windows.Forms.Button();
            this.labelDeviceInst = new System.Windows.Forms.Label();
            this.button_deviceWizard = new System.Windows.Forms.Button();
            this.button_workflowWizard = new System.Windows.Forms.Button();
            this.panelContent = new System.Windows.Forms.Panel();
            this.labelSeparatorWizard = new System.Windows.Forms.Label();
            this.panelHead.SuspendLayout();
            this.panelWizardPage.SuspendLayout();
            this.panel_wizardMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHead
            // 
            this.panelHead.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelHead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelHead.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.panelHead, "panelHead");
            this.panelHead.Name = "panelHead";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // labelInstruction
            // 
            resources.ApplyResources(this.labelInstruction, "labelInstruction");
            this.labelInstruction.MaximumSize = new System.Drawing.Size(500, 0);
            this.labelInstruction.Name = "labelInstruction";
            // 
            // button_Back
            // 
            resources.ApplyResources(this.button_Back, "button_Back");
            this.button_Back.Name = "button_Back";
            this.button_Back.UseVisualStyleBackColor = true;
            this.button_Back.Click += new System.EventHandler(this.button_Back_Click);
            // 
            // button_Next
            // 
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.Name = "button_Next";
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // panelWizardPage
            // 
            this.panelWizardPage.Controls.Add(this.panel_wizardMain);
            this.panelWizardPage.Controls.Add(this.panelContent);
            resources.ApplyResources(this.panelWizardPage, "panelWizardPage");
            this.panelWizardPage.Name = "panelWizardPage";
            // 
            // panel_wizardMain
            // 
            this.panel_wizardMain.Controls.Add(this.labelFolderInst);
            this.panel_wizardMain.Controls.Add(this.labelWorkflowInst);
            this.panel_wizardMain.Controls.Add(this.button_folderWizard);
            this.panel_wizardMain.Controls.Add(this.labelDeviceInst);
            this.panel_wizardMain.Controls.Add(this.button_deviceWizard);
            this.panel_wizardMain.Controls.Add(this.button_workflowWizard);
            resources.ApplyResources(this.panel_wizardMain, "panel_wizardMain");
            this.panel_wizardMain.Name = "panel_wizardMain";
            this.panel_wizardMain.VisibleChanged += new System.EventHandler(this.panel_wizardMain_VisibleChanged);
            // 
            // labelFolderInst
            // 
            resources.ApplyResources(this.labelFolderInst, "labelFolderInst");
            this.labelFolderInst.BackColor = System.Drawing.Color.Transparent;
            this.labelFolderInst.MaximumSize = new System.Drawing.Size(360, 0);
            this.labelFolderInst.Name = "labelFolderInst";
            this.labelFolderInst.Click += new System.EventHandler(this.button_folderWizard_Click);
            // 
            // labelWorkflowInst
            // 
            resources.ApplyResources(this.labelWorkflowInst, "labelWorkflowInst");
            this.labelWorkflowInst.BackColor = System.Drawing.Color.Transparent;
            this.labelWorkflowInst.MaximumSize = new System.Drawing.Size(360, 0);
            this.labelWorkflowInst.Name = "labelWorkflowInst";
            this.labelWorkflowInst.Click += new System.EventHandler(this.button_workflowWizard_Click);
            // 
            // button_folderWizard
            // 
            this.button_folderWizard.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.button_folderWizard, "button_folderWizard");
            this.button_folderWizard.Name = "button_folderWizard";
            this.button_folderWizard.UseVisualStyleBackColor = false;
            this.button_folderWizard.Click += new System.EventHandler(this.button_folderWizard_Click);
            // 
            // labelDeviceInst
            // 
            resources.ApplyResources(this.labelDeviceInst, "labelDeviceInst");
            this.labelDeviceInst.BackColor = System.Drawing.Color.Transparent;
            this.labelDeviceInst.MaximumSize = new System.Drawing.Size(360, 0);
            this.labelDeviceInst.Name = "labelDeviceInst";
            this.labelDeviceInst.Click += new System.EventHandler(this.button_deviceWizard_Click);
            // 
            // button_deviceWizard
            // 
            this.button_deviceWizard.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.button_deviceWizard, "button_deviceWizard");
            this.button_deviceWizard.Name = "button_deviceWizard";
            this.button_deviceWizard.UseVisualStyleBackColor = false;
            this.button_deviceWizard.Click += new System.EventHandler(this.button_deviceWizard_Click);
            // 
            // button_workflowWizard
            // 
            this.button_workflowWizard.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.button_workflowWizard, "button_workflowWizard");
            this.button_workflowWizard.Name = "button_workflowWizard";
            this.button_workflowWizard.UseVisualStyleBackColor = false;
            this.button_workflowWizard.Click += new System.EventHandler(this.button_workflowWizard_Click);
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.Name = "panelContent";
            // 
            // labelSeparatorWizard
            // 
            this.labelSeparatorWizard.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelSeparatorWizard, "labelSeparatorWizard");
            this.labelSeparatorWizard.Name = "labelSeparatorWizard";
            // 
            // SetUpWizardDlg2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelInstruction);
            this.Controls.Add(this.labelSeparatorWizard);
            this.Controls.Add(this.panelWizardPage);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Next);
            this.Controls.Add(this.button_Back);
            this.Controls.Add(this.panelHead);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetUpWizardDlg2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetUpWizardDlg2_FormClosing);
            this.Load += new System.EventHandler(this.SetUpWizardDlg2_Load);
            this.panelHead.ResumeLayout(false);
            this.panelHead.PerformLayout();
            this.panelWizardPage.ResumeLayout(false);
            this.panel_wizardMain.ResumeLayout(false);
            this.panel_wizardMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelHead;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button button_Back;
        private System.Windows.Forms.Button button_Next;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Panel panelWizardPage;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Label labelInstruction;
        private System.Windows.Forms.Label labelSeparatorWizard;
        private System.Windows.Forms.Label labelWorkflowInst;
        private System.Windows.Forms.Label labelDeviceInst;
        private System.Windows.Forms.Label labelFolderInst;
        private System.Windows.Forms.Button button_workflowWizard;
        private System.Windows.Forms.Button button_deviceWizard;
        private System.Windows.Forms.Button button_folderWizard;
        private System.Windows.Forms.Panel panel_wizardMain;
    }
}
