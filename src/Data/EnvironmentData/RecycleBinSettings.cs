using System.Collections.Generic;

using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.EnvironmentData
{
    /// <summary>
    /// The deleted-files folder setting, in recyclebin.xml beside ws.data.
    /// </summary>
    public class RecycleBinSettings
    {
        private XmlListStore<RecycleBinValue> store = new XmlListStore<RecycleBinValue>("recyclebin.xml");

        /// <summary>
        /// The stored setting; null when it was never set.
        /// </summary>
        public RecycleBinValue GetRecycleBinSettings()
        {
            List<RecycleBinValue> list = store.Load();
            return list == null ? null : list[0];
        }

        public bool SetRecycleBinSettings(RecycleBinValue value)
        {
            return store.Save(new List<RecycleBinValue> { value });
        }
    }
}
