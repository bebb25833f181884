namespace SELLELOR.Data.EnvironmentData.ValueObject
{
    /// <summary>
    /// The preferences: the error folder and the deleted-files folder, each null when not set.
    /// </summary>
    public class OptionSettingsValue
    {
        public ErrorFolderSettingValue ErrorFolder { get; set; }
        public RecycleBinValue RecycleBin { get; set; }
    }
}
