namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    partial class ReceivingFolderWizardPage
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceivingFolderWizardPage));
            this.button_User_Delete = new System.Windows.Forms.Button();
            this.button_User_Apply = new System.Windows.Forms.Button();
            this.button_User_New = new System.Windows.Forms.Button();
            this.listBox_Users = new System.Windows.Forms.ListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_ShareName = new System.Windows.Forms.TextBox();
            this.button_browse = new System.Windows.Forms.Button();
            this.textBox_FolderPath = new System.Windows.Forms.TextBox();
            this.label_ShareName = new System.Windows.Forms.Label();
            this.label_FolderPath = new System.Windows.Forms.Label();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.contextMenuStrip3.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_User_Delete
            // 
            resources.ApplyResources(this.button_User_Delete, "button_User_Delete");
            this.button_User_Delete.Name = "button_User_Delete";
            this.button_User_Delete.UseVisualStyleBackColor = true;
            this.button_User_Delete.Click += new System.EventHandler(this.button_User_Delete_Click);
            // 
            // button_User_Apply
            // 
            resources.ApplyResources(this.button_User_Apply, "button_User_Apply");
            this.button_User_Apply.Name = "button_User_Apply";
            this.button_User_Apply.UseVisualStyleBackColor = true;
            this.button_User_Apply.Click += new System.EventHandler(this.button_User_Apply_Click);
            // 
            // button_User_New
            // 
            resources.ApplyResources(this.button_User_New, "button_User_New");
            this.button_User_New.Name = "button_User_New";
            this.button_User_New.UseVisualStyleBackColor = true;
            this.button_User_New.Click += new System.EventHandler(this.button_User_New_Click);
            // 
            // listBox_Users
            // 
            this.listBox_Users.FormattingEnabled = true;
            resources.ApplyResources(this.listBox_Users, "listBox_Users");
            this.listBox_Users.Name = "listBox_Users";
            this.listBox_Users.SelectedIndexChanged += new System.EventHandler(this.listBox_Users_SelectedIndexChanged);
            this.listBox_Users.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown_listBox_Users);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // textBox_ShareName
            // 
            resources.ApplyResources(this.textBox_ShareName, "textBox_ShareName");
            this.textBox_ShareName.Name = "textBox_ShareName";
            this.textBox_ShareName.TextChanged += new System.EventHandler(this.textBox_ShareName_TextChanged);
            // 
            // button_browse
            // 
            resources.ApplyResources(this.button_browse, "button_browse");
            this.button_browse.Name = "button_browse";
            this.button_browse.UseVisualStyleBackColor = true;
            this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
            // 
            // textBox_FolderPath
            // 
            resources.ApplyResources(this.textBox_FolderPath, "textBox_FolderPath");
            this.textBox_FolderPath.Name = "textBox_FolderPath";
            this.textBox_FolderPath.TextChanged += new System.EventHandler(this.textBox_FolderPath_TextChanged);
            // 
            // label_ShareName
            // 
            resources.ApplyResources(this.label_ShareName, "label_ShareName");
            this.label_ShareName.Name = "label_ShareName";
            // 
            // label_FolderPath
            // 
            resources.ApplyResources(this.label_FolderPath, "label_FolderPath");
            this.label_FolderPath.Name = "label_FolderPath";
            // 
            // contextMenuStrip3
            // 
            resources.ApplyResources(this.contextMenuStrip3, "contextMenuStrip3");
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem1});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // contextMenuStrip2
            // 
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkRate = 0;
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // ReceivingFolderWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_User_Apply);
            this.Controls.Add(this.button_User_Delete);
            this.Controls.Add(this.button_User_New);
            this.Controls.Add(this.label_FolderPath);
            this.Controls.Add(this.listBox_Users);
            this.Controls.Add(this.label_ShareName);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBox_FolderPath);
            this.Controls.Add(this.textBox_ShareName);
            this.Controls.Add(this.button_browse);
            this.Name = "ReceivingFolderWizardPage";
            this.Load += new System.EventHandler(this.ReceivingFolderWizardPage_Load);
            this.contextMenuStrip3.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_User_Delete;
        private System.Windows.Forms.Button button_User_Apply;
        private System.Windows.Forms.Button button_User_New;
        private System.Windows.Forms.ListBox listBox_Users;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_ShareName;
        private System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.TextBox textBox_FolderPath;
        private System.Windows.Forms.Label label_ShareName;
        private System.Windows.Forms.Label label_FolderPath;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
