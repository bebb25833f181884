using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SELLELOR.Applications.FrontPanelTemplate.GUI;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.ValueObject;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using Xunit;

namespace MainDialog.Tests
{
    public class WorkflowDeviceTests
    {
        /// <summary>
        /// Basic authentication is the only mode these tests use; the user name and password alone
        /// decide which login outcome the device reports in the tests below.
        /// </summary>
        private static DeviceSettingsValue Device(string ip, string user, string password)
        {
            DeviceSettingsValue device = new DeviceSettingsValue();
            device.IPAddress = ip;
            DeviceSettingsValue.CommunicationSettings login = new DeviceSettingsValue.CommunicationSettings();
            login.authtype = DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC;
            login.strUserName = user;
            login.strPassword = password;
            device.CommunicationData = login;
            return device;
        }

        private static DeviceSettingsValue.SUPPORT_TYPE SupportOf(string ip)
        {
            DeviceSettingsValue device = Device(ip, "Admin", "Admin00");
            // The dialog is built from the same settings it then passes to checkHyPasSupport, so
            // only the IP address varies between calls; the credentials stay fixed because
            // detection is asserted here, not login.
            return new FrontPanelTemplateDlg(device, null).checkHyPasSupport(device);
        }

        private static FrontPanelTemplateDlg PlatformOnly(string user, string password)
        {
            Assert.NotNull(DeviceStandIns.PlatformOnly);
            DeviceSettingsValue device = Device("127.0.0.4", user, password);
            device.SupportType = DeviceSettingsValue.SUPPORT_TYPE.HP;
            return new FrontPanelTemplateDlg(device, null);
        }

        [Fact]
        public void CheckHyPasSupportTellsWhichServiceTheDeviceRuns()
        {
            Assert.NotNull(DeviceStandIns.PlatformOnly);
            Assert.NotNull(DeviceStandIns.SheetExtensionOnly);
            Assert.NotNull(DeviceStandIns.WithoutServices);
            Assert.Equal(DeviceSettingsValue.SUPPORT_TYPE.HP, SupportOf("127.0.0.4"));
            Assert.Equal(DeviceSettingsValue.SUPPORT_TYPE.SE, SupportOf("127.0.0.5"));
            Assert.Equal(DeviceSettingsValue.SUPPORT_TYPE.HPNOTINSTALL, SupportOf("127.0.0.6"));
        }

        [Fact]
        public void GetLoginUserReadsTheAccessLevelAndTellsWhyALoginIsRefused()
        {
            FrontPanelTemplateDlg admin = PlatformOnly("Admin", "Admin00");
            Assert.True(admin.getLoginUser(true));
            Assert.True(admin.AuthenticationMode);
            Assert.Equal(AccessLevel.ADMIN, admin.DeviceAccessLevel);

            FrontPanelTemplateDlg user = PlatformOnly("Scanner", "Scan1234");
            // The overload without an argument is checked through AccessLevelSetting rather than
            // DeviceAccessLevel.
            Assert.True(user.getLoginUser());
            Assert.Equal(AccessLevel.User, user.AccessLevelSetting);

            FrontPanelTemplateDlg wrong = PlatformOnly("Admin", "wrong");
            // A refused login returns false and raises exactly one of AuthError and
            // LockedOutError: a wrong password sets AuthError only, while the Former account sets
            // LockedOutError only, so callers can tell the two reasons apart.
            Assert.False(wrong.getLoginUser(true));
            Assert.True(wrong.AuthError);
            Assert.False(wrong.LockedOutError);

            FrontPanelTemplateDlg locked = PlatformOnly("Former", "Former00");
            Assert.False(locked.getLoginUser(true));
            Assert.True(locked.LockedOutError);
            Assert.False(locked.AuthError);
        }

        [Fact]
        public void AddedWorkflowsAreListedCountedAndReadBackUntilTheDeviceIsFull()
        {
            FrontPanelTemplateDlg device = PlatformOnly("Admin", "Admin00");
            // Starting from an empty device makes the names and counts below exact, since other
            // tests use the same address.
            Assert.True(device.deleteAllWorkflow());

            WorkflowSettingsValue workflow = new WorkflowSettingsValue();
            workflow.WorkflowName = "Scan to PC";
            workflow.ShareFolder = "scans";
            WorkflowSettingsValue.CommonSettings common = new WorkflowSettingsValue.CommonSettings();
            common.sFileName = "scan";
            common.bContinueScan = WorkflowSettingsValue.OnOff.OFF;
            workflow.CommonSettingsData = common;
            WorkflowSettingsValue.WorkflowData item = new WorkflowSettingsValue.WorkflowData();
            item.indexCategory = WorkflowSettingsValue.IndexCategory.SELECT_ITEM_FROM_LIST;
            item.itemDataList = new List<string> { "Sales", "Support" };
            workflow.WorkFlowList = new List<WorkflowSettingsValue.WorkflowData> { item };
            // A positive return is the number under which the device stored the workflow; it is
            // passed back to getWorkFlowDitailData to read that same entry.
            int number = device.sendAddDataToDevice(workflow, true);
            Assert.True(number > 0);
            Assert.Equal(new[] { "Scan to PC" }, device.getWorkflowNamesFromDevice());
            Assert.Equal(1, device.getDataCountOnDevice(true));

            // read starts null and is filled through the ref parameter; the assertions check that
            // every field set before sending survived the round trip, including the list item's
            // category and entries.
            WorkflowSettingsValue read = null;
            Assert.True(device.getWorkFlowDitailData(number, "", "FREE", true, ref read));
            Assert.Equal("scans", read.ShareFolder);
            Assert.Equal("scan", read.CommonSettingsData.sFileName);
            Assert.Equal(WorkflowSettingsValue.OnOff.OFF, read.CommonSettingsData.bContinueScan);
            Assert.Equal(WorkflowSettingsValue.IndexCategory.SELECT_ITEM_FROM_LIST, read.WorkFlowList[0].indexCategory);
            Assert.Equal(new[] { "Sales", "Support" }, read.WorkFlowList[0].itemDataList);

            // The same object is resent under new names: the second add succeeds, the third
            // returns -2 and the count stays at 2, so this device holds two workflows at most.
            workflow.WorkflowName = "Invoices";
            Assert.True(device.sendAddDataToDevice(workflow) > 0);
            workflow.WorkflowName = "Orders";
            Assert.Equal(-2, device.sendAddDataToDevice(workflow));
            Assert.Equal(2, device.getDataCountOnDevice());

            // Ending empty leaves this address clean for later tests.
            Assert.True(device.deleteAllWorkflow());
            Assert.Empty(device.getWorkflowNamesFromDevice());
            Assert.Equal(0, device.getDataCountOnDevice());
        }

