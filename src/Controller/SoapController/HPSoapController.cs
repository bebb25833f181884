using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Controller.SoapController
{
    /// <summary>
    /// Client of the device's application-platform service (the callers' port 8080).
    /// </summary>
    public class HPSoapController : SoapServiceClient
    {
        public const string ServiceName = "application-platform";

        public HPSoapController(DeviceSettingsValue settings, int port)
            : base(settings, port, ServiceName)
        {
        }
    }
}
