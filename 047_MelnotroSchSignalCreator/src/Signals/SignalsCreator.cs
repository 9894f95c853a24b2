/*
 * Builds one signal from a connection link and tracks the state used while building it. Each
 * public CreateSignal(ConnectionLink, ...) overload first resets per-signal state through the
 * abstract ClearState hook. It then runs the abstract CalculateSignal for one hierarchy path, or
 * for every path of the link's schematic, and finishes with the parameterless CreateSignal. During
 * calculation, subclasses pass candidate names and bus dimensions to
 * TryToUpgradeSignalInformation, which keeps the best candidate so far; CreateSignalContext later
 * turns CreationSignalType and those values into a context object. Visited pins and objects are
 * per signal, while the pin-info cache, the refused ids and the name generator can be shared
 * between creators.
 */
using Melnotro.Dxp.Common;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project;
using ProjectOptions = Melnotro.Sch.Data.Project.Project.ProjectOptions;
using Melnotro.Sch.SignalCreator.Collectors;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;
using System; 
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
 

namespace Melnotro.Sch.SignalCreator.Signals
{
    /// <summary>
    /// Exposes its temporary calculation state through the ISignalTraceContext getters, so tracing
    /// helpers read and update the same values that the creator keeps.
    /// </summary>
    public abstract class SignalsCreator : ISignalTraceContext
    {
        /// <summary>
        /// Outcome of comparing candidate bus width and offset with the current ones;
        /// TryToUpgradeSignalInformation picks its next step from it.
        /// </summary>
        private enum UpgradeTrialResult
        {
            eNewValuesBetter = 0,
            eNoDifferencesFound = 1,
            eOldValuesBetter = 2
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The dictionary and set are stored by reference, so pin infos and refusals recorded here
        /// are seen by every creator built with the same instances.
        /// </summary>
        protected SignalsCreator(VisitedObjectsManager visitedObjectsManager, ConnectionNameGenerator connectionNameGenerator,
            Dictionary<HierarchyObjId, PinInfo> pinToPinInfo, HashSet<Layer2Id> refusedObjectsIds)
        {
            VisitedObjectsManager = visitedObjectsManager;
            Utils = new SignalsCreatorUtils(this);
            ConnectionNameGenerator = connectionNameGenerator;
            PinToPinInfo = pinToPinInfo;
            RefusedObjectsIds = refusedObjectsIds;
        }

        /// <summary>
        /// Standalone form: every collaborator is created fresh, so nothing is shared with other
        /// creators.
        /// </summary>
        protected SignalsCreator(ProjectData project, SignalRange signalsRange)
        {
            VisitedObjectsManager = new VisitedObjectsManager();
            Utils = new SignalsCreatorUtils(this);
            ConnectionNameGenerator = new ConnectionNameGenerator(signalsRange, project);

            PinToPinInfo = new Dictionary<HierarchyObjId, PinInfo>();
            RefusedObjectsIds = new HashSet<Layer2Id>();
        }

        public abstract ProjectData Project { get; }
        public abstract ProjectOptions ProjectOptions { get; }
        public abstract RT_Workspace.TFlattenMode HierarchyModeForCompile { get; }

        public abstract ConnectionNameProvider ConnectionNameProvider { get; }

        public abstract ProjectHierarchies Hierarchies { get; }
        public abstract ProjectStructure Structure { get; }

        public abstract ProjectScopeObjectsCollector ProjectScopeObjectsCollector { get; }
        public abstract LocalPowerObjectsCollector LocalPowerObjectsCollector { get; }

        public abstract bool IsLocal();
        public abstract SchematicData GetSchematic(Layer2Id schematicId);
        /// <summary>
        /// Subclass reset hook, called at the start of each public CreateSignal(ConnectionLink,
        /// ...) call with the link and the starting path.
        /// </summary>
        protected abstract void ClearState(CoreObject initSourceObject, HierarchyPath initHierarchyPath);

