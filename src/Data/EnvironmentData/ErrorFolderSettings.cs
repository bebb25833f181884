using System.Collections.Generic;

using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.EnvironmentData
{
    /// <summary>
    /// The error folder setting, in errorfolder.xml beside ws.data.
    /// </summary>
    public class ErrorFolderSettings
    {
        private XmlListStore<ErrorFolderSettingValue> store = new XmlListStore<ErrorFolderSettingValue>("errorfolder.xml");

        /// <summary>
        /// The stored setting; null when it was never set.
        /// </summary>
        public ErrorFolderSettingValue GetErrorFolderSettings()
        {
            List<ErrorFolderSettingValue> list = store.Load();
            return list == null ? null : list[0];
        }

        public bool SetErrorFolderSettings(ErrorFolderSettingValue value)
        {
            return store.Save(new List<ErrorFolderSettingValue> { value });
        }
    }
}
