using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELLELOR.Applications.DistributionSettings.GUI;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// Folder wizard page 1: the distribution destinations, edited as in the Distribution dialog
    /// (its contents shown in the page), saved when the folder wizard finishes.
    /// </summary>
    public class DistributionFolderWizardPage : SetUpWizardPage
    {
        /// <summary>The destination folders, for the summary and the other folder pages' checks.</summary>
        public static List<string> summary = new List<string>();

        private DistributionSettingsDlg distribution;
        private string receivingFolder = "";

        public DistributionFolderWizardPage()
        {
            this.Name = "DistributionFolderWizardPage";
            this.Size = new System.Drawing.Size(560, 345);
            LoadPage();
        }

        /// <summary>Shows the stored destinations.</summary>
        public void LoadPage()
        {
            if (distribution != null)
            {
                Controls.Remove(distribution);
                distribution.Dispose();
            }
            distribution = new DistributionSettingsDlg();
            distribution.TopLevel = false;
            distribution.FormBorderStyle = FormBorderStyle.None;
            distribution.Location = new System.Drawing.Point(0, 0);
            ((Control)distribution.AcceptButton).Visible = false;
            ((Control)distribution.CancelButton).Visible = false;
            distribution.OtherUsedFolders.Add(receivingFolder);
            Controls.Add(distribution);
            distribution.Show();
            summary = distribution.Destinations;
        }

        /// <summary>The receiving page's folder changed: it may not be a destination.</summary>
        public void checkExistingReceivingFolder(EventArgs e, string path)
        {
            receivingFolder = path ?? "";
            distribution.OtherUsedFolders.Clear();
            distribution.OtherUsedFolders.Add(receivingFolder);
        }

        public void checkRequiredValues()
        {
            EnableNextButton(true);
        }

        /// <summary>
        /// True keeps the page: no destination yet, or one that is the wizard's receiving folder.
        /// </summary>
        public bool checkDistribution()
        {
            summary = distribution.Destinations;
            string error = null;
            if (summary.Count == 0)
                error = "exc_required_item";
            else if (summary.Exists(delegate(string path) { return path.ToUpper() == receivingFolder.ToUpper(); }))
                error = "IDS_PathDuplication";
            if (error == null)
                return false;
            MessageBox.Show(this, DistributionSettingsDlg.resmgr.GetString(error), MainList.resmgr.GetString("IDS_DIST_SETUP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }

        public void SaveDistribution()
        {
            distribution.Save();
        }
    }
}
