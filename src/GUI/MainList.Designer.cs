namespace SELLELOR.Applications.MainDialog.GUI
{
    partial class MainList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainList));
            this.deviceList = new System.Windows.Forms.DataGridView();
            this.Selection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DeviceNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SupportType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseModelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.deviceDataSet = new DataSet1();
            this.button_DeleteDevice = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.HostName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_About = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSeparatorMainDialog = new System.Windows.Forms.Label();
            this.toolStripMainDialog = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonWizard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonDiscovery = new System.Windows.Forms.ToolStripDropDownButton();
            this.iPAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonDeviceLogin = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPreferences = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonReceiving = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDistribution = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonWorkflow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImportExport = new System.Windows.Forms.ToolStripButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label_Version = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.deviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceDataSet)).BeginInit();
            this.toolStripMainDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceList
            // 
            this.deviceList.AllowUserToAddRows = false;
            this.deviceList.AllowUserToDeleteRows = false;
            this.deviceList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.deviceList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.deviceList.AutoGenerateColumns = false;
            this.deviceList.BackgroundColor = System.Drawing.Color.White;
            this.deviceList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.deviceList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.deviceList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.deviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.deviceList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selection,
            this.DeviceNumber,
            this.displayNameDataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn1,
            this.hostnameDataGridViewTextBoxColumn,
            this.SerialNumber,
            this.Key,
            this.SupportType,
            this.BaseModelName});
            this.deviceList.DataSource = this.bindingSource1;
            this.deviceList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.deviceList.ReadOnly = true;
            this.deviceList.GridColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.deviceList, "deviceList");
            this.deviceList.Name = "deviceList";
            this.deviceList.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            this.deviceList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.deviceList.RowTemplate.Height = 30;
            this.deviceList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.deviceList.ShowCellErrors = false;
            this.deviceList.ShowEditingIcon = false;
            this.deviceList.ShowRowErrors = false;
            this.deviceList.StandardTab = true;
            this.deviceList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.deviceList_CellContentClick);
            this.deviceList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.deviceList_DoubleClick);
            this.deviceList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.deviceList_CellFormatting);
            this.deviceList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.deviceList_ColumnHeaderMouseClick);
            this.deviceList.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.deviceList_RowsAdded);
            this.deviceList.SelectionChanged += new System.EventHandler(this.deviceList_SelectionChanged);
            // 
            // Selection
            // 
            resources.ApplyResources(this.Selection, "Selection");
            this.Selection.Name = "Selection";
            this.Selection.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DeviceNumber
            // 
            this.DeviceNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DeviceNumber.FillWeight = 29.62963F;
            resources.ApplyResources(this.DeviceNumber, "DeviceNumber");
            this.DeviceNumber.Name = "DeviceNumber";
            // 
            // displayNameDataGridViewTextBoxColumn3
            // 
            this.displayNameDataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.displayNameDataGridViewTextBoxColumn3.DataPropertyName = "DisplayName";
            this.displayNameDataGridViewTextBoxColumn3.FillWeight = 123.4568F;
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn3, "displayNameDataGridViewTextBoxColumn3");
            this.displayNameDataGridViewTextBoxColumn3.Name = "displayNameDataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "IpAddress";
            this.dataGridViewTextBoxColumn1.FillWeight = 123.4568F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // hostnameDataGridViewTextBoxColumn
            // 
            this.hostnameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.hostnameDataGridViewTextBoxColumn.DataPropertyName = "Hostname";
            this.hostnameDataGridViewTextBoxColumn.FillWeight = 123.4568F;
            resources.ApplyResources(this.hostnameDataGridViewTextBoxColumn, "hostnameDataGridViewTextBoxColumn");
            this.hostnameDataGridViewTextBoxColumn.Name = "hostnameDataGridViewTextBoxColumn";
            // 
            // SerialNumber
            // 
            this.SerialNumber.DataPropertyName = "SerialNumber";
            resources.ApplyResources(this.SerialNumber, "SerialNumber");
            this.SerialNumber.Name = "SerialNumber";
            // 
            // Key
            // 
            this.Key.DataPropertyName = "Key";
            resources.ApplyResources(this.Key, "Key");
            this.Key.Name = "Key";
            // 
            // SupportType
            // 
            this.SupportType.DataPropertyName = "SupportType";
            resources.ApplyResources(this.SupportType, "SupportType");
            this.SupportType.Name = "SupportType";
            // 
            // BaseModelName
            // 
            this.BaseModelName.DataPropertyName = "BaseModelName";
            resources.ApplyResources(this.BaseModelName, "BaseModelName");
            this.BaseModelName.Name = "BaseModelName";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataMember = "DataTable1";
            this.bindingSource1.DataSource = this.deviceDataSet;
            // 
            // deviceDataSet
            // 
            this.deviceDataSet.DataSetName = "DeviceDataSet";
            this.deviceDataSet.Locale = new System.Globalization.CultureInfo("en-US");
            this.deviceDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // button_DeleteDevice
            // 
            resources.ApplyResources(this.button_DeleteDevice, "button_DeleteDevice");
            this.button_DeleteDevice.Name = "button_DeleteDevice";
            this.button_DeleteDevice.UseVisualStyleBackColor = true;
            this.button_DeleteDevice.Click += new System.EventHandler(this.button_DeleteDevice_Click);
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // HostName
            // 
            this.HostName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.HostName.DataPropertyName = "HostName";
            resources.ApplyResources(this.HostName, "HostName");
            this.HostName.Name = "HostName";
            // 
            // displayNameDataGridViewTextBoxColumn
            // 
            this.displayNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayName";
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn, "displayNameDataGridViewTextBoxColumn");
            this.displayNameDataGridViewTextBoxColumn.Name = "displayNameDataGridViewTextBoxColumn";
            // 
            // displayNameDataGridViewTextBoxColumn1
            // 
            this.displayNameDataGridViewTextBoxColumn1.DataPropertyName = "DisplayName";
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn1, "displayNameDataGridViewTextBoxColumn1");
            this.displayNameDataGridViewTextBoxColumn1.Name = "displayNameDataGridViewTextBoxColumn1";
            // 
            // displayNameDataGridViewTextBoxColumn2
            // 
            this.displayNameDataGridViewTextBoxColumn2.DataPropertyName = "DisplayName";
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn2, "displayNameDataGridViewTextBoxColumn2");
            this.displayNameDataGridViewTextBoxColumn2.Name = "displayNameDataGridViewTextBoxColumn2";
            // 
            // button_About
            // 
            resources.ApplyResources(this.button_About, "button_About");
            this.button_About.Name = "button_About";
            this.button_About.UseVisualStyleBackColor = true;
            this.button_About.Click += new System.EventHandler(this.button_About_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelSeparatorMainDialog
            // 
            this.labelSeparatorMainDialog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelSeparatorMainDialog, "labelSeparatorMainDialog");
            this.labelSeparatorMainDialog.Name = "labelSeparatorMainDialog";
            // 
            // toolStripMainDialog
            // 
            this.toolStripMainDialog.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.toolStripMainDialog, "toolStripMainDialog");
            this.toolStripMainDialog.GripMargin = new System.Windows.Forms.Padding(4);
            this.toolStripMainDialog.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMainDialog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonWizard,
            this.toolStripSeparator3,
            this.toolStripButtonAddDevice,
            this.toolStripDropDownButtonDiscovery,
            this.toolStripButtonDeviceLogin,
            this.toolStripButtonPreferences,
            this.toolStripSeparator1,
            this.toolStripButtonReceiving,
            this.toolStripButtonDistribution,
            this.toolStripButtonLog,
            this.toolStripSeparator2,
            this.toolStripButtonWorkflow,
            this.toolStripButtonImportExport});
            this.toolStripMainDialog.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMainDialog.Name = "toolStripMainDialog";
            this.toolStripMainDialog.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonWizard
            // 
            this.toolStripButtonWizard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWizard.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.wizard_setup_new;
            resources.ApplyResources(this.toolStripButtonWizard, "toolStripButtonWizard");
            this.toolStripButtonWizard.Name = "toolStripButtonWizard";
            this.toolStripButtonWizard.Click += new System.EventHandler(this.toolStripButtonWizard_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonAddDevice
            // 
            this.toolStripButtonAddDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddDevice.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.device_add;
            resources.ApplyResources(this.toolStripButtonAddDevice, "toolStripButtonAddDevice");
            this.toolStripButtonAddDevice.Name = "toolStripButtonAddDevice";
            this.toolStripButtonAddDevice.Click += new System.EventHandler(this.toolStripButtonAddDevice_Click);
            // 
            // toolStripDropDownButtonDiscovery
            // 
            this.toolStripDropDownButtonDiscovery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iPAddressToolStripMenuItem,
            this.iPRangeToolStripMenuItem,
            this.localNetworkToolStripMenuItem,
            this.autoToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButtonDiscovery, "toolStripDropDownButtonDiscovery");
            this.toolStripDropDownButtonDiscovery.Name = "toolStripDropDownButtonDiscovery";
            resources.ApplyResources(this.iPAddressToolStripMenuItem, "iPAddressToolStripMenuItem");
            this.iPAddressToolStripMenuItem.Name = "iPAddressToolStripMenuItem";
            this.iPAddressToolStripMenuItem.Click += new System.EventHandler(this.iPAddressToolStripMenuItem_Click);
            resources.ApplyResources(this.iPRangeToolStripMenuItem, "iPRangeToolStripMenuItem");
            this.iPRangeToolStripMenuItem.Name = "iPRangeToolStripMenuItem";
            this.iPRangeToolStripMenuItem.Click += new System.EventHandler(this.iPRangeToolStripMenuItem_Click);
            resources.ApplyResources(this.localNetworkToolStripMenuItem, "localNetworkToolStripMenuItem");
            this.localNetworkToolStripMenuItem.Name = "localNetworkToolStripMenuItem";
            this.localNetworkToolStripMenuItem.Click += new System.EventHandler(this.localNetworkToolStripMenuItem_Click);
            resources.ApplyResources(this.autoToolStripMenuItem, "autoToolStripMenuItem");
            this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
            this.autoToolStripMenuItem.Click += new System.EventHandler(this.autoToolStripMenuItem_Click);
            // 
            // toolStripButtonDeviceLogin
            // 
            this.toolStripButtonDeviceLogin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeviceLogin.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.device_login;
            resources.ApplyResources(this.toolStripButtonDeviceLogin, "toolStripButtonDeviceLogin");
            this.toolStripButtonDeviceLogin.Name = "toolStripButtonDeviceLogin";
            this.toolStripButtonDeviceLogin.Click += new System.EventHandler(this.toolStripButtonDeviceLogin_Click);
            // 
            // toolStripButtonPreferences
            // 
            this.toolStripButtonPreferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreferences.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.preferences1;
            resources.ApplyResources(this.toolStripButtonPreferences, "toolStripButtonPreferences");
            this.toolStripButtonPreferences.Name = "toolStripButtonPreferences";
            this.toolStripButtonPreferences.Click += new System.EventHandler(this.toolStripButtonPreferences_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonReceiving
            // 
            this.toolStripButtonReceiving.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReceiving.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.receiving_folder;
            resources.ApplyResources(this.toolStripButtonReceiving, "toolStripButtonReceiving");
            this.toolStripButtonReceiving.Name = "toolStripButtonReceiving";
            this.toolStripButtonReceiving.Click += new System.EventHandler(this.toolStripButtonReceiving_Click);
            // 
            // toolStripButtonDistribution
            // 
            this.toolStripButtonDistribution.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDistribution.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.distribution_folder;
            resources.ApplyResources(this.toolStripButtonDistribution, "toolStripButtonDistribution");
            this.toolStripButtonDistribution.Name = "toolStripButtonDistribution";
            this.toolStripButtonDistribution.Click += new System.EventHandler(this.toolStripButtonDistribution_Click);
            // 
            // toolStripButtonLog
            // 
            this.toolStripButtonLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLog.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.log_distribution;
            resources.ApplyResources(this.toolStripButtonLog, "toolStripButtonLog");
            this.toolStripButtonLog.Name = "toolStripButtonLog";
            this.toolStripButtonLog.Click += new System.EventHandler(this.toolStripButtonLog_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonWorkflow
            // 
            this.toolStripButtonWorkflow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWorkflow.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.add_workflow;
            resources.ApplyResources(this.toolStripButtonWorkflow, "toolStripButtonWorkflow");
            this.toolStripButtonWorkflow.Name = "toolStripButtonWorkflow";
            this.toolStripButtonWorkflow.Click += new System.EventHandler(this.toolStripButtonWorkflow_Click);
            // 
            // toolStripButtonImportExport
            // 
            this.toolStripButtonImportExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImportExport.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.import_exportWorkflow;
            resources.ApplyResources(this.toolStripButtonImportExport, "toolStripButtonImportExport");
            this.toolStripButtonImportExport.Name = "toolStripButtonImportExport";
            this.toolStripButtonImportExport.Click += new System.EventHandler(this.toolStripButtonImportExport_Click);
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label_Version
            // 
            resources.ApplyResources(this.label_Version, "label_Version");
            this.label_Version.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label_Version.Name = "label_Version";
            this.label_Version.Click += new System.EventHandler(this.button_About_Click);
            // 
            // MainList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.button_Close;
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.toolStripMainDialog);
            this.Controls.Add(this.button_DeleteDevice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelSeparatorMainDialog);
            this.Controls.Add(this.button_About);
            this.Controls.Add(this.deviceList);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainList";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainList_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainList_FormClosing);
            this.Load += new System.EventHandler(this.MainList_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.deviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceDataSet)).EndInit();
            this.toolStripMainDialog.ResumeLayout(false);
            this.toolStripMainDialog.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource1;
        private DataSet1 deviceDataSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn modelNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iPAddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_DeleteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn HostName;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridView deviceList;
        private System.Windows.Forms.Button button_About;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSeparatorMainDialog;
        private System.Windows.Forms.ToolStrip toolStripMainDialog;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDevice;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonDiscovery;
        private System.Windows.Forms.ToolStripMenuItem iPAddressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iPRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem localNetworkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeviceLogin;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreferences;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonReceiving;
        private System.Windows.Forms.ToolStripButton toolStripButtonDistribution;
        private System.Windows.Forms.ToolStripButton toolStripButtonWorkflow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonWizard;
        private System.Windows.Forms.ToolStripButton toolStripButtonImportExport;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_Version;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selection;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Key;
        private System.Windows.Forms.DataGridViewTextBoxColumn SupportType;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseModelName;
    }
}
