using SELLELOR.Data.EnvironmentData.ValueObject;

namespace SELLELOR.Data.EnvironmentData
{
    /// <summary>
    /// The preferences as one value, read from the error folder and deleted-files folder stores.
    /// </summary>
    public class OptionSettings
    {
        public OptionSettingsValue GetOptionSettings()
        {
            OptionSettingsValue value = new OptionSettingsValue();
            value.ErrorFolder = new ErrorFolderSettings().GetErrorFolderSettings();
            value.RecycleBin = new RecycleBinSettings().GetRecycleBinSettings();
            return value;
        }
    }
}
