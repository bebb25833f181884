using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Controller.SoapController
{
    /// <summary>
    /// Client of the device's sheet-extension service (the callers' port 9090).
    /// </summary>
    public class SESoapController : SoapServiceClient
    {
        public const string ServiceName = "sheet-extension";

        public SESoapController(DeviceSettingsValue settings, int port)
            : base(settings, port, ServiceName)
        {
        }
    }
}