        [Fact]
        public void TheWorkflowDialogListsTheDevicesWorkflows()
        {
            Assert.NotNull(DeviceStandIns.First);
            FrontPanelTemplateDlg dialog = new FrontPanelTemplateDlg(Device("127.0.0.2", "Admin", "Admin00"), null);
            // The checks run inside Ui.Run against the shown dialog; the first row's columns are
            // number, name and a third column that reads Admin for this device.
            Ui.Run(dialog, delegate
            {
                ListView list = Ui.Find<ListView>(dialog, "listViewWorkflow");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal(new[] { "1", "Scan to PC", "Admin" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text, list.Items[0].SubItems[2].Text });
                Assert.Equal("Invoices", list.Items[1].SubItems[1].Text);
            });
            Assert.Empty(Ui.Messages);
        }

        /// <summary>
        /// A progress window's Cancel aborts the thread that waits for the device; the calls it
        /// cut off must not keep the connections a later call to the device needs.
        /// </summary>
        [Fact]
        public void CallsCutOffByAbortingTheirThreadLeaveTheDeviceReachable()
        {
            // Binding to port 0 lets the system pick a free port, which is released at once so the
            // HttpListener can claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (HttpListener device = new HttpListener())
            {
                device.Prefixes.Add("http://127.0.0.1:" + port + "/");
                device.Start();
                // While holding is true the server accepts each request but never answers, so
                // GetWorkflowCount waits on an open connection until its thread is aborted.
                bool holding = true;
                new Thread(delegate()
                {
                    // Ends when the listener is closed at the test's end.
                    while (device.IsListening)
                    {
                        HttpListenerContext call;
                        try
                        {
                            // GetContext blocks; closing the listener at the end of the using
                            // block makes it throw HttpListenerException, which ends the thread.
                            call = device.GetContext();
                        }
                        catch (HttpListenerException)
                        {
                            return;
                        }
                        if (holding)
                            continue;
                        // A minimal SOAP response built with the client's own namespaces and
                        // carrying Count 2, which the final call must return.
                        byte[] answer = Encoding.UTF8.GetBytes("<Envelope xmlns='" + SoapServiceClient.SoapNamespace + "'><Body><GetWorkflowCountResponse xmlns='" + SoapServiceClient.ServiceNamespace + "'><Count>2</Count></GetWorkflowCountResponse></Body></Envelope>");
                        call.Response.OutputStream.Write(answer, 0, answer.Length);
                        call.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                // One client serves all four calls, so any connections the aborted calls left
                // behind are the ones the last call would wait on.
                HPSoapController client = new HPSoapController(Device("127.0.0.1", "Admin", "Admin00"), port);
                for (int i = 0; i < 3; i++)
                {
                    // Three rounds: each starts a call, waits 500 ms so the request is in flight
                    // and held, then aborts and joins the thread before the next round.
                    Thread cut = new Thread(delegate() { client.GetWorkflowCount(); });
                    cut.Start();
                    Thread.Sleep(500);
                    cut.Abort();
                    cut.Join();
                }
                // From here every request is answered at once.
                holding = false;
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Equal(2, client.GetWorkflowCount());
                // The client's timeout is 10 s; a call that waited for a held connection takes most of it.
                Assert.True(watch.ElapsedMilliseconds < 5000, watch.ElapsedMilliseconds + " ms");
            }
        }

        [Fact]
        public void ProgressBarFormEndsWhenTheWorkerHidesItAlsoBeforeItIsShown()
        {
            using (Form owner = new Form())
            {
                ProgressBarForm progress = new ProgressBarForm(owner);
                // The worker hides the form through Invoke only if Showed is already true; the 200
                // ms sleep lets it run before ShowDialog, so the form has to end even when the
                // worker found it not yet shown.
                Thread worker = new Thread(delegate()
                {
                    if (progress.Showed)
                        progress.Invoke(new MethodInvoker(delegate() { progress.Hide(); }));
                });
                worker.Start();
                Thread.Sleep(200);
                bool stuck = false;
                // The guard ticks after 5 s on the UI thread, records stuck and closes the form,
                // so a form that never ends fails the test instead of hanging it.
                System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer();
                guard.Interval = 5000;
                guard.Tick += delegate { stuck = true; guard.Stop(); progress.Close(); };
                guard.Start();
                progress.ShowDialog(owner);
                guard.Dispose();
                Assert.False(stuck);
                // Ending this way must not count as a cancel, while clicking buttonCancel below
                // must set Cancelled.
                Assert.False(progress.Cancelled);

                ProgressBarForm cancelled = new ProgressBarForm(owner);
                Ui.Run(cancelled, delegate { Ui.Click(cancelled, "buttonCancel"); });
                Assert.True(cancelled.Cancelled);
            }
        }
    }
}
