/*
 * Fixed result codes for putting workflows on one target device. Zero is success, and each
 * negative value stands for one kind of failure, from too many workflows to an expired password.
 */
namespace SELLELOR.Applications.FrontPanelTemplate
{
    /// <summary>The result of putting workflows on one target device.</summary>
    public static class ErrorCode
    {
        public const int eSuccess = 0;
        public const int eExceedWorkflow = -1;
        public const int eDatasendError = -2;
        public const int eNotInstalled = -3;
        public const int eAuthError = -4;
        public const int eOtherError = -5;
        public const int eNotSupported = -6;
        public const int ePasswordLockError = -7;
        public const int ePasswordPolicyError = -8;
        public const int ePasswordExpiredError = -9;
    }
}
