/*
 * Holds the settings for a network device scan: the scan mode, explicit addresses and address
 * ranges, SNMP v1/v2 and v3 credentials, and account and SSL options for the server exchange. The
 * static Default property builds a fresh instance from the WorkspaceSettingsLoader singleton,
 * choosing IPv4 local mode when an IPv4-capable interface is found and IPv6 otherwise. IPRange is
 * a plain pair of first and last address strings. IPQueue walks from a first to a last address one
 * call at a time, with a lock so callers on different threads share one cursor.
 */
using System;
using System.Collections.Generic;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    /// <summary>
    /// Параметры сканирования.
    /// </summary>
    public class DiscoveryParameters
    {

        #region Public

        public DiscoveryParameters()
        {
            // Only Mode is set here; the other value fields keep their type defaults (0, false,
            // null), and Addresses and Ranges start as empty lists from their field initializers.
            Mode = DiscoveryMode.LocalNetwork;
        }
        #endregion Public

        #region Static Public Properties
        /// <summary>
        /// Параметры обнаружения по умолчанию.
        /// </summary>
        public static DiscoveryParameters Default
        {
            get
            {
                // A new instance is built on every get, so changing the returned object never
                // alters what a later call to Default returns.
                DiscoveryParameters param = new DiscoveryParameters();

                param.IsExpress = false;
                // This writes the field directly and repeats the value the constructor has already
                // assigned.
                param.mode = DiscoveryMode.LocalNetwork;

                // IPv4 wins whenever an IPv4-capable interface exists. IPv6 is chosen whenever
                // IsIPv4Supported returns false, including when interface enumeration throws, and
                // IsIPv6Supported is not consulted.
                param.localMode = IsIPv4Supported ? LocalNetworkMode.IPv4 : LocalNetworkMode.IPv6;

                WorkspaceSettingsLoader workspace = WorkspaceSettingsLoader.Instance;

                // The port is fixed here rather than read from the workspace settings.
                param.snmpPort = 161;
                // The workspace value is in seconds and the stored value is in milliseconds, e.g.
                // a setting of 5 becomes 5000.
                param.snmpTimeout = workspace.SnmpTimeout * 1000;       // s -> ms
                param.snmpRetries = workspace.SnmpRetries;
                param.readCommunity = workspace.ReadCommunity;
                param.writeCommunity = workspace.WriteCommunity;
                param.snmpVersion = workspace.UseSnmpV3
                    ? SnmpProtocolVersion.SnmpV3
                    : SnmpProtocolVersion.SnmpV1V2;
                param.authenticationEnabled = workspace.V3Authentication;
                param.encryptionEnabled = workspace.V3Privacy;
                // Only the exact, case-sensitive string "AES" selects Aes128; any other value,
                // including null, falls to Des.
                param.encryptionMode = workspace.V3Encryption == "AES"
                    ? EncryptionType.Aes128
                    : EncryptionType.Des;

                // Matching is exact and case-sensitive. A value with no matching case (e.g.
                // "sha256" or null) leaves authenticationMethod at the default value of
                // AuthenticationType without raising an error.
                switch (workspace.V3Hash)
                {
                    case "MD5":
                        param.authenticationMethod = AuthenticationType.MD5;
                        break;
                    case "SHA-1":
                        param.authenticationMethod = AuthenticationType.SHA1;
                        break;
                    case "SHA-224":
                        param.authenticationMethod = AuthenticationType.SHA224;
                        break;
                    case "SHA-256":
                        param.authenticationMethod = AuthenticationType.SHA256;
                        break;
                    case "SHA-384":
                        param.authenticationMethod = AuthenticationType.SHA384;
                        break;
                    case "SHA-512":
                        param.authenticationMethod = AuthenticationType.SHA512;
                        break;

                }

                // UserName goes through its property while the other two go to fields; both routes
                // only assign, so the effect is the same.
                param.UserName = workspace.V3Username;
                param.password = workspace.V3Password;
                param.PrivacyPassword = workspace.V3PrivacyPassword;

                // These are account credentials for the server exchange, kept separate from the
                // SNMP v3 user above.
                param.userListLogin = workspace.UserAccountUsername;
                param.userListPassword = workspace.UserAccountPassword;

                // Default always enables SSL, whatever the workspace holds.
                param.IsUseSSL = true;

                // Default never reads this flag from the workspace; it always starts false.
                param.useLocalSettings = false;

                return param;
            }
        }

        /// <summary>
        /// Поддерживается ли сканирование на IPv4 стеке?
        /// </summary>
        public static bool IsIPv4Supported
        {
            get
            {
                try
                {
                    // The loop skips loopback interfaces, tunnel interfaces and interfaces that do
                    // not report IPv4, and it returns true at the first remaining interface with
                    // non-null IPv4 properties. The interface's operational status is not checked,
                    // so a disabled adapter can still count. No interfaces at all yields false.
                    System.Net.NetworkInformation.NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                    foreach (System.Net.NetworkInformation.NetworkInterface inter in interfaces)
                    {
                        if ((inter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) ||
                            (inter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel) ||
                            (!inter.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4)))
                            continue;

                        System.Net.NetworkInformation.IPInterfaceProperties props = inter.GetIPProperties();
                        System.Net.NetworkInformation.IPv4InterfaceProperties ipv4Props = props.GetIPv4Properties();

                        if (ipv4Props != null)
                            return true;
                    }
                }
                catch (Exception)
                {
                    // Any failure while enumerating or querying interfaces is reported as "not
                    // supported" rather than passed on to the caller.
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Поддерживается ли сканирование на IPv6 стеке?
        /// </summary>
        public static bool IsIPv6Supported
        {
            get
            {
                try
                {
                    // The logic mirrors IsIPv4Supported with the IPv6 component and properties.
                    // Default never reads this property.
                    System.Net.NetworkInformation.NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                    foreach (System.Net.NetworkInformation.NetworkInterface inter in interfaces)
                    {
                        if ((inter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) ||
                            (inter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel) ||
                            (!inter.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv6)))
                            continue;

                        System.Net.NetworkInformation.IPInterfaceProperties props = inter.GetIPProperties();
                        System.Net.NetworkInformation.IPv6InterfaceProperties ipv6Props = props.GetIPv6Properties();

                        if (ipv6Props != null)
                            return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                return false;
            }
        }
        #endregion Static Public Properties

        #region Public Properties

        /// <summary>
        /// Режим обнаружения.
        /// </summary>
        public DiscoveryMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Режим сканирования локальной сети.
        /// </summary>
        public LocalNetworkMode LocalMode
        {
            get { return localMode; }
            set { localMode = value; }
        }

        /// <summary>
        /// Список IP-адресов для диапазона "Addresses".
        /// </summary>
        public List<string> Addresses
        {
            // The property has a getter only, and the field is readonly, so the list object itself
            // stays fixed and is never null. Callers fill or clear its contents in place.
            get { return addresses; }
        }

        /// <summary>
        /// Список IP-диапазонов.
        /// </summary>
        public List<IPRange> Ranges
        {
            // Same pattern as Addresses: the list is shared by reference and edited in place.
            get { return ranges; }
        }

        /// <summary>
        /// SNMP: Порт
        /// </summary>
        public int SnmpPort
        {
            // Default sets this to 161; a plain constructor leaves it at 0.
            get { return snmpPort; }
            set { snmpPort = value; }
        }

        /// <summary>
        /// SNMP: Таймаут
        /// </summary>
        public int SnmpTimeout
        {
            // This holds milliseconds when the object comes from Default, because the workspace
            // seconds are multiplied by 1000 there.
            get { return snmpTimeout; }
            set { snmpTimeout = value; }
        }

        /// <summary>
        /// SNMP: Количество повторов
        /// </summary>
        public int SnmpRetries
        {
            get { return snmpRetries; }
            set { snmpRetries = value; }
        }

        /// <summary>
        /// SNMP: Версия протокола
        /// </summary>
        public SnmpProtocolVersion SnmpVersion
        {
            get { return snmpVersion; }
            // Default picks SnmpV3 when the workspace enables v3 and SnmpV1V2 otherwise; the
            // community and v3 fields are all filled either way.
            set { snmpVersion = value; }
        }

        /// <summary>
        /// SNMP V1/V2: сообщество чтения
        /// </summary>
        public string ReadCommunity
        {
            get { return readCommunity; }
            set { readCommunity = value; }
        }

        /// <summary>
        /// SNMP V1/V2: сообщество записи
        /// </summary>
        public string WriteCommunity
        {
            get { return writeCommunity; }
            set { writeCommunity = value; }
        }

        /// <summary>
        /// SNMP V3: Имя аккаунта
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// SNMP V3: Пароль аутентификации
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// SNMP V3: Пароль конфиденциальности
        /// </summary>
        public string PrivacyPassword
        {
            get { return privacyPassword; }
            set { privacyPassword = value; }
        }

        /// <summary>
        /// SNMP V3: Включена ли аутентификация?
        /// </summary>
        public bool AuthenticationEnabled
        {
            get { return authenticationEnabled; }
            set { authenticationEnabled = value; }
        }

        /// <summary>
        /// SNMP V3: Метод аутентификации
        /// </summary>
        public AuthenticationType AuthenticationMethod
        {
            get { return authenticationMethod; }
            set { authenticationMethod = value; }
        }

        /// <summary>
        /// SNMP V3: Включена ли конфиденциальность?
        /// </summary>
        public bool EncryptionEnabled
        {
            get { return encryptionEnabled; }
            set { encryptionEnabled = value; }
        }

        /// <summary>
        /// SNMP V3: Метод конфиденциальности
        /// </summary>
        public EncryptionType EncryptionMode
        {
            get { return encryptionMode; }
            set { encryptionMode = value; }
        }

        /// <summary>
        /// Логин пользователя list
        /// </summary>
        public string UserListLogin
        {
            get { return userListLogin; }
            set { userListLogin = value; }
        }

        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public string UserListPassword
        {
            get { return userListPassword; }
            set { userListPassword = value; }
        }

        /// <summary>
        /// Синхронизировать значки и счетчики с сервера?
        /// </summary>
        public bool UseLocalSettings
        {
            get { return useLocalSettings; }
            // Default always sets this to false.
            set { useLocalSettings = value; }
        }

        /// <summary>
        /// Режим Express или Standard?
        /// </summary>
        public bool IsExpress
        {
            get { return isExpress; }
            set { isExpress = value; }
        }

        /// <summary>
        /// Использется ли SSL в обмене с сервером?
        /// </summary>
        public bool IsUseSSL
        {
            get { return isUseSSL; }
            set { isUseSSL = value; }
        }

        #endregion Public Properties

        #region Private Variables

        private bool isExpress;

        private DiscoveryMode mode;
        private LocalNetworkMode localMode;

        /// <summary>
        /// readonly fixes only the list reference; the contents stay mutable through the Addresses
        /// and Ranges getters.
        /// </summary>
        private readonly List<string> addresses = new List<string>();
        private readonly List<IPRange> ranges = new List<IPRange>();

        private int snmpPort;
        private int snmpTimeout;
        private int snmpRetries;
        private SnmpProtocolVersion snmpVersion;

        private string readCommunity;
        private string writeCommunity;

        private string userName;
        private string password;
        private string privacyPassword;
        private bool authenticationEnabled;
        private AuthenticationType authenticationMethod;
        private bool encryptionEnabled;
        private EncryptionType encryptionMode;

        private string userListLogin;
        private string userListPassword;

        private bool useLocalSettings;

        private bool isUseSSL;

        #endregion Private Variables

    }

    /// <summary>
    /// Диапазон IP-адресов устройств в сети
    /// </summary>
    public class IPRange
    {
        #region Public Properties

        /// <summary>
        /// Первый IP-адрес диапазона
        /// </summary>
        public string FirstIP
        {
            get { return firstIP; }
            set { firstIP = value; }
        }

        /// <summary>
        /// Последний IP-адрес диапазона
        /// </summary>
        public string LastIP
        {
            get { return lastIP; }
            set { lastIP = value; }
        }

        #endregion Public Properties

        #region Tostring
        /// <summary>
        /// Представляет текущий объект строковым значением
        /// </summary>
        /// <returns>Строка первого и последнего IP-адреса диапазона</returns>
        public override string ToString()
        {
            // A null FirstIP or LastIP concatenates as an empty string, so an unset range prints
            // as " - " with nothing around the separator.
            return FirstIP + " - " + LastIP;
        }
        #endregion Tostring

        #region Initialization
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public IPRange()
        { }

        /// <summary>
        /// Инициализирует новый экземпляр класса, используя указанные значение первого и последнего IP-адреса диапазона
        /// </summary>
        /// <param name="firstIP">Первый IP-адрес диапазона</param>
        /// <param name="lastIP">Последний IP-адрес диапазона</param>
        public IPRange(string firstIP, string lastIP)
        {
            // The arguments are stored as given, with no check of address format or that the first
            // address precedes the last.
            this.firstIP = firstIP;
            this.lastIP = lastIP;
        }
        #endregion Initialization

        #region Private Variables
        private string firstIP;
        private string lastIP;
        #endregion Private Variables
    }

    /// <summary>
    /// Класс описывает ip-адреса устройств для сканирования
    /// </summary>
    public class IPQueue
    {
        /// <summary>
        /// curip null means no address has been handed out yet. done is set once the sequence is
        /// exhausted and is never reset.
        /// </summary>
        private string firstip = null;
        private string curip = null;
        private string lastip = null;
        private bool done = false;

        public IPQueue(string firstip, string lastip)
        {
            this.firstip = firstip;
            this.lastip = lastip;
        }

        // возвращает null, когда адресов больше не осталось
        public string GetNextIP()
        {
            // The first successful call returns firstip as given. Each later call asks
            // BaseInetAddress.GetNextIP for the address after curip, bounded by lastip. When that
            // returns null, done latches to true. Without the latch, curip would be null again and
            // the next call would restart at firstip.
            try
            {
                // The lock covers the read and update of curip together, so concurrent callers
                // advance the cursor one after another instead of both reading the same current
                // address.
                lock (this)
                {
                    // A queue built with a null bound returns null on every call and never starts
                    // the walk.
                    if (done || firstip == null || lastip == null)
                        return null;
                    curip = curip == null ? firstip : BaseInetAddress.GetNextIP(curip, lastip);
                    if (curip == null)
                        done = true;
                    return curip;
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                // An interrupted wait for the lock returns null, which looks the same as
                // exhaustion. done stays false, so a later call can still continue from the
                // current address.
                return null;
            }
            catch (Exception)
            {
                // Any other failure, such as an error inside BaseInetAddress.GetNextIP, also
                // returns null without setting done. curip keeps its previous value, so a retry
                // repeats the same step.
                return null;
            }
        }
    }
}
