/*
 * Holds one device's identity (address, model names, hostname, MAC, serial, app count), its SNMP
 * settings (read/write communities, v3 credentials and flags, retries, timeout), a user account
 * login, an SSL flag and a status. Both constructors set the same defaults for every field but
 * supportType and eStatus; the second then overwrites six identity fields from its arguments.
 * Every property is a plain get/set with no checks, so null, empty or negative values are stored
 * as given. Clone gives a field-by-field copy, and since every field is a string, bool, int or
 * enum, changing the copy never changes the original.
 */
#pragma warning disable 168

using System;

namespace SELLELOR.Applications.MainDialog.Application.model
{
    public sealed class DeviceInfoData : System.ICloneable
    {
        /// <summary>
        /// No constructor assigns eStatus, so a new object reports the first member, eReady, until
        /// Status is set.
        /// </summary>
        public enum EStatus { eReady, eOffline, eSnmpV3Failed };

        private bool bUseLocalSettings;
        private string sIpAddress;
        private string sModelName;
        private string sBaseModelName;
        private string sHostname;
        private string sPhysicalAddress;
        private string sSerialNumber;
        private int nNumberOfApps;
        /// <summary>
        /// The only field given a value by its initializer; neither constructor touches it, so it
        /// starts as "None" either way.
        /// </summary>
        private string supportType = "None";

        private bool bUseSnmpV3;
        private string sSnmpV3Username;
        private string sSnmpV3Password;
        private string sSnmpV3PrivacyPassword;
        private string sHash;
        private string sEncryption;
        private bool bAuthentication;
        private bool bPrivacy;

        private bool bSSL;

        private string sUserAccountUsername;
        private string sUserAccountPassword;

        /// <summary>
        /// Both constructors start retries at 0 and timeout at 3.
        /// </summary>
        private int nSnmpRetries;
        private int nSnmpTimeout;

        private DeviceInfoData.EStatus eStatus;

        /// <summary>
        /// Both constructors default these to "public", unlike the other strings, which start as
        /// "".
        /// </summary>
        private string sReadCommunity;
        private string sWriteCommunity;

        /// <summary>
        /// Every string field except supportType starts as "" rather than null, so callers can read
        /// any string property of a new object without a null check.
        /// </summary>
        public DeviceInfoData()
        {
            this.sIpAddress = "";
            this.sModelName = "";
            this.sBaseModelName = "";
            this.sHostname = "";
            this.sPhysicalAddress = "";
            this.sSerialNumber = "";
            this.nNumberOfApps = 0;
            this.bUseSnmpV3 = false;
            this.sSnmpV3Username = "";
            this.sSnmpV3Password = "";
            this.sSnmpV3PrivacyPassword = "";
            this.sHash = "";
            this.sEncryption = "";
            bAuthentication = false;
            bPrivacy = false;
            this.sUserAccountUsername = "";
            this.sUserAccountPassword = "";
            this.nSnmpRetries = 0;
            this.nSnmpTimeout = 3;
            this.sReadCommunity = "public";
            this.sWriteCommunity = "public";
            this.bUseLocalSettings = false;
            this.bSSL = false;
        }


        /// <summary>
        /// Assigns the same defaults as the parameterless constructor first, then overwrites IP,
        /// model, base model, hostname, serial and app count; PhysicalAddress keeps "". A null
        /// argument is stored as null, replacing the "" default.
        /// </summary>
        public DeviceInfoData(string _sIpAddress, string _sModelName, string _sBaseModelName, string _sHostname, string _sSerialNumber, int _nNumberOfApps)
        {
            this.sIpAddress = "";
            this.sModelName = "";
            this.sBaseModelName = "";
            this.sHostname = "";
            this.sPhysicalAddress = "";
            this.sSerialNumber = "";
            this.nNumberOfApps = 0;
            this.bUseSnmpV3 = false;
            this.sSnmpV3Username = "";
            this.sSnmpV3Password = "";
            this.sSnmpV3PrivacyPassword = "";
            this.sHash = "";
            this.sEncryption = "";
            bAuthentication = false;
            bPrivacy = false;
            this.sUserAccountUsername = "";
            this.sUserAccountPassword = "";
            this.nSnmpRetries = 0;
            this.nSnmpTimeout = 3;
            this.sReadCommunity = "public";
            this.sWriteCommunity = "public";
            this.sIpAddress = _sIpAddress;
            this.sModelName = _sModelName;
            this.sBaseModelName = _sBaseModelName;
            this.sHostname = _sHostname;
            this.sSerialNumber = _sSerialNumber;
            this.nNumberOfApps = _nNumberOfApps;
            this.bUseLocalSettings = false;
            this.bSSL = false;
        }

