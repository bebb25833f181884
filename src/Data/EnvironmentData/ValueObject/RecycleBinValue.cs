namespace SELLELOR.Data.EnvironmentData.ValueObject
{
    /// <summary>
    /// The deleted-files folder: whether deleted files are kept there, and whether its size is
    /// capped (Capacity) at CapacitySize.
    /// </summary>
    public class RecycleBinValue
    {
        public string FolderPath { get; set; }
        public bool KeepDeletedFile { get; set; }
        public bool Capacity { get; set; }
        public int CapacitySize { get; set; }
    }
}
