/*
 * Decides whether a pin-like object carries a harness type.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Utils
{
    public static class HarnessTypeUtils
    {
        /// <summary>
        /// A harness connector output always counts. Otherwise a pin owned by a port, or a sheet
        /// entry, counts when its harness type string is non-empty; anything else gives false.
        /// </summary>
        public static bool HasDefinedHarnessType(PinBase pinBase)
        {
            if (pinBase is HarnessConnectorOutput)
            {
                return true;
            }

            if (pinBase.OwnerObject is Port port)
            {
                return port.GetHarnessType().Length != 0;
            }

            if (pinBase is SheetEntry sheetEntry)
            {
                return sheetEntry.GetHarnessType().Length != 0;
            }

            return false;
        }
    }
}
