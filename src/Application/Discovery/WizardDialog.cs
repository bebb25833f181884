namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
   using System;
   using System.Windows.Forms;
   using System.ComponentModel;

    /// <summary>
    /// A wizard dialog to discover device on the network.
    /// </summary>
    public class WizardDialog : Form
	{
        /// <summary>
        /// Contains the discovery parameters chosen by the user.
        /// </summary>
		public DiscoveryParameters parameters;

        #region windows forms component

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panelPage;
		internal System.Windows.Forms.Button btnNext;
		internal System.Windows.Forms.Button btnBack;
		private System.ComponentModel.IContainer components = null;

		#endregion

        /// <summary>Current active page. </summary>
        private WizardPage _activePage;

        /// <summary>
        /// Construtor for wizard discovery.
        /// </summary>
        public WizardDialog()
		{
			// Required for designer support.
			InitializeComponent();

            // Mode is read only in Load, so the caller can set parameters after construction and
            // before the dialog is shown.
            parameters = new DiscoveryParameters();
            LoadString();
        }

        /// <summary>
        /// Load the Dialogs text from the string ressources file.
        /// </summary>
        private void LoadString()
        {
            Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES_WIZARD");
            btnNext.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_NEXT_ARROW");
            btnBack.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_BACK_ARROW");
            btnCancel.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMON_CANCEL");
        }

		#region "Event Handling"

        /// <summary>
        /// Called when the dialog is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WizardDialog_Load(object sender, EventArgs e)
		{
			// Add pages.
            // Depending of discovery mode load good pages.
            if (parameters.Mode == DiscoveryMode.ByAddress)
            {
                // Pages are added in wizard order, and their index in panelPage.Controls is their
                // step number. For any other Mode no page is added, and SetActivePage(0) throws
                // ArgumentOutOfRangeException.
                panelPage.Controls.Add(new AddressDiscoveryPage());
                panelPage.Controls.Add(new CommunicationSettingsPage());
            }
            if (parameters.Mode == DiscoveryMode.LocalNetwork)
            {
                panelPage.Controls.Add(new LocalNetworkDiscoveryPage());
                panelPage.Controls.Add(new CommunicationSettingsPage());
            }

			// Activate first page.
			SetActivePage(0);
		}
		
        /// <summary>
        /// Fires when clicking on the "Cancel" button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

        /// <summary>
        /// Fires when clicking on the back button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, System.EventArgs e)
		{
			WizardPageEventArgs args = PreChangePage(-1);

			// The return value of OnWizardBack is ignored; only args.Cancel can stop the move.
			_activePage.OnWizardBack(args);
			PostChangePage(args);
			// If we return at first page then disable back.
			if (GetActiveIndex() == 0)
				btnBack.Enabled = false;
		}

        /// <summary>
        /// Fires when clicking on the next button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, System.EventArgs e)
		{
			WizardPageEventArgs args = PreChangePage(1);

			// Only -1 (stay) and -2 (finish) are special. Any other value moves to the page chosen
			// by PreChangePage; the value is not used as an index. On the last page that target is
			// the current page itself.
			int id = _activePage.OnWizardNext(args);

			if (id == -1)
			{ // Stay on the current page.
			}
			else if (id == -2)
			{  // End of wizard.
				// Update parameters.
				parameters = _activePage.Parameters;
				// Quit all dialogs ok.
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{ // Valid next page.
				PostChangePage(args);
			}
		}
		#endregion

        /// <summary>
        /// Enable/Disable the Cancel button
        /// </summary>
        /// <param name="bEnable">The boolean value to enable/disable the button</param>
        internal void EnableCancelButton(Boolean bEnable)
		{
			btnCancel.Enabled = bEnable;
		}

        /// <summary>
        /// Enable/disable the Back button
        /// </summary>
        /// <param name="bEnable">The boolean value to enable/disable the button</param>
        internal void EnableBackButton(bool bEnable)
		{
			btnBack.Enabled = bEnable;
		}

        /// <summary>
        /// Enable/disable the Next button
        /// </summary>
        /// <param name="bEnable">The boolean value to enable/disable the button</param>
        internal void EnableNextButton(bool bEnable)
		{
			btnNext.Enabled = bEnable;
		}

        /// <summary>
        /// Return the index of active page in pages container.
        /// </summary>
        /// <returns>Integer value of index.</returns>
        private int GetActiveIndex()
		{
			WizardPage activePage = GetActivePage();
			for (int i=0; i < panelPage.Controls.Count; i++)
			{
				// Pages are compared by reference. The result is -1 when there is no active page
				// or it is not in the panel.
				if (activePage == panelPage.Controls[i])
					return i;
			}

			return -1;
		}

        /// <summary>
        /// returns the active page in pages container.
        /// </summary>
        /// <returns>Active instance of WizardPage</returns>
        private WizardPage GetActivePage()
		{
			return _activePage;
		}

        /// <summary>
        /// Change the active page in pages container.
        /// </summary>
        /// <param name="pageIndex">integer value of page container index.</param>
        public void SetActivePage(int pageIndex)
		{
			// This also throws when the panel holds no pages.
			if (pageIndex < 0 || pageIndex >= panelPage.Controls.Count)
				throw new ArgumentOutOfRangeException("pageIndex");

			WizardPage newPage = (WizardPage)panelPage.Controls[pageIndex];
			SetActivePage(newPage);
			// if active page is the first then we set back button to false.
			if (GetActiveIndex() == 0)
			{ // If index is the first then disable the back button.
				btnBack.Enabled = false;
			}		
		}

        /// <summary>
        /// Find a page in pages container refered by his name.
        /// </summary>
        /// <param name="pageName">The string name of the page to find.</param>
        /// <returns>The <see cref="WizardPage"/> instance.</returns>
        private WizardPage FindPage(string pageName)
		{
			// Every child control is cast to WizardPage, so a child of any other type makes this
			// throw. If two pages share a Name, the first one wins.
			foreach (WizardPage page in panelPage.Controls)
			{
				if (page.Name == pageName)
					return page;
			}
			return null;
		}

        /// <summary>
        /// change active page in pages container.
        /// </summary>
        /// <param name="newPageName">The string name of the page to set active.</param>
        private void SetActivePage(string newPageName)
		{
			WizardPage newPage = FindPage(newPageName);
			if (newPage == null)
				throw new Exception(string.Format("Can't find page named {0}", newPageName));

			SetActivePage(newPage);
		}

        /// <summary>
        /// Changes the active page.
        /// </summary>
        /// <param name="newPage">The new active page.</param>
        private void SetActivePage(WizardPage newPage)
		{
			WizardPage oldPage = _activePage;

			// A page that is not in the panel yet is appended, which makes it the last step.
			if (!panelPage.Controls.Contains(newPage))
				panelPage.Controls.Add(newPage);
            if (oldPage != null)
            {
                // The dialog takes parameters from the page being left so its edits carry forward.
                // It then hands them to the new page before making it visible, so the page's
                // VisibleChanged handler already sees them.
                parameters = oldPage.Parameters;
            }
            _activePage = newPage;
            _activePage.Parameters = parameters;
            newPage.Visible = true;
            WizardPageEventArgs e = new WizardPageEventArgs();
            newPage.OnSetActive(e);

            // On cancel the old page becomes active again. The dialog keeps the parameters taken
            // from it, and the new page keeps the assigned Parameters. If there was no old page,
            // _activePage becomes null.
            if (e.Cancel)
            {
                newPage.Visible = false;
                _activePage = oldPage;
            }

            //set other pages invisible
            foreach (WizardPage page in panelPage.Controls)
            {
                // Pages other than the active one are hidden, including the page that refused
                // activation.
                if (page != _activePage)
                    page.Visible = false;
            }
        }

        /// <summary>
        /// Pre-change the new page.
        /// </summary>
        /// <param name="delta">Integer value of index delta</param>
        /// <returns>A <see cref="WizardPageEventArgs"/> object.</returns>
        private WizardPageEventArgs PreChangePage(int delta)
		{
			// Find index of page we are going to.
			int curIndex = GetActiveIndex();
			int newIndex = curIndex + delta;

			// The target is clamped to the valid range, so Back on the first page or Next on the
			// last page targets the current page.
			if (newIndex < 0 || newIndex >= panelPage.Controls.Count)
				newIndex = curIndex;

			// Get new active page.
			WizardPage newPage = (WizardPage)panelPage.Controls[newIndex];

			WizardPageEventArgs newEventArgs = new WizardPageEventArgs();
			newEventArgs.NewPage = newPage.Name;
			newEventArgs.Cancel = false;

			return newEventArgs;
		}

        /// <summary>
        /// Post-change the new page.
        /// </summary>
        /// <param name="e">WizardPageEventArgs instance.</param>
        private void PostChangePage(WizardPageEventArgs e)
		{
			if (!e.Cancel)
				SetActivePage(e.NewPage);
		}

		#region "UI"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelPage = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panelPage
            // 
            resources.ApplyResources(this.panelPage, "panelPage");
            this.panelPage.Name = "panelPage";
            // 
            // WizardDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.WizardDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion "UI"
    }
}
