/*
 * Supports a signal creator. It builds filter predicates over schematic IDs, picks connection
 * types, and decides which of two candidate names a signal keeps. It also composes a signal's full
 * name from its source name, suffixes, sheet number or multi-channel designator. It checks bus
 * labels against their connection link, and lists the objects and hierarchy paths still to
 * process. Instance members read options, hierarchies, schematics, local power objects and visited
 * objects from the owning SignalsCreator. ShouldBeNewSignalName ends ties in
 * IsBetterOptionAsFullName, which composes full names through GetSignalFullName.
 */
using Rt_Schematic;
using Rt_Util;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.Signals
{
    /// <summary>
    /// Static members need no creator state; instance members work through the creator passed to
    /// the constructor.
    /// </summary>
    public class SignalsCreatorUtils
    {
        /// <summary>
        /// The owning creator, stored without a null check. Instance methods need it to be non-null
        /// when they run, or they fail on first use.
        /// </summary>
        private readonly SignalsCreator signalsCreator;

        public SignalsCreatorUtils(SignalsCreator signalsCreator)
        {
            this.signalsCreator = signalsCreator;
        }

        #region Predicates for filtering HierarchyPaths
        /** <summary>
         * Defines a filter that determines if a given schematics
         * ID matches an expected schematic ID.
         *
         * <param name="schematicId">The ID of the expected schematic.</param>
         * <returns>
         * Returns a function that takes a schematic ID as input and returns
         * true if the ID matches the expected schematic ID; otherwise, returns false.
         * </returns>
         * </summary>
         */
        public static Func<Layer2Id, bool> GetPredicateEqual(Layer2Id schematicId)
        {
            return (idToCheck) => idToCheck == schematicId;
        }

        /** <summary>
         * Defines a filter that determines if a given schematics
         * ID is different from an expected schematic ID.
         *
         * <param name="schematicId">The ID of the expected schematic.</param>
         * <returns>
         * Returns a function that takes a schematic ID as input and returns
         * true if the ID is different from the expected schematic ID; otherwise, returns false.
         * </returns>
         * </summary>
         */
        public static Func<Layer2Id, bool> GetPredicateDiff(Layer2Id schematicId)
        {
            return (idToCheck) => idToCheck != schematicId;
        }

        /** <summary>
         * Defines a filter that checks if a given schematic ID is contained within a list of schematic Ids.
         * It returns a function that takes a schematic ID as input and returns true if the ID
         * is contained in the provided list; otherwise, returns false.
         *
         * <param name="schematicsIds">The list of schematics Ids to check against.</param>
         * <returns>
         * Returns a function that takes a schematic ID as input and returns
         * true if the ID is in the provided list; otherwise, returns false.
         * </returns>
         * </summary>
         */
        public static Func<Layer2Id, bool> GetPredicateAnyOf(IList<Layer2Id> schematicsIds)
        {
            // The method group binds to this list instance, so the filter sees later changes to
            // the same list and uses Layer2Id equality through Contains.
            return schematicsIds.Contains;
        }

        /** <summary>
         * Defines a filter that always returns true.
         *
         * <returns>
         * Returns a function that takes a schematic ID as input and returns true.
         * </returns>
         * </summary>
         */
        public static Func<Layer2Id, bool> GetPredicateTrue()
        {
            // The argument is ignored, so every ID passes.
            return (idToCheck) => true;
        }

        /** <summary>
         * Defines a filter that always returns false.
         *
         * <returns>
         * Returns a function that takes a schematic ID as input and returns false.
         * </returns>
         * </summary>
         */
        public static Func<Layer2Id, bool> GetPredicateFalse()
        {
            // The argument is ignored, so no ID passes.
            return (idToCheck) => false;
        }
        #endregion

        /// <summary>
        /// Builds a starting candidate with an empty value bound to the initial source object, the
        /// provider's lowest object priority and the initial path. Because the value is blank,
        /// ShouldBeNewSignalName replaces it with any candidate whose name is not blank.
        /// </summary>
        public static SignalNameInfo GetDefaultSignalNameInfo(ConnectionNameProvider connectionNameProvider,
                                                              CoreObject initSourceObject,
                                                              HierarchyPath initHierarchyPath)
        {
            var signalName = new SignalName(string.Empty, initSourceObject);
            var signalNamerPriorities = new SignalNamerPriorities(connectionNameProvider.LowestPossibleObjectPriority,
                                                                  initHierarchyPath);
            return new SignalNameInfo(signalName, signalNamerPriorities);
        }

        /// <summary>
        /// Negative indexes act as special markers. IsConnectedObjectNameCorrect accepts them even
        /// when they fall outside the bus range, for example -1.
        /// </summary>
        public static bool IsSpecialBusIndex(int signalIdx)
        {
            return signalIdx < 0;
        }

        /// <summary>
        /// A harness path decides first: any non-null path gives BusSignal_Harness whatever the
        /// index. With no harness, an index gives BusSignal_Vector (for example 3 with null gives
        /// BusSignal_Vector), and no index gives Vector.
        /// </summary>
        public static ConnectionType GetConnectionType(int? busSignalIndex, HarnessEntriesPath harnessEntriesPath)
        {
            if (!busSignalIndex.HasValue && harnessEntriesPath == null)
            {
                return ConnectionType.Vector;
            }
            else if (harnessEntriesPath != null)
            {
                return ConnectionType.BusSignal_Harness;
            }
            return ConnectionType.BusSignal_Vector;
        }

        /// <summary>
        /// Parses the whole name value as bus signals and returns only the kind the parse reports.
        /// </summary>
        public static TBusKind GetBusSignalKind(SignalName signalName)
        {
            return BusSignals.Create(signalName.Value).BusKind;
        }

        /// <summary>
        /// Returns the decorated text of the full name that ends where the source's prefix part
        /// ends. A source without a prefix part gives an empty string.
        /// </summary>
        public static string GetBusSignalPrefix(SignalsCreatorUtils utils, SignalNameInfo signalNameInfo, string signalFullName)
        {
            var source = signalNameInfo.SignalName;
            if (!source.HasSignalNamePrefixPart())
            {
                return string.Empty;
            }
            var prefixPart = source.GetSignalNamePrefixPart();
            // The search ignores case. If the value is not in the full name at all, the bare
            // prefix part is returned unchanged.
            var indexOf = signalFullName.IndexOf(source.Value, StringComparison.OrdinalIgnoreCase);
            if (indexOf == -1)
            {
                return prefixPart;
            }
            var lastIndexOf = signalFullName.LastIndexOf(source.Value, StringComparison.OrdinalIgnoreCase);
            // With a single match the cut point is clear. For example, a match starting at index 4
            // with a prefix part 4 characters long keeps the first 8 characters.
            if (indexOf == lastIndexOf)
            {
                return signalFullName.Substring(0, indexOf + prefixPart.Length);
            }
            // With several matches the position is ambiguous. So the prefix part plus a fresh GUID
            // string is composed into a full name with the same priorities, and the text before
            // that unique marker is the decorated prefix. The utils argument supplies the
            // instance, because this method is static.
            var specialIndicator = Guid.NewGuid().ToString();
            var signalNameWithPrefix = utils.GetSignalFullNameAsString(
                new SignalName(prefixPart + specialIndicator, source.SourceObject, source.SourceConnectionLinkId),
                signalNameInfo.SignalNamerPriorities);
            var specialIndicatorIndex = signalNameWithPrefix.IndexOf(specialIndicator, StringComparison.OrdinalIgnoreCase);
            return signalNameWithPrefix.Substring(0, specialIndicatorIndex);
        }

        /// <summary>
        /// Decides whether the temp candidate should replace the current one. A negative
        /// comparisonResult means temp is preferred and a positive one means the current name
        /// stays. Object priority is checked first, then the name order. Hierarchy priority is
        /// checked only when the project option asks for it, and IsBetterOptionAsFullName settles
        /// exact ties.
        /// </summary>
        public bool ShouldBeNewSignalName(SignalName tempSignalName, SignalName currSignalName,
                                                 SignalNamerPriorities tempSignalNamerPriorities,
                                                 SignalNamerPriorities currSignalNamerPriorities,
                                                 out int comparisonResult)
        {
            // A blank candidate never wins, even against a blank current name.
            if (string.IsNullOrWhiteSpace(tempSignalName.Value))
            {
                comparisonResult = 1;
                return false;
            }

            // A blank current name is replaced by any non-blank candidate. A strictly higher
            // object priority also wins before names are compared.
            if (string.IsNullOrWhiteSpace(currSignalName.Value) || tempSignalNamerPriorities.ObjectPriority > currSignalNamerPriorities.ObjectPriority)
            {
                comparisonResult = -1;
                return true;
            }

            // Reached with a lower object priority, which loses. Only equal object priorities fall
            // through to the name comparison.
            if (tempSignalNamerPriorities.ObjectPriority != currSignalNamerPriorities.ObjectPriority)
            {
                comparisonResult = 1;
                return false;
            }

            comparisonResult = AlphaNumericComparatorFast.Instance.Compare(tempSignalName.Value, currSignalName.Value);
            if (comparisonResult == 0)
            {
                // When the alphanumeric comparator ties, the ordinal result is negated, so the
                // ordinally larger temp name gets a negative result and wins. Only identical
                // strings leave 0 here.
                comparisonResult = -string.CompareOrdinal(tempSignalName.Value, currSignalName.Value);
            }

            // Without the higher-level option, the name order decides. An exact tie goes to the
            // full-name comparison, which also overwrites comparisonResult; short-circuiting skips
            // that call when the result is already non-zero.
            if (!signalsCreator.ProjectOptions.HigherLevelNamesTakePriority)
            {
                return comparisonResult < 0 || (comparisonResult == 0 && IsBetterOptionAsFullName(tempSignalName, currSignalName, tempSignalNamerPriorities, currSignalNamerPriorities, out comparisonResult));
            }

            // With the option on, hierarchy priority overrides the name order computed above, but
            // only when it differs. Equal hierarchy priorities reuse that name order.
            if (tempSignalNamerPriorities.HierarchyPriority > currSignalNamerPriorities.HierarchyPriority)
            {
                comparisonResult = -1;
                return true;
            }

            if (tempSignalNamerPriorities.HierarchyPriority != currSignalNamerPriorities.HierarchyPriority)
            {
                comparisonResult = 1;
                return false;
            }

            return comparisonResult < 0 || (comparisonResult == 0 && IsBetterOptionAsFullName(tempSignalName, currSignalName, tempSignalNamerPriorities, currSignalNamerPriorities, out comparisonResult));
        }

        /// <summary>
        /// Settles a tie between identical names with equal priorities, using where each candidate
        /// sits in the hierarchy. It returns true and -1 when temp should win, otherwise false with
        /// a non-negative result.
        /// </summary>
        private bool IsBetterOptionAsFullName(SignalName tempSignalName, SignalName currSignalName,
                                              SignalNamerPriorities tempSignalNamerPriorities,
                                              SignalNamerPriorities currSignalNamerPriorities,
                                              out int comparisonResult)
        {
            var tempSchematic = signalsCreator.GetSchematic(tempSignalName.SourceObject.GetSchematicId());
            var currSchematic = signalsCreator.GetSchematic(currSignalName.SourceObject.GetSchematicId());
            // The same schematic at the same hierarchy path gives nothing to tell apart, so the
            // current candidate stays.
            if (tempSchematic == currSchematic && tempSignalNamerPriorities.HierarchyPath.Equals(currSignalNamerPriorities.HierarchyPath))
            {
                comparisonResult = 1;
                return false;
            }

            var hierarchies = signalsCreator.Hierarchies;
            var tempSchematicInMultiPath = hierarchies.IsSchematicInMultiPath(tempSchematic.Id);
            // A current candidate outside any multi-path schematic is kept. Reaching the next
            // check therefore means the current schematic is in a multi path.
            if (!hierarchies.IsSchematicInMultiPath(currSchematic.Id))
            {
                comparisonResult = 1;
                return false;
            }

            // Only the current schematic is multi-path here, so the temp candidate, which needs no
            // channel designator, is preferred.
            if (!tempSchematicInMultiPath)
            {
                comparisonResult = -1;
                return true;
            }

            var projectOptions = signalsCreator.ProjectOptions;
            // Both candidates are multi-path. Under component designator or full path naming, the
            // composed full names are compared alphanumerically, and temp wins only if it sorts
            // first.
            if (projectOptions.ChannelRoomNamingStyle == TChannelRoomNamingStyle.sCHANNEL_ROOM_NAMING_STYLE_COMPONENT_DESIGNATOR || projectOptions.ChannelRoomNamingStyle == TChannelRoomNamingStyle.sCHANNEL_ROOM_NAMING_STYLE_FULL_PATH)
            {
                var tempSignalFullNameWithoutUniqueIdTags = GetSignalFullNameAsString(tempSignalName, tempSignalNamerPriorities);
                var currSignalFullNameWithoutUniqueIdTags = GetSignalFullNameAsString(currSignalName, currSignalNamerPriorities);
                comparisonResult = AlphaNumericComparatorFast.Instance.Compare(tempSignalFullNameWithoutUniqueIdTags, currSignalFullNameWithoutUniqueIdTags);
                return comparisonResult < 0;
            }

            var structure = signalsCreator.Structure;
            // Path length minus the index where the multi-channel part begins counts the levels
            // from that start down. For example, length 5 with a beginning index of 2 gives 3, and
            // the candidate with fewer such levels wins.
            var tempLowerLevel = tempSignalNamerPriorities.HierarchyPath.Length - ConnectionSignalUtils.DefineBeginningOfMultiChannelIndex(tempSignalNamerPriorities.HierarchyPath.GetIdsPath(), hierarchies, structure);
            var currLowerLevel = currSignalNamerPriorities.HierarchyPath.Length - ConnectionSignalUtils.DefineBeginningOfMultiChannelIndex(currSignalNamerPriorities.HierarchyPath.GetIdsPath(), hierarchies, structure);
            if (tempLowerLevel < currLowerLevel)
            {
                comparisonResult = -1;
                return true;
            }

            // Equal depth falls back to comparing composed full names, as in the naming-style
            // branch above.
            if (tempLowerLevel == currLowerLevel)
            {
                var tempSignalFullNameWithoutUniqueIdTags = GetSignalFullNameAsString(tempSignalName, tempSignalNamerPriorities);
                var currSignalFullNameWithoutUniqueIdTags = GetSignalFullNameAsString(currSignalName, currSignalNamerPriorities);
                comparisonResult = AlphaNumericComparatorFast.Instance.Compare(tempSignalFullNameWithoutUniqueIdTags, currSignalFullNameWithoutUniqueIdTags);
                return comparisonResult < 0;
            }

            // The temp candidate sits deeper below its multi-channel start, so the current
            // candidate stays.
            comparisonResult = 1;
            return false;
        }

        /// <summary>
        /// Convenience wrapper that returns only the composed string of GetSignalFullName.
        /// </summary>
        public string GetSignalFullNameAsString(SignalName signalName, SignalNamerPriorities signalNamerPriorities)
        {
            return GetSignalFullName(signalName, signalNamerPriorities).FullName;
        }

        public SignalFullNameInfo GetSignalFullName(SignalNameInfo signalNameInfo)
        {
            return GetSignalFullName(signalNameInfo.SignalName, signalNameInfo.SignalNamerPriorities);
        }

        public SignalFullNameInfo GetSignalFullName(SignalName signalName, SignalNamerPriorities signalNamerPriorities)
        {
            var nameFromSource = signalName.Value;
            var sourceObject = signalName.SourceObject;
            var channelDesignatorFormat = signalsCreator.ProjectOptions.GetChannelDesignatorFormatOrDefault();

            if (signalName.IsAutogenerated)
            {
                return new SignalFullNameInfo(nameFromSource, sourceObject, channelDesignatorFormat,
                    hasAutogeneratedFullName: true);
            }

            // If the name from source is empty, the name of the signal is generated from the location of the object.
            if (string.IsNullOrWhiteSpace(nameFromSource))
            {
                return GetSignalFullNameWhenNameIsEmpty(sourceObject, channelDesignatorFormat,
                    signalNamerPriorities);
            }

            // If the name of the signal should be inherited from a connected pin.
            if (sourceObject is Pin pin && !pin.IsHidden())
            {
                return GetSignalFullNameWhenNameComesFromPin(pin, channelDesignatorFormat,
                    signalNamerPriorities);
            }

            // If the name from source is not empty we compose the full name using
            // the prefix, diff pair suffix, and the bus signal suffix.
            var busSignalSuffix = ObtainBusSignalSuffixFromName(ref nameFromSource, signalName);
            // The bus suffix is split off first, so diff-pair parsing runs only on what is left.
            // For example, when the bus prefix matches, only that prefix is parsed as a diff pair.
            var diffPairSuffix = ObtainDiffPairSuffixFromName(ref nameFromSource);

            // In cross-sheet flatten mode, a power object or hidden pin whose unsplit name is not
            // local to its schematic keeps a global name. That name has neither a channel
            // designator nor a sheet number.
            if (sourceObject.OwnerObject is PowerObject || sourceObject is HiddenPin)
            {
                if (signalsCreator.HierarchyModeForCompile == TFlattenMode.sFLATTEN_CROSS_SHEET
                    && !signalsCreator.LocalPowerObjectsCollector.IsLocal(
                        signalName.Value, sourceObject.GetSchematicId()))
                {
                    return new SignalFullNameInfo(nameFromSource, sourceObject, channelDesignatorFormat,
                        diffPairSuffix, busSignalSuffix);
                }
            }

            // If the object is in a flat sheet or is unique in hierarchy
            // then there is no need for the multi-channel designator.
            if (!ConnectionSignalUtils.NeedsMultiChannelName(
                    sourceObject, signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies))
            {
                // Without multi-channel naming, the name stays plain unless
                // ShouldSheetNumberBeUsed approves adding the sheet number.
                if (!ShouldSheetNumberBeUsed(sourceObject))
                {
                    return new SignalFullNameInfo(nameFromSource, sourceObject, channelDesignatorFormat,
                        diffPairSuffix, busSignalSuffix);
                }
                // The sheet number is read for the source schematic at this hierarchy path and
                // joined with an underscore, so sheet 3 gives "_3". It goes in the constructor's
                // sheet-number slot with null keywords.
                var sheetNumberSuffix =
                    $"_{DocumentPropertiesUtils.GetCorrectSheetNumber(signalsCreator.GetSchematic(sourceObject.GetSchematicId()), signalNamerPriorities.HierarchyPath)}";
                return new SignalFullNameInfo(nameFromSource, sourceObject, null, channelDesignatorFormat,
                    sheetNumberSuffix, diffPairSuffix, busSignalSuffix);
            }

            // The keywords are built from the bare name when there is no bus suffix. When there is
            // one, the split parts are joined back together, so the diff-pair suffix is included
            // only in that case.
            var channelDesignatorKeywords = ConnectionSignalUtils.GetChannelDesignatorKeywords(
                busSignalSuffix.Length == 0 ? nameFromSource : nameFromSource + diffPairSuffix + busSignalSuffix,
                sourceObject.GetSchematicId(), signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies);
            // The full name for the signal with a multi-channel designator needs to be
            // generated by the certain format.
            return new SignalFullNameInfo(nameFromSource, sourceObject, channelDesignatorKeywords,
                channelDesignatorFormat, string.Empty, diffPairSuffix, busSignalSuffix);
        }

        /// <summary>
        /// Generates the full name of the signal based on its location in the hierarchy
        /// with next format "{CompDesignator}_{pinDesignator}_c?{channelId}", where {CompDesignator}
        /// is the component designator of component where a corresponding pin was found,
        /// {pinDesignator} - designator of the pin, {channelId} - channel designator name or id.
        /// </summary>
        private SignalFullNameInfo GetSignalFullNameWhenNameIsEmpty(CoreObject sourceObject, string channelDesignatorFormat,
                                                                    SignalNamerPriorities signalNamerPriorities)
        {
            // A blank name still gets channel keywords when the location needs multi-channel
            // naming, so copies of the object in different channels stay distinct.
            if (!ConnectionSignalUtils.NeedsMultiChannelName(
                    sourceObject, signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies))
            {
                return new SignalFullNameInfo(string.Empty, sourceObject, channelDesignatorFormat);
            }
            var channelDesignatorKeywords = ConnectionSignalUtils.GetChannelDesignatorKeywords(
                string.Empty, sourceObject.GetSchematicId(), signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies);
            return new SignalFullNameInfo(string.Empty, sourceObject, channelDesignatorKeywords, channelDesignatorFormat);
        }

        /// <summary>
        /// Generates the full name of the signal in the {CompDesignator}_{pinDesignator}_c?{channelId}
        /// or {CompDesignator}_{pinDesignator} formats according to the hierarchy path were the signal is defined.
        /// Here the {CompDesignator} is the component designator of component where a corresponding pin was found,
        /// {pinDesignator} - designator of the pin, {channelId} - channel designator name or id.
        /// </summary>
        private SignalFullNameInfo GetSignalFullNameWhenNameComesFromPin(Pin pin, string channelDesignatorFormat,
                                                                         SignalNamerPriorities signalNamerPriorities)
        {
            // The base name is the raw physical designator of the pin's owner at this path. The
            // two designator flags it reports feed the multi-channel check, and the pin designator
            // is passed to the full name in both branches.
            var project = signalsCreator.Project;
            var nameFromPin = ConnectionSignalUtils.GetRawPhysicalDesignator(
                pin.OwnerObject, signalNamerPriorities.HierarchyPath, project,
                out var firstDesignatorFlag, out var secondDesignatorFlag);
            if (!ConnectionSignalUtils.NeedsMultiChannelName(
                    pin, signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies,
                    firstDesignatorFlag, secondDesignatorFlag))
            {
                return new SignalFullNameInfo(nameFromPin, pin, null, channelDesignatorFormat,
                    string.Empty, string.Empty, string.Empty, pin.Designator, true);
            }

            var channelDesignatorKeywords = ConnectionSignalUtils.GetChannelDesignatorKeywords(
                nameFromPin, pin.GetSchematicId(), signalNamerPriorities.HierarchyPath, signalsCreator.Hierarchies);
            return new SignalFullNameInfo(nameFromPin, pin, channelDesignatorKeywords, channelDesignatorFormat,
                string.Empty, string.Empty, string.Empty, pin.Designator, true);
        }

        /// <summary>
        /// Splits a bus name at its bus prefix, ignoring case. For example, with prefix "D" the
        /// name "D[0..7]" becomes "D" with suffix "[0..7]". With no bus signals, or a name not
        /// starting with the prefix, the name stays whole and the suffix is empty.
        /// </summary>
        private string ObtainBusSignalSuffixFromName(ref string name, SignalName signalName)
        {
            var busSignalSuffix = string.Empty;
            var busSignals = signalName.Signals;
            if (busSignals != null && name.StartsWith(busSignals.BusPrefix, StringComparison.OrdinalIgnoreCase))
            {
                int startIdx = busSignals.BusPrefix.Length;
                busSignalSuffix = name.Substring(startIdx);
                name = name.Substring(0, startIdx);
            }

            return busSignalSuffix;
        }

        /// <summary>
        /// On a successful diff-pair parse, the name is cut back to its base and the parsed suffix
        /// is returned. Otherwise the name is left as it is and the suffix is empty.
        /// </summary>
        private string ObtainDiffPairSuffixFromName(ref string name)
        {
            if (ConnectionSignalUtils.TryParseSignalNameAsDiffPair(name, out var diffPairNameInfo))
            {
                name = diffPairNameInfo.Name;
                return diffPairNameInfo.DiffPairSuffix;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sheet numbers are appended only when the project option is on and the source schematic
        /// has a sheet number. Even then, none is added if any object visited on that schematic is
        /// a sheet symbol, off-page connector or port.
        /// </summary>
        private bool ShouldSheetNumberBeUsed(CoreObject sourceObject)
        {
            var sourceSchematic = signalsCreator.GetSchematic(sourceObject.GetSchematicId());
            if (!signalsCreator.ProjectOptions.AppendSheetNumbersToLocalNets
                || !sourceSchematic.HasSheetNumber())
            {
                return false;
            }
            
            var visitedObjects = signalsCreator.GetVisitedObjectsManager().GetVisitedObjects()
                .Where(obj => obj.Value.GetSchematicId() == sourceSchematic.Id);
            foreach (var visitedObject in visitedObjects)
            {
                if (visitedObject.Type == TObjectId.OBJECT_SHEETSYMBOL
                    || visitedObject.Type == TObjectId.OBJECT_OFFPAGE_CONNECTOR
                    || visitedObject.Type == TObjectId.OBJECT_PORT)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether a bus label fits the link type. A label that mismatches the link returns
        /// false, and the object is refused unless the connections offered by the provider show the
        /// opposite link type. With no provider, a mismatch always refuses the object.
        /// </summary>
        public bool IsConnectedObjectNameCorrect(BusSignals signals, Layer2Id objectId, ConnectionLink connectionLink, int? busSignalIndex,
                                                 Func<IEnumerable<Layer2Id>> connectionsIdsProvider = null,
                                                 IMaskingDataProvider dataProvider = null)
        {
            if (!connectionLink.Is(ConnectionType.BusSignal_Vector))
            {
                if (signals.IsBusSignalsLabel())
                {
                    // On a non-vector link, a bus-signals label is wrong. Refusal is skipped only
                    // when at least one provided connection is a BusSignal_Vector.
                    if (connectionsIdsProvider is null || connectionsIdsProvider.Invoke()
                                                                .Select(connId => dataProvider.GetCoreObject(connId))
                                                                .Cast<Connection>()
                                                                .All(conn => conn.GetConnectionType() != ConnectionType.BusSignal_Vector))
                    {
                        signalsCreator.RefuseObject(objectId);
                    }
                    return false;
                }
            }
            else
            {
                if (!signals.IsBusSignalsLabel())
                {
                    // On a vector link, a plain label is wrong. Refusal is skipped only when at
                    // least one provided connection is not a BusSignal_Vector.
                    if (connectionsIdsProvider is null || connectionsIdsProvider.Invoke()
                                                                .Select(connId => dataProvider.GetCoreObject(connId))
                                                                .Cast<Connection>()
                                                                .All(conn => conn.GetConnectionType() == ConnectionType.BusSignal_Vector))
                    {
                        signalsCreator.RefuseObject(objectId);
                    }
                    return false;
                }
                // A matching bus label also needs an index that is either inside the label's range
                // or negative; a missing index fails.
                return busSignalIndex.HasValue && (signals.IsIndexInRange(busSignalIndex.Value)
                                                   || IsSpecialBusIndex(busSignalIndex.Value));
            }
            return true;
        }

        /// <summary>
        /// Lazy iterator: nothing is resolved until the caller enumerates it, and each item pairs
        /// an object with its schematic and a hierarchy path. Entries whose schematic or object
        /// cannot be found are skipped without notice.
        /// </summary>
        public IEnumerable<(CoreObject, SchematicData, HierarchyPath)> GetObjectsToProcess(
            string objectsName, TObjectId objectsType, IEnumerable<(Layer2Id, Layer2Id)> originalList,
            SchematicData currSchematic, HierarchyPath currHierarchyPath, bool ignoreCurrHierarchy = false,
            bool isOneOfHierarchicalScopes = false)
        {
            foreach (var (objId, objSchematicId) in originalList)
            {
                // In cross-sheet mode, an off-page connector on the current sheet whose name is
                // local adds nothing here, so it is skipped.
                if (objSchematicId == currSchematic.Id && objectsType == TObjectId.OBJECT_OFFPAGE_CONNECTOR
                    && signalsCreator.HierarchyModeForCompile == TFlattenMode.sFLATTEN_CROSS_SHEET
                    && signalsCreator.LocalPowerObjectsCollector.IsLocal(objectsName, objSchematicId))
                {
                    continue;
                }

                var objSchematic = currSchematic.GetProject().GetSchematic(objSchematicId);
                var obj = objSchematic?.GetCoreObject(objId);

                if (obj is null)
                {
                    continue;
                }

                // Local processing, or a wireless symbol within a hierarchical scope, keeps just
                // the current path and does not expand into other hierarchies.
                if (signalsCreator.IsLocal()
                    || (isOneOfHierarchicalScopes && objectsType == TObjectId.OBJECT_WIRELESS_SYMBOL))
                {
                    yield return (obj, objSchematic, currHierarchyPath);
                    continue;
                }

                foreach (var hierarchyPath in GetHierarchyPathsToUse(objectsName, objectsType,
                                                                     currSchematic, objSchematic, currHierarchyPath))
                {
                    // With ignoreCurrHierarchy, the current path is dropped while every other path
                    // of the object is still returned.
                    if ((hierarchyPath.Equals(currHierarchyPath)) && ignoreCurrHierarchy)
                    {
                        continue;
                    }
                    yield return (obj, objSchematic, hierarchyPath);
                }
            }
        }

        /// <summary>
        /// Returns every hierarchy path of the checked schematic when it differs from the current
        /// one. The same happens in cross-sheet mode for an off-page connector, or for a power
        /// object present on the current sheet, whose name is not local there. Otherwise only the
        /// current path is used.
        /// </summary>
        private IEnumerable<HierarchyPath> GetHierarchyPathsToUse(
            string objectsName, TObjectId objectsType, SchematicData currSchematic,
            SchematicData schematicToCheck, HierarchyPath currHierarchyPath)
        {
            if (currSchematic.Id != schematicToCheck.Id
                || (signalsCreator.HierarchyModeForCompile == TFlattenMode.sFLATTEN_CROSS_SHEET
                    && ((objectsType == TObjectId.OBJECT_OFFPAGE_CONNECTOR
                         && !signalsCreator.LocalPowerObjectsCollector.IsLocal(objectsName, currSchematic.Id))
                        || (objectsType == TObjectId.OBJECT_POWER_OBJECT
                            && currSchematic.HasAnyPowerObjectWithGivenName(objectsName)
                            && !signalsCreator.LocalPowerObjectsCollector.IsLocal(objectsName, currSchematic.Id)))))
            {
                return signalsCreator.Hierarchies.GetAllHierarchy(schematicToCheck.Id);
            }

            return new List<HierarchyPath> { currHierarchyPath };
        }
    }
}
