using System;

namespace DXP
{
    public static partial class Utils
    {
        /// <summary>
        /// Case-insensitive ordinal comparison; two nulls are the same text.
        /// </summary>
        public static bool IsSameText(string argValue1, string argValue2)
        {
            return string.Equals(argValue1, argValue2, StringComparison.OrdinalIgnoreCase);
        }

        public static Rt_EDMS.IEDMS_DXPServerManager GetDXPServerManager()
        {
            return Edms.GetDxpServerManager();
        }
    }
}
