/*
 * Checks DeviceController's SNMP reads and CheckDeviceAuthentication against devices answering at
 * loopback addresses. Controller builds each reader with a 1000 ms timeout. The tests read every
 * field from two devices, check a login that succeeds and then fails, read the status of a device
 * started from script lines, and time a read from an address where nothing answers.
 */
using System.Diagnostics;
using Fenvevo.Core.Adaptors.Snmp;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application.model;
using SELLELOR.Applications.MainDialog.Controller;
using Xunit;

namespace MainDialog.Tests
{
    public class SnmpDeviceTests
    {
        private static DeviceController Controller(string ip)
        {
            // The 1000 ms timeout is what the timing check in
            // NoAgentGivesTheEmptyResultAfterTheTimeout measures against.
            SnmpParams snmp = new SnmpParams(ip);
            snmp.Timeout = 1000;
            return new DeviceController(snmp);
        }

        [Fact]
        public void DeviceControllerReadsEachDeviceAsItsFileHoldsIt()
        {
            Assert.NotNull(DeviceStandIns.First);
            DeviceController first = Controller("127.0.0.2");
            // Every getter returns the device's value as a string.
            Assert.Equal("3", first.SnmpGetGeneralReset());
            Assert.Equal("MFP 4020ci", first.SnmpGetModelname());
            Assert.Equal("MFP-4020", first.SnmpGetBaseModelname());
            Assert.Equal("MFP4020-A", first.SnmpGetHostname());
            Assert.Equal("0017C8A10002", first.SnmpGetIfPhysAddr());
            Assert.Equal("SN4020A0001", first.SnmpGetSerialNumber());
            Assert.Equal("Ready", first.SnmpGetStatus());

            Assert.NotNull(DeviceStandIns.Second);
            DeviceController second = Controller("127.0.0.3");
            Assert.Equal("MFP 5050ci", second.SnmpGetModelname());
            Assert.Equal("MFP-5050", second.SnmpGetBaseModelname());
            Assert.Equal("mfp5050-b", second.SnmpGetHostname());
            Assert.Equal("0017C8B20003", second.SnmpGetIfPhysAddr());
            Assert.Equal("SN5050B0002", second.SnmpGetSerialNumber());
            Assert.Equal("Cover Open", second.SnmpGetStatus());
        }

        [Fact]
        public void IsAuthenticatedChecksTheAccountOnTheDeviceAndRelocksIt()
        {
            Assert.NotNull(DeviceStandIns.First);
            DeviceInfoData did = new DeviceInfoData();
            did.IPAddress = "127.0.0.2";
            did.UseLocalSettings = true;
            did.SnmpTimeout = 1;
            did.UserAccountUsername = "Admin";
            did.UserAccountPassword = "Admin00";
            CheckDeviceAuthentication check = new CheckDeviceAuthentication();
            Assert.Equal(CheckDeviceAuthentication.EStatus.SUCCESS, check.IsAuthenticated(did));
            // After the successful check, the device's lock entry holds the value below.
            Assert.Equal("FFFFFFFFFFFFFFF", DeviceStandIns.First.Mib[DeviceStandIn.Device.LockOid].ToString());

            // Only the password changes, and the same check now reports an authentication failure.
            did.UserAccountPassword = "wrong";
            Assert.Equal(CheckDeviceAuthentication.EStatus.AUTHENTICATION_FAILED, check.IsAuthenticated(did));
        }

        [Fact]
        public void LowPaperIsAStatusSoTheLoginIsChecked()
        {
            // The device is described by script lines: an account and three OID values. The status
            // getter turns these into the text checked next.
            DeviceStandIns.Start("127.0.0.26", new[]
            {
                "account Admin Admin00",
                ".1.3.6.1.2.1.25.3.5.1.1.1 int 3",
                ".1.3.6.1.2.1.25.3.5.1.2.1 hex 80",
                ".1.3.6.1.4.1.1347.42.24.1.6.0 string T",
            });
            Assert.Equal("Low Paper", Controller("127.0.0.26").SnmpGetStatus());
            DeviceInfoData did = new DeviceInfoData();
            did.IPAddress = "127.0.0.26";
            did.UseLocalSettings = true;
            did.SnmpTimeout = 1;
            did.UserAccountUsername = "Admin";
            did.UserAccountPassword = "Admin00";
            // With that status the login check still runs and succeeds.
            Assert.Equal(CheckDeviceAuthentication.EStatus.SUCCESS, new CheckDeviceAuthentication().IsAuthenticated(did));
        }

        [Fact]
        public void NoAgentGivesTheEmptyResultAfterTheTimeout()
        {
            // Nothing answers at this address, so the read ends by timeout. The 900 ms floor
            // leaves slack under the 1000 ms set in Controller.
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Equal("", Controller("127.0.0.9").SnmpGetModelname());
            Assert.True(watch.ElapsedMilliseconds >= 900, "returned after " + watch.ElapsedMilliseconds + " ms");
            // On timeout the status getter gives null, while the model getter gave an empty
            // string.
            Assert.Null(Controller("127.0.0.9").SnmpGetStatus());
        }
    }
}