        /// <summary>
        /// MemberwiseClone copies all fields at once, so a field added later is copied with no
        /// change here.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        //---------------------------------------------------------
        //  properties
        //---------------------------------------------------------
        public bool UseLocalSettings
        {
            // Both constructors start this at false.
            get { return this.bUseLocalSettings; }
            set { this.bUseLocalSettings = value; }
        }

        /// <summary>
        /// Holds whatever string is assigned; no address format is checked.
        /// </summary>
        public string IPAddress
        {
            get { return this.sIpAddress; }
            set { this.sIpAddress = value; }
        }

        public string ModelName
        {
            get { return this.sModelName; }
            set { this.sModelName = value; }
        }

        public string BaseModelName
        {
            get { return this.sBaseModelName; }
            set { this.sBaseModelName = value; }
        }

        public string Hostname
        {
            get { return this.sHostname; }
            set { this.sHostname = value; }
        }

        public string SerialNumber
        {
            get { return this.sSerialNumber; }
            set { this.sSerialNumber = value; }
        }
        /// <summary>
        /// Obtain or Set Mac address
        /// </summary>
        public string PhysicalAddress
        {
            get { return this.sPhysicalAddress; }
            set { this.sPhysicalAddress = value; }
        }

        public int NumberOfApps
        {
            get { return this.nNumberOfApps; }
            set { this.nNumberOfApps = value; }
        }

        /// <summary>
        /// Returns "None" until set.
        /// </summary>
        public string SupportType
        {
            get { return this.supportType; }
            set { this.supportType = value; }
        }

        /// <summary>
        /// eReady until assigned, as no constructor sets it.
        /// </summary>
        public DeviceInfoData.EStatus Status
        {
            get { return this.eStatus; }
            set { this.eStatus = value; }
        }
        /// <summary>
        /// Both constructors start this at false; the V3 properties below keep their values whether
        /// or not it is true.
        /// </summary>
        public bool UseSnmpV3
        {
            get { return this.bUseSnmpV3; }
            set { this.bUseSnmpV3 = value; }
        }

        public string V3Username
        {
            get { return this.sSnmpV3Username; }
            set { this.sSnmpV3Username = value; }
        }

        /// <summary>
        /// Stored and returned as plain text, and carried into every Clone.
        /// </summary>
        public string V3Password
        {
            get { return this.sSnmpV3Password; }
            set { this.sSnmpV3Password = value; }
        }

        public string V3PrivacyPassword
        {
            get { return this.sSnmpV3PrivacyPassword; }
            set { this.sSnmpV3PrivacyPassword = value; }
        }

        /// <summary>
        /// Free text with no check against a list of allowed values; starts as "".
        /// </summary>
        public string V3Hash
        {
            get { return this.sHash; }
            set { this.sHash = value; }
        }

        public string V3Encryption
        {
            get { return this.sEncryption; }
            set { this.sEncryption = value; }
        }

        /// <summary>
        /// Both constructors start this and V3Privacy at false; the class does not tie either to
        /// the passwords being non-empty.
        /// </summary>
        public bool V3Authentication
        {
            get { return this.bAuthentication; }
            set { this.bAuthentication = value; }
        }

        public bool V3Privacy
        {
            get { return this.bPrivacy; }
            set { this.bPrivacy = value; }
        }

        public string UserAccountUsername
        {
            get { return this.sUserAccountUsername; }
            set { this.sUserAccountUsername = value; }
        }

        /// <summary>
        /// Stored as plain text like the V3 passwords, and copied by Clone.
        /// </summary>
        public string UserAccountPassword
        {
            get { return this.sUserAccountPassword; }
            set { this.sUserAccountPassword = value; }
        }

        public int SnmpRetries
        {
            get { return this.nSnmpRetries; }
            set { this.nSnmpRetries = value; }
        }

        /// <summary>
        /// Starts at 3; any int, including zero or negative, is accepted.
        /// </summary>
        public int SnmpTimeout
        {
            get { return this.nSnmpTimeout; }
            set { this.nSnmpTimeout = value; }
        }

        public string ReadCommunity
        {
            get { return this.sReadCommunity; }
            set { this.sReadCommunity = value; }
        }

        public string WriteCommunity
        {
            get { return this.sWriteCommunity; }
            set { this.sWriteCommunity = value; }
        }

        /// <summary>
        /// Both constructors start this at false.
        /// </summary>
        public bool SSL
        {
            get {return this.bSSL;}
            set {this.bSSL = value;}
        }


    }  // end of class DeviceInfoData
}
