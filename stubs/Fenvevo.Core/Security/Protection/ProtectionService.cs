// Stand-in for the Fenvevo.Core framework's data protection service: protects data at rest for
// the current user through System.Security.Cryptography.ProtectedData.
using System.Security.Cryptography;

namespace Fenvevo.Core.Security.Protection
{
    public class DataProtector
    {
        public byte[] Protect(byte[] data)
        {
            return ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
        }

        public byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
        }
    }

    public class ProtectionService
    {
        private static readonly ProtectionService instance = new ProtectionService();
        private readonly DataProtector dataProtector = new DataProtector();

        public static ProtectionService Instance
        {
            get { return instance; }
        }

        public DataProtector DataProtector
        {
            get { return dataProtector; }
        }
    }
}
