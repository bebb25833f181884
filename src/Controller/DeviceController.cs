/*
 * Reads identity, application and status data from a networked device over SNMP through an
 * adaptor. Each public method builds its request target the same way: from a target given at
 * construction, or else fresh from the stored parameters on every call. It then sends one or more
 * GET or GET-NEXT requests through the adaptor and turns the reply into a string, number or flag.
 * Inside the try blocks no failure reaches the caller: a null reply, an unsuccessful status or an
 * exception yields an empty string, zero, false or null instead.
 */
using System;
using System.Linq;
using System.Text;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Adaptors.Interfaces;
using Fenvevo.Core.Adaptors;

namespace SELLELOR.Applications.MainDialog.Controller
{
    class DeviceController
    {
        #region Constructor Functions

        /// <summary>
        /// Every request uses this target as is, so parameters are not needed and stay null.
        /// </summary>
        public DeviceController(ISnmpAdaptor adapter, SnmpTarget target)
        {
            snmpAdaptor = adapter;
            parameters = null;
            _target = target;
        }

        /// <summary>
        /// Without a target, each request builds a new SnmpTarget from these parameters, so the
        /// target reflects the parameter object as it is at each call.
        /// </summary>
        public DeviceController(ISnmpAdaptor adapter, SnmpParams parameters)
        {
            snmpAdaptor = adapter;
            this.parameters = parameters;
            _target = null;
        }

        public DeviceController(SnmpParams parameters)
        {
            // Takes the adaptor from the shared AdaptorFactory instance instead of from the
            // caller.
            snmpAdaptor = AdaptorFactory.Instance.GetSnmpAdaptor();
            this.parameters = parameters;
            _target = null;
        }

        #endregion



        #region Member Functions

        public string SnmpGetGeneralReset()
        {
            string retstr = "";
            // The target is built before the try block, so a construction with neither a target
            // nor parameters raises an exception to the caller instead of returning "".
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                // A null reply or a failed status leaves the empty string; otherwise the first
                // value of the reply is returned as text.
                SnmpData resData = snmpAdaptor.SendGet(currentTarget, OID_GENERAL_RESET);
                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        retstr = resData.ToValue(0).ToString();
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }
            return retstr;
        }


        public string SnmpGetIfPhysAddr()
        {
            string retstr = "";
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                SnmpData resData = null;
                String strTempOid = null;
                SnmpValue tempValue = null;

                // Queries rows 1 to 5, i.e. OID_IF_PHYS_ADDR_NEXT + ".1" up to ".5", and stops at
                // the first successful reply whose octet string is not empty. If no row qualifies,
                // the row 5 reply is the one formatted below.
                for (int i = 0; i < 5; i++)
                {
                    strTempOid = OID_IF_PHYS_ADDR_NEXT + "." + (i + 1);

                    resData = snmpAdaptor.SendGet(currentTarget, strTempOid);
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        tempValue = resData.ToValue(0);
                        if (tempValue.Octet.Length != 0)
                        {
                            break;
                        }
                    }
                }


                // A row 5 reply that succeeded with no octets gives "", and one that failed also
                // gives "".
                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        SnmpValue resultValue = resData.ToValue(0);
                        string convertHex = "";
                        int convertLength;

                        StringBuilder sb = new StringBuilder();

