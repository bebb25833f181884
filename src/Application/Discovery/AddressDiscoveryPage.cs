/*
 * Collects discovery targets for a wizard page, either IP addresses or host names, in a list box.
 * Targets come from manual entry validated in buttonAdd_Click, from a CSV file whose header names
 * an address or host column, or from free text scanned for addresses and host-name lines. Each
 * manually added address or host is also appended to the previousIPs or previousHosts history and
 * saved, and that history feeds the text boxes' autocomplete. Leaving the page by Next or cancel
 * copies the list into Parameters.Addresses, and showing the page again rebuilds the list from it.
 * Next stays enabled only while the list has entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.GUI;
using Dns = Fenvevo.Core.Adaptors.Dns.Dns;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    public partial class AddressDiscoveryPage : WizardPage
    {
        internal const string ipHistoryFileName = "ip.history";
        internal const string hostHistoryFileName = "host.history";

        /// <summary>
        /// Header cells of an imported CSV are compared to these names ignoring case, so a matching
        /// header in any of these languages selects the address column.
        /// </summary>
        private readonly string[] IP_ADDRESS_COLUMNS = new string[] { "IP address", "IP-Adresse", "Dirección IP", "Adresse IP", "Indirizzo IP", "IP アドレス", "Endereço IP" };
        private readonly string[] HOST_NAME_COLUMNS = new string[] { "Host name", "Host-Name", "Hostname", "Nombre De Host", "Nom d´hôte", "Nome host", "ホスト名", "Nome do host" };

        /// <summary>
        /// One static logger is shared by every instance of the page.
        /// </summary>
        internal static log4net.ILog logger = log4net.LogManager.GetLogger("SELLELOR.log");

        public AddressDiscoveryPage()
        {
            InitializeComponent();
            
            listBoxTargets.Items.Clear();

            // 이전 ip 목록 불러오기
            LoadPreviousIPs();

            // Both histories are loaded before they are assigned as autocomplete sources below.
            LoadPreviousHosts();  // 이전에 탐색한 Host 이름 불러오기
            
            textBoxIP.AutoCompleteCustomSource = previousIPs;

            textBoxHostname.AutoCompleteCustomSource = previousHosts;

            LoadLanguage();
        }

        private void LoadLanguage()
        {
            labelTopCaption.Text = MainList.resmgr.GetString("IDS_DISCOVER_ADDRESS_TITLE");
            labelTopDescription.Text = "";
            labelDetail.Text = MainList.resmgr.GetString("IDS_DISCOVER_SELECT_ADDRESS_HOST");
            rdoIpAddress.Text = MainList.resmgr.GetString("IDS_IP_ADDRESS");
            rdoHostname.Text = MainList.resmgr.GetString("IDS_HOST_NAME");

            btnImport.Text = MainList.resmgr.GetString("IDS_IMPORT");
            btnAdd.Text = MainList.resmgr.GetString("IDS_ADD");
            btnRemove.Text = MainList.resmgr.GetString("IDS_DELETE");
        }

        #region events ------------------------

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only the text box that matches the selected radio button is editable, and
            // buttonAdd_Click uses that Enabled state to choose between the IP and host-name
            // checks.
            textBoxIP.Enabled = rdoIpAddress.Checked;
            textBoxHostname.Enabled = !rdoIpAddress.Checked;

            // Add is re-evaluated against the newly enabled box, so switching to an empty box
            // disables it even when the other box still holds text.
            btnAdd.Enabled = (
                (textBoxIP.Enabled && textBoxIP.Text.Length > 0) || (textBoxHostname.Enabled && textBoxHostname.Text.Length > 0)
            );
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Both text boxes share this handler, so only the box that raised the event decides
            // Add; text made only of spaces leaves Add disabled.
            TextBox textBox = sender as TextBox;
            if (textBox != null)
                btnAdd.Enabled = textBox.Text.Trim().Length > 0;
        }

        #region Wizardrelated events
        private int AddressDiscoveryPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // ip 목록 저장
            SavePreviousIPs();

            // Writes the current list into Parameters so the next page receives the chosen
            // targets.
            FillParameters();

            return 0;
        }

        private int AddressDiscoveryPage_SetActive(object sender, WizardPageEventArgs e)
        {
            EnableNext();

            return 0;
        }

        #endregion
       

        #region GUI events

        private void EnableNext()
        {
            // Both the wizard events and every list change in this page route through here, which
            // keeps Next tied to a non-empty list.
            if (listBoxTargets.Items.Count > 0) GetWizard().btnNext.Enabled = true;
            else GetWizard().btnNext.Enabled = false;
        }

        private void tbIppsUrl_TextChanged(object sender, EventArgs e)
        {
            EnableNext();
        }

        private void tbFilePath_TextChanged(object sender, EventArgs e)
        {
            EnableNext();
        }

        #endregion

        #region AddressDiscovery Logic

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            //validate and add to list 

            string target = textBoxHostname.Text.Trim();
            
            // Enabled mirrors the radio choice set in radioButton_CheckedChanged, so this branch
            // runs exactly when IP address is selected.
            if (textBoxIP.Enabled) {
                IPAddress netIP;

                if (!IPAddress.TryParse(textBoxIP.Text, out netIP))
                {
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() : textBoxIP = " + textBoxIP.Text);
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_VALID_IP"), MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;

                }
                else if (netIP.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && textBoxIP.Text.Split('.').Length < 4)   // filter ipv4 address only
                {
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() = IPV4 = textBoxIP = " + textBoxIP.Text);
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_VALID_IP"), MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (!DiscoveryHelper.IsIPSupported(netIP))
                {
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() = isIPSupported = False : textBoxIP = " + netIP.ToString());
                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_IP_NOT_SUPPORTED"), MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The parsed form replaces the typed text, so "FE80::0001" is stored as "fe80::1"
                // and the history and list duplicate checks compare the normalized form.
                target = netIP.ToString();

                // The history is updated and saved before the list duplicate check below, so an
                // address is remembered even when it is already in the list.
                if (!previousIPs.Contains(target))
                {
                    // 현재 리스트 파일에 없는 IP 인 경우
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() = previousIP =" + target);

                    previousIPs.Add(target);
                    SavePreviousIPs();
                }
            }
            else
            {
                // A name must pass both the framework's host-name syntax check and
                // DiscoveryHelper's own rule; the trimmed text is kept as typed, without case
                // normalization.
                if (Uri.CheckHostName(target) == UriHostNameType.Unknown || (!DiscoveryHelper.IsHostNameValid(target)))
                {
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() = IsHostNameValid = False : textBoxIP = " + target);

                    MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_NOT_VALID_HOST"), MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                if (!previousHosts.Contains(target))
                {
                    // 현재 리스트 파일에 없는 Host 인 경우
                    logger.Debug("AddressDiscoveryPage : buttonAdd_Click() = IsHostNameValid = False : textBoxIP = " + target);

                    previousHosts.Add(target);
                    SavePreviousHosts();
                }
            }

            // A duplicate is reported as information and not added, and Next is still re-evaluated
            // afterwards.
            if (!listBoxTargets.Items.Contains(target))
                listBoxTargets.Items.Add(target);
            else
                MessageBox.Show(this, MainList.resmgr.GetString("IDS_DISCOVER_TARGET_ALREADY_SELECTED"), MainList.resmgr.GetString("IDS_DISCOVER_ADD_DEVICES"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            EnableNext();
        }

        private bool isIPV6(string address)
        {
            // Any string recognized as IPv4 or resolving to at least one IPv4 address counts as
            // not IPv6; only a string failing both tests returns true.
            if (Dns.IsValidIPv4(address) == true || Dns.ResolveIPv4(address).Length > 0)
            {
                logger.Debug("AddressDiscoveryPage : isIPV6() = False : IP = " + address);
                return false;
            }
            else
            {
                logger.Debug("AddressDiscoveryPage : isIPV6() = True : IP = " + address);
                return true;
            }

        }


        private void listBoxTargets_SelectedValueChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while something is selected, because with MultiExtended
            // selection several rows can be removed at once.
            btnRemove.Enabled = (listBoxTargets.SelectedItems.Count > 0);
            EnableNext();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Removing by the first selected item until none remain avoids indexing a selection
            // that shrinks with each removal.
            while (listBoxTargets.SelectedItems.Count > 0)
                listBoxTargets.Items.Remove(listBoxTargets.SelectedItems[0]);

            EnableNext();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();

            fileDlg.Filter = StringResources.CSV_FILE_FILTER;
            fileDlg.RestoreDirectory = true;

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                // Open a stream from the chosen file

                try
                {
                    using (Stream s = fileDlg.OpenFile())
                    {
                        // Only a .csv extension, in any letter case, gets header-based parsing;
                        // every other file is read as plain text.
                        if (fileDlg.FileName.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ImportAddresses(s);
                        }
                        else
                        {
                            // IP 주소가 잘못 파악되지 않도록 파일을 UTF8로 읽도록 한다.
                            StreamReader reader = new StreamReader(s, Encoding.UTF8);
                            // The whole file is read into memory and scanned for addresses and
                            // host-name lines.
                            ImportFromText(reader.ReadToEnd());
                            reader.Close();
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Any exception from opening or parsing, including the ones thrown by
                    // ImportAddresses for an empty file or missing column, ends here; rows already
                    // added before the failure stay in the list.
                    MessageBox.Show(MainList.resmgr.GetString("IDS_DISCOVER_FILE_READ_ERROR"), this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Runs whether the dialog was confirmed, cancelled or failed, so Next always reflects
            // the list afterwards.
            EnableNext();
        }

        protected void ImportAddresses(Stream myStream)
        {
            // When a row has both a valid address and a valid host name, this radio choice decides
            // which one is added.
            bool useIPAddress = rdoIpAddress.Checked;
            int ipColumn = -1, hostColumn = -1;
            StreamReader reader = new StreamReader(myStream, Encoding.UTF8);

            // header scan
            string line = reader.ReadLine();
            // An empty file throws before anything is added, and btnImport_Click shows its
            // read-error message.
            if (line == null) throw new System.Exception("File is empty");
            string[] splitArray = line.Split(',');

            for (int p = 0; p < splitArray.Length; p++)
            {
                // If several header cells match, the rightmost match sets the column; for "Host
                // name,IP address" hostColumn is 0 and ipColumn is 1.
                foreach (string name in IP_ADDRESS_COLUMNS) if (splitArray[p].Equals(name, StringComparison.InvariantCultureIgnoreCase)) ipColumn = p;
                foreach (string name in HOST_NAME_COLUMNS) if (splitArray[p].Equals(name, StringComparison.InvariantCultureIgnoreCase)) hostColumn = p;
            }
            if (ipColumn < 0 && hostColumn < 0) throw new System.Exception("Required column not found");

            line = reader.ReadLine();
            while (line != null)
            {
                // Fields are split on every comma with no quote handling, so a row with fewer
                // fields than the chosen column index throws and stops the import at that row.
                string[] items = line.Split(',');

                //validate IP address
                string ip = null, hostname = null;
                if (ipColumn >= 0)
                {
                    ip = items[ipColumn];

                    //remove any quotes from evipparser files
                    if (ip.StartsWith("\"") || ip.StartsWith("'")) ip = ip.Substring(1);
                    if (ip.EndsWith("\"") || ip.EndsWith("'")) ip = ip.Substring(0, ip.Length - 1);

                    // Rows already in the list, including ones added earlier from this same file,
                    // are skipped, so duplicates inside the file are imported once.
                    if (!listBoxTargets.Items.Contains(ip))
                    {
                        IPAddress netIP;

                        if (IPAddress.TryParse(ip, out netIP) && DiscoveryHelper.IsIPSupported(netIP))
                        {
                        }
                        else
                        {
                            ip = null;
                        }
                    }
                    else
                    {
                        ip = null;
                    }
                }

                //validate Host name address
                if (hostColumn >= 0)
                {
                    hostname = items[hostColumn];

                    //remove any quotes from evipparser files
                    if (hostname.StartsWith("\"") || hostname.StartsWith("'")) hostname = hostname.Substring(1);
                    if (hostname.EndsWith("\"") || hostname.EndsWith("'")) hostname = hostname.Substring(0, hostname.Length - 1);

                    // A host name only needs to be non-blank and not already listed; unlike manual
                    // entry it is not validated further.
                    if (!listBoxTargets.Items.Contains(hostname) && !hostname.Trim().Equals(""))
                    {
                    }
                    else
                    {
                        hostname = null;
                    }
                }

                if (hostname != null && ip != null)
                {
                    if (useIPAddress) listBoxTargets.Items.Add(ip);
                    else listBoxTargets.Items.Add(hostname);
                }
                else if (hostname != null)
                {
                    listBoxTargets.Items.Add(hostname);
                }
                else if (ip != null)
                {
                    listBoxTargets.Items.Add(ip);
                }

                line = reader.ReadLine();
            }

            // finish up 
            EnableNext();
        }

        protected void ImportFromText(string text)
        {
            // Addresses found anywhere in the text are added first, then each line is tried
            // separately as a host name.
            ArrayList ipAddresses = DiscoveryHelper.GetIPAddressFromText(text);
            foreach (string ipAddress in ipAddresses)
            {
                if (!listBoxTargets.Items.Contains(ipAddress))
                {
                    listBoxTargets.Items.Add(ipAddress);
                }
            }

            // check host name
            string[] lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string addr in lines)
            {
                if (addr != null)
                {
                    string hostName = addr.Trim();
                    // The trimmed line is added only when DiscoveryHelper accepts it as a host
                    // name and it is not already listed.
                    if (DiscoveryHelper.IsHostNameValid(hostName))
                        if (!listBoxTargets.Items.Contains(hostName))
                            listBoxTargets.Items.Add(hostName);
                }
            }

            EnableNext();
        }

        #endregion
        private void AddressDiscoveryPage_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Rebuilding from Parameters when the page is shown restores what FillParameters
                // stored, for example after moving back from a later page.
                if (Parameters != null)
                {
                    listBoxTargets.Items.Clear();

                    foreach (string addr in Parameters.Addresses)
                        listBoxTargets.Items.Add(addr);

                    EnableNext();
                }
            }
        }

        private int AddressDiscoveryPage_QueryCancel(Object sender, WizardPageEventArgs e)
        {
            // ip 목록 저장
            SavePreviousIPs();

            // Cancelling stores the list in Parameters the same way Next does, so the entered
            // targets are kept.
            FillParameters();
            return 0;
        }

        private void FillParameters()
        {
            if (Parameters != null)
            {
                Parameters.Addresses.Clear();

                // Only string items are copied, and the old addresses are cleared first so
                // repeated calls never duplicate entries.
                foreach (object addr in listBoxTargets.Items)
                    if (addr is string)
                        Parameters.Addresses.Add(addr as string);
            }
        }

        #endregion
    }
}
