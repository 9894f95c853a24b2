/*
 * Gets a base-32 checksum character for a string by passing the string and its length to the
 * native Base32CheckSum routine.
 */
using System.Runtime.InteropServices;
using MELMELIA.Common;

namespace MELMELIA.Crypto
{
    public static class Base32Utils
    {
        [return: MarshalAs(UnmanagedType.U2)]
        public static unsafe char Checksum(string text)
        {
            return (char)Module1.Base32CheckSum(InteropUtils.ConvertManagedString(text), (ulong)text.Length);
        }
    
    }
}