                        // Each octet becomes two upper-case hex digits with no separator, so
                        // octets 0x0A, 0x1B and 0x2C give "0A1B2C". A one-digit form gets a
                        // leading zero (10 → "A" → "0A"), and a form longer than two digits keeps
                        // only its last two.
                        for (int i = 0; i < resultValue.Octet.Length; i++)
                        {
                            convertHex = Convert.ToString(resultValue.Octet[i], 16).ToUpper();
                            convertLength = convertHex.Length;

                            if (2 < convertLength)
                            {
                                sb.Append(convertHex.Substring(convertLength - 2, (convertLength - (convertLength - 2))));

                            }
                            else if (convertLength == 2)
                            {
                                sb.Append(convertHex);
                            }
                            else if (convertLength == 1)
                            {
                                sb.Append("0");
                                sb.Append(convertHex);
                            }
                            else
                            {

                            }
                        }
                        retstr = sb.ToString();
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }
            return retstr;
        }

        /// <summary>
        /// Returns the first reply value as text, or "" when the reply is null, unsuccessful or the
        /// call throws.
        /// </summary>
        public string SnmpGetModelname()
        {
            string retstr = "";
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                SnmpData resData = snmpAdaptor.SendGet(currentTarget, OID_MODEL_NAME);

                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        retstr = resData.ToValue(0).ToString();
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }
            return retstr;
        }

        /// <summary>
        /// Same pattern as SnmpGetModelname, but reads OID_BASE_MODEL_NAME.
        /// </summary>
        public string SnmpGetBaseModelname()
        {
            string retstr = "";
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                SnmpData resData = snmpAdaptor.SendGet(currentTarget, OID_BASE_MODEL_NAME);

                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        retstr = resData.ToValue(0).ToString();
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }
            return retstr;
        }

        public string SnmpGetHostname()
        {
            string retstr = "";
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                SnmpData resData = snmpAdaptor.SendGet(currentTarget, OID_KM_HOSTNAME);
                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        retstr = resData.ToValue(0).ToString();
                    }
                }

                // Falls back to OID_IB_HOSTNAME when the first query gave nothing: a null or
                // failed reply, or a value whose text is empty. An exception in the first query
                // skips the fallback and returns "".
                if (retstr == "")
                {
                    resData = snmpAdaptor.SendGet(currentTarget, OID_IB_HOSTNAME);
                    if (resData != null)
                    {
                        if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                        {
                            retstr = resData.ToValue(0).ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }

            return retstr;
        }

        public string SnmpGetSerialNumber()
        {
            string retstr = "";
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                SnmpData resData = snmpAdaptor.SendGet(currentTarget, OID_KCPRT_SERIAL_NUMBER);
                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        retstr = resData.ToValue(0).ToString();
                    }
                }

                // Same fallback as for the host name: OID_GENERAL_SERIAL_NUMBER is queried only
                // when OID_KCPRT_SERIAL_NUMBER produced an empty string.
                if (retstr == "")
                {
                    resData = snmpAdaptor.SendGet(currentTarget, OID_GENERAL_SERIAL_NUMBER);
                    if (resData != null)
                    {
                        if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                        {
                            retstr = resData.ToValue(0).ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                retstr = "";
            }
            return retstr;
        }

        public int SnmpGetApplicationCount()
        {
            int retint = 0;
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                // Counts consecutive application rows from 1 and stops at the first null or failed
                // reply; at most rows 1 to MAX_APP - 1, i.e. 99 rows, are tried. Example: rows 1,
                // 2 and 3 answer and row 4 fails, giving 3 even if row 5 would answer.
                for (int index = 1; index < MAX_APP; index++)
                {
                    String strGetOid = String.Format(OID_KM_APP_ID, index);
                    SnmpData resData = snmpAdaptor.SendGet(currentTarget, strGetOid);
                    if (resData != null)
                    {
                        if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                        {
                            retint++;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            // After an exception, the count reached before it is returned.
            return retint;
        }

        /// <summary>
        /// Walks the application rows from 1, comparing the ID and then the version at the same
        /// row, both trimmed and case-insensitive, and returns true only when one row matches both.
        /// The walk stops with false at the first null or failed ID reply, after row MAX_APP - 1,
        /// or on any exception, including one from a null argument.
        /// </summary>
        public bool SnmpVerifyApplication(string sAppID, string sAppVersion)
        {
            bool bIsInstalled = false;
            bool bIsAppID = false;
            bool bIsAppVersion = false;
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                int index = 1;
                while (index < MAX_APP)
                {
                    String strGetOid = String.Format(OID_KM_APP_ID, index);
                    SnmpData resData = snmpAdaptor.SendGet(currentTarget, strGetOid);
                    if (resData != null)
                    {
                        if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                        {
                            string sResultString = resData.ToValue(0).ToString();
                            // Example: sAppID " abc " matches a device value "ABC". A mismatch
                            // moves straight to the next row without asking for the version.
                            if (sResultString.Trim().ToLower() == sAppID.Trim().ToLower())
                            {
                                bIsAppID = true;
                            }
                            else
                            {
                                index++;
                                continue;
                            }
                        }
                        else
                        {
                            break;
                        }

                        // The version is read at the same row index as the matched ID. A null or
                        // failed version reply does not end the walk, and the search goes on to
                        // later rows.
                        strGetOid = String.Format(OID_KM_APP_VERSION, index);
                        resData = snmpAdaptor.SendGet(currentTarget, strGetOid);
                        if (resData != null)
                        {
                            if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                            {
                                string sResultString = resData.ToValue(0).ToString();
                                if (sResultString.Trim().ToLower() == sAppVersion.Trim().ToLower())
                                {
                                    bIsAppVersion = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        break;
                    }

                    // bIsAppID stays true once any row has matched. bIsAppVersion, though, can
                    // only become true right after an ID match at the same row, so both together
                    // mean one row matched both.
                    bIsInstalled = bIsAppID && bIsAppVersion;
                    if (bIsInstalled)
                        break;

                    index++;
                }
            }
            catch (Exception)
            {
            }

            return bIsInstalled;
        }

        public string SnmpGetStatus()
        {
            string strStatus = null;
            int nPrinterDetectedErrorState = -1;
            sbyte nPrinterStatus = -1;
            SnmpTarget currentTarget = _target ?? new SnmpTarget(parameters.ToHashtable());

            try
            {
                // A null reply leaves the error state at -1, while a failed status ends the method
                // with null before the printer status is asked for.
                SnmpData resData = snmpAdaptor.SendGetNext(currentTarget, OID_DETECTED_ERROR_STATE);
                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        SnmpValue resValue = resData.ToValue(0);
                        if (resValue.Octet.Length != 0)
                        {
                            // Only the first octet is used; its top bit (low paper) is kept.
                            nPrinterDetectedErrorState = resValue.Octet[0];
                        }
                    }
                    else
                    {
                        return null;
                    }
                }

                // A null reply leaves nPrinterStatus at -1; a failed status returns null.
                resData = snmpAdaptor.SendGetNext(currentTarget, OID_PRINTER_STATUS);

                if (resData != null)
                {
                    if (resData.OpStatus == SnmpWrapper.OperationStatus.Success)
                    {
                        SnmpValue resValue = resData.ToValue(0);
                        if (resValue != null)
                        {
                            // If the conversion to sbyte throws, for example for a number outside
                            // -128 to 127, the catch makes the result null.
                            nPrinterStatus = System.Convert.ToSByte(resValue.Num);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }

                strStatus = GetStatusString(nPrinterDetectedErrorState, nPrinterStatus);

            }
            catch (Exception)
            {
                strStatus = null;
            }

            return strStatus;
        }

        #endregion


        #region Private Functions

        /// <summary>
        /// The error-state tests run in a fixed order that sets their priority. A state with both
        /// the PAPER and TONERLOW bits set gives STATUS_PAPER_JAM, because the PAPER test comes
        /// first. A positive state with none of the tested bits set gives STATUS_UNKNOWN.
        /// </summary>
        private static string GetStatusString(int detectedErrorState, sbyte printerStatus)
        {
            string ret;

            // Only values 1 to 255 reach the bit tests. The -1 default and 0 go to the printer
            // status branch.
            if (detectedErrorState > 0)
            {
                if ((detectedErrorState & (int)DETECTED_ERROR.PAPER) > 0)
                {
                    ret = STATUS_PAPER_JAM;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.COVER) > 0)
                {
                    ret = STATUS_COVER_OPEN;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.TONER) > 0)
                {
                    ret = STATUS_ADD_TONER;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.PAPEREMPTY) > 0)
                {
                    ret = STATUS_ADD_PAPER;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.ERROR) > 0)
                {
                    ret = STATUS_NEEDS_ATTENTION;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.TONERLOW) > 0)
                {
                    ret = STATUS_LOW_TONER;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.PAPERLOW) > 0)
                {
                    ret = STATUS_LOW_PAPER;
                }
                else if ((detectedErrorState & (int)DETECTED_ERROR.OFFLINE) > 0)
                {
                    ret = STATUS_OFFLINE;
                }
                else
                {
                    ret = STATUS_UNKNOWN;
                }
            }
            else
            {
                // With no error bits reported, only PRINTING is told apart, and every other
                // printer status becomes STATUS_READY.
                if (printerStatus == (int)PRINTER_STATUS.PRINTING)
                {
                    ret = STATUS_PRINTING;
                }
                else
                {
                    ret = STATUS_READY;
                }
            }

            return ret;
        }

        #endregion


        #region Device Detection OID (OID for sending SNMP packet to detect device)

        /// <summary>
        /// OIDs queried by the methods above. Those ending in "{0}" are String.Format templates
        /// whose placeholder takes the application row index, so OID_KM_APP_ID with index 3 ends in
        /// ".2.3".
        /// </summary>
        private const string OID_PRINTER_STATUS = ".1.3.6.1.2.1.25.3.5.1.1";
        private const string OID_DETECTED_ERROR_STATE = ".1.3.6.1.2.1.25.3.5.1.2";
        private const string OID_MODEL_NAME = ".1.3.6.1.4.1.1347.43.5.1.1.1.1";
        private const string OID_BASE_MODEL_NAME = ".1.3.6.1.4.1.1347.43.5.1.1.36.1";
        private const string OID_KM_HOSTNAME = ".1.3.6.1.4.1.1347.40.10.1.1.5.1";
        private const string OID_IB_HOSTNAME = ".1.3.6.1.4.1.1536.1.3.5.4.2.0";
        private const string OID_KCPRT_SERIAL_NUMBER = "1.3.6.1.4.1.1347.43.5.1.1.28.1";
        private const string OID_GENERAL_SERIAL_NUMBER = "1.3.6.1.2.1.43.5.1.1.17.1";
        private const string OID_KM_APP_ID = ".1.3.6.1.4.1.1347.42.5.6.1.2.{0}";
        private const string OID_KM_APP_NAME = ".1.3.6.1.4.1.1347.42.5.6.1.3.{0}";
        private const string OID_KM_APP_VERSION = ".1.3.6.1.4.1.1347.42.5.6.1.4.{0}";
        private const string OID_KM_APP_STATE = ".1.3.6.1.4.1.1347.42.5.6.1.5.{0}";
        private const string OID_IF_PHYS_ADDR = ".1.3.6.1.2.1.2.2.1.6.1";
        private const string OID_IF_PHYS_ADDR_NEXT = ".1.3.6.1.2.1.2.2.1.6";
        private const string OID_GENERAL_RESET = ".1.3.6.1.2.1.43.5.1.1.3.1";
        /// <summary>
        /// Exclusive upper bound of the application row index, so rows 1 to 99 are probed.
        /// </summary>
        private const int MAX_APP = 100;

        #endregion



        #region Device Status Code

        /// <summary>
        /// Texts returned by SnmpGetStatus; being internal, they let other code in the assembly
        /// compare a result against them.
        /// </summary>
        internal const string STATUS_PAPER_JAM = "Paper Jam";
        internal const string STATUS_COVER_OPEN = "Cover Open";
        internal const string STATUS_ADD_TONER = "Add Toner";
        internal const string STATUS_ADD_PAPER = "Add Paper";
        internal const string STATUS_OFFLINE = "Offline";
        internal const string STATUS_NEEDS_ATTENTION = "Needs Attention";
        internal const string STATUS_LOW_TONER = "Low Toner";
        internal const string STATUS_LOW_PAPER = "Low Paper";
        internal const string STATUS_UNKNOWN = "Unknown";
        internal const string STATUS_READY = "Ready";
        internal const string STATUS_PRINTING = "Printing";

        #endregion

        #region Variable
        /// <summary>
        /// Set once by a constructor and used for every request.
        /// </summary>
        private ISnmpAdaptor snmpAdaptor;
        private SnmpParams parameters;
        /// <summary>
        /// When non-null, every request uses it as is; otherwise each call builds a target from
        /// parameters.
        /// </summary>
        private SnmpTarget _target;
        #endregion
    }
}
