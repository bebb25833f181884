using System;
using System.IO;

namespace SELLELOR.Controller.SendFileController
{
    public class SendFileController
    {
        /// <summary>
        /// True when the path lies on a mapped network drive: the drive (or mount) that holds it
        /// is a network one.
        /// </summary>
        public bool IsMapFolder(string path)
        {
            if (!Path.IsPathRooted(path))
                return false;
            DriveInfo holder = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string root = drive.RootDirectory.FullName;
                if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (holder == null || root.Length > holder.RootDirectory.FullName.Length))
                    holder = drive;
            }
            return holder != null && holder.DriveType == DriveType.Network;
        }
    }
}
