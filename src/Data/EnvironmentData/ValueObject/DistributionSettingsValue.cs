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
        }

        public List<OutputCondition> OutputConditionList { get; set; }
    }
}
