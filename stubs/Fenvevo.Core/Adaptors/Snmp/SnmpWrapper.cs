// Stand-in for the Fenvevo.Core framework's SNMP constants.
namespace Fenvevo.Core.Adaptors.Snmp
{
    public class SnmpWrapper
    {
        /// <summary>SNMPv3 security level; each caller's spelling names the same three levels.</summary>
        public enum SecLevel
        {
            NOAUTHNOPRIV = 1,
            AUTHNOPRIV = 2,
            AUTHPRIV = 3,
            NOAUTH = NOAUTHNOPRIV,
            NOAUTH_NOPRIV = NOAUTHNOPRIV,
            AUTH_NOPRIV = AUTHNOPRIV,
            AUTH_PRIV = AUTHPRIV,
            V3NOAUTHNOPRIV = NOAUTHNOPRIV,
            V3AUTHNOPRIV = AUTHNOPRIV,
            V3AUTHPRIV = AUTHPRIV
        }

        public enum OperationStatus
        {
            Success,
            Failure,
            Timeout
        }

        /// <summary>PDU error-status; TIMEOUT when no response came.</summary>
        public enum SnmpError
        {
            TIMEOUT = -1,
            NOERROR = 0
        }

        /// <summary>Value types, numbered as their BER tags.</summary>
        public enum ValueType
        {
            INTEGER = 0x02,
            STRING = 0x04,
            NULL = 0x05,
            OID = 0x06
        }
    }

    /// <summary>Bits of the first octet of hrPrinterDetectedErrorState (RFC 2790).</summary>
    public enum DETECTED_ERROR
    {
        PAPERLOW = 0x80,
        PAPEREMPTY = 0x40,
        TONERLOW = 0x20,
        TONER = 0x10,
        COVER = 0x08,
        PAPER = 0x04,
        OFFLINE = 0x02,
        ERROR = 0x01
    }

    /// <summary>Values of hrPrinterStatus (RFC 2790).</summary>
    public enum PRINTER_STATUS
    {
        PRINTING = 4
    }
}
