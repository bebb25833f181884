using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection.Emit;
using System.Resources;
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
	/// <summary>
	/// Base class for wizard pages. It gives subclasses two collections of earlier entries and
	/// helpers to load and save them. It also raises the navigation events that the hosting wizard
	/// calls.
	/// </summary>
	public class WizardPage : System.Windows.Forms.UserControl
	{
		private DiscoveryParameters parameters;
		public DiscoveryParameters Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		protected readonly AutoCompleteStringCollection previousIPs = new AutoCompleteStringCollection();
		protected readonly AutoCompleteStringCollection previousHosts = new AutoCompleteStringCollection();
	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public WizardPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The cast throws InvalidCastException if the page sits on another kind of form. Before
		/// the page is on any form, ParentForm is null, so this returns null and EnableCancelButton
		/// then throws.
		/// </summary>
		protected WizardDialog GetWizard()
		{
			return (WizardDialog)this.ParentForm;
		}

		protected void EnableCancelButton(bool enableCancelButton)
		{
			GetWizard().EnableCancelButton(enableCancelButton);
		}

		#region Events

		[Category("Wizard")]
		public event WizardPageEventHandler SetActive;
		/// <SUMMARY>
		/// Called by the system to raise the SetActive event.  See the WizardPageEventHandler delegate for more detail.
		/// </SUMMARY>
		public virtual void OnSetActive(WizardPageEventArgs e)
		{
			if (SetActive != null) 
				SetActive(this, e);
		}

		[Category("Wizard")]
		public event WizardPageEventHandler WizardNext;

		/// <SUMMARY>
		/// Called by the system to raise the WizardNext event.  See the WizardPageEventHandler delegate for more detail.
		/// </SUMMARY>
		public virtual int OnWizardNext(WizardPageEventArgs e)
		{
			// With no WizardNext handler, the page reports 0. With several handlers attached, only
			// the last handler's return value is used.
			if (WizardNext != null)
                return WizardNext(this, e);
			return 0;
		}

		[Category("Wizard")]
		public event WizardPageEventHandler WizardBack;

		/// <summary>
		/// Called by the system to raise the WizardBack event.  See the WizardPageEventHandler delegate for more detail.
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnWizardBack(WizardPageEventArgs e)
		{
			if (WizardBack != null) 
				WizardBack(this, e);
		}

		[Category("Wizard")]
		public event WizardPageEventHandler QueryCancel;
		public virtual void OnQueryCancel(WizardPageEventArgs e)
		{
			if (QueryCancel != null) 
				QueryCancel(this, e);
		}

		#endregion
		#region Methods

		protected void LoadPreviousIPs()
		{
		    try {
				ArrayList localPreviousIPs = DiscoveryHelper.GetPreviousIPs();
				// Items are appended, not replaced, so a second call adds the stored list again. A
				// non-string item or a helper failure ends the loop. Entries added before that
				// point stay, and the exception is swallowed.
				for( int i=0; i<localPreviousIPs.Count; i++) {
					string ip = (string) localPreviousIPs[i];
					previousIPs.Add(ip);
				}
			}
			catch( Exception) {
			}

		}
		protected void LoadPreviousHosts()
		{
			try {
				ArrayList localPreviousHosts = DiscoveryHelper.GetPreviousHosts();
				for( int i=0; i<localPreviousHosts.Count; i++) {
					string host = (string) localPreviousHosts[i];
					previousHosts.Add(host);
				}
			}
			catch( Exception) {
			}

		}


		protected void SavePreviousIPs()
		{
			try {
				// The helper takes an ArrayList, so the collection is copied first. Any failure is
				// swallowed and the wizard carries on without the list being written.
				ArrayList tempList = new ArrayList();
				foreach (string s in previousIPs)
					tempList.Add(s); 
				DiscoveryHelper.SavePreviousIPs(tempList);
			}
			catch( Exception) {
			}
		}

		protected void SavePreviousHosts()
		{
			try {
				// This is copied for the same reason as in SavePreviousIPs, and errors are
				// likewise swallowed.
				ArrayList tempList = new ArrayList();
				foreach (string s in previousHosts)
					tempList.Add(s);
				DiscoveryHelper.SavePreviousHosts(tempList);
			}
			catch( Exception) {
			}
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardPage));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WizardPage";
            this.ResumeLayout(false);
		}
		#endregion
	}
}