        public abstract SignalInfo CreateSignal(Pin pin, HierarchyPath hierarchyPath);
        public abstract SignalInfo CreateSignal(HarnessEntry harnessEntry, HierarchyPath hierarchyPath);
        public abstract SignalInfo CreateSignal(OutLinkInfo outLink,
            SignalType creationSignalType = SignalType.eNormal);
        public abstract SignalInfo CreateSignal(string hiddenNetName, List<PinInfo> alternateHiddenPins);

        /// <summary>
        /// Accumulates into the shared temporary state instead of returning a value; note that
        /// busSignalIndex defaults to -1, not null.
        /// </summary>
        protected abstract void CalculateSignal(ConnectionLink connectionLink, HierarchyPath hierarchyPath,
            int? repeatValue = null, int? busSignalIndex = -1, HarnessEntriesPath? harnessEntriesPath = null);
        protected abstract SignalInfo CreateSignal();

        public abstract Func<Layer2Id, bool> GetPredicateToGetPorts(Layer2Id schematicId);
        public abstract Func<Layer2Id, bool> GetPredicateToGetPowerObjects(string srcNetLabelText,
            Layer2Id schematicId);
        public abstract Func<Layer2Id, bool> GetPredicateToGetNetLabels(string srcPowerObjectName,
            Layer2Id schematicId);
        public abstract Func<Layer2Id, bool> GetPredicateToGetCrossSheetConnectors(Layer2Id schematicId, HierarchyPath hierarchyPath);

        // Temp signal info. Be careful when use it, it will work well only during signal calculation.
        protected SignalNameInfo SignalNameInfo { get; set; }
        /// <summary>
        /// Set to null by ClearState; the sub, wide and bus context builders read its FullName, so
        /// it must be assigned before CreateSignalContext runs for those types.
        /// </summary>
        protected SignalFullNameInfo SignalFullNameInfo { get; set; }

        protected SignalType CreationSignalType { get; set; }
        /// <summary>
        /// ClearState sets this to 0, so the first candidate with any positive width is taken by
        /// TryToUpgradeBusSignalWidthAndOffset.
        /// </summary>
        protected int BusSignalWidth { get; set; }
        protected int BusSignalOffset { get; set; }

        // Common objects
        protected VisitedObjectsManager VisitedObjectsManager { get; }
        protected SignalsCreatorUtils Utils { get; }
        protected ConnectionNameGenerator ConnectionNameGenerator { get; }
        protected Dictionary<HierarchyObjId, PinInfo> PinToPinInfo { get; }
        protected HashSet<Layer2Id> RefusedObjectsIds { get; }
        /// <summary>
        /// Searched linearly by VisitPin, so each visit costs time proportional to the pins already
        /// seen for this signal.
        /// </summary>
        protected List<Tuple<Pin, HierarchyPath>> VisitedPins { get; } = new List<Tuple<Pin, HierarchyPath>>();

        public SignalNameInfo GetSignalNameInfo() => SignalNameInfo;
        public SignalType GetCreationSignalType() => CreationSignalType;
        public int GetBusSignalWidth() => BusSignalWidth;
        public int GetBusSignalOffset() => BusSignalOffset;

        public IEnumerable<Tuple<Pin, HierarchyPath>> GetVisitedPins() => VisitedPins;

        /// <summary>
        /// Adds the pin and returns true only when no entry has both the same pin Id and an equal
        /// hierarchy path; the same pin under another path counts as new.
        /// </summary>
        public bool VisitPin(Tuple<Pin, HierarchyPath> pinToVisit)
        {
            if (VisitedPins.All(p => !p.Item1.Id.Equals(pinToVisit.Item1.Id) || !p.Item2.Equals(pinToVisit.Item2)))
            {
                VisitedPins.Add(pinToVisit);
                return true;
            }

            return false;
        }

        public VisitedObjectsManager GetVisitedObjectsManager() => VisitedObjectsManager;

        public SignalsCreatorUtils GetUtils() => Utils;

