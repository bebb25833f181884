using System.Collections.Generic;

namespace SELLELOR.Data.EnvironmentData.ValueObject
{
    /// <summary>
    /// A distribution setting: where received files are passed on to.
    /// </summary>
    public class DistributionSettingsValue
    {
        public class OutputCondition
        {
            // The destination folder.
            public string sDestination;
            // The values and the file names that send a received file to the destination.
            public List<string> sValueList = new List<string>();
            public List<string> sFileNameList = new List<string>();
        }

        public List<OutputCondition> OutputConditionList { get; set; }
    }
}
