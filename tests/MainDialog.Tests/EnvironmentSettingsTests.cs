/*
 * Checks that MonitoringFolderSettings adds, updates, lists and deletes monitoring folders matched
 * by FolderID, using a fresh settings object for every step so each one works on what was stored.
 */
using System.Collections.Generic;
using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using Xunit;

namespace MainDialog.Tests
{
    public class EnvironmentSettingsTests
    {
        private static MonitoringFolderValue.UserNameParam User(string name, string domain)
        {
            MonitoringFolderValue.UserNameParam user = new MonitoringFolderValue.UserNameParam();
            user.sUserName = name;
            user.sDomainName = domain;
            return user;
        }

        [Fact]
        public void MonitoringFoldersAreAddedUpdatedAndDeletedByFolderId()
        {
            Assert.NotNull(TestEnvironment.AppData);
            // One value object is reused for both folders; only FolderID and FolderPath change
            // between the two adds.
            MonitoringFolderValue folder = new MonitoringFolderValue();
            folder.FolderID = 1;
            folder.FolderPath = @"C:\Scans";
            folder.ShareName = "Scan$";
            folder.HidenFolder = true;
            folder.IntervalValue = 60;
            folder.UserName = new List<MonitoringFolderValue.UserNameParam> { User("alice", "") };
            folder.FilterInfo = new MonitoringFolderValue.FilterParam();
            folder.FilterInfo.filterType = MonitoringFolderValue.FilterType.OTHERFILTER;
            folder.FilterInfo.sFilterList = new List<string> { "pdf", "tif" };
            Assert.True(new MonitoringFolderSettings().AddMonitoringFolder(folder));
            folder.FolderID = 2;
            folder.FolderPath = @"C:\Other";
            Assert.True(new MonitoringFolderSettings().AddMonitoringFolder(folder));

            folder.FolderID = 1;
            folder.FolderPath = @"C:\Scans2";
            // bob goes into the same list object the second add was given, yet the second stored
            // folder keeps a single user, so each add keeps what the list held at that moment.
            folder.UserName.Add(User("bob", "OFFICE"));
            Assert.True(new MonitoringFolderSettings().UpdateMonitoringFolder(folder));

            List<MonitoringFolderValue> stored = new MonitoringFolderSettings().GetMonitoringFolderList();
            // Update matched folder 1 by its FolderID, so there are still two entries, and the
            // first, added first, carries the new path and both users.
            Assert.Equal(2, stored.Count);
            Assert.Equal(@"C:\Scans2", stored[0].FolderPath);
            Assert.Contains(User("bob", "OFFICE"), stored[0].UserName);
            Assert.Equal(2, stored[0].UserName.Count);
            Assert.True(stored[0].HidenFolder);
            Assert.Equal(new[] { "pdf", "tif" }, stored[0].FilterInfo.sFilterList);
            Assert.Single(stored[1].UserName);

            Assert.True(new MonitoringFolderSettings().DeleteMonitoringFolder(stored[0]));
            // Deleting a folder that is no longer stored returns false.
            Assert.False(new MonitoringFolderSettings().DeleteMonitoringFolder(stored[0]));
            Assert.Equal(@"C:\Other", Assert.Single(new MonitoringFolderSettings().GetMonitoringFolderList()).FolderPath);
        }
    }
}
