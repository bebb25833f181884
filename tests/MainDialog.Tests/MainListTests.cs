/*
 * Runs the main window as the program shows it, over a device store seeded by the test, and checks
 * its grid, tool buttons, deletion, and adding devices through the address wizard. Device builds
 * stored records, Tool reads a private ToolStripItem field of MainList.Instance, and Select moves
 * the current cell to a device's row. Search drives a search from a tool, with the wizard and
 * message boxes answered by delegates keyed by the form's name.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using Xunit;
using DeviceStore = SELLELOR.Data.DeviceInfoData.DeviceInfoData;

namespace MainDialog.Tests
{
    public class MainListTests
    {
        private static DeviceSettingsValue Device(string ip, string mac, string baseModel, DeviceSettingsValue.SUPPORT_TYPE supportType)
        {
            DeviceSettingsValue device = new DeviceSettingsValue();
            device.IPAddress = ip;
            device.MacAddress = mac;
            device.ModelName = baseModel + " model";
            device.BaseModelName = baseModel;
            device.SupportType = supportType;
            device.CommunicationData = new DeviceSettingsValue.CommunicationSettings();
            return device;
        }

        private static ToolStripItem Tool(string name)
        {
            // Reads the private field by name; a missing field makes GetField return null and
            // GetValue throw.
            return (ToolStripItem)typeof(MainList).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MainList.Instance);
        }

        private static void Select(DataGridView grid, string ip)
        {
            // Finds the one row whose column 3 holds the address and makes its column 2 current;
            // Single throws when no row or more than one row matches.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[3].Value == ip).Cells[2];
        }

        /// <summary>
        /// Searches for one address from the main window's tool, or cancels the address wizard
        /// when address is null; a message that nothing was found is answered with OK.
        /// </summary>
        private static void Search(string tool, string address)
        {
            // Targets is cleared before each search, so nothing from an earlier search carries
            // over.
            WorkspaceSettingsLoader.Instance.Targets.Clear();
            Ui.Nested["WizardDialog"] = delegate(Form wizard)
            {
                if (address == null)
                {
                    Ui.Click(wizard, "btnCancel");
                    return;
                }
                Ui.Find<TextBox>(wizard, "textBoxIP").Text = address;
                Ui.Click(wizard, "btnAdd");
                Ui.Click(wizard, "btnNext");
                Ui.Click(wizard, "btnNext");
            };
            // Answers a box that has a single button; a box with more than one button makes Single
            // throw.
            Ui.Nested["MessageBoxForm"] = box => box.Controls.OfType<Button>().Single().PerformClick();
            Ui.WithFocus(MainList.Instance, Tool(tool).PerformClick);
            // Removed so the handler set here does not stay in place for a later box, such as a
            // delete's Yes/No; the WizardDialog entry is replaced by the next call instead.
            Ui.Nested.Remove("MessageBoxForm");
        }

        /// <summary>
        /// The main window as the program shows it: the stored devices in the grid, the device
        /// buttons only for a supported one, Delete from grid and store, and Add device, also
        /// cancelled or finding nothing.
        /// </summary>
        [Fact]
        public void MainWindowShowsStoredDevicesDeletesOneAndAddsAFoundOne()
        {
            // The device store starts empty and then holds one supported and one unsupported
            // device.
            File.Delete(Path.Combine(TestEnvironment.AppData, "RDT tool", "devices.xml"));
            DeviceStore store = new DeviceStore();
            store.AddDeviceInfo(Device("127.0.0.2", "0017C8A10002", "MFP-4020", DeviceSettingsValue.SUPPORT_TYPE.HP_SUPPORT));
            store.AddDeviceInfo(Device("127.0.0.9", "0017C8FF0009", "OTHER-100", DeviceSettingsValue.SUPPORT_TYPE.NO_SUPPORT));
            Assert.NotNull(DeviceStandIns.Second);
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            wsl.UseSnmpV3 = false;
            wsl.ReadCommunity = wsl.WriteCommunity = "public";
            wsl.SnmpTimeout = 3;
            wsl.Targets.Clear();

            MainList.InitializeForm();
            Ui.Run(MainList.Instance, delegate
            {
                DataGridView grid = Ui.Find<DataGridView>(MainList.Instance, "deviceList");
                Assert.Equal(2, grid.Rows.Count);
                Select(grid, "127.0.0.2");
                // A supported device enables Workflow, Device login and Import/Export; the
                // unsupported one below disables all three.
                Assert.True(Tool("toolStripButtonWorkflow").Enabled && Tool("toolStripButtonDeviceLogin").Enabled && Tool("toolStripButtonImportExport").Enabled);
                // A click on the current cell, the first half of the double click that opens the
                // device's workflows, begins no edit that would take the second click.
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex, false);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
                foreach (string mouse in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(DataGridView).GetMethod(mouse, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { click });
                Assert.False(grid.IsCurrentCellInEditMode);
                Select(grid, "127.0.0.9");
                Assert.False(Tool("toolStripButtonWorkflow").Enabled || Tool("toolStripButtonDeviceLogin").Enabled || Tool("toolStripButtonImportExport").Enabled);

                // Yes is found by its text with the & mnemonic stripped.
                Ui.Nested["MessageBoxForm"] = box => box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                // The unsupported device is current, so Delete removes it from the grid and from
                // the store, and only the supported device's record is left.
                Ui.Click(MainList.Instance, "button_DeleteDevice");
                Assert.Equal(new[] { "127.0.0.2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                Assert.Equal("0017C8A10002", Assert.Single(store.GetDeviceInfoList()).MacAddress);

                Ui.Nested["WizardDialog"] = delegate(Form wizard)
                {
                    Ui.Find<TextBox>(wizard, "textBoxIP").Text = "127.0.0.3";
                    Ui.Click(wizard, "btnAdd");
                    Ui.Click(wizard, "btnNext");
                    Ui.Click(wizard, "btnNext");
                };
                // Add device, with the wizard answered as above, must put the found device into
                // both the grid and the store and leave the window enabled.
                Ui.WithFocus(MainList.Instance, Tool("toolStripButtonAddDevice").PerformClick);
                Assert.Contains("127.0.0.3", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                Assert.Contains("0017C8B20003", store.GetDeviceInfoList().Select(d => d.MacAddress));
                Assert.True(MainList.Instance.Enabled);

                // Add device cancelled, or searching and finding nothing, leaves the emptied list
                // live: a device found next through the Discover menu shows in the grid.
                foreach (string address in new[] { null, "127.0.0.28" })
                {
                    // Every row is selected, so Delete empties the grid.
                    grid.CurrentCell = grid.Rows[0].Cells[2];
                    grid.SelectAll();
                    Ui.Nested["MessageBoxForm"] = box => box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                    Ui.Click(MainList.Instance, "button_DeleteDevice");
                    Assert.Equal(0, grid.Rows.Count);
                    Search("toolStripButtonAddDevice", address);
                    // The grid must list only the device found here, so nothing from the cancelled
                    // or empty search may be left in it.
                    Search("iPAddressToolStripMenuItem", "127.0.0.3");
                    Assert.Equal(new[] { "127.0.0.3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                }
            });
        }
    }
}
