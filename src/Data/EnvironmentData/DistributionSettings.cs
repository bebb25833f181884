using System.Collections.Generic;

using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.EnvironmentData
{
    /// <summary>
    /// The distribution settings, in distribution.xml beside ws.data, read and saved as a whole
    /// list.
    /// </summary>
    public class DistributionSettings
    {
        private XmlListStore<DistributionSettingsValue> store = new XmlListStore<DistributionSettingsValue>("distribution.xml");

        /// <summary>
        /// The stored settings; null when there are none.
        /// </summary>
        public List<DistributionSettingsValue> GetDistributionSettingsList()
        {
            return store.Load();
        }

        public bool SetDistributionSettingsList(List<DistributionSettingsValue> list)
        {
            return store.Save(list);
        }
    }
}
