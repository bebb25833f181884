using System.Collections.Generic;

using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.EnvironmentData
{
    /// <summary>
    /// The receiving (monitored) folders, keyed by FolderID, in monitoringfolders.xml beside
    /// ws.data.
    /// </summary>
    public class MonitoringFolderSettings
    {
        private XmlListStore<MonitoringFolderValue> store = new XmlListStore<MonitoringFolderValue>("monitoringfolders.xml");

        /// <summary>
        /// The stored folders; null when there are none.
        /// </summary>
        public List<MonitoringFolderValue> GetMonitoringFolderList()
        {
            return store.Load();
        }

        public bool AddMonitoringFolder(MonitoringFolderValue value)
        {
            return store.Add(value);
        }

        /// <summary>
        /// Replaces the stored folder with the same FolderID; false when there is none.
        /// </summary>
        public bool UpdateMonitoringFolder(MonitoringFolderValue value)
        {
            return store.Replace(delegate(MonitoringFolderValue m) { return m.FolderID == value.FolderID; }, value);
        }

        public bool DeleteMonitoringFolder(MonitoringFolderValue value)
        {
            return store.Remove(delegate(MonitoringFolderValue m) { return m.FolderID == value.FolderID; });
        }
    }
}
