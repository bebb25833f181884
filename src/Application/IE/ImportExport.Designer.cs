namespace SELLELOR.Applications.MainDialog.Application.IE
{
    partial class ImportExport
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExport));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button_Close = new System.Windows.Forms.Button();
            this.panel_hed = new System.Windows.Forms.Panel();
            this.label_message = new System.Windows.Forms.Label();
            this.panel_SelectMethod = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label_export = new System.Windows.Forms.Label();
            this.label_Import = new System.Windows.Forms.Label();
            this.radioButton_ToFile = new System.Windows.Forms.RadioButton();
            this.checkBox_overwrite = new System.Windows.Forms.CheckBox();
            this.radioButton_fromfile = new System.Windows.Forms.RadioButton();
            this.radioButton_fromdevice = new System.Windows.Forms.RadioButton();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.panel_SelectDevice = new System.Windows.Forms.Panel();
            this.button_StopConnection = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_testConnection = new System.Windows.Forms.Button();
            this.deviceList = new System.Windows.Forms.DataGridView();
            this.Selection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DeviceListNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.supportTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseModelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConnectResult = new System.Windows.Forms.DataGridViewImageColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.deviceDataSet = new DataSet1();
            this.panel_Summary = new System.Windows.Forms.Panel();
            this.button_Stop = new System.Windows.Forms.Button();
            this.panel_SummaryLabel = new System.Windows.Forms.Label();
            this.progressBar_Connection = new System.Windows.Forms.ProgressBar();
            this.deviceListResult = new System.Windows.Forms.DataGridView();
            this.DeviceListResultNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewImageColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayNameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipAddressDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostnameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.supportTypeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.baseModelNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_SelectFile = new System.Windows.Forms.Panel();
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_filepath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_Confirm = new System.Windows.Forms.Panel();
            this.textBox_confirm = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel_setTargetPath = new System.Windows.Forms.Panel();
            this.button_setTargetPath = new System.Windows.Forms.Button();
            this.textBox_targetPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel_hed.SuspendLayout();
            this.panel_SelectMethod.SuspendLayout();
            this.panel_SelectDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceDataSet)).BeginInit();
            this.panel_Summary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceListResult)).BeginInit();
            this.panel_SelectFile.SuspendLayout();
            this.panel_Confirm.SuspendLayout();
            this.panel_setTargetPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // panel_hed
            // 
            this.panel_hed.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel_hed.Controls.Add(this.label_message);
            resources.ApplyResources(this.panel_hed, "panel_hed");
            this.panel_hed.Name = "panel_hed";
            // 
            // label_message
            // 
            resources.ApplyResources(this.label_message, "label_message");
            this.label_message.MaximumSize = new System.Drawing.Size(480, 0);
            this.label_message.Name = "label_message";
            // 
            // panel_SelectMethod
            // 
            this.panel_SelectMethod.BackColor = System.Drawing.Color.Transparent;
            this.panel_SelectMethod.Controls.Add(this.label4);
            this.panel_SelectMethod.Controls.Add(this.label_export);
            this.panel_SelectMethod.Controls.Add(this.label_Import);
            this.panel_SelectMethod.Controls.Add(this.radioButton_ToFile);
            this.panel_SelectMethod.Controls.Add(this.checkBox_overwrite);
            this.panel_SelectMethod.Controls.Add(this.radioButton_fromfile);
            this.panel_SelectMethod.Controls.Add(this.radioButton_fromdevice);
            resources.ApplyResources(this.panel_SelectMethod, "panel_SelectMethod");
            this.panel_SelectMethod.Name = "panel_SelectMethod";
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label_export
            // 
            resources.ApplyResources(this.label_export, "label_export");
            this.label_export.Name = "label_export";
            // 
            // label_Import
            // 
            resources.ApplyResources(this.label_Import, "label_Import");
            this.label_Import.Name = "label_Import";
            // 
            // radioButton_ToFile
            // 
            resources.ApplyResources(this.radioButton_ToFile, "radioButton_ToFile");
            this.radioButton_ToFile.Name = "radioButton_ToFile";
            this.radioButton_ToFile.TabStop = true;
            this.radioButton_ToFile.UseVisualStyleBackColor = true;
            // 
            // checkBox_overwrite
            // 
            resources.ApplyResources(this.checkBox_overwrite, "checkBox_overwrite");
            this.checkBox_overwrite.MaximumSize = new System.Drawing.Size(280, 0);
            this.checkBox_overwrite.Name = "checkBox_overwrite";
            this.checkBox_overwrite.UseVisualStyleBackColor = true;
            // 
            // radioButton_fromfile
            // 
            resources.ApplyResources(this.radioButton_fromfile, "radioButton_fromfile");
            this.radioButton_fromfile.Name = "radioButton_fromfile";
            this.radioButton_fromfile.UseVisualStyleBackColor = true;
            // 
            // radioButton_fromdevice
            // 
            resources.ApplyResources(this.radioButton_fromdevice, "radioButton_fromdevice");
            this.radioButton_fromdevice.Checked = true;
            this.radioButton_fromdevice.Name = "radioButton_fromdevice";
            this.radioButton_fromdevice.TabStop = true;
            this.radioButton_fromdevice.UseVisualStyleBackColor = true;
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // panel_SelectDevice
            // 
            this.panel_SelectDevice.BackColor = System.Drawing.Color.Transparent;
            this.panel_SelectDevice.Controls.Add(this.button_StopConnection);
            this.panel_SelectDevice.Controls.Add(this.progressBar1);
            this.panel_SelectDevice.Controls.Add(this.button_testConnection);
            this.panel_SelectDevice.Controls.Add(this.deviceList);
            resources.ApplyResources(this.panel_SelectDevice, "panel_SelectDevice");
            this.panel_SelectDevice.Name = "panel_SelectDevice";
            this.panel_SelectDevice.VisibleChanged += new System.EventHandler(this.panel_SelectDevice_VisibleChanged);
            // 
            // button_StopConnection
            // 
            resources.ApplyResources(this.button_StopConnection, "button_StopConnection");
            this.button_StopConnection.Name = "button_StopConnection";
            this.button_StopConnection.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.MarqueeAnimationSpeed = 30;
            this.progressBar1.Name = "progressBar1";
            // 
            // button_testConnection
            // 
            resources.ApplyResources(this.button_testConnection, "button_testConnection");
            this.button_testConnection.Name = "button_testConnection";
            this.button_testConnection.UseVisualStyleBackColor = true;
            // 
            // deviceList
            // 
            this.deviceList.AllowUserToAddRows = false;
            this.deviceList.AllowUserToDeleteRows = false;
            this.deviceList.AllowUserToOrderColumns = true;
            this.deviceList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.deviceList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.deviceList, "deviceList");
            this.deviceList.AutoGenerateColumns = false;
            this.deviceList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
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
            this.DeviceListNumber,
            this.displayNameDataGridViewTextBoxColumn,
            this.ipAddressDataGridViewTextBoxColumn,
            this.hostnameDataGridViewTextBoxColumn,
            this.keyDataGridViewTextBoxColumn,
            this.serialNumberDataGridViewTextBoxColumn,
            this.supportTypeDataGridViewTextBoxColumn,
            this.BaseModelName,
            this.ConnectResult});
            this.deviceList.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.bindingSource1, "DisplayName", true));
            this.deviceList.DataSource = this.bindingSource1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.deviceList.DefaultCellStyle = dataGridViewCellStyle3;
            this.deviceList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.deviceList.GridColor = System.Drawing.Color.LightGray;
            this.deviceList.MultiSelect = false;
            this.deviceList.Name = "deviceList";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.deviceList.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.deviceList.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.AliceBlue;
            this.deviceList.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.deviceList.RowTemplate.Height = 30;
            this.deviceList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.deviceList.ShowCellErrors = false;
            this.deviceList.ShowEditingIcon = false;
            this.deviceList.ShowRowErrors = false;
            this.deviceList.StandardTab = true;
            this.deviceList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrid_DeviceList_CellFormatting);
            this.deviceList.SelectionChanged += new System.EventHandler(this.deviceList_SelectionChanged);
            // 
            // Selection
            // 
            this.Selection.FillWeight = 52.70776F;
            resources.ApplyResources(this.Selection, "Selection");
            this.Selection.Name = "Selection";
            this.Selection.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Selection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // DeviceListNumber
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DeviceListNumber.DefaultCellStyle = dataGridViewCellStyle6;
            this.DeviceListNumber.FillWeight = 63.23656F;
            resources.ApplyResources(this.DeviceListNumber, "DeviceListNumber");
            this.DeviceListNumber.Name = "DeviceListNumber";
            // 
            // displayNameDataGridViewTextBoxColumn
            // 
            this.displayNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayName";
            this.displayNameDataGridViewTextBoxColumn.FillWeight = 131.8018F;
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn, "displayNameDataGridViewTextBoxColumn");
            this.displayNameDataGridViewTextBoxColumn.Name = "displayNameDataGridViewTextBoxColumn";
            // 
            // ipAddressDataGridViewTextBoxColumn
            // 
            this.ipAddressDataGridViewTextBoxColumn.DataPropertyName = "IpAddress";
            this.ipAddressDataGridViewTextBoxColumn.FillWeight = 176.1186F;
            resources.ApplyResources(this.ipAddressDataGridViewTextBoxColumn, "ipAddressDataGridViewTextBoxColumn");
            this.ipAddressDataGridViewTextBoxColumn.Name = "ipAddressDataGridViewTextBoxColumn";
            // 
            // hostnameDataGridViewTextBoxColumn
            // 
            this.hostnameDataGridViewTextBoxColumn.DataPropertyName = "Hostname";
            this.hostnameDataGridViewTextBoxColumn.FillWeight = 151.5207F;
            resources.ApplyResources(this.hostnameDataGridViewTextBoxColumn, "hostnameDataGridViewTextBoxColumn");
            this.hostnameDataGridViewTextBoxColumn.Name = "hostnameDataGridViewTextBoxColumn";
            // 
            // keyDataGridViewTextBoxColumn
            // 
            this.keyDataGridViewTextBoxColumn.DataPropertyName = "Key";
            resources.ApplyResources(this.keyDataGridViewTextBoxColumn, "keyDataGridViewTextBoxColumn");
            this.keyDataGridViewTextBoxColumn.Name = "keyDataGridViewTextBoxColumn";
            // 
            // serialNumberDataGridViewTextBoxColumn
            // 
            this.serialNumberDataGridViewTextBoxColumn.DataPropertyName = "SerialNumber";
            resources.ApplyResources(this.serialNumberDataGridViewTextBoxColumn, "serialNumberDataGridViewTextBoxColumn");
            this.serialNumberDataGridViewTextBoxColumn.Name = "serialNumberDataGridViewTextBoxColumn";
            // 
            // supportTypeDataGridViewTextBoxColumn
            // 
            this.supportTypeDataGridViewTextBoxColumn.DataPropertyName = "SupportType";
            resources.ApplyResources(this.supportTypeDataGridViewTextBoxColumn, "supportTypeDataGridViewTextBoxColumn");
            this.supportTypeDataGridViewTextBoxColumn.Name = "supportTypeDataGridViewTextBoxColumn";
            // 
            // BaseModelName
            // 
            this.BaseModelName.DataPropertyName = "BaseModelName";
            resources.ApplyResources(this.BaseModelName, "BaseModelName");
            this.BaseModelName.Name = "BaseModelName";
            // 
            // ConnectResult
            // 
            this.ConnectResult.FillWeight = 116.8432F;
            resources.ApplyResources(this.ConnectResult, "ConnectResult");
            this.ConnectResult.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.notConnectedIE;
            this.ConnectResult.Name = "ConnectResult";
            this.ConnectResult.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ConnectResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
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
            // panel_Summary
            // 
            this.panel_Summary.BackColor = System.Drawing.Color.Transparent;
            this.panel_Summary.Controls.Add(this.button_Stop);
            this.panel_Summary.Controls.Add(this.panel_SummaryLabel);
            this.panel_Summary.Controls.Add(this.progressBar_Connection);
            this.panel_Summary.Controls.Add(this.deviceListResult);
            resources.ApplyResources(this.panel_Summary, "panel_Summary");
            this.panel_Summary.Name = "panel_Summary";
            // 
            // button_Stop
            // 
            resources.ApplyResources(this.button_Stop, "button_Stop");
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.UseVisualStyleBackColor = true;
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            // 
            // panel_SummaryLabel
            // 
            resources.ApplyResources(this.panel_SummaryLabel, "panel_SummaryLabel");
            this.panel_SummaryLabel.Name = "panel_SummaryLabel";
            // 
            // progressBar_Connection
            // 
            resources.ApplyResources(this.progressBar_Connection, "progressBar_Connection");
            this.progressBar_Connection.MarqueeAnimationSpeed = 30;
            this.progressBar_Connection.Name = "progressBar_Connection";
            // 
            // deviceListResult
            // 
            this.deviceListResult.AllowUserToAddRows = false;
            this.deviceListResult.AllowUserToOrderColumns = true;
            this.deviceListResult.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.deviceListResult.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.deviceListResult, "deviceListResult");
            this.deviceListResult.AutoGenerateColumns = false;
            this.deviceListResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.deviceListResult.BackgroundColor = System.Drawing.Color.White;
            this.deviceListResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.deviceListResult.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.deviceListResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.deviceListResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.deviceListResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceListResultNumber,
            this.Status,
            this.Result,
            this.displayNameDataGridViewTextBoxColumn1,
            this.ipAddressDataGridViewTextBoxColumn1,
            this.hostnameDataGridViewTextBoxColumn1,
            this.keyDataGridViewTextBoxColumn1,
            this.serialNumberDataGridViewTextBoxColumn1,
            this.supportTypeDataGridViewTextBoxColumn1,
            this.baseModelNameDataGridViewTextBoxColumn});
            this.deviceListResult.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.bindingSource1, "DisplayName", true));
            this.deviceListResult.DataSource = this.bindingSource1;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.deviceListResult.DefaultCellStyle = dataGridViewCellStyle9;
            this.deviceListResult.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.deviceListResult.GridColor = System.Drawing.Color.LightGray;
            this.deviceListResult.Name = "deviceListResult";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.deviceListResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.deviceListResult.RowHeadersVisible = false;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.AliceBlue;
            this.deviceListResult.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.deviceListResult.RowTemplate.Height = 30;
            this.deviceListResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.deviceListResult.ShowCellErrors = false;
            this.deviceListResult.ShowEditingIcon = false;
            this.deviceListResult.ShowRowErrors = false;
            this.deviceListResult.StandardTab = true;
            this.deviceListResult.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrid_DeviceListResult_CellFormatting);
            // 
            // DeviceListResultNumber
            // 
            this.DeviceListResultNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DeviceListResultNumber.DefaultCellStyle = dataGridViewCellStyle12;
            this.DeviceListResultNumber.FillWeight = 170.9007F;
            resources.ApplyResources(this.DeviceListResultNumber, "DeviceListResultNumber");
            this.DeviceListResultNumber.Name = "DeviceListResultNumber";
            // 
            // Status
            // 
            this.Status.FillWeight = 50.18863F;
            resources.ApplyResources(this.Status, "Status");
            this.Status.Image = global::SELLELOR.Applications.MainDialog.Properties.Resources.notConnectedIE;
            this.Status.Name = "Status";
            // 
            // Result
            // 
            this.Result.FillWeight = 103.1391F;
            resources.ApplyResources(this.Result, "Result");
            this.Result.Name = "Result";
            // 
            // displayNameDataGridViewTextBoxColumn1
            // 
            this.displayNameDataGridViewTextBoxColumn1.DataPropertyName = "BaseModelName";
            this.displayNameDataGridViewTextBoxColumn1.FillWeight = 107.7407F;
            resources.ApplyResources(this.displayNameDataGridViewTextBoxColumn1, "displayNameDataGridViewTextBoxColumn1");
            this.displayNameDataGridViewTextBoxColumn1.Name = "displayNameDataGridViewTextBoxColumn1";
            // 
            // ipAddressDataGridViewTextBoxColumn1
            // 
            this.ipAddressDataGridViewTextBoxColumn1.DataPropertyName = "IpAddress";
            this.ipAddressDataGridViewTextBoxColumn1.FillWeight = 107.7407F;
            resources.ApplyResources(this.ipAddressDataGridViewTextBoxColumn1, "ipAddressDataGridViewTextBoxColumn1");
            this.ipAddressDataGridViewTextBoxColumn1.Name = "ipAddressDataGridViewTextBoxColumn1";
            // 
            // hostnameDataGridViewTextBoxColumn1
            // 
            this.hostnameDataGridViewTextBoxColumn1.DataPropertyName = "Hostname";
            this.hostnameDataGridViewTextBoxColumn1.FillWeight = 107.7407F;
            resources.ApplyResources(this.hostnameDataGridViewTextBoxColumn1, "hostnameDataGridViewTextBoxColumn1");
            this.hostnameDataGridViewTextBoxColumn1.Name = "hostnameDataGridViewTextBoxColumn1";
            // 
            // keyDataGridViewTextBoxColumn1
            // 
            this.keyDataGridViewTextBoxColumn1.DataPropertyName = "Key";
            resources.ApplyResources(this.keyDataGridViewTextBoxColumn1, "keyDataGridViewTextBoxColumn1");
            this.keyDataGridViewTextBoxColumn1.Name = "keyDataGridViewTextBoxColumn1";
            // 
            // serialNumberDataGridViewTextBoxColumn1
            // 
            this.serialNumberDataGridViewTextBoxColumn1.DataPropertyName = "SerialNumber";
            resources.ApplyResources(this.serialNumberDataGridViewTextBoxColumn1, "serialNumberDataGridViewTextBoxColumn1");
            this.serialNumberDataGridViewTextBoxColumn1.Name = "serialNumberDataGridViewTextBoxColumn1";
            // 
            // supportTypeDataGridViewTextBoxColumn1
            // 
            this.supportTypeDataGridViewTextBoxColumn1.DataPropertyName = "SupportType";
            resources.ApplyResources(this.supportTypeDataGridViewTextBoxColumn1, "supportTypeDataGridViewTextBoxColumn1");
            this.supportTypeDataGridViewTextBoxColumn1.Name = "supportTypeDataGridViewTextBoxColumn1";
            // 
            // baseModelNameDataGridViewTextBoxColumn
            // 
            this.baseModelNameDataGridViewTextBoxColumn.DataPropertyName = "BaseModelName";
            resources.ApplyResources(this.baseModelNameDataGridViewTextBoxColumn, "baseModelNameDataGridViewTextBoxColumn");
            this.baseModelNameDataGridViewTextBoxColumn.Name = "baseModelNameDataGridViewTextBoxColumn";
            // 
            // panel_SelectFile
            // 
            this.panel_SelectFile.BackColor = System.Drawing.Color.Transparent;
            this.panel_SelectFile.Controls.Add(this.button_Browse);
            this.panel_SelectFile.Controls.Add(this.textBox_filepath);
            this.panel_SelectFile.Controls.Add(this.label1);
            resources.ApplyResources(this.panel_SelectFile, "panel_SelectFile");
            this.panel_SelectFile.Name = "panel_SelectFile";
            // 
            // button_Browse
            // 
            resources.ApplyResources(this.button_Browse, "button_Browse");
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // textBox_filepath
            // 
            resources.ApplyResources(this.textBox_filepath, "textBox_filepath");
            this.textBox_filepath.Name = "textBox_filepath";
            this.textBox_filepath.TextChanged += new System.EventHandler(this.textBox_filepath_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel_Confirm
            // 
            resources.ApplyResources(this.panel_Confirm, "panel_Confirm");
            this.panel_Confirm.BackColor = System.Drawing.Color.Transparent;
            this.panel_Confirm.Controls.Add(this.textBox_confirm);
            this.panel_Confirm.Name = "panel_Confirm";
            // 
            // textBox_confirm
            // 
            resources.ApplyResources(this.textBox_confirm, "textBox_confirm");
            this.textBox_confirm.Name = "textBox_confirm";
            this.textBox_confirm.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel_setTargetPath
            // 
            this.panel_setTargetPath.BackColor = System.Drawing.Color.Transparent;
            this.panel_setTargetPath.Controls.Add(this.button_setTargetPath);
            this.panel_setTargetPath.Controls.Add(this.textBox_targetPath);
            this.panel_setTargetPath.Controls.Add(this.label3);
            resources.ApplyResources(this.panel_setTargetPath, "panel_setTargetPath");
            this.panel_setTargetPath.Name = "panel_setTargetPath";
            // 
            // button_setTargetPath
            // 
            resources.ApplyResources(this.button_setTargetPath, "button_setTargetPath");
            this.button_setTargetPath.Name = "button_setTargetPath";
            this.button_setTargetPath.UseVisualStyleBackColor = true;
            this.button_setTargetPath.Click += new System.EventHandler(this.button_setTargetPath_Click);
            // 
            // textBox_targetPath
            // 
            resources.ApplyResources(this.textBox_targetPath, "textBox_targetPath");
            this.textBox_targetPath.Name = "textBox_targetPath";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ImportExport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel_Summary);
            this.Controls.Add(this.panel_SelectMethod);
            this.Controls.Add(this.panel_setTargetPath);
            this.Controls.Add(this.panel_SelectDevice);
            this.Controls.Add(this.panel_SelectFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.panel_Confirm);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panel_hed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExport";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.helpButton_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportExport_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImportExport_KeyDown);
            this.panel_hed.ResumeLayout(false);
            this.panel_hed.PerformLayout();
            this.panel_SelectMethod.ResumeLayout(false);
            this.panel_SelectMethod.PerformLayout();
            this.panel_SelectDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceDataSet)).EndInit();
            this.panel_Summary.ResumeLayout(false);
            this.panel_Summary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceListResult)).EndInit();
            this.panel_SelectFile.ResumeLayout(false);
            this.panel_SelectFile.PerformLayout();
            this.panel_Confirm.ResumeLayout(false);
            this.panel_Confirm.PerformLayout();
            this.panel_setTargetPath.ResumeLayout(false);
            this.panel_setTargetPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Panel panel_hed;
        private System.Windows.Forms.Label label_message;
        private System.Windows.Forms.Panel panel_SelectMethod;
        private System.Windows.Forms.RadioButton radioButton_fromfile;
        private System.Windows.Forms.RadioButton radioButton_fromdevice;
        internal System.Windows.Forms.Button btnBack;
        internal System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel panel_SelectDevice;
        private System.Windows.Forms.DataGridView deviceList;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DataSet1 deviceDataSet;
        private System.Windows.Forms.Panel panel_SelectFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_filepath;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Panel panel_Confirm;
        private System.Windows.Forms.TextBox textBox_confirm;
        private System.Windows.Forms.CheckBox checkBox_overwrite;
        private System.Windows.Forms.Label label_export;
        private System.Windows.Forms.Label label_Import;
        private System.Windows.Forms.RadioButton radioButton_ToFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel_setTargetPath;
        private System.Windows.Forms.Button button_setTargetPath;
        private System.Windows.Forms.TextBox textBox_targetPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel_Summary;
        private System.Windows.Forms.DataGridView deviceListResult;
        private System.Windows.Forms.Label panel_SummaryLabel;
        private System.Windows.Forms.ProgressBar progressBar_Connection;
        private System.Windows.Forms.Button button_testConnection;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_StopConnection;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selection;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceListNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipAddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn supportTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseModelName;
        private System.Windows.Forms.DataGridViewImageColumn ConnectResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceListResultNumber;
        private System.Windows.Forms.DataGridViewImageColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipAddressDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostnameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNumberDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn supportTypeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn baseModelNameDataGridViewTextBoxColumn;
    }
}
