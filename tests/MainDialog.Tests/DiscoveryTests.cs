/*
 * Runs device discovery end to end and checks its address helpers. Discover shows
 * DiscoveryProgressDlg modally with parameters from Parameters. It returns the property tables
 * raised under MainList.DISCOVERY_NEW_DEVICE_EVENT during that run, which a handler added once in
 * the static constructor collects. The wizard tests set controls found by name and reach private
 * import methods of AddressDiscoveryPage by reflection. The last two tests step addresses with
 * IPQueue and BaseInetAddress alone, with no dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fenvevo.Core.Services.Messaging;
using SELLELOR.Applications.MainDialog.Application.Discovery;
using SELLELOR.Applications.MainDialog.GUI;
using Xunit;

namespace MainDialog.Tests
{
    public class DiscoveryTests
    {
        /// <summary>
        /// Shared by all tests and filled by the event handler, which may run on a thread other
        /// than the test's, so every access locks the list itself.
        /// </summary>
        private static readonly List<Hashtable> found = new List<Hashtable>();

        /// <summary>
        /// Runs once per type, so the handler is added only once however many tests run.
        /// </summary>
        static DiscoveryTests()
        {
            EventManagerFactory.GetEventManager().AddHandler(MainList.DISCOVERY_NEW_DEVICE_EVENT, delegate(object sender, GlobalEventArgs e)
            {
                lock (found)
                    found.Add(e.GetProperties());
            });
        }

        private static List<Hashtable> Discover(DiscoveryParameters parameters)
        {
            Assert.NotNull(DeviceStandIns.First);
            Assert.NotNull(DeviceStandIns.Second);
            // Events from an earlier run are dropped, so each call returns only its own.
            lock (found)
                found.Clear();
            DiscoveryProgressDlg dialog = new DiscoveryProgressDlg();
            dialog.parameters = parameters;
            // ShowDialog blocks until the dialog closes, so the copy taken next holds everything
            // the run raised.
            dialog.ShowDialog();
            lock (found)
                return found.ToList();
        }

        private static DiscoveryParameters Parameters(DiscoveryMode mode)
        {
            DiscoveryParameters parameters = DiscoveryParameters.Default;
            parameters.Mode = mode;
            parameters.SnmpTimeout = 3000;
            parameters.SnmpVersion = SnmpProtocolVersion.SnmpV1V2;
            parameters.ReadCommunity = parameters.WriteCommunity = "public";
            return parameters;
        }

        [Fact]
        public void ByAddressReportsEachAnsweringAddressAndHostName()
        {
            DiscoveryParameters parameters = Parameters(DiscoveryMode.ByAddress);
            // Only two of the three addresses answer. Distinct and OrderBy let the check hold when
            // an address is reported twice or out of order.
            parameters.Addresses.AddRange(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.9" });
            List<Hashtable> events = Discover(parameters);
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, events.Select(e => (string)e["ipaddress"]).Distinct().OrderBy(ip => ip));
            Assert.All(events, e => Assert.Same(parameters, e["parameters"]));

            // An entry given as a host name is reported by the address it resolves to.
            DeviceStandIns.Start("127.0.0.1", new[] { ".1.3.6.1.2.1.43.5.1.1.3.1 int 3" });
            parameters = Parameters(DiscoveryMode.ByAddress);
            parameters.Addresses.Add("localhost");
            Assert.Equal(new[] { "127.0.0.1" }, Discover(parameters).Select(e => (string)e["ipaddress"]).Distinct());
        }

        [Fact]
        public void ByRangeReportsEachDeviceOnceWithItsModelName()
        {
            DiscoveryParameters parameters = Parameters(DiscoveryMode.ByRange);
            parameters.Ranges.Add(new IPRange("127.0.0.2", "127.0.0.4"));
            List<Hashtable> events = Discover(parameters);
            // No Distinct here: each device must be raised exactly once and in ascending order,
            // and the third address in the range gives no event.
            Assert.Equal(new[] { "127.0.0.2:MFP 4020ci:MFP-4020", "127.0.0.3:MFP 5050ci:MFP-5050" },
                events.Select(e => e["ipaddress"] + ":" + e["modelname"] + ":" + e["basemodelname"]));
            Assert.All(events, e => Assert.Equal(DiscoveryMode.ByRange, e["mode"]));
        }

        [Fact]
        public void AddressWizardTakesValidAddressesAndRefusesAShortV3Password()
        {
            WizardDialog wizard = new WizardDialog();
            wizard.parameters = Parameters(DiscoveryMode.ByAddress);
            wizard.parameters.EncryptionMode = EncryptionType.DES;
            int refusals = 0;
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "btnNext");
                Assert.True(Ui.Find<ListBox>(wizard, "listBoxTargets").Visible, "Next with an empty list");

                // An octet above 255 must be refused with a message, and the valid address after
                // it is taken.
                Ui.Find<TextBox>(wizard, "textBoxIP").Text = "300.1.2.3";
                Ui.Click(wizard, "btnAdd");
                Ui.Find<TextBox>(wizard, "textBoxIP").Text = "127.0.0.2";
                Ui.Click(wizard, "btnAdd");
                // Taken after both Adds, so the password check below can demand exactly one new
                // message.
                refusals = Ui.Messages.Count;
                Ui.Click(wizard, "btnNext");

                Ui.Find<RadioButton>(wizard, "radioButtonSnmpV3").Checked = true;
                Ui.Find<TextBox>(wizard, "textBoxUsername").Text = "v3user";
                Ui.Find<CheckBox>(wizard, "checkBoxAuthentication").Checked = true;
                Ui.Find<TextBox>(wizard, "textBoxPassword").Text = "short";
                // With SNMPv3 authentication on, five characters are refused: the wizard stays
                // open and one message is added.
                Ui.Click(wizard, "btnNext");
                Assert.True(wizard.Visible, "a 5 character v3 password was taken");
                Assert.Equal(refusals + 1, Ui.Messages.Count);

                Ui.Find<TextBox>(wizard, "textBoxPassword").Text = "longenough";
                Ui.Click(wizard, "btnNext");
            });
            // Only the out-of-range address may have produced a message on the address page, and
            // the DES setting made before the run must come through unchanged.
            Assert.Equal(1, refusals);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal(new[] { "127.0.0.2" }, wizard.parameters.Addresses);
            Assert.Equal("longenough", wizard.parameters.Password);
            Assert.Equal(EncryptionType.DES, wizard.parameters.EncryptionMode);
        }

        [Fact]
        public void AddressPageOffersStoredHostNamesInTheHostNameBox()
        {
            WizardDialog wizard = new WizardDialog();
            wizard.parameters = Parameters(DiscoveryMode.ByAddress);
            Ui.Run(wizard, delegate
            {
                Ui.Find<TextBox>(wizard, "textBoxIP").Text = "127.0.0.2";
                Ui.Click(wizard, "btnAdd");
                Ui.Find<RadioButton>(wizard, "rdoHostname").Checked = true;
                Ui.Find<TextBox>(wizard, "textBoxHostname").Text = "printer-1.example";
                Ui.Click(wizard, "btnAdd");
            });
            // A new AddressDiscoveryPage, built after the wizard is gone, offers the entered host
            // name for autocomplete, so the names outlive one page; the entered IP address is not
            // offered.
            List<string> hosts = Ui.Find<TextBox>(new AddressDiscoveryPage(), "textBoxHostname").AutoCompleteCustomSource.Cast<string>().ToList();
            Assert.Contains("printer-1.example", hosts);
            Assert.DoesNotContain("127.0.0.2", hosts);
        }

        [Fact]
        public void AddressPageImportsACsvFileAndATextFile()
        {
            WizardDialog wizard = new WizardDialog();
            wizard.parameters = Parameters(DiscoveryMode.ByAddress);
            List<string> csv = null, text = null;
            Ui.Run(wizard, delegate
            {
                AddressDiscoveryPage page = Ui.Find<AddressDiscoveryPage>(wizard, "AddressDiscoveryPage");
                ListBox list = Ui.Find<ListBox>(page, "listBoxTargets");
                // ImportAddresses reads a stream: the header row is skipped, quotes around a value
                // are dropped and only the address column is kept, in file order.
                typeof(AddressDiscoveryPage).GetMethod("ImportAddresses", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page,
                    new object[] { new MemoryStream(Encoding.UTF8.GetBytes("Name,IP address,Location\r\nfirst,\"127.0.0.2\",hall\r\nsecond,127.0.0.3,office\r\n")) });
                csv = list.Items.Cast<string>().ToList();
                list.Items.Clear();
                // Two addresses may share a line separated by a space, IPv6 addresses and host
                // names are kept, and the line of plain words is dropped.
                typeof(AddressDiscoveryPage).GetMethod("ImportFromText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page,
                    new object[] { "127.0.0.2 fd00::5\r\nprinter-1.example\r\nnot a host\r\n" });
                text = list.Items.Cast<string>().ToList();
            });
            Assert.Equal(new List<string> { "127.0.0.2", "127.0.0.3" }, csv);
            Assert.Equal(new List<string> { "127.0.0.2", "fd00::5", "printer-1.example" }, text);
        }

        [Fact]
        public void IPQueueWalksARangeInOrder()
        {
            IPQueue queue = new IPQueue("10.0.0.254", "10.0.1.1");
            List<string> walked = new List<string>();
            string ip;
            while ((ip = queue.GetNextIP()) != null)
                walked.Add(ip);
            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255", "10.0.1.0", "10.0.1.1" }, walked);
        }

        [Fact]
        public void NextLinkLocalAddressKeepsItsScope()
        {
            // The zone index after % is kept while the address steps from ::1 to ::2.
            Assert.Equal("fe80::2%2", BaseInetAddress.GetNextIP("fe80::1%2", null));
        }
    }
}
