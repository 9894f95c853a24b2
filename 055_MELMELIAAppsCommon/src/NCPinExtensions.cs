/*
 * Formats a pin's input, control and output scan cells as display text. Each method returns "-"
 * when the cell it needs is absent. The index can be prefixed with the pin's component reference.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    public static class NCPinExtensions
    {
        public static string InputCellDisplayString(this NCPin pin, bool includeDevice = false)
        {
            if (pin.ScanCellI != null)
            {
                return FormatCellIndex(pin, pin.ScanCellI, includeDevice);
            }

            return "-";
        }

        public static string ControlCellDisplayString(this NCPin pin, bool includeDevice = false)
        {
            if (pin.ScanCellC == null)
            {
                return "-";
            }

            var s = FormatCellIndex(pin, pin.ScanCellC, includeDevice);
            // Common control cells get a suffix, so index 12 shows as "12 (common)".
            if (pin.ScanCellC.IsCommonControl)
            {
                s += " (common)";
            }

            return s;
        }

        public static string CellControlDisableValue(this NCPin pin)
        {
            // Both the control and the output cell must exist, but the value shown comes from the
            // output cell: "1" for true, "0" for false.
            if (pin.ScanCellC == null || pin.ScanCellO == null)
            {
                return "-";
            }

            var dis = pin.ScanCellO.DisableValue;
            return dis ? "1" : "0";
        }

        public static string OutputCellDisplayString(this NCPin pin, bool includeDevice = false)
        {
            if (pin.ScanCellO != null)
            {
                return FormatCellIndex(pin, pin.ScanCellO, includeDevice);
            }

            return "-";
        }

        /// <summary>
        /// With includeDevice, a component reference U3 and a cell index 7 give "U3.7"; otherwise
        /// just "7".
        /// </summary>
        private static string FormatCellIndex(NCPin pin, NCCell cell, bool includeDevice)
        {
            if (includeDevice)
            {
                return pin.Component.Reference + "." + cell.Index;
            }

            return cell.Index.ToString();
        }
    }
}
