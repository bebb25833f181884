/*
 * Drives the setup wizard through its folder, device and workflow sub-wizards by clicking its
 * controls inside Ui.Run. A dialog the wizard opens is answered by a handler put into Ui.Nested
 * before the click that opens it. After each run the test reads the stores, shares and devices
 * back to check what was saved. The constructor records whether the default root folder existed
 * and empties the stores. Dispose empties them again and deletes that root only when the test
 * created it. Page, Next and NextEnabled read the one visible page and the Next button, and Wait
 * pumps the message loop so work the wizard queued can finish before the next assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application.SetupWizard;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using SELLELOR.Data.FolderOperator;
using Xunit;
using DeviceStore = SELLELOR.Data.DeviceInfoData.DeviceInfoData;

namespace MainDialog.Tests
{
    /// <summary>
    /// The setup wizard's three sub-wizards, each from the wizard's start as the main window opens
    /// it, with the stores and shares emptied before and after each, and the default folders the
    /// folder wizard makes in the Documents folder removed when they were not there before.
    /// </summary>
    public class SetupWizardTests : IDisposable
    {
        /// <summary>
        /// The user's Documents folder. The default paths from the resources are joined to it by
        /// plain string concatenation, with no separator added.
        /// </summary>
        private static readonly string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// The root under which the folder wizard makes its default folders. It is computed per
        /// test instance so that Dispose can tell whether to delete it.
        /// </summary>
        private readonly string defaultRoot = documents + MainList.resmgr.GetString("IDS_DEFAULT_ROOT_FOLDER_PATH");
        /// <summary>
        /// Read before the test runs. When it is false, Dispose deletes the whole root tree,
        /// including anything the wizard put into it.
        /// </summary>
        private readonly bool rootExisted;

        /// <summary>
        /// The root's existence is recorded before anything runs, so a root that was already there
        /// is never deleted by Dispose.
        /// </summary>
        public SetupWizardTests()
        {
            rootExisted = Directory.Exists(defaultRoot);
            TestEnvironment.ClearStores();
        }

        public void Dispose()
        {
            TestEnvironment.ClearStores();
            // The delete is recursive and happens only when the root appeared during this test.
            if (!rootExisted && Directory.Exists(defaultRoot))
                Directory.Delete(defaultRoot, true);
        }


        /// <summary>
        /// Gives the name of the single visible child of panelContent. Single throws when no page
        /// or more than one page is visible, so every call also checks that the wizard shows
        /// exactly one page.
        /// </summary>
        private static string Page(SetUpWizardDlg2 wizard)
        {
            return Ui.Find<Panel>(wizard, "panelContent").Controls.Cast<Control>().Single(page => page.Visible).Name;
        }

        private static void Next(SetUpWizardDlg2 wizard)
        {
            Ui.Click(wizard, "button_Next");
        }

        private static bool NextEnabled(SetUpWizardDlg2 wizard)
        {
            return Ui.Find<Button>(wizard, "button_Next").Enabled;
        }

        /// <summary>Lets the work the wizard posted to its own thread run.</summary>
        private static void Wait(int milliseconds)
        {
            // Loops until the deadline, calling DoEvents every 20 ms so that queued window
            // messages get handled. Sleeping alone would block them. For example, Wait(200) gives
            // about ten passes.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>The next WizardDlg ("go on with the next sub-wizard?") is answered No.</summary>
        private static void AnswerNoToGoOn()
        {
            // Setting the indexer replaces any earlier WizardDlg handler. Answering No ends the
            // question, and the wizard goes back to its main panel instead of starting the next
            // sub-wizard.
            Ui.Nested["WizardDlg"] = delegate(Form dialog) { dialog.DialogResult = DialogResult.No; };
        }

        [Fact]
        public void TheFolderWizardMakesTheDefaultFoldersSharesTheReceivingFolderAndSavesEachFolder()
        {
            // The only destination the distribution page keeps.
            string destination = TestEnvironment.Folder("Invoices");
            // These are the default error and deleted folder paths, which the first click on the
            // folder wizard creates.
            string errorFolder = documents + MainList.resmgr.GetString("IDS_DEFAULT_ERROR_FOLDER_PATH");
            string deletedFolder = documents + MainList.resmgr.GetString("IDS_DEFAULT_DELETED_FOLDER_PATH");
            SetUpWizardDlg2 wizard = new SetUpWizardDlg2();
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "button_folderWizard");
                Assert.True(Directory.Exists(errorFolder));
                Assert.True(Directory.Exists(deletedFolder));
                Assert.Equal("ReceivingFolderWizardPage", Page(wizard));

                // Deleting the preselected first user leaves the list empty, and that disables
                // Next.
                ListBox users = Ui.Find<ListBox>(wizard, "listBox_Users");
                users.SelectedIndex = 0;
                Ui.Click(wizard, "button_User_Delete");
                Assert.False(NextEnabled(wizard));
                // The handler is called directly, past the disabled button, to show that the
                // handler itself refuses to leave a page that has no user.
                wizard.button_Next_Click(null, EventArgs.Empty);
                Assert.Equal("ReceivingFolderWizardPage", Page(wizard));

                // The handler is set before button_User_New is clicked, so UserDlg is filled and
                // confirmed while it is shown modally.
                Ui.Nested["UserDlg"] = delegate(Form dialog)
                {
                    Ui.Type(dialog, "textBox_UserName", "alice");
                    Ui.Click(dialog, "buttonOk");
                };
                Ui.Click(wizard, "button_User_New");
                Next(wizard);
                Assert.Equal("DistributionFolderWizardPage", Page(wizard));

                // Using the receiving folder as a destination is refused, and the destination list
                // stays empty.
                Ui.Type(wizard, "textBox_Destination", documents + MainList.resmgr.GetString("IDS_DEFAULT_RECEIVING_FOLDER_PATH"));
                Ui.Click(wizard, "button_Add");
                Assert.Empty(Ui.Find<ListBox>(wizard, "listBox_Destinations").Items);
                Ui.Type(wizard, "textBox_Destination", destination);
                Ui.Click(wizard, "button_Add");
                Next(wizard);
                Assert.Equal("DeleteAndErrorFolderSettings", Page(wizard));

                // An error folder that does not exist keeps the wizard on this page.
                Ui.Type(wizard, "textBox_ErrorFolder", Path.Combine(destination, "Missing"));
                Next(wizard);
                Assert.Equal("DeleteAndErrorFolderSettings", Page(wizard));

                Ui.Type(wizard, "textBox_ErrorFolder", errorFolder);
                Ui.Type(wizard, "textBox_BinFolder", deletedFolder);
                Next(wizard);
                Assert.Equal("EndWizardPage", Page(wizard));
                // Finish asks whether to go on. No brings back the main panel, which the next
                // assertion checks.
                AnswerNoToGoOn();
                Next(wizard);
                Assert.True(Ui.Find<Panel>(wizard, "panel_wizardMain").Visible);
            });
            // Ui.Messages holds exactly one entry for the whole run, and it is the duplication
            // text. The refused Next calls therefore added nothing to it.
            Assert.Contains(MainList.resmgr.GetString("IDS_PathDuplication"), Assert.Single(Ui.Messages));

            // The saved receiving folder is the default path with the one typed user. Its share
            // name equals the share created for that path, and the share lists the same user.
            MonitoringFolderValue receiving = Assert.Single(new MonitoringFolderSettings().GetMonitoringFolderList());
            Assert.Equal(documents + MainList.resmgr.GetString("IDS_DEFAULT_RECEIVING_FOLDER_PATH"), receiving.FolderPath);
            Assert.Equal("alice", Assert.Single(receiving.UserName).sUserName);
            Assert.Equal(receiving.ShareName, new FolderOperatorController().GetShareName(receiving.FolderPath));
            Assert.Equal("alice", Assert.Single(new FolderOperatorController().GetFolderUserData(receiving.ShareName, false)).sUserName);
            // One distribution setting is saved, holding one condition with the accepted
            // destination.
            DistributionSettingsValue distribution = Assert.Single(new DistributionSettings().GetDistributionSettingsList());
            Assert.Equal(destination, Assert.Single(distribution.OutputConditionList).sDestination);
            Assert.Equal(errorFolder, new ErrorFolderSettings().GetErrorFolderSettings().ErrorFolderPath);
            Assert.Equal(deletedFolder, new RecycleBinSettings().GetRecycleBinSettings().FolderPath);
        }

        /// <summary>
        /// Runs the folder wizard: the script on the receiving page, then a destination, the
        /// default error folder, and Finish.
        /// </summary>
        private static void RunFolderWizard(Action<SetUpWizardDlg2> receiving)
        {
            SetUpWizardDlg2 wizard = new SetUpWizardDlg2();
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "button_folderWizard");
                receiving(wizard);
                // A destination is added after the receiving script. The second Next passes the
                // error-folder page without any typing.
                Next(wizard);
                Ui.Type(wizard, "textBox_Destination", TestEnvironment.Folder("Invoices"));
                Ui.Click(wizard, "button_Add");
                Next(wizard);
                Next(wizard);
                Assert.Equal("EndWizardPage", Page(wizard));
                AnswerNoToGoOn();
                Next(wizard);
            });
        }

        [Fact]
        public void TheFolderWizardSavesAnAccountAddedTwiceOnce()
        {
            // The same account is added twice through UserDlg, with the handler set again before
            // each click.
            RunFolderWizard(delegate(SetUpWizardDlg2 wizard)
            {
                for (int i = 0; i < 2; i++)
                {
                    Ui.Nested["UserDlg"] = delegate(Form dialog)
                    {
                        Ui.Type(dialog, "textBox_UserName", "alice");
                        Ui.Click(dialog, "buttonOk");
                    };
                    Ui.Click(wizard, "button_User_New");
                }
                // The count is two: the list starts with one preset user, and the second add of
                // the same name is refused with the overwrite message checked below.
                Assert.Equal(2, Ui.Find<ListBox>(wizard, "listBox_Users").Items.Count);
            });
            Assert.Contains(MainList.resmgr.GetString("exc_list_overwrite_combination"), Assert.Single(Ui.Messages));
            MonitoringFolderValue receiving = Assert.Single(new MonitoringFolderSettings().GetMonitoringFolderList());
            // The users are saved in list order with the current Windows user first, and the added
            // account is not repeated.
            Assert.Equal(new[] { Environment.UserName, "alice" }, receiving.UserName.Select(user => user.sUserName));
        }

        [Fact]
        public void TheFolderWizardNeitherSharesNorSavesANetworkPath()
        {
            // The test folder written as a network path (\\host\share\...), which Mono reads as
            // the same folder.
            string network = @"\" + TestEnvironment.Folder("Network").Replace('/', '\\');
            // Only the folder path is typed on the receiving page. Everything else follows
            // RunFolderWizard.
            RunFolderWizard(delegate(SetUpWizardDlg2 wizard) { Ui.Type(wizard, "textBox_FolderPath", network); });
            Assert.Contains(MainList.resmgr.GetString("exc_enter_network_address"), Assert.Single(Ui.Messages));
            // With nothing saved, the store returns null, not an empty list.
            Assert.Null(new MonitoringFolderSettings().GetMonitoringFolderList());
            Assert.False(new FolderOperatorController().IsShareFolder(network));
        }

        /// <summary>
        /// Builds a device record with a fixed model and a local-authentication login. Only the
        /// address, the MAC and the support type vary.
        /// </summary>
        private static DeviceSettingsValue Device(string ip, string mac, DeviceSettingsValue.SUPPORT_TYPE supportType)
        {
            DeviceSettingsValue device = new DeviceSettingsValue();
            device.IPAddress = ip;
            device.MacAddress = mac;
            device.ModelName = "MFP 4020ci";
            device.BaseModelName = "MFP-4020";
            device.SupportType = supportType;
            // Declared without new. The later assignment compiles only because every field of the
            // struct is set here.
            DeviceSettingsValue.CommunicationSettings login;
            login.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.LOCAL;
            login.strUserName = "Admin";
            login.strPassword = "Admin00";
            device.CommunicationData = login;
            return device;
        }

        [Fact]
        public void TheDeviceWizardStoresTheDevicesDiscoveryFindsAndDeletesOne()
        {
            // Both must be available before discovery, or the test fails here rather than later.
            Assert.NotNull(DeviceStandIns.First);
            Assert.NotNull(DeviceStandIns.Second);
            // The second device, a model that Devices.xml does not list, is known already.
            Assert.True(new DeviceStore().AddDeviceInfo(Device("127.0.0.3", "0017C8B20003", DeviceSettingsValue.SUPPORT_TYPE.NONE)));
            // Discovery reads this shared instance. Its targets are emptied and it is set to
            // community "public" without SNMPv3. The values stay on the singleton after the test.
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            wsl.Targets.Clear();
            wsl.UseSnmpV3 = false;
            wsl.ReadCommunity = wsl.WriteCommunity = "public";
            wsl.SnmpTimeout = 3;
            // An earlier wizard that showed its device page and was cancelled takes no part. Its
            // Cancel closes it also while the window that opened it holds the focus.
            SetUpWizardDlg2 cancelled = new SetUpWizardDlg2();
            // The grid is taken before the dialog runs so that its row count can be compared at
            // the end. That shows the later discovery never reaches the cancelled wizard's page.
            DataGridView cancelledGrid = Ui.Find<DataGridView>(cancelled.DeviceListPage, "dataGridViewDeviceList");
            // The owner form takes the focus while Cancel is clicked. closedByCancel records
            // whether the cancelled wizard really closed.
            Form owner = new Form();
            bool closedByCancel = false;
            cancelled.FormClosed += delegate { closedByCancel = true; };
            Ui.Run(owner, delegate
            {
                // Runs when the modal wizard opens inside the owner's run. It opens the device
                // page, pumps messages for 200 ms and clicks Cancel with the focus moved to the
                // owner, then hides the wizard.
                Ui.Nested["SetUpWizardDlg2"] = delegate
                {
                    Ui.Click(cancelled, "button_deviceWizard");
                    Ui.WithFocus(owner, delegate { Wait(200); Ui.Click(cancelled, "button_Cancel"); });
                    cancelled.Hide();
                };
                cancelled.ShowDialog(owner);
            });
            Assert.True(closedByCancel);
            // The row count on the cancelled page just after it closed.
            int cancelledRows = cancelledGrid.Rows.Count;
            SetUpWizardDlg2 wizard = new SetUpWizardDlg2();
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "button_deviceWizard");
                DataGridView grid = Ui.Find<DataGridView>(wizard, "dataGridViewDeviceList");
                // The device stored before the run is listed and selected, and Cells[3] holds its
                // address. Next stays disabled while it is selected.
                Assert.Equal("127.0.0.3", grid.SelectedRows[0].Cells[3].Value);
                Assert.False(NextEnabled(wizard));

                // Discovery gets the new address and then the stored one, followed by the login,
                // and finishes. Its work completes later, so Wait pumps messages for a second
                // before the grid is read.
                Ui.Nested["WizardDialog"] = delegate(Form discovery)
                {
                    foreach (string address in new[] { "127.0.0.2", "127.0.0.3" })
                    {
                        Ui.Type(discovery, "textBoxIP", address);
                        Ui.Click(discovery, "btnAdd");
                    }
                    Ui.Click(discovery, "btnNext");
                    Ui.Type(discovery, "textBoxListUsername", "Admin");
                    Ui.Type(discovery, "textBoxListPassword", "Admin00");
                    Ui.Click(discovery, "btnNext");
                };
                Ui.Click(wizard, "buttonAddDevice");
                Wait(1000);
                // Two rows, because the address that was already listed does not get a second row.
                Assert.Equal(2, grid.Rows.Count);
                // The last address entered is selected, its row rewritten by the discovery.
                Assert.Equal("127.0.0.3", grid.SelectedRows[0].Cells[3].Value);
                // Next is still disabled, because the selected row is again the stored device.
                Assert.False(NextEnabled(wizard));

                // The delete asks through MessageBoxForm. Its Yes button is found by its text and
                // clicked.
                Ui.Nested["MessageBoxForm"] = delegate(Form question)
                {
                    question.Controls.OfType<Button>().Single(button => button.Text == "Yes").PerformClick();
                };
                Ui.Click(wizard, "buttonDeleteDevice");
                // Only the discovered address remains. With it selected, Next is enabled.
                Assert.Equal("127.0.0.2", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells[3].Value);
                Assert.True(NextEnabled(wizard));
                AnswerNoToGoOn();
                Next(wizard);
                Assert.True(Ui.Find<Panel>(wizard, "panel_wizardMain").Visible);
            });
            // The cancelled wizard's grid did not change during the second run.
            Assert.Equal(cancelledRows, cancelledGrid.Rows.Count);
            // The store keeps only the discovered device. Its base model comes from discovery and
            // its login from the discovery dialog, so the delete also removed the other address
            // from the store.
            DeviceSettingsValue stored = Assert.Single(new DeviceStore().GetDeviceInfoList());
            Assert.Equal("127.0.0.2", stored.IPAddress);
            Assert.Equal("MFP-4020", stored.BaseModelName);
            Assert.Equal("Admin", stored.CommunicationData.strUserName);
        }

        /// <summary>
        /// Stores what the workflow wizard needs (a receiving folder, a destination with a value,
        /// an error folder) and the device at ip.
        /// </summary>
        private static void StoreFoldersAndDevice(string ip, string mac)
        {
            MonitoringFolderValue receiving = new MonitoringFolderValue();
            receiving.FolderID = 1;
            receiving.FolderPath = TestEnvironment.Folder("Receive");
            // The share name matches the share folder that RegisterWorkflow types into the wizard.
            receiving.ShareName = "Scan";
            receiving.UserName = new List<MonitoringFolderValue.UserNameParam>();
            Assert.True(new MonitoringFolderSettings().AddMonitoringFolder(receiving));
            DistributionSettingsValue distribution = new DistributionSettingsValue();
            DistributionSettingsValue.OutputCondition condition = new DistributionSettingsValue.OutputCondition();
            condition.sDestination = TestEnvironment.Folder("Invoices");
            // This value is what the first workflow test later finds in the workflow sent to the
            // device.
            condition.sValueList.Add("Invoice");
            distribution.OutputConditionList = new List<DistributionSettingsValue.OutputCondition> { condition };
            Assert.True(new DistributionSettings().SetDistributionSettingsList(new List<DistributionSettingsValue> { distribution }));
            ErrorFolderSettingValue error = new ErrorFolderSettingValue();
            error.ErrorFolderPath = TestEnvironment.Folder("Error");
            Assert.True(new ErrorFolderSettings().SetErrorFolderSettings(error));

            Assert.True(new DeviceStore().AddDeviceInfo(Device(ip, mac, DeviceSettingsValue.SUPPORT_TYPE.HP)));
        }

        /// <summary>
        /// Runs the workflow wizard for the stored device up to Finish with a workflow of that
        /// name, pressed by finish when given; the page the wizard shows then, or null when it
        /// closed.
        /// </summary>
        private static string RegisterWorkflow(string name, Action<SetUpWizardDlg2> finish = null)
        {
            SetUpWizardDlg2 wizard = new SetUpWizardDlg2();
            string page = null;
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "button_workflowWizard");
                // The first Next leaves the device page for the stored device, and the details
                // page must follow.
                Next(wizard);
                Assert.Equal("WorkflowDetailWizardPage", Page(wizard));
                Ui.Type(wizard, "textBox_WorkflowName", name);
                Ui.Type(wizard, "textBox_OwnerName", "Admin");
                Ui.Type(wizard, "textBox_ShareFolder", "Scan");
                Ui.Type(wizard, "textBox_FileName", "scan");
                Ui.Type(wizard, "textBox_IPaddress", "127.0.0.1");
                Next(wizard);
                Assert.Equal("WorkflowControlWizardPage", Page(wizard));
                Next(wizard);
                Assert.Equal("EndWizardPage", Page(wizard));
                (finish ?? Next)(wizard);
                // Gives the finish 200 ms to close the wizard or change its page before the state
                // is read.
                Wait(200);
                // A hidden wizard means the finish closed it. Otherwise the name of the page it is
                // now showing is returned.
                page = wizard.Visible ? Page(wizard) : null;
                // Back on the details Next waits for another name; on the summary Finish stays.
                if (page != null)
                    Assert.Equal(page == "EndWizardPage", NextEnabled(wizard));
            });
            return page;
        }

        [Fact]
        public void TheWorkflowWizardRegistersTheWorkflowAndSendsTheSameNameBackToTheDetails()
        {
            // Starts a device at this address with an admin account and local authentication. The
            // same address is then stored along with the folders.
            DeviceStandIn.Device device = DeviceStandIns.Start("127.0.0.7", new[] { "account Admin Admin00 ADMIN", "authentication LOCAL" });
            StoreFoldersAndDevice("127.0.0.7", "0017C8A10007");

            // Null means the first registration closed the wizard, with the success message
            // checked next.
            Assert.Null(RegisterWorkflow("Receipts"));
            Assert.Contains(MainList.resmgr.GetString("IDS_SET_SUCSESS"), Assert.Single(Ui.Messages));
            // The device holds one workflow. Its child elements are read in the root element's
            // namespace, taken from the element itself.
            XElement workflow = Assert.Single(device.Workflows.Values);
            XNamespace soap = workflow.Name.Namespace;
            Assert.Equal("Receipts", (string)workflow.Element(soap + "WorkflowName"));
            Assert.Equal("Admin", (string)workflow.Element(soap + "OwnerName"));
            // The distribution value appears somewhere in the workflow that was sent.
            Assert.Contains("Invoice", workflow.ToString());

            // Registering the same name again goes back to the details page with the overwrite
            // message, and the device still holds one workflow.
            Assert.Equal("WorkflowDetailWizardPage", RegisterWorkflow("Receipts"));
            Assert.Contains(MainList.resmgr.GetString("exc_list_ovewrite"), Assert.Single(Ui.Messages));
            Assert.Single(device.Workflows);
        }

        [Fact]
        public void TheWorkflowWizardStaysOnTheSummaryWithOneMessageWhenTheFinishFails()
        {
            DeviceStandIn.Device device = DeviceStandIns.Start("127.0.0.25", new[] { "account Admin Admin00 ADMIN", "authentication LOCAL" });
            StoreFoldersAndDevice("127.0.0.25", "0017C8A10025");

            // The device no longer tells its authentication when Finish is pressed.
            Assert.Equal("EndWizardPage", RegisterWorkflow("Receipts", delegate(SetUpWizardDlg2 wizard)
            {
                // The authentication is changed only around Finish and restored after the wait, so
                // the earlier pages see LOCAL.
                device.Authentication = "UNKNOWN";
                Next(wizard);
                Wait(1000);
                device.Authentication = "LOCAL";
            }));
            // One access error is reported, and nothing was registered on the device.
            Assert.Contains(MainList.resmgr.GetString("exc_cannot_access_device"), Assert.Single(Ui.Messages));
            Assert.Empty(device.Workflows);

            // A workflow without a name on the device fails the name check; the progress window
            // does not wait for the user's Cancel.
            device.AddWorkflow(new XElement(DeviceStandIn.SoapService.Namespace + "WorkflowSettingsValue"));
            // The device already holds one workflow that has no name.
            Assert.Equal("EndWizardPage", RegisterWorkflow("Receipts", delegate(SetUpWizardDlg2 wizard)
            {
                Ui.Nested["ProgressBarForm"] = delegate(Form progress)
                {
                    // The timer fires once and disposes itself. If the progress window is still
                    // shown 3000 ms after opening, it clicks Cancel, so the run cannot hang on
                    // that window.
                    Timer cancel = new Timer();
                    cancel.Interval = 3000;
                    cancel.Tick += delegate
                    {
                        cancel.Dispose();
                        if (progress.Visible)
                            Ui.Click(progress, "buttonCancel");
                    };
                    cancel.Start();
                };
                Next(wizard);
                Wait(1000);
            }));
            // One set-error message is shown, and the device keeps only the nameless workflow
            // added above.
            Assert.Contains(MainList.resmgr.GetString("IDS_SET_ERROR"), Assert.Single(Ui.Messages));
            Assert.Single(device.Workflows);
        }

        [Fact]
        public void TheWorkflowWizardKeepsTheDevicePageForADeviceWithoutTheApplicationPlatform()
        {
            Assert.NotNull(DeviceStandIns.WithoutServices);
            // The device page must stay shown after Next, with the not-installed message, which is
            // checked after the run.
            StoreFoldersAndDevice("127.0.0.6", "0017C8A10006");
            SetUpWizardDlg2 wizard = new SetUpWizardDlg2();
            Ui.Run(wizard, delegate
            {
                Ui.Click(wizard, "button_workflowWizard");
                Next(wizard);
                Wait(200);
                Assert.Equal("DeviceWizardPage", Page(wizard));
            });
            Assert.Contains(MainList.resmgr.GetString("exc_NotInstalled"), Assert.Single(Ui.Messages));
        }
    }
}
