/*
 * Tests whether a device accepts the configured user login over SNMP. Settings come from the
 * device's own record, or from the shared WorkspaceSettingsLoader singleton when UseLocalSettings
 * is false, through two matching builder methods. IsAuthenticated borrows the "Snmp" adaptor from
 * AdaptorFactory and checks that the device answers a status query. It then unlocks security with
 * the user account, reads the lock state back and locks again only if the device had been locked
 * before. The adaptor goes back to the factory at the end.
 */
using System;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Adaptors;
using SELLELOR.Applications.MainDialog.Controller;
using SELLELOR.Applications.MainDialog.Application.model;

namespace SELLELOR.Applications.MainDialog
{
    public class CheckDeviceAuthentication
	{
		public enum EStatus
		{
			SUCCESS = 0,
			NOT_CONNECTED,
			AUTHENTICATION_FAILED
		}

        /// <summary>
        /// Shared settings read by the global branch of every method here.
        /// </summary>
        private WorkspaceSettingsLoader wsl = WorkspaceSettingsLoader.Instance;

        public CheckDeviceAuthentication()
		{
		}

        /// <summary>
        /// Builds the same parameters IsAuthenticated uses, without contacting the device.
        /// </summary>
        public SnmpParams GetSnmpParameters(DeviceInfoData did)
        {
            SnmpParams snmp = null;

            if (did.UseLocalSettings)
            {
                snmp = GetLocalSNMPParams(did);
            }
            else
            {
                snmp = GetGlobalSNMPParams(did.IPAddress);
            }

            return snmp;
        }
        public EStatus IsAuthenticated(DeviceInfoData did)
		{
            AdaptorFactory factory = AdaptorFactory.Instance;
			SnmpAdaptor snmpAdp = (SnmpAdaptor)factory.GetAdaptor("Snmp");

			EStatus status = EStatus.SUCCESS;
			// Set in both branches below; it picks exactly one of the two probe blocks, since
			// nothing changes it in between.
			bool v1snmp;

			var snmp = default(SnmpParams);
            string username = "";
            string password = "";

            if (did.UseLocalSettings)
            {
                snmp = GetLocalSNMPParams(did);
                v1snmp = !did.UseSnmpV3;
                username = did.UserAccountUsername;
                password = did.UserAccountPassword;
            }
            else
            {
                snmp = GetGlobalSNMPParams(did.IPAddress);
                v1snmp = !wsl.UseSnmpV3;
                username = wsl.UserAccountUsername;
                password = wsl.UserAccountPassword;
            }

			// SNMPv3 path: the controller is given the borrowed adaptor.
			if(!v1snmp)
			{
				DeviceController device = new DeviceController(snmpAdp, snmp);

				// Check if the specified IPaddress exists in the network.
				string sStatus = device.SnmpGetStatus();
				// A null status is reported as AUTHENTICATION_FAILED and no login is tried.
				if (sStatus == null)
				{
					status = EStatus.AUTHENTICATION_FAILED;
				}
				else
				{
					// Login calls target the device built from the same parameters as the status
					// query.
					SnmpTarget deviceTarget = new SnmpTarget(snmp.ToHashtable());

					CheckDeviceLogin deviceLogin = new CheckDeviceLogin(snmpAdp);
					// Reading the lock state before unlocking leaves the device as it was found:
					// locked before and unlocked after means it is locked again, while a device
					// already unlocked stays unlocked.
					bool beforeUnlock = deviceLogin.IsSecurityUnlocked(deviceTarget);
					deviceLogin.UnLockSecurity(deviceTarget, username, password);
					bool afterUnlock = deviceLogin.IsSecurityUnlocked(deviceTarget);
					// Only lock security if previously it was locked
					if (!beforeUnlock & afterUnlock)
					{
						deviceLogin.LockSecurity(deviceTarget);
					}

					// Failure is judged only by the state read back, not by any result from
					// UnLockSecurity.
					if (!afterUnlock)
					{
						status = EStatus.AUTHENTICATION_FAILED;
					}
				}
			}

			// Community path: the controller is built from the parameters alone, and a status of
			// "Offline" fails as well as null.
			if(v1snmp)
			{
                bool deviceStatus = true;

                SnmpTarget deviceTarget = new SnmpTarget(snmp.ToHashtable());
				DeviceController device = new DeviceController(snmp);

				// Check if the specified IPaddress exists in the network.
				string sStatus = device.SnmpGetStatus();
				if (sStatus == null || sStatus.Equals("Offline"))
				{
                    deviceStatus = false;
				}

                if (deviceStatus)
                {
                    CheckDeviceLogin deviceLogin = new CheckDeviceLogin(snmpAdp);
                    bool beforeUnlock = deviceLogin.IsSecurityUnlocked(deviceTarget);
                    deviceLogin.UnLockSecurity(deviceTarget, username, password);
                    bool afterUnlock = deviceLogin.IsSecurityUnlocked(deviceTarget);
                    if (!beforeUnlock & afterUnlock)
                    {
                        deviceLogin.LockSecurity(deviceTarget);
                    }

                    if (!afterUnlock)
                    {
                        status = EStatus.AUTHENTICATION_FAILED;
                    }
                }
                else
                {
                    status = EStatus.AUTHENTICATION_FAILED;
                }
			}


			// Reached on every path without an exception, so the borrowed adaptor is returned to
			// the factory.
			factory.FreeAdaptor(snmpAdp);
			
			return status;
		}