        /// <summary>
        /// Keyed by pin id plus path; the lock lets creators that share the dictionary end up with
        /// a single PinInfo per key, built on first request with its computed full names.
        /// </summary>
        public PinInfo GetPinInfo(Pin pin, HierarchyPath hierarchyPath, ProjectHierarchies hierarchies)
        {
            var key = new HierarchyObjId(pin.Id, hierarchyPath);

            lock (PinToPinInfo)
            {
                if (!PinToPinInfo.TryGetValue(key, out PinInfo? pinInfo))
                {
                    PinToPinInfo.Add(key, pinInfo = CreatePinInfo(pin, hierarchyPath,
                        ConnectionSignalUtils.GetPinFullName(pin, hierarchyPath, hierarchies, Project)));
                }

                return pinInfo;
            }
        }

        /// <summary>
        /// Each call mints a new Layer3Id, so the cache in GetPinInfo is what keeps one id per pin
        /// and path.
        /// </summary>
        private PinInfo CreatePinInfo(Pin pin, HierarchyPath hierarchyPath, (string fullName, string hierarchyFullName) pinFullName) =>
            new PinInfo(Layer3Id.Create(), pin, hierarchyPath, pinFullName.hierarchyFullName, pin.OwnerObject.GetUniqueId(),
                pinFullName.fullName);

        /// <summary>
        /// Dictionary.Add throws if the key is already present, so callers must not add a pin and
        /// path that GetPinInfo or an earlier AddPinInfo already stored.
        /// </summary>
        public void AddPinInfo(PinInfo pinInfo)
        {
            var key = new HierarchyObjId(pinInfo.Value.Id, pinInfo.HierarchyPath);

            lock (PinToPinInfo)
            {
                PinToPinInfo.Add(key, pinInfo);
            }
        }

        /// <summary>
        /// Ids added here make ShouldBeTreatedAsFloating return true for that object; unlike the
        /// pin cache, this set is not locked.
        /// </summary>
        public void RefuseObject(Layer2Id objectId) => RefusedObjectsIds.Add(objectId);

        public string GetAutogeneratedName(Layer2Id connLinkId, HierarchyPath hierarchyPath)
        {
            return ConnectionNameGenerator.GetAutogeneratedName(connLinkId, hierarchyPath);
        }

        /// <summary>
        /// Only a signal whose full name came from the generator gives its index back, so
        /// hand-named signals leave the counter unchanged.
        /// </summary>
        public virtual void DecrementNextAutogeneratedNameIndexIfNeeded(SignalInfo signal)
        {
            if (signal.FullNameInfo.HasAutogeneratedFullName)
            {
                ConnectionNameGenerator.DecrementNextAutogeneratedNameIndex();
            }
        }

        /// <summary>
        /// Resets the type, the bus width and offset, the full-name info and both visited
        /// collections; SignalNameInfo is left as it is.
        /// </summary>
        protected void ClearState()
        {
            SignalFullNameInfo = null!;
            CreationSignalType = SignalType.eNormal;
            BusSignalWidth = 0;
            BusSignalOffset = 0;
            VisitedPins.Clear();
            VisitedObjectsManager.Clear();
        }

        /// <summary>
        /// State is cleared once, and then every hierarchy path of the link's schematic adds to the
        /// same signal; if there are no paths, the signal is built with no calculation.
        /// </summary>
        public SignalInfo CreateSignal(ConnectionLink connectionLink)
        {
            ClearState(connectionLink, HierarchyPath.Empty);

            var schematicId = connectionLink.GetSchematicId();
            var allHierarchy = Hierarchies.GetAllHierarchy(schematicId);

            foreach (var hierarchyPath in allHierarchy)
            {
                CalculateSignal(connectionLink, hierarchyPath);
            }

            return CreateSignal();
        }

