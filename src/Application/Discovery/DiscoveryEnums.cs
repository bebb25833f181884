using System;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    /// <summary>
    /// The values are stored as numbers, so 0 and 3 must stay fixed; there is no separate v2
    /// member.
    /// </summary>
    public enum SnmpProtocolVersion
    {
        /// <summary>
        /// Indicates SNMP v1 and v2.
        /// </summary>
        SnmpV1V2 = 0,
        /// <summary>
        /// Indicates both SNMP v3 authentication and privacy types.
        /// </summary>
        SnmpV3 = 3
    }

    /// <summary>
    /// Lists SNMP v3 Authentication types.
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Indicates MD5 (Message Digest 5) authentication type.
        /// </summary>
        MD5 = 2,
        /// <summary>
        /// Indicates SHA-1 (Secure Hash Algorithm 1) authentication type.
        /// </summary>
        SHA1 = 3,
        /// <summary>
        /// Indicates SHA-224 (Secure Hash Algorithm 2, 224) authentication type.
        /// </summary>
        SHA224 = 4,
        /// <summary>
        /// Indicates SHA-256 (Secure Hash Algorithm 2, 256) authentication type.
        /// </summary>
        SHA256 = 5,
        /// <summary>
        /// Indicates SHA-384 (Secure Hash Algorithm 2, 384) authentication type.
        /// </summary>
        SHA384 = 6,
        /// <summary>
        /// Indicates SHA-512 (Secure Hash Algorithm 2, 512) authentication type.
        /// </summary>
        SHA512 = 7
    }

    /// <summary>
    /// Lists SNMP v3 Encryption types.
    /// </summary>
    public enum EncryptionType
    {
        /// <summary>
        /// Indicates DES (Data Encryption Standard) encryption type.
        /// </summary>
        DES = 2,
        /// <summary>
        /// Indicates AES (Advanced Encryption Standard) encryption type
        /// </summary>
        AES = 4,
        Des = DES,
        Aes128 = AES,
        AES128 = AES
    }

    /// <summary>
    /// Lists the discovery mode.
    /// </summary>
    public enum LocalNetworkMode
    {
        /// <summary>
        /// Indicates the local network segment of the device. Local network segment of the device means, only the segment where the device is 
        /// connected will get scanned for devices.
        /// </summary>
        LocalSegment = 0,
        /// <summary>
        /// Indicates that the search is for the Link local addresses.
        /// </summary>
        LinkLocal = 1,
        /// <summary>
        /// Indicates both Local Segment and Link Local network.
        /// </summary>
        Both = 2,
        IPv4 = LocalSegment,
        IPv6 = LinkLocal
    }

    /// <summary>
    /// Auto is numbered 3 after the explicit modes; keep existing values when adding modes so
    /// stored settings still map.
    /// </summary>
    public enum DiscoveryMode
    {
        LocalNetwork = 0,
        ByAddress = 1,
        ByRange = 2,
        Auto = 3,
    }

    /// <summary>
    /// Lists the buttons of the wizard.
    /// </summary>
    [Flags]
    public enum WizardButtons
    {
        /// <summary>
        /// Flags values are powers of two so they can be combined; Back | Next is 3, and None means
        /// no button is shown.
        /// </summary>
        None = 0,
        Back = 1,
        Next = 2,
        Finish = 4,
    }

    /// <summary>
    /// Returns int, unlike the setup wizard's delegate of the same name, which returns
    /// SubWizardIndex; the two live in different namespaces, so files using both must qualify the
    /// name.
    /// </summary>
    public delegate int WizardPageEventHandler(object sender, WizardPageEventArgs e);
}
