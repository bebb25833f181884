/*
 * Lets the user pick IPv4, IPv6 or both for local network discovery, and turns that choice into a
 * LocalNetworkMode on the shared Parameters object. When the page becomes visible, each checkbox
 * is enabled only if DiscoveryHelper reports that address family as available, and the checkboxes
 * are re-checked from the mode already stored. On Next, the page refuses to advance with nothing
 * checked; otherwise it writes the mode before the wizard moves on.
 */
namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
   using System.Windows.Forms;
   using System;
   using System.Data;
   using System.ComponentModel;

    /// <summary>
    /// A dialog class which allow to choose which type of IP to discover in local network.
    /// </summary>
    internal class LocalNetworkDiscoveryPage : WizardPage
	{
        /// <summary>
        /// The Checked state of these two boxes is the only input that FillParams maps to
        /// LocalMode.
        /// </summary>
        private CheckBox checkBoxIPv6;
        private CheckBox checkBoxIPv4;
        private Label labelPrompt;
		private Panel panelCenter;
		private Panel panelTop;
		protected Label labelTopDescription;
		protected Label labelTopCaption;
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of dialog.
        /// </summary>
        public LocalNetworkDiscoveryPage()
		{
            // Must run before LoadString, which writes text into the controls this call creates.
            InitializeComponent();
            LoadString();
		}

        /// <summary>
        /// Load controls's text from string resources.
        /// </summary>
        private void LoadString()
        {
            // Localized text from the shared resource manager replaces whatever text the designer
            // resources applied.
            labelTopCaption.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_DISCOVERY_LOCALNETWORK_TITLE");
           labelTopDescription.Text = "";
            labelPrompt.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_DISCOVER_SELECT_DISCOVERY_TYPE");
            checkBoxIPv4.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_IPV4");
            checkBoxIPv6.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_IPV6");
        }

		#region "Event handling"
		

        /// <summary>
        /// Handle the back button event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalNetworkDiscoveryDlg_BackClick(object sender, System.EventArgs e)
        {
            FillParams();
        }

        /// <summary>
        /// Fills the given <see cref="DiscoveryParameters"/> based on the
        /// user inputs.
        /// </summary>
        private void FillParams()
        {
            // Both boxes give Both; IPv6 alone gives LinkLocal; every other case, including IPv4
            // alone, falls through to LocalSegment.
            if (checkBoxIPv4.Checked && checkBoxIPv6.Checked)
                Parameters.LocalMode = LocalNetworkMode.Both;
            else if (checkBoxIPv6.Checked)
                Parameters.LocalMode = LocalNetworkMode.LinkLocal;
            else
                Parameters.LocalMode = LocalNetworkMode.LocalSegment;
        }

        /// <summary>
        /// Fires when on go back.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int LocalNetworkDiscoveryPage_WizardBack(object sender, WizardPageEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// Fires when clicking next.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int LocalNetworkDiscoveryPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // -1 is the value the wizard dialog's Next handler treats as staying on the current
            // page, so Parameters is left untouched here.
            if (!checkBoxIPv4.Checked && !checkBoxIPv6.Checked)
            {
                MessageBox.Show(this, SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_DISCOVER_NO_TYPE_SELECTED"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            
            FillParams();
            
            return 0;
        }

        /// <summary>
        /// Fires when the visibility change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalNetworkDiscoveryPage_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            { // Activate only supported type of discovery checkbox.
                // A family that is not available gets a disabled box, so the user cannot select
                // it.
                checkBoxIPv4.Enabled = DiscoveryHelper.isIPv4Available;
                checkBoxIPv6.Enabled = DiscoveryHelper.isIPv6Available;
                // The wizard assigns Parameters to a page before making it visible, but the check
                // still guards a page shown outside that path.
                if (Parameters != null)
                {
                    // This restores an earlier choice: Both checks each available family,
                    // LocalSegment checks IPv4, and any other mode checks IPv6. Boxes are only
                    // ever set to checked here.
                    if (Parameters.LocalMode.Equals(LocalNetworkMode.Both))
                    {
                        checkBoxIPv4.Checked = DiscoveryHelper.isIPv4Available;
                        checkBoxIPv6.Checked = DiscoveryHelper.isIPv6Available;
                    }
                    else if (Parameters.LocalMode.Equals(LocalNetworkMode.LocalSegment))
                    {
                        checkBoxIPv4.Checked = DiscoveryHelper.isIPv4Available;
                    }
                    else
                    {
                        checkBoxIPv6.Checked = DiscoveryHelper.isIPv6Available;
                    }
                }
            }
        }

		#endregion "Event handling

		#region "UI"

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalNetworkDiscoveryPage));
            this.checkBoxIPv4 = new System.Windows.Forms.CheckBox();
            this.checkBoxIPv6 = new System.Windows.Forms.CheckBox();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelTopDescription = new System.Windows.Forms.Label();
            this.labelTopCaption = new System.Windows.Forms.Label();
            this.panelCenter.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxIPv4
            // 
            resources.ApplyResources(this.checkBoxIPv4, "checkBoxIPv4");
            this.checkBoxIPv4.Name = "checkBoxIPv4";
            this.checkBoxIPv4.UseVisualStyleBackColor = true;
            // 
            // checkBoxIPv6
            // 
            resources.ApplyResources(this.checkBoxIPv6, "checkBoxIPv6");
            this.checkBoxIPv6.Name = "checkBoxIPv6";
            this.checkBoxIPv6.UseVisualStyleBackColor = true;
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            // 
            // panelCenter
            // 
            this.panelCenter.Controls.Add(this.labelPrompt);
            this.panelCenter.Controls.Add(this.checkBoxIPv6);
            this.panelCenter.Controls.Add(this.checkBoxIPv4);
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.Name = "panelCenter";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.Window;
            this.panelTop.Controls.Add(this.labelTopDescription);
            this.panelTop.Controls.Add(this.labelTopCaption);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // labelTopDescription
            // 
            resources.ApplyResources(this.labelTopDescription, "labelTopDescription");
            this.labelTopDescription.Name = "labelTopDescription";
            // 
            // labelTopCaption
            // 
            resources.ApplyResources(this.labelTopCaption, "labelTopCaption");
            this.labelTopCaption.Name = "labelTopCaption";
            // 
            // LocalNetworkDiscoveryPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelCenter);
            resources.ApplyResources(this, "$this");
            this.Name = "LocalNetworkDiscoveryPage";
            this.VisibleChanged += new System.EventHandler(this.LocalNetworkDiscoveryPage_VisibleChanged);
            this.WizardBack += new WizardPageEventHandler(LocalNetworkDiscoveryPage_WizardBack);
            this.WizardNext += new WizardPageEventHandler(LocalNetworkDiscoveryPage_WizardNext);
            this.panelCenter.ResumeLayout(false);
            this.panelCenter.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

		#endregion "UI"
	}
}