        /// <summary>
        /// Single-path form; the optional arguments are passed to CalculateSignal unchanged.
        /// </summary>
        public SignalInfo CreateSignal(ConnectionLink connectionLink, HierarchyPath hierarchyPath,
            int? repeatValue = null, int? busSignalIndex = -1, HarnessEntriesPath? harnessEntriesPath = null)
        {
            ClearState(connectionLink, hierarchyPath);

            CalculateSignal(connectionLink, hierarchyPath, repeatValue, busSignalIndex, harnessEntriesPath);

            return CreateSignal();
        }

        /// <summary>
        /// Wide and Bus share one builder; any other enum value throws.
        /// </summary>
        protected SignalContext CreateSignalContext()
        {
            return CreationSignalType switch
            {
                SignalType.eNormal => new SignalContext(),
                SignalType.eSub => CreateSubSignalContext(),
                SignalType.eWide or SignalType.eBus => CreateWideOrBusSignalContext(),
                SignalType.eHarness => CreateHarnessSignalContext(),
                _ => throw new ArgumentOutOfRangeException($"Unhandled value for signal type: {CreationSignalType}")
            };
        }

        /// <summary>
        /// The sub-signal index comes from the chosen signal name, and the prefix comes from the
        /// name and the full name.
        /// </summary>
        private SubSignalContext CreateSubSignalContext()
        {
            var busSignalPrefix = SignalsCreatorUtils.GetBusSignalPrefix(Utils, SignalNameInfo, SignalFullNameInfo.FullName);
            return new SubSignalContext(GetSignalNameInfo().SignalName.GetSubSignalIndex(), busSignalPrefix);
        }

        /// <summary>
        /// Kind and prefix are computed the same way for both; only the constructed context type
        /// differs.
        /// </summary>
        private SignalContext CreateWideOrBusSignalContext()
        {
            var busSignalKind = SignalsCreatorUtils.GetBusSignalKind(SignalNameInfo.SignalName);
            var busSignalPrefix = SignalsCreatorUtils.GetBusSignalPrefix(Utils, SignalNameInfo, SignalFullNameInfo.FullName);
            return CreationSignalType == SignalType.eWide
                ? new WideSignalContext(BusSignalWidth, BusSignalOffset, busSignalKind, busSignalPrefix)
                : new BusSignalContext(BusSignalWidth, BusSignalOffset, busSignalKind, busSignalPrefix);
        }

        /// <summary>
        /// Picks the alphanumerically smallest non-empty harness type among visited objects.
        /// Example: "B2", "", "A10" gives "B2", then skips "", then "A10" replaces "B2". A null or
        /// empty current value is replaced by any value. With no harness-typed objects, null is
        /// passed.
        /// </summary>
        private HarnessSignalContext CreateHarnessSignalContext()
        {
            string? harnessType = null;
            foreach (var visitedObject in VisitedObjectsManager.GetVisitedObjects())
            {
                if (visitedObject.Value is IHasHarnessType hasHarnessType)
                {
                    var currValue = hasHarnessType.GetHarnessType();
                    if (string.IsNullOrEmpty(harnessType) ||
                        (currValue.Length != 0 && AlphaNumericComparatorFast.Instance.Compare(currValue, harnessType) < 0))
                    {
                        harnessType = currValue;
                    }
                }
            }

            return new HarnessSignalContext(harnessType);
        }
        
