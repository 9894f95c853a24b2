using System.Linq;
using MELMELIA.Runtime;
using MELMELIA.Collections;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    public static class IActivePinExtensions
    {
        /// <summary>Format an IActivePin name for including in Connection Test details.
        /// MCD pins are formed from &lt;component&gt;.&lt;pin_num&gt;.
		/// </summary>
		public static string GetDisplayNameForConnTestDetails(this IActivePin p)
        {
            var rtpin = p as RTPin;
            if (rtpin == null)
                return p.DisplayName;

            var core = rtpin.GetExternalMcdPin();
            // A pin on an MCD with more than one core pin is named by its own component; otherwise
            // the owning MCD's name is used when one exists, and the plain display name when it
            // does not.
            if (core?.GetMcdCorePins().Count() > 1)
                return rtpin.Component.DisplayName + '.' + p.PinNum;

            var owningMcd = p.Component.GetOwningMcd();
            return owningMcd != null ? owningMcd.DisplayName + '.' + p.PinNum : p.DisplayName;
        }
    }
}
