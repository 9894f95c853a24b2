/*
 * Builds a net's tooltip from its net name and its matching physical signal names, sorted by full
 * name. Nets whose owner document is not a logical document get an empty string.
 */
using System.Text;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.Compilation.AdaptersUtils;
public static class TooltipUtils {
    public static string GetNetTooltipText(NetAdapter net, string physicalRoomName) {
        var netTooltipText = new StringBuilder();
        if (net.DM_OwnerDocument() is DocumentLogicalAdapter logicalDocument) {

            // With no room named, all physical matches are listed. With no matches, only the net
            // name is shown. A single match whose name equals the net name, ignoring case, is
            // labelled as both. More than one match shows the first three names and a count of the
            // rest, so five matches end with " and 2 more...".
            if (string.IsNullOrEmpty(physicalRoomName)) {
                var physicalSignals = LogicalPhysicalNetsMatcher.GetMatchingPhysicalSignals(net, logicalDocument.Project).OrderBy(phySignal => phySignal.FullNameInfo.FullName).ToList();

                if (physicalSignals.Count == 0) {
                    netTooltipText.Append($"{net.Signal.FullNameInfo.FullName} (Net Name)");
                }
                else {
                    if (physicalSignals.Count == 1) {
                        if (net.Signal.FullNameInfo.FullName.Equals(physicalSignals[0].FullNameInfo.FullName, StringComparison.OrdinalIgnoreCase)) {
                            netTooltipText.Append($"{net.Signal.FullNameInfo.FullName} (Net Name/Physical Name)");
                        }
                        else {
                            netTooltipText.AppendLine($"{net.Signal.FullNameInfo.FullName} (Net Name)");
                            netTooltipText.Append($"{physicalSignals[0].FullNameInfo.FullName} (Physical Name)");
                        }
                    }
                    else {
                        netTooltipText.AppendLine($"{net.Signal.FullNameInfo.FullName} (Net Name)");
                        netTooltipText.Append($"{string.Join(", ", physicalSignals.Take(3).Select(phySignal => phySignal.FullNameInfo.FullName))}");

                        if (physicalSignals.Count > 3) netTooltipText.Append($" and {physicalSignals.Count - 3} more...");

                        netTooltipText.Append(" (Physical Names)");
                    }
                }
            }
            else if (logicalDocument.GetDocumentPhysicalAdapters().FirstOrDefault(docPhysical => physicalRoomName.Equals(docPhysical.DM_PhysicalRoomName(), StringComparison.OrdinalIgnoreCase)) is { } docPhysical &&
                     LogicalPhysicalNetsMatcher.GetMatchingPhysicalSignals(net, logicalDocument.Project, docPhysical.HierarchyPath).OrderBy(phySignal => phySignal.FullNameInfo.FullName).FirstOrDefault() is { } phy) {
                // A room name selects the first physical document whose room name matches without
                // regard to case. Only its first sorted matching signal is shown. No such document
                // or no match leaves the text empty.
                netTooltipText.Append($"{phy.FullNameInfo.FullName} (Physical Name)");
            }
        }

        return netTooltipText.ToString();
    }
}
