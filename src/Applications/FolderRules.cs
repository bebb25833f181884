using System;
using System.Collections.Generic;
using System.IO;

using SELLELOR.Controller.SendFileController;
using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using DistributionStore = SELLELOR.Data.EnvironmentData.DistributionSettings;

namespace SELLELOR.Applications
{
    /// <summary>
    /// The rules the setup wizard's folder pages (ReceivingFolderWizardPage and
    /// DeleteAndErrorFolderSettings) apply to a folder, for the dialogs that set the same folders:
    /// a folder of this PC that exists, and none that another setting already uses.
    /// </summary>
    internal static class FolderRules
    {
        [Flags]
        public enum Use
        {
            Receiving = 1,
            Distribution = 2,
            Error = 4,
            Deleted = 8
        }

        /// <summary>
        /// The stored folders of the given uses.
        /// </summary>
        public static List<string> UsedFolders(Use uses)
        {
            List<string> folders = new List<string>();
            List<MonitoringFolderValue> receiving = (uses & Use.Receiving) != 0 ? new MonitoringFolderSettings().GetMonitoringFolderList() : null;
            if (receiving != null)
            {
                foreach (MonitoringFolderValue value in receiving)
                    folders.Add(value.FolderPath);
            }
            List<DistributionSettingsValue> distribution = (uses & Use.Distribution) != 0 ? new DistributionStore().GetDistributionSettingsList() : null;
            if (distribution != null)
            {
                foreach (DistributionSettingsValue value in distribution)
                {
                    foreach (DistributionSettingsValue.OutputCondition condition in value.OutputConditionList)
                        folders.Add(condition.sDestination);
                }
            }
            ErrorFolderSettingValue error = (uses & Use.Error) != 0 ? new ErrorFolderSettings().GetErrorFolderSettings() : null;
            if (error != null)
                folders.Add(error.ErrorFolderPath);
            RecycleBinValue deleted = (uses & Use.Deleted) != 0 ? new RecycleBinSettings().GetRecycleBinSettings() : null;
            if (deleted != null)
                folders.Add(deleted.FolderPath);
            return folders;
        }

        /// <summary>
        /// The id of the message for the first rule the path breaks; null when it keeps them all.
        /// An empty path breaks a rule only when the folder is required. Paths are compared
        /// ignoring case, as the wizard pages compare them.
        /// </summary>
        public static string Check(string path, bool required, List<string> usedFolders)
        {
            if (path.Length == 0)
                return required ? "exc_required_item" : null;
            if (!Path.IsPathRooted(path))
                return "IDS_Input_value";
            if (!Directory.Exists(path))
                return "exc_cannot_access_folder";
            if (new SendFileController().IsMapFolder(path) || path.StartsWith(@"\\"))
                return "exc_enter_network_address";
            if (usedFolders.Exists(delegate(string used) { return used != null && used.ToUpper() == path.ToUpper(); }))
                return "IDS_PathDuplication";
            return null;
        }
    }
}