        /// <summary>
        /// Merges one candidate into the kept result. When both names come from buses, their bus
        /// prefixes are compared first, and a decisive result ends the merge. Otherwise the larger
        /// width, then the smaller offset, wins. On a full tie, the name priorities decide.
        /// </summary>
        protected void TryToUpgradeSignalInformation(SignalName tempSignalName,
            SignalNamerPriorities tempSignalNamerPriorities, int tempBusSignalWidth, int tempBusSignalOffset)
        {
            // check by bus prefix in SignalName, useful if we collected autogenerated net and by bus net from Net labels
            if (tempSignalName is SignalNameFromBus newHierNetInfo &&
                SignalNameInfo.SignalName is SignalNameFromBus curNetInfo)
            {
                // Plain names built from bus prefixes, so the comparison ignores bus indices; the
                // new candidate goes in cur and the current name in cand, as named.
                var cur = new SignalName(
                    newHierNetInfo.Signals.BusPrefix,
                    newHierNetInfo.SourceObject,
                    newHierNetInfo.SourceConnectionLinkId,
                    newHierNetInfo.IsAutogenerated);

                var cand = new SignalName(
                    curNetInfo.Signals.BusPrefix,
                    curNetInfo.SourceObject,
                    curNetInfo.SourceConnectionLinkId,
                    curNetInfo.IsAutogenerated);

                // On success, the whole candidate is adopted: name, priorities, width and offset.
                if (Utils.ShouldBeNewSignalName(cur, cand, tempSignalNamerPriorities,
                        SignalNameInfo.SignalNamerPriorities, out var cmpRes))
                {
                    SignalNameInfo = new SignalNameInfo(tempSignalName, tempSignalNamerPriorities);
                    BusSignalWidth = tempBusSignalWidth;
                    BusSignalOffset = tempBusSignalOffset;
                }

                // A zero cmpRes means the prefixes did not decide, so width and offset are
                // compared next.
                if (cmpRes != 0)
                {
                    return;
                }
            }

            // On eNewValuesBetter, width and offset are already stored by the callee, so only the
            // name is replaced here.
            var result = TryToUpgradeBusSignalWidthAndOffset(tempBusSignalWidth, tempBusSignalOffset);
            switch (result)
            {
                case UpgradeTrialResult.eNewValuesBetter:
                    SignalNameInfo = new SignalNameInfo(tempSignalName, tempSignalNamerPriorities);
                    break;
                case UpgradeTrialResult.eNoDifferencesFound:
                    TryToUpgradeSignalNameInfo(tempSignalName, tempSignalNamerPriorities);
                    break;
                case UpgradeTrialResult.eOldValuesBetter:
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the name and priorities can change here; bus width and offset stay as they are.
        /// </summary>
        protected void TryToUpgradeSignalNameInfo(SignalName tempSignalName, SignalNamerPriorities tempSignalNamerPriorities)
        {
            if (Utils.ShouldBeNewSignalName(tempSignalName, SignalNameInfo.SignalName, tempSignalNamerPriorities,
                    SignalNameInfo.SignalNamerPriorities, out _))
            {
                SignalNameInfo = new SignalNameInfo(tempSignalName, tempSignalNamerPriorities);
            }
        }

        /// <summary>
        /// Example with current width 8 and offset 4: a candidate of 16/6 stores 16/6; a candidate
        /// of 8/0 stores offset 0; 8/4 is a tie; 4/0 changes nothing and reports eOldValuesBetter.
        /// </summary>
        private UpgradeTrialResult TryToUpgradeBusSignalWidthAndOffset(int tempBusSignalWidth, int tempBusSignalOffset)
        {
            if (BusSignalWidth < tempBusSignalWidth)
            {
                BusSignalWidth = tempBusSignalWidth;
                BusSignalOffset = tempBusSignalOffset;
                return UpgradeTrialResult.eNewValuesBetter;
            }

            if (BusSignalWidth == tempBusSignalWidth)
            {
                if (BusSignalOffset > tempBusSignalOffset)
                {
                    BusSignalOffset = tempBusSignalOffset;
                    return UpgradeTrialResult.eNewValuesBetter;
                }

                if (BusSignalOffset == tempBusSignalOffset)
                {
                    return UpgradeTrialResult.eNoDifferencesFound;
                }
            }

            return UpgradeTrialResult.eOldValuesBetter;
        }

        /// <summary>
        /// True when the object reports itself floating, or when its id was passed to RefuseObject.
        /// </summary>
        public bool ShouldBeTreatedAsFloating(ITraceObject traceObject) =>
            (traceObject is IFloatableObject floatable && floatable.IsFloating()) ||
             RefusedObjectsIds.Contains(traceObject.Id);
    }
}
