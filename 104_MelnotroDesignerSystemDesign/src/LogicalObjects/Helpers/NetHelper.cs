/*
 * Builds one label from the external net names of a net's pins.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class NetHelper
    {
        internal static string GetPinsExternalNetNames(this BaseNet net)
        {
            var externalNetNames = net.Pins
                                      .Select(pin => pin?.ExternalNetName)
                                      .Where(netName => !string.IsNullOrEmpty(netName))
                                      .Distinct();
            // Null pins and empty names are skipped and repeats dropped, so "A", "B", "A" give
            // "A/B"; no names give "".
            return string.Join("/", externalNetNames);
        }
    }
}
