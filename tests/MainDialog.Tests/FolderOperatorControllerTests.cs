/*
 * Exercises FolderOperatorController on a real folder under the test AppData: sharing it, finding
 * the share by path and by name, and adding and removing share users. Methods that change state
 * return 0 on success and another value on refusal. Each new controller sees the changes made
 * through earlier ones, so the state lives outside the object.
 */
using System.Collections.Generic;
using System.IO;
using SELLELOR.Data.EnvironmentData.ValueObject;
using SELLELOR.Data.FolderOperator;
using Xunit;

namespace MainDialog.Tests
{
    public class FolderOperatorControllerTests
    {
        private static MonitoringFolderValue Share(string name, string path, params string[] users)
        {
            MonitoringFolderValue value = new MonitoringFolderValue();
            value.ShareName = name;
            value.FolderPath = path;
            value.UserName = new List<MonitoringFolderValue.UserNameParam>();
            foreach (string user in users)
            {
                MonitoringFolderValue.UserNameParam param = new MonitoringFolderValue.UserNameParam();
                param.sUserName = user;
                param.sDomainName = "";
                value.UserName.Add(param);
            }
            return value;
        }

        [Fact]
        public void ASharedFolderIsFoundByPathAndNameAndItsUsersChange()
        {
            string folder = Path.Combine(TestEnvironment.AppData, "Receive");
            Directory.CreateDirectory(folder);
            FolderOperatorController folders = new FolderOperatorController();
            // The folder has just been created, so it must not yet count as shared, and no users
            // are known for the name.
            Assert.False(folders.IsShareFolder(folder));
            Assert.Null(folders.GetFolderUserData("Scan", false));

            // Shared with "\" as the setup wizard builds the path, found with "/" as the folder
            // dialog returns it.
            Assert.Equal(0, folders.SetShareFolder(Share("Scan", folder.Replace('/', '\\'), "alice")));
            // A second share of the already shared folder, under a name differing only in case, is
            // refused, as is a share of a folder that does not exist.
            Assert.NotEqual(0, new FolderOperatorController().SetShareFolder(Share("scan", folder, "bob")));
            Assert.NotEqual(0, new FolderOperatorController().SetShareFolder(Share("Gone", Path.Combine(folder, "missing"), "bob")));

            FolderOperatorController again = new FolderOperatorController();
            Assert.True(again.IsShareFolder(folder));
            Assert.Equal("Scan", again.GetShareName(folder));
            Assert.True(again.CheckDuplicateKey("Name", "Scan"));
            Assert.False(again.CheckDuplicateKey("Name", "Scan1"));

            // Adding alice, who is already present, together with bob leaves each of them once, in
            // that order.
            Assert.Equal(0, again.AddFolderUserData(Share("Scan", folder, "alice", "bob")));
            Assert.Equal(new[] { "alice", "bob" }, Names(again.GetFolderUserData("Scan", false)));
            Assert.Equal(0, again.DeleteFolderUserData(Share("Scan", folder, "alice")));
            Assert.Equal(new[] { "bob" }, Names(new FolderOperatorController().GetFolderUserData("Scan", false)));
            // Users cannot be added under a share name that does not exist.
            Assert.NotEqual(0, again.AddFolderUserData(Share("Nothing", folder, "bob")));
        }

        /// <summary>
        /// Reduces the user list to user names only, so the checks ignore domains.
        /// </summary>
        private static List<string> Names(List<MonitoringFolderValue.UserNameParam> users)
        {
            return users.ConvertAll(delegate(MonitoringFolderValue.UserNameParam u) { return u.sUserName; });
        }
    }
}
