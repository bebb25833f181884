/*
 * Lets the user build a list of at most ten start/end IP address ranges and hands it back through
 * the public parameters field. Add parses both text boxes, rewrites them in canonical form, and
 * validates the pair in isRangeOk. A pair that passes becomes a list view row, and each address
 * not seen before is remembered in an autocomplete collection that DiscoveryHelper persists. The
 * list view is the working copy: Shown fills it from parameters.Ranges, and the Search and Cancel
 * buttons rebuild parameters.Ranges from it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    /// <summary>
    /// A dialog class to select an range of IP address to discover.
    /// </summary>
    public class RangeDiscoveryDlg : Form
    {
        /// <summary>
        /// Max number of network range supported.
        /// </summary>
        const Int32 MAX_NETWORKS_COUNT = 10;

        /// <summary>
        /// Contains the discovery parameters chosen by the user.
        /// </summary>
        public DiscoveryParameters parameters;

        #region Declared Windows Forms controls

        private Button btnSearch;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private Button buttonAdd;
        private Button btnRemove;
        private Label label2;
        private TextBox textBoxEndIP;
        private TextBox textBoxStartIP;
        private Label label1;
        private ListView listViewRanges;
        private ColumnHeader columnHeaderStartIP;
        private ColumnHeader columnHeaderEndIP;
        private Label label3;
        private Label label4;
        private Button btnCancel;
        /// <summary>
        /// One collection serves as the autocomplete source for both address boxes; it is loaded at
        /// construction and grows as ranges are added.
        /// </summary>
        protected readonly AutoCompleteStringCollection previousIPs = new AutoCompleteStringCollection(); 
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Constructor for IP range discovery dialog.
        /// Includes all the default Windows Forms controls
        /// declared in the <see cref="InitializeComponent"/> method.
        /// </summary>
        public RangeDiscoveryDlg()
        {
            // Default set-up.
            InitializeComponent();

            // Load IP textboxes autocomplete .
            LoadPreviousIPs();
            // Both boxes share the same instance, so an address entered as a start is also
            // suggested for the end.
            textBoxStartIP.AutoCompleteCustomSource = previousIPs;
            textBoxEndIP.AutoCompleteCustomSource = previousIPs;
        }

        /// <summary>
        /// Loads the last used IPs.
        /// </summary>
        protected void LoadPreviousIPs()
        {
            // Any failure while loading is swallowed, and the dialog opens with an empty or
            // partial suggestion list.
            try              
            {
                ArrayList prevIPs = DiscoveryHelper.GetPreviousIPs();
                for (Int32 idx = 0; idx < prevIPs.Count; ++idx)
                {
                    // Each stored entry is cast to string; an entry of another type throws, ends
                    // the loop, and keeps the entries already added.
                    string ip = (string)prevIPs[idx];
                    previousIPs.Add(ip);
                }
            }
            catch (Exception) 
            {
                // We don't care !
            }
        }

        /// <summary>
        /// Saves the last user entries IPs.
        /// </summary>
        protected void SavePreviousIPs()
        {
            try
            {
                // The autocomplete collection is copied into an ArrayList because that is the type
                // the helper's save call is given.
                ArrayList lPreviousIPs = new ArrayList();
                foreach (string ip in previousIPs)
                    lPreviousIPs.Add(ip);
                DiscoveryHelper.SavePreviousIPs(lPreviousIPs);
            }
            catch (Exception)
            {
                // We don't care !
            }
        }

        /// <summary>
        /// Enables the Next button.
        /// </summary>
        /// <param name="bEnable">Enable/disable the next button.</param>
        private void EnableNextButton(bool bEnable)
        {
            // The search button serves as the dialog's Next step; every caller passes whether the
            // list holds at least one row.
            btnSearch.Enabled = bEnable;
        }

        /// <summary>
        /// Fills the given <see cref="parameters"/> based on the user inputs.
        /// </summary>
        private void FillParameters()
        {
            // With parameters null nothing is written, but the button state is still updated
            // below.
            if (parameters != null)
            {
                // Ranges is cleared and rebuilt on each call, so rows removed in the dialog are
                // dropped from the result.
                parameters.Ranges.Clear();
                foreach (var item in listViewRanges.Items)
                {
                    ListViewItem lvItem = item as ListViewItem;
                    if (lvItem != null)
                    {
                        IPAddress ip;
                        // Each row is parsed again; a row whose start or end does not parse is
                        // skipped, and ToString stores the canonical form.
                        if (IPAddress.TryParse(lvItem.SubItems[0].Text, out ip))
                        {
                            IPAddress to;
                            if (IPAddress.TryParse(lvItem.SubItems[1].Text, out to))
                                parameters.Ranges.Add(new IPRange(ip.ToString(), to.ToString()));
                        }
                    }
                }
            }
            EnableNextButton(listViewRanges.Items.Count > 0);
        }

        /// <summary>
        /// Fires when a text is changed in the textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Add is enabled once both boxes hold any text; whether that text is a valid address
            // is checked only on click.
            buttonAdd.Enabled = textBoxStartIP.Text.Length > 0 && textBoxEndIP.Text.Length > 0;
        }
        
        /// <summary>
        /// Fires when the "add" button is clicked.
        /// Adds the new IP range to the Item list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The count is checked before any parsing, so with ten rows present only the limit
            // warning appears.
            if (listViewRanges.Items.Count < MAX_NETWORKS_COUNT)
            {
                IPAddress startAddress;
                if (!IPAddress.TryParse(textBoxStartIP.Text, out startAddress))
                {
                    MessageBox.Show(this, "Not valid starting IP", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The box is rewritten in canonical form, for example fe80:0:0:0:0:0:0:1 becomes
                // fe80::1. This happens even if the end address then fails to parse.
                textBoxStartIP.Text = startAddress.ToString();
                IPAddress endAddress;
                if (!IPAddress.TryParse(textBoxEndIP.Text, out endAddress))
                {
                    MessageBox.Show(this, "Not valid ending IP", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                textBoxEndIP.Text = endAddress.ToString();
                // isRangeOk shows its own warning when it rejects, so a false result needs no
                // message here.
                if (isRangeOk(startAddress, endAddress))
                {
                    ListViewItem item = new ListViewItem(new string[] { textBoxStartIP.Text, textBoxEndIP.Text });
                    listViewRanges.Items.Add(item);
                    // Each new address is added and saved at once, so one Add can save twice; an
                    // address already present is not added again.
                    if (!previousIPs.Contains(startAddress.ToString()))
                    {
                        previousIPs.Add(startAddress.ToString());
                        SavePreviousIPs();
                    }
                    if (!previousIPs.Contains(endAddress.ToString()))
                    {
                        previousIPs.Add(endAddress.ToString());
                        SavePreviousIPs();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Max network reached", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            EnableNextButton(listViewRanges.Items.Count > 0);
        }

        /// <summary>
        /// Verifies the validity of network range.
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="endAddress"></param>
        /// <returns></returns>
        private bool isRangeOk(IPAddress startAddress, IPAddress endAddress)
        {
            // Equal addresses are rejected, so a range must span at least two addresses.
            if (startAddress.Equals(endAddress))
            {
                MessageBox.Show(this, "Ending IP should be greater", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            
            Byte[] aSA = startAddress.GetAddressBytes();
            Byte[] aEA = endAddress.GetAddressBytes();
            // IPv4 gives 4 bytes and IPv6 gives 16, so different lengths mean a mixed-family pair.
            if (aSA.Length != aEA.Length)
            {
                MessageBox.Show(this, "Address version differ", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!DiscoveryHelper.IsIPSupported(startAddress) || !DiscoveryHelper.IsIPSupported(endAddress))
            {
                MessageBox.Show(this, "Address not supported", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Check if the second address is greater than the start address.
            for (int idx = 0; idx < aSA.Length; ++idx)
            {
                if (aSA[idx] < aEA[idx])
                    break;
                if (aSA[idx] > aEA[idx])
                {
                    MessageBox.Show(this, "Ending IP should be greater", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
                

            // Check if it already exist
            foreach (ListViewItem lItem in listViewRanges.Items)
            {
                // Rows with fewer than two columns cannot be compared and are skipped.
                if (lItem.SubItems.Count > 1)
                {
                    string s1 = lItem.SubItems[0].Text;
                    string s2 = lItem.SubItems[1].Text;

                    // Only an exact repeat of both canonical strings is rejected; overlapping
                    // ranges are accepted.
                    if (startAddress.ToString().Equals(s1) && endAddress.ToString().Equals(s2))
                    {
                        MessageBox.Show(this, "Range already exist.", "Discovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fires when the selection is changed on the IP range list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewRanges_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while at least one row is selected.
            btnRemove.Enabled = listViewRanges.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Fires when the "remove" button is clicked. 
        /// Removes the given network ranges from the selected list
        /// of network ranges.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The first selected row is removed repeatedly because each removal shrinks
            // SelectedItems; enumerating that collection while removing would change it during
            // iteration.
            while (listViewRanges.SelectedItems.Count > 0)
                listViewRanges.Items.Remove(listViewRanges.SelectedItems[0]);
            EnableNextButton(listViewRanges.Items.Count > 0);
        }

        /// <summary>
        /// Fires when the Dialog is shown.
        /// </summary>
        /// <param name="sender">The ranges of IPs to add.</param>
        /// <param name="e"></param>
        private void RangeDiscoveryDlg_Shown(object sender, EventArgs e)
        {
            // With parameters null, the list keeps whatever rows it already holds.
            if (parameters != null)
            {
                // Clear the item list.
                listViewRanges.Items.Clear();

                // Fills the list with the parameters.
                foreach (IPRange range in parameters.Ranges)
                {
                    // Stored range strings are shown as they are and are re-parsed only when
                    // FillParameters runs.
                    ListViewItem item = new ListViewItem(new string[] { range.FirstIP, range.LastIP });
                    listViewRanges.Items.Add(item);
                }
                EnableNextButton(listViewRanges.Items.Count > 0);
            }
        }

        /// <summary>
        /// Handles clicks on the Apply button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Suggestions are saved and parameters rebuilt before the result is set, so the caller
            // sees the final ranges once the dialog closes.
            SavePreviousIPs();
            FillParameters();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel also saves suggestions and rewrites parameters.Ranges from the list; only
            // DialogResult tells the caller which button ended the dialog.
            SavePreviousIPs();
            FillParameters();
            // For a dialog shown with ShowDialog, setting DialogResult closes it, so no Close call
            // is needed.
            DialogResult = DialogResult.Cancel;
        }

        #region "UI"

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose.
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeDiscoveryDlg));
            this.btnSearch = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxEndIP = new System.Windows.Forms.TextBox();
            this.textBoxStartIP = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewRanges = new System.Windows.Forms.ListView();
            this.columnHeaderStartIP = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEndIP = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxEndIP
            // 
            this.textBoxEndIP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxEndIP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textBoxEndIP, "textBoxEndIP");
            this.textBoxEndIP.Name = "textBoxEndIP";
            this.textBoxEndIP.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxStartIP
            // 
            this.textBoxStartIP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxStartIP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textBoxStartIP, "textBoxStartIP");
            this.textBoxStartIP.Name = "textBoxStartIP";
            this.textBoxStartIP.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listViewRanges
            // 
            this.listViewRanges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderStartIP,
            this.columnHeaderEndIP});
            resources.ApplyResources(this.columnHeaderStartIP, "columnHeaderStartIP");
            resources.ApplyResources(this.columnHeaderEndIP, "columnHeaderEndIP");
            this.listViewRanges.FullRowSelect = true;
            this.listViewRanges.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.listViewRanges, "listViewRanges");
            this.listViewRanges.Name = "listViewRanges";
            this.listViewRanges.UseCompatibleStateImageBehavior = false;
            this.listViewRanges.View = System.Windows.Forms.View.Details;
            this.listViewRanges.SelectedIndexChanged += new System.EventHandler(this.listViewRanges_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // RangeDiscoveryDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.listViewRanges);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxEndIP);
            this.Controls.Add(this.textBoxStartIP);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RangeDiscoveryDlg";
            this.Shown += new System.EventHandler(this.RangeDiscoveryDlg_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion "UI"
    }
}
