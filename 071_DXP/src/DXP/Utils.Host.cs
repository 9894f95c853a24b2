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

        /// <summary>
        /// The server manager of the host's EDMS library; a managed host that has none of that
        /// library is its own server manager.
        /// </summary>
        public static Rt_EDMS.IEDMS_DXPServerManager GetDXPServerManager()
        {
            return Edms.GetDxpServerManager() ?? GlobalVars.Client as Rt_EDMS.IEDMS_DXPServerManager;
        }
    }
}
