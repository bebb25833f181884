using System;

namespace SELLELOR.Controller.SoapController.Exceptions
{
    /// <summary>
    /// A request the device refused or did not answer. ResultCode is the device's code (for a
    /// login: INVALID_USERID_ERROR, INVALID_PASSWORD_ERROR, LOCKED_OUT_ERROR,
    /// PASSWORD_POLICY_ERROR, PASSWORD_EXPIRED_ERROR), or COMMUNICATION_ERROR when no SOAP answer
    /// came back.
    /// </summary>
    public class SoapControllerException : Exception
    {
        public const string COMMUNICATION_ERROR = "COMMUNICATION_ERROR";

        public SoapControllerException(string resultCode, string message)
            : base(message)
        {
            ResultCode = resultCode;
        }

        public string ResultCode { get; private set; }
    }
}
