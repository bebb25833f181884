/*
 * Checks that the device store in DeviceInfoData keeps added, updated and deleted devices, matched
 * by MAC address, and refuses duplicates. Each step makes a new DeviceInfoData, so every result
 * has to come from the shared devices.xml file rather than from one instance's memory. Both tests
 * delete that file first and then rewrite it, so they rely on xUnit running the tests of one class
 * one after another.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SELLELOR.Data.DeviceInfoData;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using Xunit;

namespace MainDialog.Tests
{
    public class DeviceInfoDataTests
    {
        private static DeviceSettingsValue Device(string mac, string ip)
        {
            DeviceSettingsValue device = new DeviceSettingsValue();
            // CommunicationSettings is a struct declared without new, so it can only be assigned
            // to the device once every field is set; a field added to it needs a line here too.
            DeviceSettingsValue.CommunicationSettings login;
            login.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL;
            login.strUserName = "admin";
            login.strPassword = "secret";
            device.CommunicationData = login;
            device.MacAddress = mac;
            device.IPAddress = ip;
            device.ModelName = "MFP 4020ci";
            device.BaseModelName = "MFP-4020";
            device.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
            device.CommunicationMethod = DeviceSettingsValue.COMMUNICATION_METHOD.SSL;
            return device;
        }

        [Fact]
        public void AddedUpdatedAndDeletedDevicesSurviveANewStoreKeyedByMac()
        {
            // The setup wizard's device pages stay subscribed to discovery and store what it finds.
            File.Delete(Path.Combine(TestEnvironment.AppData, "RDT tool", "devices.xml"));
            // With no file, the store gives null, not an empty list.
            Assert.Null(new DeviceInfoData().GetDeviceInfoList());

            Assert.True(new DeviceInfoData().AddDeviceInfo(Device("001AAB000002", "127.0.0.2")));
            Assert.True(new DeviceInfoData().AddDeviceInfo(Device("001AAB000003", "127.0.0.3")));
            DeviceSettingsValue moved = Device("001AAB000002", "127.0.0.9");
            moved.HostName = "printer2";
            Assert.True(new DeviceInfoData().UpdateDeviceInfoData(moved));
            // Updating a MAC that was never added returns false and adds nothing, as the count of
            // two below shows.
            Assert.False(new DeviceInfoData().UpdateDeviceInfoData(Device("001AAB0000FF", "127.0.0.4")));
            Assert.False(new DeviceInfoData().AddDeviceInfo(Device("001AAB000003", "127.0.0.8")));

            List<DeviceSettingsValue> stored = new DeviceInfoData().GetDeviceInfoList();
            Assert.Equal(2, stored.Count);
            // The update keeps the device in its first slot, so stored[0] is the 001AAB000002
            // entry with the new address and host name.
            DeviceSettingsValue first = stored[0];
            Assert.Equal("127.0.0.9", first.IPAddress);
            Assert.Equal("printer2", first.HostName);
            Assert.Equal("MFP-4020", first.BaseModelName);
            Assert.Equal(DeviceSettingsValue.SUPPORT_TYPE.HP_SUPPORT, first.SupportType);
            Assert.Equal(DeviceSettingsValue.COMMUNICATION_METHOD.COMM_HTTP_SSL, first.CommunicationMethod);
            Assert.Equal(DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC, first.CommunicationData.authtype);
            Assert.Equal("secret", first.CommunicationData.strPassword);

            // Only the MAC is set, which is enough for the delete to find the device.
            DeviceSettingsValue key = new DeviceSettingsValue();
            key.MacAddress = "001AAB000002";
            Assert.True(new DeviceInfoData().DeleteDeviceInfoData(key));
            Assert.Equal("127.0.0.3", Assert.Single(new DeviceInfoData().GetDeviceInfoList()).IPAddress);
        }

        /// <summary>
        /// Discovery reports each device on its own thread, and the main window and the setup
        /// wizard's device page both store it: no device a thread adds is lost to another's write.
        /// </summary>
        [Fact]
        public void DevicesStoredFromSeveralThreadsAtOnceAreAllKept()
        {
            File.Delete(Path.Combine(TestEnvironment.AppData, "RDT tool", "devices.xml"));
            Parallel.For(0, 16, new ParallelOptions { MaxDegreeOfParallelism = 8 }, delegate(int i)
            {
                Assert.True(new DeviceInfoData().AddDeviceInfo(Device("001AAB0001" + i.ToString("X2"), "127.0.1." + i)));
            });
            // Sixteen distinct MACs means no thread's write of the file overwrote another thread's
            // added device.
            Assert.Equal(16, new DeviceInfoData().GetDeviceInfoList().Select(d => d.MacAddress).Distinct().Count());
        }
    }
}
