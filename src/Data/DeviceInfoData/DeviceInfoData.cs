using System.Collections.Generic;

using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Data.DeviceInfoData
{
    /// <summary>
    /// The device store: the list of known devices, keyed by MAC address, in devices.xml beside
    /// ws.data. Every call reads the file again, so separate instances see each other's changes.
    /// </summary>
    public class DeviceInfoData
    {
        private XmlListStore<DeviceSettingsValue> store = new XmlListStore<DeviceSettingsValue>("devices.xml");

        /// <summary>
        /// The stored devices; null when there is none.
        /// </summary>
        public List<DeviceSettingsValue> GetDeviceInfoList()
        {
            return store.Load();
        }

        /// <summary>
        /// Adds the device; false when one with the same MacAddress is stored already (the main
        /// window and the setup wizard both add each device that discovery finds).
        /// </summary>
        public bool AddDeviceInfo(DeviceSettingsValue value)
        {
            List<DeviceSettingsValue> stored = store.Load();
            if (stored != null && stored.Exists(delegate(DeviceSettingsValue d) { return d.MacAddress == value.MacAddress; }))
                return false;
            return store.Add(value);
        }

        /// <summary>
        /// Replaces the stored device with the same MacAddress; false when there is none.
        /// </summary>
        public bool UpdateDeviceInfoData(DeviceSettingsValue value)
        {
            return store.Replace(delegate(DeviceSettingsValue d) { return d.MacAddress == value.MacAddress; }, value);
        }

        /// <summary>
        /// Removes the stored device with the same MacAddress, the only field callers set.
        /// </summary>
        public bool DeleteDeviceInfoData(DeviceSettingsValue value)
        {
            return store.Remove(delegate(DeviceSettingsValue d) { return d.MacAddress == value.MacAddress; });
        }
    }
}