        /// <summary>
        /// Maps the device record's SNMP fields onto a new SnmpParams for its IP address.
        /// </summary>
        private SnmpParams GetLocalSNMPParams(DeviceInfoData data)
        {
            SnmpParams snmp = new SnmpParams(data.IPAddress);

            bool v3snmp = false;
            if (data.UseSnmpV3)
            {
                v3snmp = true;
            }

            if (v3snmp)
            {
                snmp.Protocol = SnmpParams.ProtocolVersion.V3;
                // Level starts at NOAUTH; privacy without authentication stays NOAUTH,
                // authentication alone gives AUTHNOPRIV, both give PRIV.
                snmp.Level = SnmpParams.SecLevel.NOAUTH;

                if (data.V3Authentication && !data.V3Privacy)
                    snmp.Level = SnmpParams.SecLevel.AUTHNOPRIV;

                if (data.V3Authentication && data.V3Privacy)
                    snmp.Level = SnmpParams.SecLevel.PRIV;

                // Any other encryption string leaves Encryption at the SnmpParams default; the
                // comparisons are case-sensitive.
                if (data.V3Encryption == "DES")
                    snmp.Encryption = SnmpParams.PrivProtocol.Des;

                if (data.V3Encryption == "AES")
                    snmp.Encryption = SnmpParams.PrivProtocol.Aes;

                // Hash names must match exactly, e.g. "SHA-256"; "SHA256" or an unknown value
                // leaves Hash unchanged.
                switch (data.V3Hash)
                {
                    case "MD5":
                        snmp.Hash = SnmpParams.AuthProtocol.MD5;
                        break;

                    case "SHA-1":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_1;
                        break;

                    case "SHA-224":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_224;
                        break;

                    case "SHA-256":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_256;
                        break;

                    case "SHA-384":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_384;
                        break;

                    case "SHA-512":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_512;
                        break;

                    default:
                        break;
                }

                snmp.User = data.V3Username;
                snmp.Password = data.V3Password;
                snmp.PrivacyPassword = data.V3PrivacyPassword;
            }
            else
            {
                // Community strings are set only when v3 is off, and v3 credentials only when it
                // is on.
                snmp.ReadCommunity = data.ReadCommunity;
                snmp.WriteCommunity = data.WriteCommunity;
            }
            snmp.Port = 161;
            snmp.Retry = data.SnmpRetries;
            // The timeout setting is multiplied by 1000, e.g. 5 becomes 5000; port and receive
            // buffer size are fixed for both versions.
            snmp.Timeout = (data.SnmpTimeout * 1000);
            snmp.ReceiveBufferSize = 65535;

            return snmp;
        }

        /// <summary>
        /// Mirrors GetLocalSNMPParams but reads the workspace settings. Keep the two in step.
        /// </summary>
        private SnmpParams GetGlobalSNMPParams(string sIpAddress)
        {
            // Workspace settings are read from wsl on each call, so changes take effect on the
            // next check.
            SnmpParams snmp = new SnmpParams(sIpAddress);

            bool v3snmp = false;
            if (wsl.UseSnmpV3)
            {
                v3snmp = true;
            }

            if (v3snmp)
            {
                snmp.Protocol = SnmpParams.ProtocolVersion.V3;
                snmp.Level = SnmpParams.SecLevel.NOAUTH;

                if (wsl.V3Authentication && !wsl.V3Privacy)
                    snmp.Level = SnmpParams.SecLevel.AUTHNOPRIV;

                if (wsl.V3Authentication && wsl.V3Privacy)
                    snmp.Level = SnmpParams.SecLevel.PRIV;

                if (wsl.V3Encryption == "DES")
                    snmp.Encryption = SnmpParams.PrivProtocol.Des;

                if (wsl.V3Encryption == "AES")
                    snmp.Encryption = SnmpParams.PrivProtocol.Aes;

                switch (wsl.V3Hash)
                {
                    case "MD5":
                        snmp.Hash = SnmpParams.AuthProtocol.MD5;
                        break;

                    case "SHA-1":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_1;
                        break;

                    case "SHA-224":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_224;
                        break;

                    case "SHA-256":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_256;
                        break;

                    case "SHA-384":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_384;
                        break;

                    case "SHA-512":
                        snmp.Hash = SnmpParams.AuthProtocol.SHA_512;
                        break;

                    default:
                        break;
                }

                snmp.User = wsl.V3Username;
                snmp.Password = wsl.V3Password;
                snmp.PrivacyPassword = wsl.V3PrivacyPassword;
            }
            else
            {
                snmp.ReadCommunity = wsl.ReadCommunity;
                snmp.WriteCommunity = wsl.WriteCommunity;
            }
            snmp.Port = 161;
            snmp.Retry = wsl.SnmpRetries;
            snmp.Timeout = (wsl.SnmpTimeout * 1000);
            snmp.ReceiveBufferSize = 65535;

            return snmp;
        }
	}
}
