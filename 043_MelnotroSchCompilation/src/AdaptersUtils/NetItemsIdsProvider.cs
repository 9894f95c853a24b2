/*
 * Builds the text id of a net item. A pin's id is its pin name. A trace or harness-entry object's
 * id comes from its bus signals, refined by harness path, bus signal index or differential-pair
 * parsing. Other objects yield an empty string. The two public methods differ only in whether that
 * name part is then rewritten as a multi-channel name, with any diff-pair suffix reattached at the
 * end.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

public class NetItemsIdsProvider {
    private readonly ProjectHierarchies hierarchies;
    private readonly RT_Workspace.TFlattenMode hierarchyMode;
    private readonly LocalPowerObjectsCollector localPowerObjectsCollector;
    private readonly string channelDesignatorFormat;

    public NetItemsIdsProvider(ProjectData projectData, ProjectHierarchies hierarchies, RT_Workspace.TFlattenMode hierarchyMode) {
        this.hierarchies = hierarchies;
        this.hierarchyMode = hierarchyMode;
            
        localPowerObjectsCollector = new LocalPowerObjectsCollector(projectData.Schematics);
        channelDesignatorFormat = projectData.GetOptions().GetChannelDesignatorFormatOrDefault();
    }

    public string GetIdWithoutMultiChannelPart(BaseObjectInfo baseObjectInfo) {
        return GetIdWithoutMultiChannelPart(baseObjectInfo, out _, out _);
    }

    public string GetIdWithMultiChannelPart(BaseObjectInfo baseObjectInfo) {
        // The name and the suffix are kept apart so that only the name is multi-channel formatted.
        // Pins and other non-ObjectInfo inputs return the plain id unchanged.
        var result = GetIdWithoutMultiChannelPart(baseObjectInfo, out var namePart, out var diffPairSuffix);
        return baseObjectInfo is ObjectInfo objectInfo ? GetIdWithMultiChannelPart(objectInfo, namePart, diffPairSuffix) : result;
    }

    private string GetIdWithoutMultiChannelPart(BaseObjectInfo baseObjectInfo, out string namePart, out string diffPairSuffix) {
        var result = string.Empty;
        switch (baseObjectInfo) {
            case PinInfo pinInfo:
                result = namePart = pinInfo.PinName;
                diffPairSuffix = string.Empty;
                break;
            case ObjectInfo objectInfo:
                result = GetIdWithoutMultiChannelPart(objectInfo, out namePart, out diffPairSuffix);
                break;
            default:
                namePart = string.Empty;
                diffPairSuffix = string.Empty;
                break;
        }

        return result;
    }

    private string GetIdWithoutMultiChannelPart(ObjectInfo objectInfo, out string namePart, out string diffPairSuffix) {
        var coreObject = objectInfo.Value;
        // Only trace objects and harness entries carry signal names. Any other object, or one
        // whose bus signals come back null, falls through to empty outputs.
        if ((coreObject is ITraceObject || coreObject is HarnessEntry) && GetBusSignalsInAppropriateForm(coreObject, objectInfo.RepeatValue) is { } busSignals) {
            // A harness path appends its part after a dot, so raw text "BUS" with harness part "A"
            // gives "BUS.A". A harness part of length zero leaves the raw text alone. No diff-pair
            // split is done on this path.
            if (objectInfo.HarnessEntriesPath != null) {
                var harnessEntriesPartOfName = ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(objectInfo.HarnessEntriesPath, objectInfo.BusSignalIndex);
                namePart = harnessEntriesPartOfName.Length == 0 ? busSignals.RawText : busSignals.RawText + "." + harnessEntriesPartOfName; 
                diffPairSuffix = string.Empty;
            }
            else {
                // A concrete bus index that is not the wide or bus creation marker picks one
                // signal name out of the bus.
                if (objectInfo.BusSignalIndex is { } busSignalIndex && !ConnectionSignalUtils.IsWideOrBusSignalCreationIndex(busSignalIndex)) {
                    namePart = busSignals.GetSignalName(busSignalIndex);
                    diffPairSuffix = string.Empty;
                }
                else {
                    // Otherwise the raw text is tried as a differential pair so that the name and
                    // the suffix separate. Text that does not parse stays whole with no suffix.
                    var diffPairName = new DifferentialPairNameInfo();
                    if (ConnectionSignalUtils.TryParseSignalNameAsDiffPair(busSignals.RawText, out diffPairName)) {
                        namePart = diffPairName.Name;
                        diffPairSuffix = diffPairName.DiffPairSuffix;
                    }
                    else {
                        namePart = busSignals.RawText;
                        diffPairSuffix = string.Empty;
                    }
                }
            }
            
            return namePart + diffPairSuffix;
        }
        
        namePart = string.Empty;
        diffPairSuffix = string.Empty;
        return string.Empty;
    }

    /// <summary>
    /// Connectors and power objects read their pin's signals. With a repeat value, a net label
    /// becomes its text followed by the number, and a sheet entry with a repeat name becomes that
    /// name. Both are built as single non-bus labels. Unhandled kinds give null.
    /// </summary>
    private BusSignals? GetBusSignalsInAppropriateForm(CoreObject coreObject, int? repeatValue) =>
        coreObject switch {
            NetLabel netLabel => repeatValue != null
                ? BusSignals.CreateFromNonBusLabel(netLabel.Text + repeatValue.Value)
                : netLabel.Signals.Value,
            CrossSheetConnector sheetConnector => sheetConnector.GetPin().Signals.Value,
            Port port => port.Signals.Value,
            PowerObject powerObject => powerObject.GetPin().Signals.Value,
            SheetEntry sheetEntry => repeatValue != null && sheetEntry.TryGetRepeatName(out var repeatName)
                ? BusSignals.CreateFromNonBusLabel(repeatName)
                : sheetEntry.Signals.Value,
            HarnessEntry harnessEntry => harnessEntry.Signals.Value,
            var _ => null
        };

    private string GetIdWithMultiChannelPart(ObjectInfo objectInfo, string namePart, string diffPairSuffix) {
        string GetFullNamePart() {
            var coreObject = objectInfo.Value;
            if (coreObject is not (ITraceObject or HarnessEntry)) return namePart;

            var traceLayer2Id = coreObject.GetSchematicId();
            // In flatten mode, a power object whose name is not local to its schematic keeps its
            // plain name.
            if (hierarchyMode.Equals(RT_Workspace.TFlattenMode.TFlattenMode_Flatten) && coreObject is PowerObject { } powerObject && !localPowerObjectsCollector.IsLocal(powerObject.GetName(), traceLayer2Id))
                return namePart;

            var hierarchyPath = objectInfo.HierarchyPath;
            // Objects that need a multi-channel name get keywords from the name, the schematic id
            // and the hierarchy path. These keywords are then formatted with the channel
            // designator format read from the project options.
            if (!ConnectionSignalUtils.NeedsMultiChannelName(coreObject, hierarchyPath, hierarchies)) return namePart;
            var channelDesignatorKeywords = ConnectionSignalUtils.GetChannelDesignatorKeywords(namePart, traceLayer2Id, hierarchyPath, hierarchies);
            return ConnectionSignalUtils.GetMultiChannelName(channelDesignatorFormat, channelDesignatorKeywords);
        }

        return GetFullNamePart() + diffPairSuffix;
    }
}
