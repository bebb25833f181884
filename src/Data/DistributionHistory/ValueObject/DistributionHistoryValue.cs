using System;

namespace SELLELOR.Data.DistributionHistory.ValueObject
{
    /// <summary>
    /// One received file as its distribution recorded it: when, which file from which receiving
    /// folder, where it went, and whether it got there (a failed file goes to the error folder).
    /// </summary>
    public class DistributionHistoryValue
    {
        public DateTime DistributionDate { get; set; }
        public string FileName { get; set; }
        public string ReceivingFolder { get; set; }
        public string Destination { get; set; }
        public bool Succeeded { get; set; }
    }
}
