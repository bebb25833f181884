/*
 * Covers the Import/Export dialog's template file, its device-to-device import, and DataConverter
 * on its own. The file tests put workflows into the dialog's private source list and write them
 * with XMLWrite. A delegate then reads or changes the text before XMLFileRead reads it back, and
 * the result is compared with what getTempList returns. The device tests store two devices, build
 * the main grid rows for them, step the dialog from the overwrite choice to the result grid, and
 * then inspect the target device's workflows. Private members are reached by reflection under
 * their exact names, so renaming one breaks these tests at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application.IE;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.ValueObject;
using SELLELOR.Data.DataConverter;
using SELLELOR.Data.DeviceInfoData;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using Xunit;

namespace MainDialog.Tests
{
    /// <summary>
    /// Import/Export: the workflow template file, the conversion for a target, and an import
    /// from one device to another through the dialog. The device store is emptied after each.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// The comment line a template file must contain; the refusal test removes it to make a
        /// file the import rejects.
        /// </summary>
        private const string Marker = "<!--SELLELOR template for Import/Export function-->";

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so devices stored
        /// by StoreDevices never reach the next test. File.Delete does nothing when the file is
        /// absent.
        /// </summary>
        public void Dispose()
        {
            File.Delete(Path.Combine(TestEnvironment.AppData, "RDT tool", "devices.xml"));
        }

        /// <summary>
        /// Invokes a private instance method by name; a wrong name makes GetMethod return null and
        /// this line throw a NullReferenceException.
        /// </summary>
        private static object Call(ImportExport dialog, string method, params object[] arguments)
        {
            return typeof(ImportExport).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, arguments);
        }

        private static ImportExport Dialog(List<DeviceSettingsValue> targets, DataSet1 devices)
        {
            // The dialog takes the target list, a new DeviceSettingsValue as its second argument,
            // and the grid rows it offers as sources.
            return new ImportExport(targets, new DeviceSettingsValue(), devices);
        }

        /// <summary>Writes the workflows with the dialog's export, then reads them back with its import.</summary>
        private static bool ExportAndImport(ImportExport dialog, string path, List<WorkflowSettingsValue> workflows, Func<string, string> edit)
        {
            // XMLWrite is then called with only a path, so the workflows reach it through this
            // field.
            typeof(ImportExport).GetField("lstWorkflowSettingsValueSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, workflows);
            Call(dialog, "XMLWrite", path);
            // The edit sees the written text and its result replaces the file, so a test can
            // inspect the file or alter it before the read.
            File.WriteAllText(path, edit(File.ReadAllText(path)));
            Ui.Find<TextBox>(dialog, "textBox_filepath").Text = path;
            // XMLFileRead is called with no arguments, so the path reaches it through the box set
            // just above; its bool tells whether the file was accepted.
            return (bool)Call(dialog, "XMLFileRead");
        }

        private static WorkflowSettingsValue.WorkflowData Item(WorkflowSettingsValue.IndexCategory category, string name, string message, WorkflowSettingsValue.OnOff on, params string[] items)
        {
            WorkflowSettingsValue.WorkflowData item = new WorkflowSettingsValue.WorkflowData();
            item.indexCategory = category;
            item.sItemName = name;
            item.sInstructionMessage = message;
            item.bMultipleSelected = on;
            // bMultipleSelected and bNewItem both follow on, while bMustSelect is always OFF.
            item.bMustSelect = WorkflowSettingsValue.OnOff.OFF;
            item.bNewItem = on;
            item.itemDataList = items.ToList();
            return item;
        }

        private static WorkflowSettingsValue Workflow(int number, string name, string sharePassword, string loginPassword, params WorkflowSettingsValue.WorkflowData[] items)
        {
            WorkflowSettingsValue workflow = new WorkflowSettingsValue();
            workflow.WorkflowNumber = number;
            workflow.WorkflowName = name;
            workflow.OwnerName = name + " owner";
            // A null share password makes the workflow PUBLIC; any other value makes it PRIVATE.
            workflow.PublicityData = sharePassword == null ? WorkflowSettingsValue.Publicity.PUBLIC : WorkflowSettingsValue.Publicity.PRIVATE;
            workflow.SharePassword = sharePassword;
            // Every workflow uses the same link-local IPv6 address, which the conversion test
            // expects in brackets for one target and unchanged for the other.
            workflow.IPAddress = "fe80::1";
            workflow.ShareFolder = name + "share";
            workflow.LoginUserName = "PC\\" + name;
            workflow.LoginPassword = loginPassword;
            WorkflowSettingsValue.CommonSettings common = new WorkflowSettingsValue.CommonSettings();
            common.sFileName = name + "-scan";
            common.bOutputPerPage = WorkflowSettingsValue.OnOff.OFF;
            common.bContinueScan = WorkflowSettingsValue.OnOff.ON;
            workflow.CommonSettingsData = common;
            WorkflowSettingsValue.BlackAndWhite blackAndWhite = new WorkflowSettingsValue.BlackAndWhite();
            workflow.BlackAndWhiteData = blackAndWhite;
            workflow.ColorGrayscaleData = new WorkflowSettingsValue.ColorGrayscale();
            workflow.DisplaySheetList = new List<WorkflowSettingsValue.DisplaySheet> { WorkflowSettingsValue.DisplaySheet.CopySheet, WorkflowSettingsValue.DisplaySheet.SendSheet };
            workflow.WorkFlowList = items.ToList();
            return workflow;
        }

        /// <summary>
        /// Stores the devices (address, MAC, base model) with the administrator's login and returns
        /// the main window's grid rows for them.
        /// </summary>
        private static DataSet1 StoreDevices(params string[][] devices)
        {
            // Each device is written to the store and also added as a row, so the store and the
            // grid list the same devices in the same order.
            DataSet1 grid = new DataSet1();
            foreach (string[] device in devices)
            {
                DeviceSettingsValue stored = new DeviceSettingsValue();
                stored.IPAddress = device[0];
                stored.MacAddress = device[1];
                stored.ModelName = "MFP " + device[2];
                stored.BaseModelName = device[2];
                stored.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
                DeviceSettingsValue.CommunicationSettings login = new DeviceSettingsValue.CommunicationSettings();
                login.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
                login.strUserName = "Admin";
                login.strPassword = "Admin00";
                stored.CommunicationData = login;
                Assert.True(new DeviceInfoData().AddDeviceInfo(stored));
                // Row 0 is the first device passed, and the import tests select their source by
                // row.
                grid.DataTable1.AddDataTable1Row(stored.ModelName, stored.IPAddress, "host", stored.MacAddress, "SN", "HP", stored.BaseModelName);
            }
            return grid;
        }

        /// <summary>Clicks Next on the confirm page and waits until the workflows are on the targets.</summary>
        private static void Apply(ImportExport dialog)
        {
            Ui.Click(dialog, "btnNext");
            BackgroundWorker worker = (BackgroundWorker)typeof(ImportExport).GetField("backgroundWorker2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            // Waits at most 300 rounds of 50 ms, 15 seconds in all, and pumps messages so the
            // worker's completion can run on this thread; the last DoEvents handles any messages
            // still queued when the loop ends.
            for (int i = 0; i < 300 && worker.IsBusy; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            System.Windows.Forms.Application.DoEvents();
        }

        [Fact]
        public void ExportedWorkflowsComeBackFieldByFieldWithThePasswordsEncryptedInTheFile()
        {
            // Orders is private, has both passwords and two items, one a list with values and one
            // a text entry with no message. Invoices is public with no passwords and no items, so
            // nulls and empty lists must survive the round trip too.
            List<WorkflowSettingsValue> exported = new List<WorkflowSettingsValue>
            {
                Workflow(3, "Orders", "share-secret", "login-secret",
                    Item(WorkflowSettingsValue.IndexCategory.SELECT_ITEM_FROM_LIST, "Dept", "Pick one", WorkflowSettingsValue.OnOff.ON, "Sales", "Support"),
                    Item(WorkflowSettingsValue.IndexCategory.ENTER_TEXT, "Project", null, WorkflowSettingsValue.OnOff.OFF)),
                Workflow(7, "Invoices", null, null),
            };
            string path = Path.Combine(TestEnvironment.AppData, "template.xml");
            ImportExport dialog = Dialog(new List<DeviceSettingsValue>(), new DataSet1());
            string file = null;
            // The edit only keeps a copy of the text and returns it unchanged, so the read sees
            // exactly what the export wrote.
            Assert.True(ExportAndImport(dialog, path, exported, delegate(string text) { file = text; return text; }));
            Assert.Contains(Marker, file);
            // Neither password appears as plain text in the file, yet both come back unchanged
            // below.
            Assert.DoesNotContain("secret", file);

            List<WorkflowSettingsValue> imported = dialog.getTempList();
            Assert.Equal(2, imported.Count);
            // Compared by index, so the import must keep the exported order.
            for (int i = 0; i < 2; i++)
            {
                WorkflowSettingsValue a = exported[i], b = imported[i];
                // Workflow never sets ImageModeData, so this also checks that its default value
                // survives.
                Assert.Equal(new object[] { a.WorkflowNumber, a.WorkflowName, a.OwnerName, a.PublicityData, a.SharePassword, a.IPAddress, a.ShareFolder, a.LoginUserName, a.LoginPassword, a.ImageModeData },
                             new object[] { b.WorkflowNumber, b.WorkflowName, b.OwnerName, b.PublicityData, b.SharePassword, b.IPAddress, b.ShareFolder, b.LoginUserName, b.LoginPassword, b.ImageModeData });
                Assert.Equal(a.CommonSettingsData, b.CommonSettingsData);
                Assert.Equal(a.BlackAndWhiteData, b.BlackAndWhiteData);
                Assert.Equal(a.ColorGrayscaleData, b.ColorGrayscaleData);
                Assert.Equal(a.DisplaySheetList, b.DisplaySheetList);
                Assert.Equal(a.WorkFlowList.Count, b.WorkFlowList.Count);
                for (int j = 0; j < a.WorkFlowList.Count; j++)
                {
                    WorkflowSettingsValue.WorkflowData x = a.WorkFlowList[j], y = b.WorkFlowList[j];
                    Assert.Equal(new object[] { x.indexCategory, x.sItemName, x.sInstructionMessage, x.bMultipleSelected, x.bMustSelect, x.bNewItem },
                                 new object[] { y.indexCategory, y.sItemName, y.sInstructionMessage, y.bMultipleSelected, y.bMustSelect, y.bNewItem });
                    Assert.Equal(x.itemDataList, y.itemDataList);
                }
            }

            // The file just read can be written again at once.
            Call(dialog, "XMLWrite", path);
        }

        [Fact]
        public void AFileWithoutTheTemplateMarkerIsRefused()
        {
            string path = Path.Combine(TestEnvironment.AppData, "other.xml");
            ImportExport dialog = Dialog(new List<DeviceSettingsValue>(), new DataSet1());
            Assert.False(ExportAndImport(dialog, path, new List<WorkflowSettingsValue> { Workflow(1, "Orders", "a", "b") },
                                         delegate(string text) { return text.Replace(Marker, ""); }));
            // The refusal is shown by the error provider on label1, with the resource text for an
            // invalid file, and nothing is kept for import.
            ErrorProvider errors = (ErrorProvider)typeof(ImportExport).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            Assert.Equal(ImportExport.resmgr.GetString("IDS_invalid_XML"), errors.GetError(Ui.Find<Label>(dialog, "label1")));
            Assert.Empty(dialog.getTempList());
        }

        [Fact]
        public void ConversionGivesEachTargetItsDisplaySheetsAndFieldsAndLeavesTheSourceAlone()
        {
            WorkflowSettingsValue source = Workflow(5, "Orders", "share-secret", "login-secret");
            // Set to PUBLIC after Workflow made it PRIVATE, while the share password stays set.
            source.PublicityData = WorkflowSettingsValue.Publicity.PUBLIC;
            List<WorkflowSettingsValue> sources = new List<WorkflowSettingsValue> { source };

            DeviceSettingsValue sheetExtension = new DeviceSettingsValue();
            sheetExtension.SupportType = DeviceSettingsValue.SUPPORT_TYPE.SheetExtension;
            // A SheetExtension target with authentication off: after ConvertData it gets six
            // display sheets in place of the source's two, an empty share password, no owner and
            // the address as given.
            DataConverter toSheetExtension = new DataConverter(sources, sheetExtension, AuthenticationStatus.OFF);
            toSheetExtension.ConvertData();
            WorkflowSettingsValue se = Assert.Single(toSheetExtension.lstWorkflowSettingsValue);
            Assert.Equal(new[] { WorkflowSettingsValue.DisplaySheet.AddToHome, WorkflowSettingsValue.DisplaySheet.Workflow, WorkflowSettingsValue.DisplaySheet.SetUp,
                                 WorkflowSettingsValue.DisplaySheet.Quickset, WorkflowSettingsValue.DisplaySheet.Setting, WorkflowSettingsValue.DisplaySheet.Scan }, se.DisplaySheetList.ToArray());
            Assert.Equal("", se.SharePassword);
            Assert.Null(se.OwnerName);
            Assert.Equal("fe80::1", se.IPAddress);

            DeviceSettingsValue platform = new DeviceSettingsValue();
            platform.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HyPAS;
            // A HyPAS target with authentication on also goes through GenerateDataforSet. After
            // both calls it has five sheets, the address in brackets, number 0 and both password
            // flags set.
            DataConverter toPlatform = new DataConverter(sources, platform, AuthenticationStatus.On);
            toPlatform.ConvertData();
            toPlatform.GenerateDataforSet();
            WorkflowSettingsValue hp = Assert.Single(toPlatform.lstWorkflowSettingsValue);
            Assert.Equal(new[] { WorkflowSettingsValue.DisplaySheet.CopySheet, WorkflowSettingsValue.DisplaySheet.FaxSheet, WorkflowSettingsValue.DisplaySheet.SendSheet,
                                 WorkflowSettingsValue.DisplaySheet.SendFileSheet, WorkflowSettingsValue.DisplaySheet.IFaxSheet }, hp.DisplaySheetList.ToArray());
            Assert.Equal(new object[] { "[fe80::1]", "share-secret", "Orders owner", 0, true, true },
                         new object[] { hp.IPAddress, hp.SharePassword, hp.OwnerName, hp.WorkflowNumber, hp.WorkflowPasswordSpecified, hp.LoginUserPasswordSpecified });

            // The source must keep its number, address, password, owner and two sheets, so neither
            // conversion may change the object it was given.
            Assert.Equal(new object[] { 5, "fe80::1", "share-secret", "Orders owner", 2 },
                         new object[] { source.WorkflowNumber, source.IPAddress, source.SharePassword, source.OwnerName, source.DisplaySheetList.Count });
        }

        [Fact]
        public void ImportFromADeviceReplacesTheTargetsWorkflowsWithTheSourcesAndReportsIt()
        {
            Assert.NotNull(DeviceStandIns.First);
            // The target is given an extra workflow named Old, which the import must remove
            // because overwrite is checked.
            DeviceStandIn.Device target = DeviceStandIns.PlatformOnly;
            target.AddWorkflow(new XElement(DeviceStandIn.SoapService.Namespace + "WorkflowSettingsValue",
                                            new XElement(DeviceStandIn.SoapService.Namespace + "WorkflowName", "Old")));

            DataSet1 grid = StoreDevices(new[] { "127.0.0.2", "0017C8A10002", "MFP-4020" }, new[] { "127.0.0.4", "0017C8A10004", "MFP-5030" });
            // Only the device at the second address is a target; both devices stay in the grid as
            // possible sources.
            List<DeviceSettingsValue> targets = new DeviceInfoData().GetDeviceInfoList().Where(d => d.IPAddress == "127.0.0.4").ToList();

            ImportExport dialog = Dialog(targets, grid);
            Ui.Run(dialog, delegate
            {
                Ui.Find<CheckBox>(dialog, "checkBox_overwrite").Checked = true;
                Ui.Click(dialog, "btnNext");
                DataGridView source = Ui.Find<DataGridView>(dialog, "deviceList");
                // Column 3 of row 0 selects the first stored device as the source.
                source.CurrentCell = source[3, 0];
                // The progress window that reads the source gives the window back even when
                // another window holds the focus.
                Ui.WithFocus(dialog, delegate { Ui.Click(dialog, "btnNext"); });
                // Once the source has been read, the dialog must be enabled and on the confirm
                // panel before Apply.
                Assert.True(dialog.Enabled);
                Assert.True(Ui.Find<Panel>(dialog, "panel_Confirm").Visible);
                Apply(dialog);
                DataGridView result = Ui.Find<DataGridView>(dialog, "deviceListResult");
                // The result grid has one row per target: column 2 holds the success text and
                // column 4 the target's address.
                Assert.Equal(ImportExport.resmgr.GetString("IDS_SET_SUCSESS"), result[2, 0].Value);
                Assert.Equal("127.0.0.4", result[4, 0].Value);
                Assert.True(Ui.Find<Button>(dialog, "button_Close").Enabled);
            });
            Assert.Empty(Ui.Messages);
            // Old is gone, and the target holds exactly these two workflows in this order.
            Assert.Equal(new[] { "Scan to PC", "Invoices" }, target.Workflows.Values.Select(w => (string)w.Element(DeviceStandIn.SoapService.Namespace + "WorkflowName")));
        }

        [Fact]
        public void ImportFromADeviceChosenAfterGoingBackSendsThatDevicesWorkflows()
        {
            Assert.NotNull(DeviceStandIns.First);
            // This target is also the first grid row, so it is the source chosen first below.
            DeviceStandIn.Device target = DeviceStandIns.Start("127.0.0.29", new[] { "account Admin Admin00 ADMIN", "workflow Admin Orders" });
            DataSet1 grid = StoreDevices(new[] { "127.0.0.29", "0017C8A10029", "MFP-5030" }, new[] { "127.0.0.2", "0017C8A10002", "MFP-4020" });
            List<DeviceSettingsValue> targets = new DeviceInfoData().GetDeviceInfoList().Where(d => d.IPAddress == "127.0.0.29").ToList();

            ImportExport dialog = Dialog(targets, grid);
            Ui.Run(dialog, delegate
            {
                Ui.Find<CheckBox>(dialog, "checkBox_overwrite").Checked = true;
                Ui.Click(dialog, "btnNext");
                DataGridView source = Ui.Find<DataGridView>(dialog, "deviceList");
                source.CurrentCell = source[3, 0];
                Ui.Click(dialog, "btnNext");
                // Back on the confirm page, and the other device as the source.
                Ui.Click(dialog, "btnBack");
                // The second row is the other stored device, and the confirm text must name it
                // rather than the device chosen first.
                source.CurrentCell = source[3, 1];
                Ui.Click(dialog, "btnNext");
                Assert.Contains("127.0.0.2)", Ui.Find<TextBox>(dialog, "textBox_confirm").Text);
                Apply(dialog);
                Assert.Equal(ImportExport.resmgr.GetString("IDS_SET_SUCSESS"), Ui.Find<DataGridView>(dialog, "deviceListResult")[2, 0].Value);
            });
            Assert.Empty(Ui.Messages);
            // The target ends with the same two workflows as in the previous test, and nothing it
            // held before remains.
            Assert.Equal(new[] { "Scan to PC", "Invoices" }, target.Workflows.Values.Select(w => (string)w.Element(DeviceStandIn.SoapService.Namespace + "WorkflowName")));
        }
    }
}
