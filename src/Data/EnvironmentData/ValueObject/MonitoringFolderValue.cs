using System.Collections.Generic;

namespace SELLELOR.Data.EnvironmentData.ValueObject
{
    /// <summary>
    /// A receiving (monitored) folder: the shared folder devices scan into, its share, the users
    /// allowed on it, and how it is watched. FolderID identifies it in the store.
    /// </summary>
    public class MonitoringFolderValue
    {
        public enum FilterType
        {
            OTHERFILTER
        }

        /// <summary>
        /// An account allowed on the share; an empty domain is a local account. A struct, so two
        /// entries with the same user and domain are equal (List.Contains compares them).
        /// </summary>
        public struct UserNameParam
        {
            public string sUserName;
            public string sDomainName;
        }

        /// <summary>
        /// The file types the folder picks up: extensions without the dot.
        /// </summary>
        public class FilterParam
        {
            public FilterType filterType;
            public List<string> sFilterList;
        }

        public int FolderID { get; set; }
        public string FolderPath { get; set; }
        public string ShareName { get; set; }
        public bool HidenFolder { get; set; }
        public bool DisplayPopup { get; set; }
        public int IntervalValue { get; set; }
        public List<UserNameParam> UserName { get; set; }
        public FilterParam FilterInfo { get; set; }
    }
}
