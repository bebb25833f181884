namespace SELLELOR.Data.DeviceInfoData.ValueObject
{
    /// <summary>
    /// One stored device: its address, names, support type, and how the program logs in to it.
    /// The device store keeps these keyed by MacAddress. The files name the states of each enum in
    /// several spellings; each state is declared once and its other spellings are aliases of it.
    /// </summary>
    public class DeviceSettingsValue
    {
        public enum SUPPORT_TYPE
        {
            // Model not supported, or support not determined.
            NONE,
            // The application platform is installed on the device.
            HP,
            // The sheet extension is present on the device.
            SE,
            // Supported model without the application platform installed.
            HPNOTINSTALL,
            NO_SUPPORT = NONE,
            NotSupported = NONE,
            NotHP = NONE,
            NOT_DEFINED = NONE,
            HP_SUPPORT = HP,
            HyPAS = HP,
            PostScript = HP,
            SE_SUPPORT = SE,
            SheetExtension = SE,
            SheetExtention = SE,
            HPNOTINSTALL_SUPPORT = HPNOTINSTALL,
            HyPAS_NOT_INSTALL = HPNOTINSTALL,
            NotInstalled = HPNOTINSTALL
        }

        /// <summary>
        /// Whether the device is logged in to with the stored user and password. MainList and the
        /// setup wizard both write their UseLocalSettings flag as this value and read it back.
        /// </summary>
        public enum AUTHENTICATION_TYPE
        {
            AUTH_NOAUTH,
            AUTH_BASIC,
            NETWORK = AUTH_NOAUTH,
            NONE = AUTH_NOAUTH,
            LOCAL = AUTH_BASIC,
            MFP = AUTH_BASIC,
            MFPAUTH = AUTH_BASIC
        }

        public enum COMMUNICATION_METHOD
        {
            COMM_HTTP,
            COMM_HTTP_SSL,
            NOT_SSL = COMM_HTTP,
            SSL = COMM_HTTP_SSL
        }

        /// <summary>
        /// Callers fill a local of this type field by field before copying it, so it is a struct
        /// with exactly these three fields.
        /// </summary>
        public struct CommunicationSettings
        {
            public AUTHENTICATION_TYPE authtype;
            public string strUserName;
            public string strPassword;
        }

        public string IPAddress { get; set; }
        public string MacAddress { get; set; }
        public string ModelName { get; set; }
        public string SerialNumber { get; set; }
        public string HostName { get; set; }
        public string BaseModelName { get; set; }
        public SUPPORT_TYPE SupportType { get; set; }
        public COMMUNICATION_METHOD CommunicationMethod { get; set; }
        public CommunicationSettings CommunicationData { get; set; }
    }
}
