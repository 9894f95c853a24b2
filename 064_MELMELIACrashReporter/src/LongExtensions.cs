/*
 * Formats a byte count as whole kilobytes below 1 MB and whole megabytes from 1 MB up, always
 * rounding down.
 */
using System;

namespace MELMELIA.CrashReporter
{
    internal static class LongExtensions
    {
        const int m_cutOff = 1048576; // 1 MB
        const int m_oneMb = 1 << 20;

        public static string FormatSize(this long length)
        {
            if(length == 0)
            {
                return "0 KB";
            }

            // For example, 500 bytes divides to 0, which is raised to 1, giving "1 KB"; 3,500,000
            // bytes gives "3 MB".
            long lengthInKb = Math.Max(1, length / 1024);

            if(length < m_oneMb)
            {
                return ((lengthInKb != 0) ? lengthInKb : 1) + " KB";
            }
            else
            {
                long lengthInMb = length / m_oneMb;
                return lengthInMb + " MB";
            }
        }
    }
}
