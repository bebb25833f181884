using System;
using System.Collections.Generic;
using FileShareStandIn;

using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.FolderOperator
{
    /// <summary>
    /// Shares folders of this PC and sets the users allowed on them, through the operating
    /// system's folder sharing (the file share stand-in, whose shares.xml lies beside ws.data).
    /// The methods that change a share return 0 on success, else the share service's code.
    /// </summary>
    public class FolderOperatorController
    {
        private ShareTable shares = new ShareTable(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RDT tool\shares.xml");

        public bool IsShareFolder(string path)
        {
            return shares.Find("Path", path) != null;
        }

        /// <summary>
        /// The name the folder is shared under; null when it is not shared.
        /// </summary>
        public string GetShareName(string path)
        {
            Share share = shares.Find("Path", path);
            return share == null ? null : share.Name;
        }

        /// <summary>
        /// True when a share's key ("Name" or "Path") has this value.
        /// </summary>
        public bool CheckDuplicateKey(string key, string value)
        {
            return shares.Find(key, value) != null;
        }

        /// <summary>
        /// The users allowed on the share; null when there is no such share. Callers always pass
        /// false as the second argument, and no other form is used.
        /// </summary>
        public List<MonitoringFolderValue.UserNameParam> GetFolderUserData(string shareName, bool unused)
        {
            Share share = shares.Find("Name", shareName);
            if (share == null)
                return null;
            List<MonitoringFolderValue.UserNameParam> users = new List<MonitoringFolderValue.UserNameParam>();
            foreach (ShareUser user in share.Users)
            {
                MonitoringFolderValue.UserNameParam param = new MonitoringFolderValue.UserNameParam();
                param.sUserName = user.Name;
                param.sDomainName = user.Domain;
                users.Add(param);
            }
            return users;
        }

        /// <summary>
        /// Shares FolderPath as ShareName (hidden when HidenFolder) for the listed users.
        /// </summary>
        public int SetShareFolder(MonitoringFolderValue value)
        {
            Share share = new Share();
            share.Name = value.ShareName;
            share.Path = value.FolderPath;
            share.Hidden = value.HidenFolder;
            share.Users = ShareUsers(value);
            return shares.Create(share);
        }

        /// <summary>
        /// Stops sharing the folder shared as ShareName; the folder itself stays.
        /// </summary>
        public int DeleteShareFolder(MonitoringFolderValue value)
        {
            return shares.Delete(value.ShareName);
        }

        public int AddFolderUserData(MonitoringFolderValue value)
        {
            return shares.Grant(value.ShareName, ShareUsers(value));
        }

        public int DeleteFolderUserData(MonitoringFolderValue value)
        {
            return shares.Revoke(value.ShareName, ShareUsers(value));
        }

        private static List<ShareUser> ShareUsers(MonitoringFolderValue value)
        {
            List<ShareUser> users = new List<ShareUser>();
            foreach (MonitoringFolderValue.UserNameParam param in value.UserName)
            {
                ShareUser user = new ShareUser();
                user.Name = param.sUserName;
                user.Domain = param.sDomainName;
                users.Add(user);
            }
            return users;
        }
    }
}
