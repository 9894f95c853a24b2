using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
    public struct TokenPrivileges
    {
        public readonly uint PrivilegeCount;
        /// <summary>
        /// Only one entry is marshaled because SizeConst is 1, whatever count was given.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public readonly LuidAndAttributes[] Privileges;

        public TokenPrivileges(uint count)
        {
            PrivilegeCount = count;
            Privileges = new LuidAndAttributes[count];
        }
    }
}
