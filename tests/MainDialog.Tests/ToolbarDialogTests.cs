/*
 * Opens each toolbar dialog directly, drives it through Ui by control name and checks what reaches
 * the settings stores and the folder shares. A refused input shows up as DialogResult staying None
 * with the form still open, and as the single entry in Ui.Messages. Answer fills a nested dialog,
 * and it must be set before the click that opens that dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELLELOR.Applications.CommunicationSettings.GUI;
using SELLELOR.Applications.DistributionHistory.GUI;
using SELLELOR.Applications.DistributionSettings.GUI;
using SELLELOR.Applications.MainDialog;
using SELLELOR.Applications.MainDialog.Application;
using SELLELOR.Applications.MonitoringFolder.GUI;
using SELLELOR.Applications.OptionSettings.GUI;
using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Data.DistributionHistory.ValueObject;
using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using SELLELOR.Data.FolderOperator;
using Xunit;
using DeviceStore = SELLELOR.Data.DeviceInfoData.DeviceInfoData;

namespace MainDialog.Tests
{
    /// <summary>
    /// The dialogs of the main window's toolbar, each with the stores and shares emptied before
    /// and after it.
    /// </summary>
    public class ToolbarDialogTests : IDisposable
    {
        public ToolbarDialogTests()
        {
            // Empties the stores before the test, as Dispose does after it.
            Dispose();
        }

        public void Dispose()
        {
            TestEnvironment.ClearStores();
        }

        /// <summary>
        /// The next form of that type the dialog opens gets text typed into textBox, then OK.
        /// </summary>
        private static void Answer(string form, string textBox, string text)
        {
            // Keyed by form name, so a later Answer for the same form replaces this one.
            Ui.Nested[form] = delegate(Form nested)
            {
                Ui.Type(nested, textBox, text);
                Ui.Click(nested, "buttonOk");
            };
        }

        [Fact]
        public void AReceivingFolderNeedsAUserThenIsSharedAndStoredAndRemovedWithItsShare()
        {
            string folder = TestEnvironment.Folder("Receive");
            FolderOperatorController shares = new FolderOperatorController();
            MonitoringFolderDlg dialog = new MonitoringFolderDlg();
            Ui.Run(dialog, delegate
            {
                Ui.Type(dialog, "textBox_FolderPath", folder);
                Ui.Type(dialog, "textBox_ShareName", "Inbox");
                // Add with no user is refused with the required-item message and creates no share.
                Ui.Click(dialog, "button_Add");
                Assert.Contains(MonitoringFolderDlg.resmgr.GetString("exc_required_item"), Assert.Single(Ui.Messages));
                Assert.False(shares.IsShareFolder(folder));

                Answer("UserDlg", "textBox_UserName", "alice");
                Ui.Click(dialog, "button_User_New");
                Ui.Click(dialog, "button_Add");
                // With a user, Add stores the folder and shares it under the typed name, and the
                // share lists that user.
                MonitoringFolderValue stored = Assert.Single(new MonitoringFolderSettings().GetMonitoringFolderList());
                Assert.Equal(folder, stored.FolderPath);
                Assert.Equal("Inbox", stored.ShareName);
                Assert.Equal("alice", Assert.Single(stored.UserName).sUserName);
                Assert.Equal("Inbox", shares.GetShareName(folder));
                Assert.Equal("alice", Assert.Single(shares.GetFolderUserData("Inbox", false)).sUserName);

                // Deleting the selected row removes the stored folder, so the list reads back
                // null, and removes the share too.
                Ui.Find<ListView>(dialog, "listView_Folders").Items[0].Selected = true;
                Ui.Click(dialog, "button_Delete");
                Assert.Null(new MonitoringFolderSettings().GetMonitoringFolderList());
                Assert.False(shares.IsShareFolder(folder));
            });
        }

        [Fact]
        public void ADestinationIsNoErrorFolderAndIsSavedWithItsValuesAndFileNames()
        {
            string errorFolder = TestEnvironment.Folder("Error");
            string destination = TestEnvironment.Folder("Invoices");
            // The error folder is saved first so that the dialog can refuse it as a destination.
            ErrorFolderSettingValue error = new ErrorFolderSettingValue();
            error.ErrorFolderPath = errorFolder;
            new ErrorFolderSettings().SetErrorFolderSettings(error);
            DistributionSettingsDlg dialog = new DistributionSettingsDlg();
            Ui.Run(dialog, delegate
            {
                Ui.Type(dialog, "textBox_Destination", errorFolder);
                Ui.Click(dialog, "button_Add");
                Assert.Contains(DistributionSettingsDlg.resmgr.GetString("IDS_PathDuplication"), Assert.Single(Ui.Messages));
                Assert.Empty(Ui.Find<ListBox>(dialog, "listBox_Destinations").Items);

                Ui.Type(dialog, "textBox_Destination", destination);
                Ui.Click(dialog, "button_Add");
                // Each InputDlg handler is set before the button that opens it. The value and the
                // file name attach to the destination just added.
                Answer("InputDlg", "textBoxValue", "Invoice");
                Ui.Click(dialog, "button_AddValues");
                Answer("InputDlg", "textBoxValue", "scan.pdf");
                Ui.Click(dialog, "button_AddFileNames");
                // OK saves, and the store then holds one setting with one condition.
                Ui.Click(dialog, "buttonOk");
            });
            DistributionSettingsValue stored = Assert.Single(new DistributionSettings().GetDistributionSettingsList());
            DistributionSettingsValue.OutputCondition condition = Assert.Single(stored.OutputConditionList);
            Assert.Equal(destination, condition.sDestination);
            Assert.Equal(new[] { "Invoice" }, condition.sValueList);
            Assert.Equal(new[] { "scan.pdf" }, condition.sFileNameList);
        }

        [Fact]
        public void InputDlgRefusesAValueTheListHoldsInAddAndInEditMode()
        {
            // Both dialogs check input against this same list.
            List<string> values = new List<string> { "Invoice", "Receipt" };
            InputDlg add = new InputDlg(values);
            add.Mode = InputDlg.mode.ADD_OPERATION;
            Ui.Run(add, delegate
            {
                // OK starts disabled, since nothing has been typed.
                Assert.False(Ui.Find<Button>(add, "buttonOk").Enabled);
                Ui.Type(add, "textBoxValue", "Receipt");
                Ui.Click(add, "buttonOk");
                // A value already in the list leaves DialogResult at None and the form open.
                Assert.Equal(DialogResult.None, add.DialogResult);
                Assert.Contains(add, System.Windows.Forms.Application.OpenForms.Cast<Form>());
                Ui.Type(add, "textBoxValue", "Order");
                Ui.Click(add, "buttonOk");
                Assert.Equal(DialogResult.OK, add.DialogResult);
            });

            InputDlg edit = new InputDlg(values);
            edit.Mode = InputDlg.mode.EDIT_OPERATION;
            // The current value is preset, so OK is enabled from the start. "Receipt", another
            // entry in the list, is refused. "Invoices" is accepted because only an exact match
            // counts, and ValueChanged is then set.
            edit.InputValue = "Invoice";
            Ui.Run(edit, delegate
            {
                Assert.True(Ui.Find<Button>(edit, "buttonOk").Enabled);
                Ui.Type(edit, "textBoxValue", "Receipt");
                Ui.Click(edit, "buttonOk");
                Assert.Equal(DialogResult.None, edit.DialogResult);
                Assert.Contains(edit, System.Windows.Forms.Application.OpenForms.Cast<Form>());
                Ui.Type(edit, "textBoxValue", "Invoices");
                Ui.Click(edit, "buttonOk");
                Assert.Equal(DialogResult.OK, edit.DialogResult);
                Assert.True(edit.ValueChanged);
            });
        }

        [Fact]
        public void PreferencesRefuseAMissingErrorFolderThenSaveBothFolders()
        {
            string errorFolder = TestEnvironment.Folder("Error");
            string binFolder = TestEnvironment.Folder("Deleted");
            OptionSettingsDlg dialog = new OptionSettingsDlg();
            Ui.Run(dialog, delegate
            {
                // A path under the error folder that does not exist keeps the dialog open and
                // saves nothing.
                Ui.Type(dialog, "textBox_ErrorFolder", Path.Combine(errorFolder, "Missing"));
                Ui.Click(dialog, "buttonOk");
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Contains(OptionSettingsDlg.resmgr.GetString("exc_cannot_access_folder"), Assert.Single(Ui.Messages));
                Assert.Null(new ErrorFolderSettings().GetErrorFolderSettings());

                Ui.Type(dialog, "textBox_ErrorFolder", errorFolder);
                Ui.Type(dialog, "textBox_BinFolder", binFolder);
                // The capacity is turned on with a size of 25. KeepDeletedFile is read back true
                // although no control for it is touched here.
                Ui.Find<CheckBox>(dialog, "checkBox_Capacity").Checked = true;
                Ui.Find<NumericUpDown>(dialog, "numericUpDown_CapacitySize").Value = 25;
                Ui.Click(dialog, "buttonOk");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });
            Assert.Equal(errorFolder, new ErrorFolderSettings().GetErrorFolderSettings().ErrorFolderPath);
            RecycleBinValue bin = new RecycleBinSettings().GetRecycleBinSettings();
            Assert.Equal(binFolder, bin.FolderPath);
            Assert.True(bin.KeepDeletedFile);
            Assert.True(bin.Capacity);
            Assert.Equal(25, bin.CapacitySize);
        }

        [Fact]
        public void TheLogShowsTheHistoryNewestFirst()
        {
            // The history as its store keeps it: history.xml beside ws.data, oldest first.
            List<DistributionHistoryValue> history = new List<DistributionHistoryValue>();
            // older.pdf is written to the file first.
            foreach (string file in new[] { "older.pdf", "newer.pdf" })
            {
                DistributionHistoryValue entry = new DistributionHistoryValue();
                entry.DistributionDate = DateTime.Now;
                entry.FileName = file;
                entry.Succeeded = true;
                history.Add(entry);
            }
            Directory.CreateDirectory(Path.Combine(TestEnvironment.AppData, "RDT tool"));
            using (FileStream stream = File.Create(Path.Combine(TestEnvironment.AppData, "RDT tool", "history.xml")))
                new System.Xml.Serialization.XmlSerializer(typeof(List<DistributionHistoryValue>)).Serialize(stream, history);
            // The dialog is only constructed, not run, before its list is read.
            ListView log = Ui.Find<ListView>(new DistributionHistoryDlg(), "listView_History");
            Assert.Equal(2, log.Items.Count);
            // SubItems[1] is the file-name column.
            Assert.Equal("newer.pdf", log.Items[0].SubItems[1].Text);
            Assert.Equal("older.pdf", log.Items[1].SubItems[1].Text);
        }

        [Fact]
        public void DeviceLoginIsCheckedOnTheDeviceBeforeItIsSaved()
        {
            Assert.NotNull(DeviceStandIns.First);
            // The shared settings are set to community "public" and timeout 1 for the login check.
            WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;
            wsl.UseSnmpV3 = false;
            wsl.ReadCommunity = wsl.WriteCommunity = "public";
            wsl.SnmpTimeout = 1;
            DeviceSettingsValue device = new DeviceSettingsValue();
            device.IPAddress = "127.0.0.2";
            device.MacAddress = "0017C8A10002";
            // Stored with empty login data, so the failed attempt can be seen to save nothing.
            device.CommunicationData = new DeviceSettingsValue.CommunicationSettings();
            Assert.True(new DeviceStore().AddDeviceInfo(device));

            CommunicationSettingsDlg dialog = new CommunicationSettingsDlg(device);
            Ui.Run(dialog, delegate
            {
                Ui.Type(dialog, "textBox_UserName", "Admin");
                Ui.Type(dialog, "textBox_Password", "wrong");
                Ui.Find<RadioButton>(dialog, "radioButton_UserLocalAuthentication").Checked = true;
                Ui.Click(dialog, "buttonOk");
                // The wrong password keeps the dialog open with the login-failed message, and the
                // stored password stays null.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Contains(CommunicationSettingsDlg.resmgr.GetString("IDS_DEVICE_LOGIN_FAILED"), Assert.Single(Ui.Messages));
                Assert.Null(Assert.Single(new DeviceStore().GetDeviceInfoList()).CommunicationData.strPassword);

                Ui.Type(dialog, "textBox_Password", "Admin00");
                Ui.Click(dialog, "buttonOk");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });
            DeviceSettingsValue.CommunicationSettings login = Assert.Single(new DeviceStore().GetDeviceInfoList()).CommunicationData;
            // The stored type is AUTH_BASIC, even though the local-authentication radio button was
            // chosen.
            Assert.Equal(DeviceSettingsValue.AUTHENTICATION_TYPE.AUTH_BASIC, login.authtype);
            Assert.Equal("Admin", login.strUserName);
            Assert.Equal("Admin00", login.strPassword);
        }
    }
}
