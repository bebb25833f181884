using System;
using System.Collections.Generic;
using System.Text;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Adaptors.Interfaces;

namespace SELLELOR.Applications.MainDialog
{
    /// <summary>
    /// Class to login to a device via SNMP and then logout.
    /// </summary>
    internal class CheckDeviceLogin
    {
        private const byte LOCAL_AUTHENTICATION = 0x01;
        /// <summary>
        /// The lock OID reads back exactly "F" when security is unlocked; any other value,
        /// including an empty one, counts as locked.
        /// </summary>
        private const string SECURITY_UNLOCKED_MASK = "F";
        private const string SECURITY_LOCK_OID = "1.3.6.1.4.1.1347.42.24.1.6.0";
        private const int SECURITY_AUTHENTICATION_OFF_MASK = 0x04;

        private ISnmpAdaptor snmpAdaptor = null;

        public CheckDeviceLogin(ISnmpAdaptor snmpAdaptor)
        {
            this.snmpAdaptor = snmpAdaptor;
        }

        /// <summary>
        /// Checks to see if security (login) is locked
        /// </summary>
        public bool IsSecurityUnlocked(SnmpTarget target)
        {
            bool statusIsUnlock = false;
            // An SNMP error or an empty value gives an empty string here, so a failed read is
            // treated as locked.
            string security = SendGetMessage(target, SECURITY_LOCK_OID);

            if (security.Equals(SECURITY_UNLOCKED_MASK))
                statusIsUnlock = true;

            return statusIsUnlock;
        }

        /// <summary>
        /// Logs in to the device. If device is in locked mode, job ticket control
        /// will not be able to submit the job.
        /// </summary>
        public void UnLockSecurity(SnmpTarget target, string userLogin,
            string userPassword)
        {         
            // Remote authentication is tried first. The local-auth form is sent only if the device
            // still reads as locked, so one call makes one or two SET requests.
            byte[] message = GenerateSecurityMessage(userLogin, userPassword,
                false);

            // Send the message to device to login.
            SendSetMessage(target, SECURITY_LOCK_OID, message);

            // This is just in case you are not able to login using remote authentication
            if (!IsSecurityUnlocked(target))
            {
                message = GenerateSecurityMessage(userLogin, userPassword, true);
                SendSetMessage(target, SECURITY_LOCK_OID, message);
            }
        }

        /// <summary>
        /// Lock the device
        /// </summary>
        public void LockSecurity(SnmpTarget target)
        {
            // Fixed 15-byte payload written to the same OID to relock the device.
            byte[] message = new byte[] {0x46, 0x46, 0x46, 0x46, 0x46, 0x46, 0x46, 0x46,
                0x46, 0x46, 0x46, 0x46, 0x46, 0x46, 0x46};
            
            // Send the message to device to lock.
            SendSetMessage(target, SECURITY_LOCK_OID, message);
        }

        private static byte[] GenerateSecurityMessage(string userLogin,
            string userPassword, bool isLocalAuth)
        {
            byte[] message;

            // Prepare the user login message for sending across network.
            // 1st byte denotes the length of the login string
            // then followed by login string
            // then 1st byte denotes the length of the password string
            // then followed by password string.
            // Lastly, if login is meant for local authentication, 
            // then the last byte will be 0x01

            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
            // A null login or password makes GetBytes throw.
            byte[] userName = utf8.GetBytes(userLogin);
            byte[] password = utf8.GetBytes(userPassword);

            // Each length prefix is one byte, so login and password must each encode to at most
            // 255 UTF-8 bytes. This counts bytes, not characters: "é" takes two.
            byte length_userName = (byte)userName.Length;
            byte length_passWord = (byte)password.Length;

            if (isLocalAuth)
                message = new byte[1+length_userName+1+length_passWord+1];
            else
                message = new byte[1+length_userName+1+length_passWord];

            new byte[] {length_userName}.CopyTo(message, 0);
            userName.CopyTo(message, 1);

            new byte[] {length_passWord}.CopyTo(message,
                1 + length_userName);
            password.CopyTo(message, 1 + length_userName + 1);

            if (isLocalAuth) 
                message[message.Length - 1] = LOCAL_AUTHENTICATION;

            return message;
        }

        /// <summary>
        /// Sends a get message and returns a string
        /// </summary>
        private string SendGetMessage(SnmpTarget target, string oid)
        {
            string stringValue = string.Empty;
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();

            SnmpData data = snmpAdaptor.SendGet(target, oid);
            if (data.ErrorStatus == (int)SnmpWrapper.SnmpError.NOERROR)
            {
                SnmpValue value = data.ToValue(0);
                if (value != null && value.Octet != null)
                    stringValue = utf8.GetString(value.Octet);
            }

            return stringValue;
        }

        /// <summary>
        /// Sends a get message and returns an int
        /// </summary>
        private int SendGetIntMessage(SnmpTarget target, string oid)
        {
            // -1 signals an SNMP error or a missing value.
            int intValue = -1;

            SnmpData data = snmpAdaptor.SendGet(target, oid);
            if (data.ErrorStatus == (int)SnmpWrapper.SnmpError.NOERROR)
            {
                SnmpValue value = data.ToValue(0);

                if (value != null)
                    intValue = (int)value.Num;
            }

            return intValue;
        }

        /// <summary>
        /// Returns true only on NOERROR. The callers above ignore the result and read the lock
        /// state back instead.
        /// </summary>
        private bool SendSetMessage(SnmpTarget target, string oid, byte[] message)
        {
            SnmpValue snmpValue = new SnmpValue();
            // The payload is sent as an octet string value.
            snmpValue.Type = (int)SnmpWrapper.ValueType.STRING;
            snmpValue.SetValue(message);

            SnmpData data = snmpAdaptor.SendSet(target, oid, snmpValue);

            return data.ErrorStatus == (int)SnmpWrapper.SnmpError.NOERROR;
        }

    }
}
