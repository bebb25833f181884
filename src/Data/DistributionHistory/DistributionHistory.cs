using System.Collections.Generic;

using SELLELOR.Data.DistributionHistory.ValueObject;

namespace SELLELOR.Data.DistributionHistory
{
    /// <summary>
    /// The distribution history the Log dialog shows, in history.xml beside ws.data, in the order
    /// the entries were recorded.
    /// </summary>
    public class DistributionHistory
    {
        private XmlListStore<DistributionHistoryValue> store = new XmlListStore<DistributionHistoryValue>("history.xml");

        /// <summary>
        /// The recorded entries, oldest first; null when there are none.
        /// </summary>
        public List<DistributionHistoryValue> GetDistributionHistoryList()
        {
            return store.Load();
        }
    }
}
