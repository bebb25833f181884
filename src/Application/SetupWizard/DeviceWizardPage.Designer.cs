namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    partial class DeviceWizardPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceWizardPage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonDeleteDevice = new System.Windows.Forms.Button();
            this.buttonAddDevice = new System.Windows.Forms.Button();
            this.dataGridViewDeviceList = new System.Windows.Forms.DataGridView();
            this.CheckboxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.supportTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.baseModelNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSet1 = new SELLELOR.Applications.MainDialog.DataSet1();
            this.dataSet1BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelAddDevice = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1BindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDeleteDevice
            // 
            resources.ApplyResources(this.buttonDeleteDevice, "buttonDeleteDevice");
            this.buttonDeleteDevice.Name = "buttonDeleteDevice";
            this.buttonDeleteDevice.UseVisualStyleBackColor = true;
            this.buttonDeleteDevice.Click += new System.EventHandler(this.buttonDeleteDevice_Click);
            // 
            // buttonAddDevice
            // 
            resources.ApplyResources(this.buttonAddDevice, "buttonAddDevice");
            this.buttonAddDevice.Name = "buttonAddDevice";
            this.buttonAddDevice.UseVisualStyleBackColor = true;
            this.buttonAddDevice.Click += new System.EventHandler(this.buttonAddDevice_Click);
            // 
            // dataGridViewDeviceList
            // 
            this.dataGridViewDeviceList.AllowUserToAddRows = false;
            this.dataGridViewDeviceList.AllowUserToDeleteRows = false;
            this.dataGridViewDeviceList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewDeviceList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDeviceList.AutoGenerateColumns = false;
            this.dataGridViewDeviceList.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewDeviceList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewDeviceList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDeviceList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDeviceList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewDeviceList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CheckboxColumn,
            this.No,
            this.displayNameDataGridViewTextBoxColumn,
            this.ipAddressDataGridViewTextBoxColumn,
            this.hostnameDataGridViewTextBoxColumn,
            this.serialNumberDataGridViewTextBoxColumn,
            this.keyDataGridViewTextBoxColumn,
            this.supportTypeDataGridViewTextBoxColumn,
            this.baseModelNameDataGridViewTextBoxColumn});
            this.dataGridViewDeviceList.DataMember = "DataTable1";
            this.dataGridViewDeviceList.DataSource = this.dataSet1;
            this.dataGridViewDeviceList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewDeviceList.GridColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.dataGridViewDeviceList, "dataGridViewDeviceList");
            this.dataGridViewDeviceList.MultiSelect = false;
            this.dataGridViewDeviceList.Name = "dataGridViewDeviceList";
            this.dataGridViewDeviceList.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            this.dataGridViewDeviceList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewDeviceList.RowTemplate.Height = 30;
            this.dataGridViewDeviceList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDeviceList.ShowCellErrors = false;
            this.dataGridViewDeviceList.ShowEditingIcon = false;
            this.dataGridViewDeviceList.ShowRowErrors = false;
            this.dataGridViewDeviceList.StandardTab = true;
            this.dataGridViewDeviceList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewDeviceList_CellFormatting);
            this.dataGridViewDeviceList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewDeviceList_CellMouseClick);
            this.dataGridViewDeviceList.SelectionChanged += new System.EventHandler(this.dataGridViewDeviceList_SelectionChanged);
            // 
            // CheckboxColumn
            // 
            this.CheckboxColumn.FillWeight = 136.0544F;
            resources.ApplyResources(this.CheckboxColumn, "CheckboxColumn");
            this.CheckboxColumn.Name = "CheckboxColumn";
            // 
            // No
            // 
            resources.ApplyResources(this.No, "No");
            this.No.Name = "No";
            // 
            // displayNameDataGridViewTextBoxColumn
            // 
            this.displayNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.displayNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayName";
            this.displayNameDataGridViewTextBoxColumn.FillWeight = 87.98186F;
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn, "displayNameDataGridViewTextBoxColumn");
            this.displayNameDataGridViewTextBoxColumn.Name = "displayNameDataGridViewTextBoxColumn";
            // 
            // ipAddressDataGridViewTextBoxColumn
            // 
            this.ipAddressDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ipAddressDataGridViewTextBoxColumn.DataPropertyName = "IpAddress";
            this.ipAddressDataGridViewTextBoxColumn.FillWeight = 87.98186F;
            resources.ApplyResources(this.ipAddressDataGridViewTextBoxColumn, "ipAddressDataGridViewTextBoxColumn");
            this.ipAddressDataGridViewTextBoxColumn.Name = "ipAddressDataGridViewTextBoxColumn";
            // 
            // hostnameDataGridViewTextBoxColumn
            // 
            this.hostnameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.hostnameDataGridViewTextBoxColumn.DataPropertyName = "Hostname";
            this.hostnameDataGridViewTextBoxColumn.FillWeight = 87.98186F;
            resources.ApplyResources(this.hostnameDataGridViewTextBoxColumn, "hostnameDataGridViewTextBoxColumn");
            this.hostnameDataGridViewTextBoxColumn.Name = "hostnameDataGridViewTextBoxColumn";
            // 
            // serialNumberDataGridViewTextBoxColumn
            // 
            this.serialNumberDataGridViewTextBoxColumn.DataPropertyName = "SerialNumber";
            resources.ApplyResources(this.serialNumberDataGridViewTextBoxColumn, "serialNumberDataGridViewTextBoxColumn");
            this.serialNumberDataGridViewTextBoxColumn.Name = "serialNumberDataGridViewTextBoxColumn";
            // 
            // keyDataGridViewTextBoxColumn
            // 
            this.keyDataGridViewTextBoxColumn.DataPropertyName = "Key";
            resources.ApplyResources(this.keyDataGridViewTextBoxColumn, "keyDataGridViewTextBoxColumn");
            this.keyDataGridViewTextBoxColumn.Name = "keyDataGridViewTextBoxColumn";
            // 
            // supportTypeDataGridViewTextBoxColumn
            // 
            this.supportTypeDataGridViewTextBoxColumn.DataPropertyName = "SupportType";
            resources.ApplyResources(this.supportTypeDataGridViewTextBoxColumn, "supportTypeDataGridViewTextBoxColumn");
            this.supportTypeDataGridViewTextBoxColumn.Name = "supportTypeDataGridViewTextBoxColumn";
            // 
            // baseModelNameDataGridViewTextBoxColumn
            // 
            this.baseModelNameDataGridViewTextBoxColumn.DataPropertyName = "BaseModelName";
            resources.ApplyResources(this.baseModelNameDataGridViewTextBoxColumn, "baseModelNameDataGridViewTextBoxColumn");
            this.baseModelNameDataGridViewTextBoxColumn.Name = "baseModelNameDataGridViewTextBoxColumn";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "DataSet1";
            this.dataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dataSet1BindingSource
            // 
            this.dataSet1BindingSource.DataSource = this.dataSet1;
            this.dataSet1BindingSource.Position = 0;
            // 
            // labelAddDevice
            // 
            resources.ApplyResources(this.labelAddDevice, "labelAddDevice");
            this.labelAddDevice.Name = "labelAddDevice";
            // 
            // DeviceWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonDeleteDevice);
            this.Controls.Add(this.buttonAddDevice);
            this.Controls.Add(this.labelAddDevice);
            this.Controls.Add(this.dataGridViewDeviceList);
            this.Name = "DeviceWizardPage";
            this.SubWizardNext += new WizardPageEventHandler(this.DeviceWizardPage_SubWizardNext);
            this.Load += new System.EventHandler(this.AddDeviceWizardPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1BindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelAddDevice;
        private System.Windows.Forms.BindingSource dataSet1BindingSource;
        private DataSet1 dataSet1;
        internal System.Windows.Forms.Button buttonDeleteDevice;
        internal System.Windows.Forms.Button buttonAddDevice;
        public System.Windows.Forms.DataGridView dataGridViewDeviceList;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CheckboxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn No;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipAddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn supportTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn baseModelNameDataGridViewTextBoxColumn;
    }
}
