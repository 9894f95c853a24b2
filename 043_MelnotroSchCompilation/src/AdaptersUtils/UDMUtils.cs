/*
 * Holds shared helpers used while building the UDM model. They enumerate indexed objects lazily,
 * test bus membership and parameter kinds, and map pin designators through an implementation's
 * port map. They also choose which document should own a signal's net items, detect inferred
 * objects, and build physical instance and designator paths. All members are static and stateless.
 * The document-choice helpers rank candidates by hierarchy depth and break ties by file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;
using Rt_Schematic;
using Rt_Schematic_RTL;
using Rt_Util;
using RT_Workspace;
using RT_Workspace.Logic;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    public static class UDMUtils
    {
        /// <summary>
        /// The sequence is lazy. The delegate runs for each index from 0 to objectCount - 1 only
        /// while enumerating, and again on every re-enumeration. A zero or negative count yields
        /// nothing.
        /// </summary>
        public static IEnumerable<T> GetObjects<T>(int objectCount, Func<int, T> objects) where T : IDMObject
        {
            for (var i = 0; i < objectCount; i++)
            {
                yield return objects(i);
            }
        }

        /// <summary>
        /// Only results that are a T are yielded; other types and nulls are skipped.
        /// </summary>
        public static IEnumerable<T> GetObjectAdapters<T>(int objectCount, Func<int, IDMObject> objects) where T : BaseAdapter
        {
            for (var i = 0; i < objectCount; i++)
            {
                if (objects(i) is T item)
                    yield return item;
            }
        }

        /// <summary>
        /// Null, empty and asterisk values all collapse to null, so callers see a single "no value"
        /// case.
        /// </summary>
        public static string GetValueToReturn(this string originalValue)
        {
            return string.IsNullOrEmpty(originalValue) || originalValue.IsAsterisk() ? null : originalValue;
        }

        /// <summary>
        /// Requires an element on one side, a section on the other, and the same prefix ignoring
        /// case. The bounds are ordered by bus kind and the test is inclusive. For example, an
        /// ascending section over 0..7 contains element index 5 and not 8.
        /// </summary>
        public static bool DoesBusWireBelongToBusSection(INet busWire, INet busSection)
        {
            if (busWire.DM_IsBusElement() && busSection.DM_IsBusSection() && string.Equals(busWire.DM_BusPrefix(), busSection.DM_BusPrefix(), StringComparison.OrdinalIgnoreCase))
            {
                var busElementIndex = busWire.DM_BusIndex();
                int lesserIndex;
                int greaterIndex;
                if (busSection.DM_BusKind() == TBusKind.eBusAscending)
                {
                    lesserIndex = busSection.DM_BusRangeValue1();
                    greaterIndex = busSection.DM_BusRangeValue2();
                }
                else
                {
                    // For a descending section the second range value is the lower bound, so both
                    // kinds end up with lesser <= greater before the check.
                    lesserIndex = busSection.DM_BusRangeValue2();
                    greaterIndex = busSection.DM_BusRangeValue1();
                }

                return busElementIndex >= lesserIndex && busElementIndex <= greaterIndex;
            }

            return false;
        }
        #region Parameter Utils

        /// <summary>
        /// Non-system parameters can always vary. Among system parameters, only Comment,
        /// Description and Footprint can, compared ignoring case.
        /// </summary>
        public static bool CanParameterBeVaried(IParameter parameter)
        {
            var parameterName = parameter.DM_Name();
            return !IsSystemParameter(parameter) || "Comment".Equals(parameterName, StringComparison.OrdinalIgnoreCase) ||
                   "Description".Equals(parameterName, StringComparison.OrdinalIgnoreCase) || "Footprint".Equals(parameterName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null parameter is not a system parameter. A virtual parameter or one whose name is in
        /// the system name list is, with names compared ignoring case.
        /// </summary>
        public static bool IsSystemParameter(IParameter parameter) => parameter is not null && (parameter.DM_IsVirtual() || RT_Workspace.Consts.cSystemParameterNames.Values.Contains(parameter.DM_Name(), StringComparer.OrdinalIgnoreCase));

        #endregion

        /// <summary>
        /// True only when a SimulationProbe parameter exists as a ParameterAdapter with value "I"
        /// or "P", ignoring case.
        /// </summary>
        public static bool IsCurrentOrPowerProbe(this NetItemDirectiveAdapter directiveObject)
        {
            if (directiveObject.DM_GetParameterByName("SimulationProbe") is ParameterAdapter parameter)
            {
                var parameterValue = parameter.DM_Value();

                if ("I".Equals(parameterValue, StringComparison.OrdinalIgnoreCase) || "P".Equals(parameterValue, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        public static IEnumerable<string> GetMappedPinDesignators(NetItemPinAdapter pin, string documentKind)
        {
            // The pin number is preferred; the pin name is the fallback, and empty when that is
            // null too.
            var pinDesignator = pin.DM_PinNumber();
            if (string.IsNullOrEmpty(pinDesignator))
                pinDesignator = pin.DM_PinName() ?? string.Empty;

            var implementation = pin.Part.DM_CurrentImplementation(documentKind);
            // Without an implementation for this document kind the designator passes through
            // unmapped as a single item.
            if (implementation is null)
                return EnumerableExtensions.ToSingleItemSequence(pinDesignator);

            return MapPinDesignator(pinDesignator, implementation.DM_PortMap());
        }

        /// <summary>
        /// The map is read as groups "(key:value)". For example, map "(1:A)(2:3-5)" with pin "2"
        /// yields "3", "4", "5", and with pin "1" yields "A". If no group matches, the mapped text
        /// stays empty and one empty string is yielded.
        /// </summary>
        public static IEnumerable<string> MapPinDesignator(string pinDesignator, string mapToUse)
        {
            var mappedDesignator = string.Empty;
            pinDesignator = pinDesignator ?? string.Empty;
            // An empty map leaves the designator as it is; it is still split and expanded below.
            if (string.IsNullOrEmpty(mapToUse))
            {
                mappedDesignator = pinDesignator;
            }
            else
            {
                var startIndex = mapToUse.IndexOf('(');
                var colonIndex = mapToUse.IndexOf(':', startIndex + 1);
                var endIndex = mapToUse.IndexOf(')', colonIndex + 1);
                while (startIndex != -1 && colonIndex != -1 && endIndex != -1)
                {
                    // The whole key between '(' and ':' must equal the designator ignoring case.
                    // Matching the length first keeps "1" from matching key "10".
                    if (pinDesignator.Length == colonIndex - startIndex - 1 &&
                        string.Compare(pinDesignator, 0, mapToUse, startIndex + 1, pinDesignator.Length, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        mappedDesignator = mapToUse.Substring(colonIndex + 1, endIndex - colonIndex - 1);
                        break;
                    }

                    // The search resumes after the current ')'. The loop ends once any of the
                    // three delimiters is missing.
                    startIndex = mapToUse.IndexOf('(', endIndex + 1);
                    colonIndex = mapToUse.IndexOf(':', startIndex + 1);
                    endIndex = mapToUse.IndexOf(')', colonIndex + 1);
                }
            }

            // Each comma-separated piece is either one designator or a numeric range.
            foreach (var designator in mappedDesignator.Split(new[] { ',' }))
            {
                var indexOfDash = designator.IndexOf('-');

                // x-y -> yield x, x + 1, x + 2, ... y - 1, y
                if (indexOfDash != -1 && int.TryParse(designator.Substring(0, indexOfDash), out var minRangeValue) && int.TryParse(designator.Substring(indexOfDash + 1), out var maxRangeValue))
                {
                    // A reversed range such as "5-3" is swapped, so it yields 3, 4, 5.
                    if (minRangeValue > maxRangeValue)
                    {
                        var temp = minRangeValue;
                        minRangeValue = maxRangeValue;
                        maxRangeValue = temp;
                    }

                    // Spans of 1000 or more are not expanded; such a piece is yielded as trimmed
                    // text like any non-range piece.
                    if (maxRangeValue - minRangeValue < 1000)
                    {
                        for (var i = minRangeValue; i <= maxRangeValue; i++)
                        {
                            yield return i.ToString();
                        }

                        continue;
                    }
                }

                yield return designator.Trim();
            }
        }

        /// <summary>
        /// A net label gives its first connection id, and a part gives its first pin's id. A part
        /// with no pins, like any other object, gives Layer2Id.Empty.
        /// </summary>
        public static Layer2Id GetConnectionId(CoreObject coreObject)
        {
            return coreObject switch
            {
                NetLabel netLabel => netLabel.GetConnectionsIds().FirstOrDefault(),
                PartBase partBase when partBase.GetPinsBase().FirstOrDefault() is PinBase pin => pin.GetConnectionId(),
                PinBase pin => pin.GetConnectionId(),
                _ => Layer2Id.Empty
            };
        }

        #region Uniqueid Utils

        /// <summary>
        /// Public form that drops the hierarchy priority, which only the ranking among several
        /// signals needs.
        /// </summary>
        public static string DetermineDocumentPathFromSignal(SignalInfo signalInfo) => DetermineDocumentPathFromSignal(signalInfo, out _);

        /// <summary>
        ///     We need to know whether these objects (net items) should be created,
        ///     and also, where they should be created (what document should own them).
        ///     For this, we will have to rely on the signal chosen and on the document chosen.
        ///     NOTE: these methods are only valid in the context of UDM generation, and not in terms of wiring
        ///     For example, in the case of a wire connected to a bus, we don't care about the signals - we only create the line and, if applicable, the blankets
        /// </summary>
        private static string DetermineDocumentPathFromSignal(SignalInfo signalInfo, out int hierarchyPriority)
        {
            // A global signal is resolved by ranking its local signals.
            if (signalInfo is GlobalSignalInfo globalSignalInfo)
                return DetermineDocumentPathFromSignals(globalSignalInfo.LocalSignals, out hierarchyPriority);

            if (signalInfo is LocalSignalInfo localSignalInfo)
            {
                // Priority is the negated hierarchy depth, so shallower documents win. A path of
                // length 1 gives -1, which beats -3 for a path of length 3.
                hierarchyPriority = -localSignalInfo.HierarchyPath.Length;
                return localSignalInfo.SchematicData.GetFilePath();
            }

            // Any other signal kind gives no document and the lowest possible priority.
            hierarchyPriority = int.MinValue;
            return string.Empty;
        }

        public static string DetermineDocumentPathFromSignals(IEnumerable<SignalInfo> signalInfos) => DetermineDocumentPathFromSignals(signalInfos, out _);

        /// <summary>
        /// Signals without a document are ignored. The first candidate is taken, and a higher
        /// priority replaces it. On equal priority the alphanumerically smaller file name without
        /// extension wins. With no candidates the result is empty with priority int.MinValue.
        /// </summary>
        private static string DetermineDocumentPathFromSignals(IEnumerable<SignalInfo> signalInfos, out int hierarchyPriority)
        {
            var chosenDocumentPath = string.Empty;
            var chosenHierarchyPriority = int.MinValue;
            foreach (var signalInfo in signalInfos)
            {
                var documentPath = DetermineDocumentPathFromSignal(signalInfo, out var signalInfoHierarchyPriority);
                if (documentPath.Length != 0)
                {
                    if (chosenDocumentPath.Length == 0 || signalInfoHierarchyPriority > chosenHierarchyPriority)
                    {
                        chosenDocumentPath = documentPath;
                        chosenHierarchyPriority = signalInfoHierarchyPriority;
                    }
                    else if (signalInfoHierarchyPriority == chosenHierarchyPriority)
                    {
                        var documentName = PathHelper.GetFileNameWithoutExtension(documentPath);
                        if (AlphaNumericComparatorFast.Instance.Compare(documentName, PathHelper.GetFileNameWithoutExtension(chosenDocumentPath)) < 0)
                            chosenDocumentPath = documentPath;
                    }
                }
            }

            hierarchyPriority = chosenHierarchyPriority;
            return chosenDocumentPath;
        }

        /// <summary>
        /// Only sub-signals can be inferred, and only when every object carries a bus signal index.
        /// An empty object list counts as inferred.
        /// </summary>
        public static bool IsInferredSignal(SignalInfo signalInfo)
        {
            if (signalInfo.Context is SubSignalContext)
            {
                return signalInfo.Objects.All(obj => obj.BusSignalIndex != null);
            }

            return false;
        }

        #endregion

        public static bool IsInferredObject(ObjectInfo objectInfo)
        {
            // The cast is reached only after the null check, so it cannot fail. The test matches
            // the inferred check used when building net item descriptors.
            return objectInfo.BusSignalIndex != null && !ConnectionSignalUtils.IsWideOrBusSignalCreationIndex((int)objectInfo.BusSignalIndex);
        }

        public static bool IsInferredFromHarness(this BaseObjectInfo baseObjectInfo)
        {
            // A missing path and an empty path both mean the object was not reached through
            // harness entries.
            return baseObjectInfo is ObjectInfo objectInfo && objectInfo.HarnessEntriesPath != null && !objectInfo.HarnessEntriesPath.IsEmpty();
        }

        public static bool IsJumperPin(PinInfo pinInfo) => IsJumperPin(pinInfo.Value.OwnerObject.SchData.GetComponentKind());

        /// <summary>
        /// Only the JumperG component kind counts as a jumper.
        /// </summary>
        public static bool IsJumperPin(TComponentKind componentKind) => componentKind == TComponentKind.eComponentKind_JumperG;

        #region String Paths UDM

        /// <summary>
        ///     PhysicalInstancePath is primarily utilized in PartAdapter, NetItemAdapter and NetAdapter.GetMeAllPhysicalPath for physical identificator generation.
        ///     For example, for the document “Source”, it returns something like in this example
        ///     Update_UDM_Model.PrjPcb\Update_UDM_Model.Standard.O.PrjPCBVariant\ChannelRoom1 (1)\LowPassIIR_!_Source\RC Source1 (1)
        /// </summary>
        public static string PhysicalInstancePath(DocumentPhysicalAdapter physicalDocument, string channelRoomLevelSeparator = "\\")
        {
            // Names are prepended one ancestor at a time, so the root ends up first. For a
            // document C under B under A, the result is "A\B\C".
            var physicalInstanceName = new System.Text.StringBuilder();
            physicalInstanceName.Append(physicalDocument.DM_PhysicalInstanceName());
            var parent = physicalDocument.DM_PhysicalDocumentParent();
            if (parent != null)
            {
                do
                {
                    physicalInstanceName.Insert(0, parent.DM_PhysicalInstanceName() + channelRoomLevelSeparator);
                    parent = parent.DM_PhysicalDocumentParent();
                } while (parent != null);
            }

            return physicalInstanceName.ToString();
        }

        public static string PhysicalDesignatorPath(IDocument physicalDocument, string channelRoomLevelSeparator = "\\")
        {
            var physicalDesignatorPath = new List<string>();
            // The loop runs at least once, so physicalDocument must not be null on entry.
            do
            {
                var logicalDocument = physicalDocument.DM_LogicalDocument();
                // A level is named only when its logical document has more than one physical
                // instance. If no level qualifies, the result is an empty string.
                if (logicalDocument != null && logicalDocument.DM_PhysicalDocumentCount() > 1)
                    physicalDesignatorPath.Add(physicalDocument.DM_PhysicalInstanceName());
                physicalDocument = physicalDocument.DM_PhysicalDocumentParent();
            } while (physicalDocument != null);

            // Levels were gathered from the leaf upward; reversing puts the root first. For
            // example, a single-instance top level over a two-instance level B gives just "B".
            physicalDesignatorPath.Reverse();
            return string.Join(channelRoomLevelSeparator, physicalDesignatorPath);
        }

        #endregion
    }
}
