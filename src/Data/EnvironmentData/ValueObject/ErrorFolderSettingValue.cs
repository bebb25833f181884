namespace SELLELOR.Data.EnvironmentData.ValueObject
{
    /// <summary>
    /// The folder that files which could not be distributed are moved to.
    /// </summary>
    public class ErrorFolderSettingValue
    {
        public string ErrorFolderPath { get; set; }
    }
}
