/*
 * Shows the distribution history in a read-only details list. The constructor fills it once from
 * the history store.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using SELLELOR.Data.DistributionHistory.ValueObject;

namespace SELLELOR.Applications.DistributionHistory.GUI
{
    /// <summary>
    /// The distribution log: the received files as their distribution recorded them, newest
    /// first.
    /// </summary>
    public class DistributionHistoryDlg : Form
    {
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());

        private ListView listView_History;

        public DistributionHistoryDlg()
        {
            InitializeComponent();
            // A null list from the store shows an empty list instead of throwing. Reverse then
            // works in place on the list returned.
            List<DistributionHistoryValue> entries = new SELLELOR.Data.DistributionHistory.DistributionHistory().GetDistributionHistoryList() ?? new List<DistributionHistoryValue>();
            // The store keeps them oldest first.
            entries.Reverse();
            foreach (DistributionHistoryValue entry in entries)
            {
                // The "g" format gives the short date and time of the current culture. The cells
                // must stay in the same order as the five columns.
                listView_History.Items.Add(new ListViewItem(new string[]
                {
                    entry.DistributionDate.ToString("g"),
                    entry.FileName,
                    entry.ReceivingFolder,
                    entry.Destination,
                    resmgr.GetString(entry.Succeeded ? "IDS_HISTORY_SUCCEEDED" : "IDS_HISTORY_FAILED")
                }));
            }
        }

        private void InitializeComponent()
        {
            listView_History = DialogLayout.Add(this, new ListView(), "", 12, 12, 676, 300);
            listView_History.Name = "listView_History";
            listView_History.View = View.Details;
            listView_History.FullRowSelect = true;
            listView_History.Columns.Add(resmgr.GetString("IDS_HISTORY_DATE"), 120);
            listView_History.Columns.Add(resmgr.GetString("IDS_HISTORY_FILE"), 140);
            listView_History.Columns.Add(resmgr.GetString("IDS_HISTORY_RECEIVING"), 150);
            listView_History.Columns.Add(resmgr.GetString("IDS_HISTORY_DESTINATION"), 150);
            listView_History.Columns.Add(resmgr.GetString("IDC_RESULT"), 110);
            DialogLayout.Dialog(this, resmgr.GetString("IDS_DISTRIBUTION_HISTORY_TITLE"), 700, 357, resmgr.GetString("IDS_CLOSE"));
        }
    }
}
