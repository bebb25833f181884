/*
 * Round-trips the WorkspaceSettingsLoader singleton through Save and Load: every setting gets a
 * distinctive value, is saved, is overwritten with different defaults and is then loaded, so each
 * assertion proves the value came back from the file. The file lands under TestEnvironment.AppData
 * in an "RDT tool" folder as ws.data, and the account password must not appear in its text.
 * Because Instance is shared, each test clears the lists it uses first.
 */
using System.IO;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using Xunit;

namespace MainDialog.Tests
{
    public class WorkspaceSettingsLoaderTests
    {
        [Fact]
        public void SaveThenLoadGivesBackEverySettingThroughTheProtector()
        {
            Assert.NotNull(TestEnvironment.AppData);
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            // Instance is one shared object, so both lists are cleared before adding; entries left
            // by another test would otherwise be saved too.
            wsl.Targets.Clear();
            wsl.Ranges.Clear();
            wsl.Targets.Add("127.0.0.2");
            wsl.Targets.Add("printer.local");
            wsl.Ranges.Add(new IPRange("127.0.0.2", "127.0.0.9"));
            wsl.SnmpTimeout = 7;
            wsl.SnmpRetries = 2;
            wsl.ReadCommunity = "readers";
            wsl.WriteCommunity = "writers";
            wsl.UseSnmpV3 = true;
            wsl.V3Username = "v3user";
            wsl.V3Password = "authpass1";
            wsl.V3PrivacyPassword = "privpass1";
            wsl.V3Authentication = true;
            wsl.V3Privacy = true;
            wsl.V3Hash = "SHA-256";
            wsl.V3Encryption = "AES";
            wsl.UserAccountUsername = "admin";
            wsl.UserAccountPassword = "secret";
            wsl.Save();

            // Finding no plain "secret" in the saved text shows the password went through the
            // protector rather than being written as typed.
            string file = Path.Combine(TestEnvironment.AppData, "RDT tool", "ws.data");
            Assert.True(File.Exists(file));
            Assert.DoesNotContain("secret", File.ReadAllText(file));

            // Every field gets a value different from the saved one, so a Load that skipped a
            // field would leave a wrong value and fail below.
            wsl.Targets.Clear();
            wsl.Ranges.Clear();
            wsl.SnmpTimeout = 3;
            wsl.SnmpRetries = 0;
            wsl.ReadCommunity = wsl.WriteCommunity = "public";
            wsl.UseSnmpV3 = wsl.V3Authentication = wsl.V3Privacy = false;
            wsl.V3Username = wsl.V3Password = wsl.V3PrivacyPassword = wsl.V3Hash = wsl.V3Encryption = "";
            wsl.UserAccountUsername = wsl.UserAccountPassword = "";

            Assert.True(wsl.Load());

            Assert.Equal(new object[] { "127.0.0.2", "printer.local" }, wsl.Targets.ToArray());
            // Ranges must come back as exactly one IPRange with both ends intact.
            IPRange range = Assert.IsType<IPRange>(Assert.Single(wsl.Ranges));
            Assert.Equal("127.0.0.2", range.FirstIP);
            Assert.Equal("127.0.0.9", range.LastIP);
            Assert.Equal(7, wsl.SnmpTimeout);
            Assert.Equal(2, wsl.SnmpRetries);
            Assert.Equal("readers", wsl.ReadCommunity);
            Assert.Equal("writers", wsl.WriteCommunity);
            Assert.True(wsl.UseSnmpV3);
            Assert.Equal("v3user", wsl.V3Username);
            Assert.Equal("authpass1", wsl.V3Password);
            Assert.Equal("privpass1", wsl.V3PrivacyPassword);
            Assert.True(wsl.V3Authentication);
            Assert.True(wsl.V3Privacy);
            Assert.Equal("SHA-256", wsl.V3Hash);
            Assert.Equal("AES", wsl.V3Encryption);
            Assert.Equal("admin", wsl.UserAccountUsername);
            Assert.Equal("secret", wsl.UserAccountPassword);
        }

        [Fact]
        public void AnEmptyTargetIsSavedAndLoadedBack()
        {
            Assert.NotNull(TestEnvironment.AppData);
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            wsl.Targets.Clear();
            // The empty target must keep its place ahead of the address rather than being dropped
            // on save or load.
            wsl.Targets.Add("");
            wsl.Targets.Add("127.0.0.2");
            wsl.Save();

            wsl.Targets.Clear();
            Assert.True(wsl.Load());
            Assert.Equal(new object[] { "", "127.0.0.2" }, wsl.Targets.ToArray());
            // Cleared again so the empty target is not left in the shared instance for other
            // tests.
            wsl.Targets.Clear();
        }
    }
}
