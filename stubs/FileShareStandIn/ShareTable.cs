// Stand-in for the operating system's folder sharing (Windows shares), which Mono lacks. It keeps
// the shares of this PC (name, folder path, hidden flag and the users allowed on each) in one XML
// file. Share names and paths compare without regard to case, and paths with "\" and "/" alike,
// as Windows compares them. The results are the share service's codes: 0 success, 22 duplicate
// share, 24 unknown folder, 25 no such share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FileShareStandIn
{
    public class ShareUser
    {
        public string Name;
        public string Domain;

        public bool Is(ShareUser other)
        {
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Domain, other.Domain, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class Share
    {
        public string Name;
        public string Path;
        public bool Hidden;
        public List<ShareUser> Users = new List<ShareUser>();
    }

    public class ShareTable
    {
        public const int Success = 0;
        public const int DuplicateShare = 22;
        public const int UnknownFolder = 24;
        public const int NoSuchShare = 25;

        private static XmlSerializer serializer = new XmlSerializer(typeof(List<Share>));
        private string file;

        public ShareTable(string file)
        {
            this.file = file;
        }

        /// <summary>
        /// The share whose "Name" or "Path" equals value; null when there is none.
        /// </summary>
        public Share Find(string key, string value)
        {
            return Load().Find(delegate(Share s)
            {
                if (key == "Path")
                    return string.Equals(s.Path.Replace('\\', '/'), value.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
                return string.Equals(s.Name, value, StringComparison.OrdinalIgnoreCase);
            });
        }

        public int Create(Share share)
        {
            if (!Directory.Exists(share.Path))
                return UnknownFolder;
            if (Find("Name", share.Name) != null)
                return DuplicateShare;
            List<Share> shares = Load();
            shares.Add(share);
            Save(shares);
            return Success;
        }

        public int Delete(string name)
        {
            List<Share> shares = Load();
            if (shares.RemoveAll(delegate(Share s) { return string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase); }) == 0)
                return NoSuchShare;
            Save(shares);
            return Success;
        }

        /// <summary>
        /// Allows the users on the share; users already allowed stay as they are.
        /// </summary>
        public int Grant(string name, List<ShareUser> users)
        {
            return Change(name, delegate(Share share)
            {
                foreach (ShareUser user in users)
                {
                    if (!share.Users.Exists(delegate(ShareUser u) { return u.Is(user); }))
                        share.Users.Add(user);
                }
            });
        }

        public int Revoke(string name, List<ShareUser> users)
        {
            return Change(name, delegate(Share share)
            {
                share.Users.RemoveAll(delegate(ShareUser u) { return users.Exists(delegate(ShareUser r) { return r.Is(u); }); });
            });
        }

        private int Change(string name, Action<Share> change)
        {
            List<Share> shares = Load();
            Share share = shares.Find(delegate(Share s) { return string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase); });
            if (share == null)
                return NoSuchShare;
            change(share);
            Save(shares);
            return Success;
        }

        private List<Share> Load()
        {
            if (!File.Exists(file))
                return new List<Share>();
            using (FileStream stream = File.OpenRead(file))
                return (List<Share>)serializer.Deserialize(stream);
        }

        private void Save(List<Share> shares)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file))
                serializer.Serialize(stream, shares);
        }
    }
}
