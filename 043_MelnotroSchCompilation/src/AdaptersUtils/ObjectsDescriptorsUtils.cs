/*
 * Builds the readable text labels used to describe schematic objects during compilation. The
 * general entry point switches on the runtime type of a CoreObject and passes the object to a
 * per-kind overload. Most of those overloads read designators or signal text off the object and
 * hand them to a second overload that takes plain strings and does the formatting. Callers that
 * only hold names can therefore produce the same text. Net items and sheet entries also read the
 * optional ObjectInfo to choose between one bus signal's name and the raw label text, and to
 * append " (Inferred)". Every member is static and keeps no state.
 */
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;
using RT_SchDataModel;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    /// <summary>
    ///     Utilities to generate descriptors for objects processed by the compiler
    /// </summary>
    public static class ObjectsDescriptorsUtils
    {
        /// <summary>
        /// Forwards objectInfo.Value with treatPartAsComponent false, so a part gets a part
        /// descriptor. The ObjectInfo is passed on for its bus signal index and repeat value.
        /// objectInfo is dereferenced, so it must not be null here.
        /// </summary>
        public static string GetObjectDescriptor(ObjectInfo objectInfo, string idToUse)
            => GetObjectDescriptor(objectInfo.Value, false, objectInfo, idToUse);

        public static string GetObjectDescriptor(CoreObject coreObject, bool treatPartAsComponent = false, ObjectInfo objectInfo = null, string idToUse = "")
        {
            // Cases are tested top to bottom, so an object matching several listed types takes the
            // first matching case.
            switch (coreObject)
            {
                case Part part:
                    // With the flag set, a part is described as its component, for example
                    // "Component R1 10k", instead of as the bare designator.
                    if (treatPartAsComponent)
                        return GetComponentDescriptor(part);
                    return GetPartDescriptor(part);
                case NetLabel netLabel:
                    // Without an ObjectInfo the bus signal index is null, so the label is never
                    // marked inferred and its raw text is used.
                    return GetNetItemDescriptor(netLabel.Signals.Value,
                                                TWorkspaceObjectId.eLabel,
                                                objectInfo?.BusSignalIndex,
                                                idToUse);
                case CrossSheetConnector crossSheetConnector:
                    // A cross-sheet connector has no Signals of its own here; its single pin
                    // supplies them, and the same holds for power objects below.
                    return GetNetItemDescriptor(crossSheetConnector.GetPin().Signals.Value,
                                                TWorkspaceObjectId.eCrossSheet,
                                                objectInfo?.BusSignalIndex,
                                                idToUse);

                case Port port:
                    return GetNetItemDescriptor(port.Signals.Value,
                                                TWorkspaceObjectId.ePort,
                                                objectInfo?.BusSignalIndex,
                                                idToUse);
                case PowerObject powerObject:
                    return GetNetItemDescriptor(powerObject.GetPin().Signals.Value,
                                                TWorkspaceObjectId.ePowerObject,
                                                objectInfo?.BusSignalIndex,
                                                idToUse);
                case SheetEntry sheetEntry:
                    return GetSheetEntryDescriptor(sheetEntry, objectInfo, idToUse);
                case HarnessEntry harnessEntry:
                    return GetHarnessEntryDescriptor(harnessEntry);
                case Pin pin:
                    return GetPinDescriptor(pin);
                case SheetSymbol sheetSymbol:
                    return GetSheetSymbolDescriptor(sheetSymbol);
                case HarnessConnector harnessConnector:
                    return GetHarnessConnectorDescriptor(harnessConnector);
                // The descriptor does not depend on the instance, so the object is discarded.
                case DifferentialPair _:
                    return GetDifferentialPairDescriptor();
                case DirectiveObject directiveObject:
                    return GetDirectiveObjectDescriptor(directiveObject);
                case SchematicData schematicData:
                    return GetDocumentDescriptor(schematicData);
                // Types not listed get an empty descriptor instead of an exception.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Passing Designator as both physical and logical always takes the equal-designator branch
        /// below.
        /// </summary>
        public static string GetPartDescriptor(Part part) => GetPartDescriptor(part.Designator, part.Designator, part.IsMultiPart(), part.CurrentPartId);

        /// <summary>
        /// For example, ("R1", "R1") gives "R1", and the same with isMultipart true adds
        /// PartUtils.GetSlotId(partId) after it. ("R1_A", "R1") gives "R1_A (R1)".
        /// </summary>
        public static string GetPartDescriptor(string fullPhysicalDesignator, string logicalDesignator, bool isMultipart = false, int partId = 1)
        {
            // Null becomes empty so that Equals can be called on it. A null logical designator
            // then never matches and falls to the parenthesised form.
            fullPhysicalDesignator = fullPhysicalDesignator ?? string.Empty;
            if (fullPhysicalDesignator.Equals(logicalDesignator, StringComparison.OrdinalIgnoreCase))
            {
                // A slot suffix is only added when physical and logical designators match;
                // otherwise the logical designator in brackets identifies the part instead.
                return !isMultipart ? fullPhysicalDesignator : fullPhysicalDesignator + PartUtils.GetSlotId(partId);
            }

            return fullPhysicalDesignator + " (" + logicalDesignator + ")";
        }

        /// <summary>
        /// All four designator arguments are the part's Designator, so the result is "Component X"
        /// plus the part type unless that type equals the designator.
        /// </summary>
        public static string GetComponentDescriptor(Part part) => GetComponentDescriptor(GetPartType(part), part.Designator, part.Designator, part.Designator, part.Designator);

        public static string GetPartType(Part part)
        {
            // The part type is the text of the component's comment.
            var comment = part.SchData.GetComment().GetText();
            // Text starting with "=" yields an empty type. A null comment makes the comparison
            // false and returns null, which GetComponentDescriptor turns into empty.
            return comment?.StartsWith("=", StringComparison.OrdinalIgnoreCase) == true ? string.Empty : comment;
        }

        /// <summary>
        /// Uses the "Comment" parameter as part type, or empty when the parameter is missing,
        /// together with the four designators from the full designator info.
        /// </summary>
        public static string GetComponentDescriptor(IPartInfo partInfo)
        {
            var fullDesignator = partInfo.FullDesignatorInfo;
            return GetComponentDescriptor(partInfo.GetParameter("Comment")?.Value ?? string.Empty,
                                          fullDesignator.ComponentPhysicalDesignator,
                                          fullDesignator.PartPhysicalDesignator,
                                          fullDesignator.ComponentLogicalDesignator,
                                          fullDesignator.PartLogicalDesignator);
        }

        /// <summary>
        /// For example, ("10k", "R1", "R1", "R1", "R1") gives "Component R1 10k". ("10k", "R1_A",
        /// "R1_A", "R1", "R1") gives "Component R1_A (R1) 10k". fullPhysicalDesignator only serves
        /// to suppress a redundant type.
        /// </summary>
        public static string GetComponentDescriptor(string partType, string physicalDesignator, string fullPhysicalDesignator, string logicalDesignator, string fullLogicalDesignator)
        {
            partType = partType ?? string.Empty;
            // A type that is empty or repeats either physical designator (case-insensitive) is
            // dropped so the designator is not printed twice; any other type gets a leading space.
            partType = partType.Length == 0 || partType.Equals(fullPhysicalDesignator, StringComparison.OrdinalIgnoreCase) || partType.Equals(physicalDesignator, StringComparison.OrdinalIgnoreCase)
                           ? string.Empty
                           : " " + partType;

            physicalDesignator = physicalDesignator ?? string.Empty;
            // Only a physical designator that differs from the logical one adds the full logical
            // designator in brackets.
            if (physicalDesignator.Equals(logicalDesignator, StringComparison.OrdinalIgnoreCase))
                return "Component " + physicalDesignator + partType;
            return "Component " + physicalDesignator + " (" + fullLogicalDesignator + ")" + partType;
        }

        /// <summary>
        /// The object counts as inferred when a bus signal index is present and it is not a wide or
        /// bus signal creation index. A caller-supplied id always wins. Otherwise an inferred
        /// object takes the name of that one signal and anything else takes the raw label text.
        /// </summary>
        public static string GetNetItemDescriptor(BusSignals busSignals, TWorkspaceObjectId objectKind, int? busSignalIndex = null, string idToUse = "")
        {
            var id = idToUse;
            var isInferredObject = busSignalIndex.HasValue && !ConnectionSignalUtils.IsWideOrBusSignalCreationIndex(busSignalIndex.Value);
            if (id.Length == 0)
                id = isInferredObject ? busSignals.GetSignalName(busSignalIndex!.Value) : busSignals.RawText;
            var objectKindString = Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(objectKind);
            return GetNetItemDescriptor(id, isInferredObject, objectKindString);
        }

        /// <summary>
        /// Only text before the first colon is kept, trimmed. With kind string K, "DATA : 3" gives
        /// "K DATA", and with isInferredObject true, "K DATA (Inferred)". An empty or null id gives
        /// just K plus any inferred suffix.
        /// </summary>
        public static string GetNetItemDescriptor(string id, bool isInferredObject, string objectKindString)
        {
            id = id ?? string.Empty;
            var indexOfColon = id.IndexOf(':');
            var inferredInfo = isInferredObject ? " (Inferred)" : string.Empty;
            if (indexOfColon != -1)
                id = id.Substring(0, indexOfColon).Trim();
            if (id.Length == 0)
                return objectKindString + inferredInfo;
            return objectKindString + " " + id + inferredInfo;
        }

        /// <summary>
        /// Follows the same id and inferred logic as net items, except that a repeat entry with a
        /// repeat value is never inferred. Its id is the designator without the repeat part
        /// followed by the repeat value.
        /// </summary>
        public static string GetSheetEntryDescriptor(SheetEntry sheetEntry, ObjectInfo objectInfo = null, string idToUse = "")
        {
            bool isInferredObject;
            var id = idToUse;

            var repeatValue = objectInfo?.RepeatValue;
            // Both conditions are needed. A repeat entry seen without a repeat value falls back to
            // the signal-based id.
            if (sheetEntry.IsRepeat() && repeatValue.HasValue)
            {
                isInferredObject = false;
                if (id.Length == 0)
                    id = sheetEntry.GetDesignatorWithoutRepeat() + repeatValue.Value;
            }
            else
            {
                var busSignalIndex = objectInfo?.BusSignalIndex;
                isInferredObject = busSignalIndex.HasValue && !ConnectionSignalUtils.IsWideOrBusSignalCreationIndex(busSignalIndex.Value);

                if (id.Length == 0)
                    id = isInferredObject ? sheetEntry.Signals.Value.GetSignalName(busSignalIndex!.Value) : sheetEntry.Signals.Value.RawText;
            }

            // The owning sheet symbol's designator is expanded into its repeat names. The repeat
            // value is treated as 1-based: value 3 picks index 2, and a missing value picks index
            // 0.
            var repeatNames = RepeatsNames.Create(sheetEntry.OwnerObject.GetDesignator());
            var parentSheetSymbolName = repeatNames.GetName((repeatValue ?? 1) - 1);

            // The IO type is converted to a pin electrical type, with the flag saying whether the
            // entry was inferred through a harness, and that type indexes the electrical string
            // table.
            var electricalString = RT_Workspace.Consts.cElectricalStrings[
                SchematicUtils.ConvertToPinElectrical(sheetEntry.SchData.GetIOType(),
                    objectInfo is { } && UDMUtils.IsInferredFromHarness(objectInfo))];

            return GetSheetEntryDescriptor(isInferredObject, parentSheetSymbolName, id, electricalString);
        }

        /// <summary>
        /// Produces "K Parent-Id(Electrical)" with no space before the bracket, plus " (Inferred)"
        /// when flagged.
        /// </summary>
        public static string GetSheetEntryDescriptor(bool isInferredObject, string parentSheetSymbolName, string id, string electricalString)
        {
            var objectKindString = Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.eSheetEntry);
            var inferredInfo = isInferredObject ? " (Inferred)" : string.Empty;
            return objectKindString + " " + parentSheetSymbolName + "-" + id + "(" + electricalString + ")" + inferredInfo;
        }

        /// <summary>
        /// Never marked inferred. The harness type of the owning connector fills the parent-name
        /// slot.
        /// </summary>
        public static string GetHarnessEntryDescriptor(HarnessEntry harnessEntry) => GetHarnessEntryDescriptor(false, harnessEntry.OwnerObject.GetHarnessType(), harnessEntry.Designator);

        public static string GetHarnessEntryDescriptor(bool isInferredObject, string parentSheetSymbolName, string id)
        {
            // Unlike the other kinds, this label is a fixed literal and not looked up from the
            // workspace object id.
            var objectKindString = "Harness Entry";
            var inferredInfo = isInferredObject ? " (Inferred)" : string.Empty;
            return objectKindString + " " + parentSheetSymbolName + "-" + id + inferredInfo;
        }

        public static string GetPinDescriptor(Pin pin, bool isInferredObject = false) =>
            GetPinDescriptor(isInferredObject, pin.OwnerObject.Designator, pin.Designator);

        /// <summary>
        /// Produces "K Owner-Pin", for example "K U1-5", with the owning part's designator before
        /// the dash.
        /// </summary>
        public static string GetPinDescriptor(bool isInferredObject, string physicalPartDesignator, string id)
        {
            var objectKindString = Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.ePin);
            var inferredInfo = isInferredObject ? " (Inferred)" : string.Empty;
            return $"{objectKindString} {physicalPartDesignator}{'-'}{id}{inferredInfo}";
        }

        public static string GetParameterDescriptor(ISchDataParameter parameterData) => GetParameterDescriptor(parameterData.GetName(), parameterData.GetText(), parameterData.GetUniqueId());

        /// <summary>
        /// Produces "name=value UniqueID:id". Null pieces simply drop out of the concatenation.
        /// </summary>
        public static string GetParameterDescriptor(string name, string value, string uniqueId) => name + "=" + value + " UniqueID:" + uniqueId;

        public static string GetSheetSymbolDescriptor(SheetSymbol sheetSymbol) => GetSheetSymbolDescriptor(Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.eSheetSymbol),
                                                                                                           sheetSymbol.GetDesignator());

        public static string GetSheetSymbolDescriptor(string objectKindString, string physicalDesignator) => objectKindString + " " + physicalDesignator;

        public static string GetHarnessConnectorDescriptor(HarnessConnector harnessConnector) =>
            "Harness Connector " + harnessConnector.GetHarnessType();

        /// <summary>
        /// Every differential pair gets the same kind-only label, with nothing identifying the
        /// instance.
        /// </summary>
        public static string GetDifferentialPairDescriptor() => Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.eDifferentialPairUdm);

        /// <summary>
        /// NoErc directives get the literal "No ERC"; every other directive gets the generic
        /// directive kind string.
        /// </summary>
        public static string GetDirectiveObjectDescriptor(DirectiveObject directiveObject) => directiveObject is NoErc
                                                                                                 ? "No ERC"
                                                                                                 : Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.eDirective);

        /// <summary>
        /// Passing no instance name makes the result just the file name.
        /// </summary>
        public static string GetDocumentDescriptor(SchematicData schematic) => GetDocumentDescriptor(null, schematic.GetFileName());

        /// <summary>
        /// For example, ("Inst1", "f") gives "Inst1 (f)", and a null or empty instance name gives
        /// "f".
        /// </summary>
        public static string GetDocumentDescriptor(string physicalInstanceName, string fileName)
        {
            return string.IsNullOrEmpty(physicalInstanceName) ? fileName : physicalInstanceName + " (" + fileName + ")";
        }
    }
}
