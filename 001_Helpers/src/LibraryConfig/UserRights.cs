using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace LibraryConfig
{
    /// <summary>
    /// Grants user rights to accounts through the local security authority (advapi32).
    /// </summary>
    internal static class UserRights
    {
        private const int POLICY_CREATE_ACCOUNT = 0x10;
        private const int POLICY_LOOKUP_NAMES = 0x800;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public string Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public int Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "LookupAccountNameW")]
        private static extern bool LookupAccountName(string systemName, string accountName, byte[] sid, ref int sidSize, StringBuilder domainName, ref int domainSize, out int use);

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES attributes, int access, out IntPtr policy);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policy, byte[] sid, LSA_UNICODE_STRING[] rights, int count);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policy);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        /// <summary>
        /// Grant a user right (such as SeNetworkLogonRight) to an account.
        /// </summary>
        /// <returns>0, else the Win32 error code.</returns>
        internal static int SetRight(string account, string right)
        {
            int sidsize = 0, domainsize = 0, use;
            var domain = new StringBuilder();
            LookupAccountName(null, account, null, ref sidsize, domain, ref domainsize, out use);
            var sid = new byte[sidsize];
            domain.Capacity = Math.Max(domainsize, 1);
            if (sidsize == 0 || !LookupAccountName(null, account, sid, ref sidsize, domain, ref domainsize, out use))
                return Marshal.GetLastWin32Error();

            var attributes = new LSA_OBJECT_ATTRIBUTES();
            IntPtr policy;
            uint status = LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy);
            if (status == 0)
            {
                var rights = new[] { new LSA_UNICODE_STRING { Buffer = right, Length = (ushort)(right.Length * 2), MaximumLength = (ushort)((right.Length + 1) * 2) } };
                status = LsaAddAccountRights(policy, sid, rights, 1);
                LsaClose(policy);
            }
            return LsaNtStatusToWinError(status);
        }
    }
}
