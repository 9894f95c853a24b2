/*
 * Collects the output of one compilation run: part occurrences grouped by designator, pin
 * occurrences grouped by pin id, and signals indexed both by full name and by id, plus separate
 * lists of wide, bus and harness signals. AddPart and AddSignal update the shared maps inside one
 * lock. Every signal passed to AddSignal or to the three list adders is also fed to the object
 * occurrences collector. The part-id map is built lazily from the designator map on first request,
 * so every part must be added before GetPartIdToOccurrences is first called. Sorting and InitIds
 * walk whatever has been gathered when they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.Model
{
    public class CompiledData : ICompiledData
    {
        /// <summary> 
        ///  Key - partial lower case designator - Value - list of part occurrences.
        ///  Contains part occurrences which are either 
        ///  subparts of MultiPartInfo or a regular PartInfo
        /// </summary> 
        private Dictionary<string, List<IPartInfo>> parts = new Dictionary<string, List<IPartInfo>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Filled on first access from parts by CollectPartIdToOccurrences; AddPart calls made
        /// after that do not change it.
        /// </summary>
        private readonly Lazy<Dictionary<Layer2Id, List<IPartInfo>>> partIdToOccurrences;
        /// <summary>
        /// Keyed by the Layer2Id of each pin's Value; a pin that appears in several part
        /// occurrences collects one PinInfo entry per occurrence.
        /// </summary>
        private Dictionary<Layer2Id, List<PinInfo>> pinIdToOccurrences = new Dictionary<Layer2Id, List<PinInfo>>();
        private readonly ObjectsOccurrencesCollector objectsOccurrencesCollector;
        private readonly DifferentialPairInfosCollector differentialPairInfosCollector = new DifferentialPairInfosCollector();
        /// <summary>
        /// Case-insensitive and keyed by full signal name; one name can map to several SignalInfo
        /// entries in insertion order, which AddOrUpdateSignal relies on when it takes the last
        /// one.
        /// </summary>
        private Dictionary<string, List<SignalInfo>> signalsMap =  new Dictionary<string, List<SignalInfo>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds only signals given to AddSignal or created by AddOrUpdateSignal; wide, bus and
        /// harness signals live only in their own lists.
        /// </summary>
        private Dictionary<Layer3Id, SignalInfo> signals = new Dictionary<Layer3Id, SignalInfo>();
        private List<SignalInfo> wideSignals = new List<SignalInfo>();
        private List<SignalInfo> busSignals = new List<SignalInfo>();
        private List<SignalInfo> harnessSignals = new List<SignalInfo>();

        public int Version { get; set; }
        public ProjectData Project { get; }
        public ProjectStructure ProjectStructure { get; }
        public ProjectHierarchies Hierarchies { get; }
        public IReadOnlyList<ProjectVariant> ProjectVariants { get; }
        public Annotations Annotations { get; }
        public ICompilationSettings CompilationSettings { get; }
        public RT_Workspace.TFlattenMode HierarchyMode { get; }

        private readonly object syncObj = new object();

        public CompiledData(
            ProjectData project,
            ProjectStructure projectStructure,
            ProjectHierarchies hierarchies,
            IReadOnlyList<ProjectVariant> projectVariants,
            Annotations annotations,
            ICompilationSettings compilationSettings)
        {
            Project = project ?? throw new ArgumentNullException(nameof(project));
            ProjectStructure = projectStructure ?? throw new ArgumentNullException(nameof(projectStructure));
            Hierarchies = hierarchies ?? throw new ArgumentNullException(nameof(hierarchies));
            ProjectVariants = projectVariants ?? throw new ArgumentNullException(nameof(projectVariants));
            Annotations = annotations ?? throw new ArgumentNullException(nameof(annotations));
            CompilationSettings = compilationSettings ?? throw new ArgumentNullException(nameof(CompilationSettings));
            // Deferred so that the map reflects parts as they stand at the first
            // GetPartIdToOccurrences call.
            partIdToOccurrences = new Lazy<Dictionary<Layer2Id, List<IPartInfo>>>(CollectPartIdToOccurrences);
            objectsOccurrencesCollector = new ObjectsOccurrencesCollector(project.Schematics);
            HierarchyMode = projectStructure.HierarchyMode;
        }

        /// <summary>
        /// Regroups every entry of every designator list by the Id of its Part, so occurrences of
        /// one part under different designators share a list; for a multi-part the entry seen is
        /// the MultiPartInfo wrapper, since only wrappers are stored in parts.
        /// </summary>
        private Dictionary<Layer2Id, List<IPartInfo>> CollectPartIdToOccurrences()
        {
            Dictionary<Layer2Id, List<IPartInfo>> dictionary = new Dictionary<Layer2Id, List<IPartInfo>>();

            foreach (List<IPartInfo> partInfos in parts.Values)
            {
                foreach (IPartInfo partInfo in partInfos)
                {
                    if (!dictionary.TryGetValue(partInfo.Part.Id, out List<IPartInfo> partInfos2))
                        dictionary.Add(partInfo.Part.Id, partInfos2 = new List<IPartInfo>());

                    partInfos2.Add(partInfo);
                }
            }

            return dictionary;
        }

        public IReadOnlyDictionary<string, List<IPartInfo>> GetParts()
        {
            return parts;
        }

        public IReadOnlyDictionary<Layer2Id, List<IPartInfo>> GetPartIdToOccurrences()
        {
            return partIdToOccurrences.Value;
        }

        public IReadOnlyDictionary<Layer2Id, List<PinInfo>> GetPinIdToOccurrences()
        {
            return pinIdToOccurrences;
        }

        public ObjectsOccurrencesCollector GetObjectsOccurrencesCollector()
        {
            return objectsOccurrencesCollector;
        }

        public DifferentialPairInfosCollector GetDifferentialPairInfosCollector()
        {
            return differentialPairInfosCollector;
        }

        public SignalInfo GetSignal(Layer3Id signalId)
        {
            signals.TryGetValue(signalId, out var signalInfo);
            return signalInfo;
        }

        public Dictionary<Layer3Id, SignalInfo>.ValueCollection GetSignals()
        {
            return signals.Values;
        }

        public IReadOnlyList<SignalInfo> GetWideSignals()
        {
            return wideSignals;
        }

        public IReadOnlyList<SignalInfo> GetBusSignals()
        {
            return busSignals;
        }

        public IReadOnlyList<SignalInfo> GetHarnessSignals()
        {
            return harnessSignals;
        }

        public List<string> GetSignalsFullNames()
        {
            return signalsMap.Keys.ToList();
        }

        public IReadOnlyDictionary<string, List<SignalInfo>> GetSignalsMap()
        {
            return signalsMap;
        }

        /// <summary>
        /// Builds one pin list per signal sharing the name, looked up ignoring case; an unknown
        /// name yields an empty outer list, not null.
        /// </summary>
        public List<IReadOnlyList<PinInfo>> GetSignalPins(string fullName, bool withDuplicates = false)
        {
            List<IReadOnlyList<PinInfo>> pins = new List<IReadOnlyList<PinInfo>>();

            if (signalsMap.TryGetValue(fullName, out var signals))
            {
                foreach (var signal in signals)
                {
                    pins.Add(signal.GetPins(withDuplicates));
                }
            }

            return pins;
        }

        public void AddPart(PartInfo newPartInfo, MultiPartNaming multiPartNaming)
        {
            lock (syncObj)
            {
                // Grouping by physical designator puts all slots of one multi-part designator into
                // a single list; the dictionary ignores case.
                string designator = newPartInfo.FullDesignatorInfo.ComponentPhysicalDesignator;
                if (!parts.TryGetValue(designator, out var partInfos))
                {
                    parts.Add(designator, partInfos = new List<IPartInfo>());
                }

                // Pins are registered before the part is placed, for multi-parts and regular parts
                // alike.
                foreach (PinInfo pinOccurrence in newPartInfo.GetPins())
                {
                    if (!pinIdToOccurrences.TryGetValue(pinOccurrence.Value.Id, out List<PinInfo> dictionaryPinOccurrences))
                    {
                        pinIdToOccurrences.Add(pinOccurrence.Value.Id, dictionaryPinOccurrences = new List<PinInfo>());
                    }
                    dictionaryPinOccurrences.Add(pinOccurrence);
                }

                if (newPartInfo.Part.IsMultiPart())
                {
                    // An unannotated multi-part never joins an existing group, and an annotated
                    // one with no matching free slot is treated the same way: each starts a new
                    // MultiPartInfo. When TryAttachToFreeSlot returns true it has already attached
                    // the part, so nothing more is done here.
                    if (!newPartInfo.IsAnnotated() || !TryAttachToFreeSlot(newPartInfo, partInfos))
                    {
                        // Two slot-1 ids, one built without and one with the given
                        // multiPartNaming, are combined with the part's own designator info for
                        // the new wrapper.
                        string slotSourceDesignator = PartUtils.GetSlotId(1);
                        string slotDesignator = PartUtils.GetSlotId(1, multiPartNaming);

                        PartFullDesignatorInfo fullDesignator = new PartFullDesignatorInfo(newPartInfo.FullDesignatorInfo, slotSourceDesignator, slotDesignator);
                        // The wrapper gets a fresh Layer3Id and holds this part as its first
                        // subpart, which TryAttachToFreeSlot later inspects; the part is linked
                        // back to it as owner.
                        var multiPartInfo = new MultiPartInfo(Layer3Id.Create(), fullDesignator);
                        multiPartInfo.AddSubPart(newPartInfo);
                        newPartInfo.SetOwnerPart(multiPartInfo);
                        partInfos.Add(multiPartInfo);
                    }
                }
                else
                {
                    partInfos.Add(newPartInfo);
                }
            }
        }

        /// <summary>
        /// Scans the designator's list in order and attaches the part to the first MultiPartInfo
        /// that accepts it and matches its kind: an alternate joins only a group whose first
        /// subpart is an alternate of the same project variant, and a regular part only a group
        /// whose first subpart is not an alternate. A candidate failing the kind check is skipped.
        /// Example: [M1 led by an alternate of variant A, M2 led by a regular part]; a regular part
        /// both accept lands in M2, while an alternate of variant B lands in neither and false is
        /// returned.
        /// </summary>
        private bool TryAttachToFreeSlot(PartInfo newPartInfo, List<IPartInfo> partInfos)
        {
            foreach (var partInfo in partInfos)
            {
                if (partInfo is MultiPartInfo multiPartInfo && multiPartInfo.CanBeAddedAsSubPart(newPartInfo))
                {
                    if (multiPartInfo.GetSubParts().First() is AlternatePartInfo firstAlternatePart)
                    {
                        if (newPartInfo is AlternatePartInfo alternatePartInfo && firstAlternatePart.ProjectVariantUniqueId.Equals(alternatePartInfo.ProjectVariantUniqueId))
                        {
                            multiPartInfo.AddSubPart(newPartInfo);
                            newPartInfo.SetOwnerPart(multiPartInfo);

                            return true;
                        }
                    }
                    else if (!(newPartInfo is AlternatePartInfo))
                    {
                        multiPartInfo.AddSubPart(newPartInfo);
                        newPartInfo.SetOwnerPart(multiPartInfo);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the name list on first use, feeds the signal to the object and differential-pair
        /// collectors, then indexes it by name and by id; an Id already present in signals makes
        /// Dictionary.Add throw.
        /// </summary>
        public void AddSignal(SignalInfo newSignal)
        {
            lock (syncObj)
            {
                if (!signalsMap.TryGetValue(newSignal.FullNameInfo.FullName, out var signalList))
                {
                    signalsMap.Add(newSignal.FullNameInfo.FullName, signalList = new List<SignalInfo>());
                }

                objectsOccurrencesCollector.CollectObjectsOccurrences(newSignal);
                differentialPairInfosCollector.AssignToDifferentialPairInfo(newSignal);

                signalList.Add(newSignal);
                signals.Add(newSignal.Id, newSignal);
            }
        }

        /// <summary>
        /// Signal name can have its own id or have a pin of it. If the name is same, we get existing signal and add pin to it. 
        /// Otherwise create a new signal with the new pin
        /// </summary>
        public void AddOrUpdateSignal(SignalFullNameInfo fullNameInfo, PinInfo pin, ProjectData project)
        {
            SignalInfo lastSignalWithSameFullName;
            // An existing name reuses the most recently added signal with that name instead of
            // creating one.
            if (signalsMap.TryGetValue(fullNameInfo.FullName, out var signalList))
            {
                lastSignalWithSameFullName = signalList.Last();
            }
            else 
            {
                signalsMap.Add(fullNameInfo.FullName, signalList = new List<SignalInfo>());

                // A new name becomes a GlobalSignalInfo whose hidden flag comes from this first
                // pin; it is registered by name and id but, unlike in AddSignal, is not passed to
                // the collectors.
                lastSignalWithSameFullName = new GlobalSignalInfo(Layer3Id.Create(), fullNameInfo)
                {
                    IsHidden = pin.Value.IsHidden(),
                };

                signalList.Add(lastSignalWithSameFullName);
                signals.Add(lastSignalWithSameFullName.Id, lastSignalWithSameFullName);
            }

            lastSignalWithSameFullName.AddPin(pin);

            // This holds for a signal created just above and for an existing last signal that is
            // global. Each such call adds one LocalSignalInfo holding only this pin, tied to the
            // pin's schematic and hierarchy path, so two pins on one name give the global signal
            // two pins and two local signals.
            if (lastSignalWithSameFullName is GlobalSignalInfo globalSignalInfo)
            {
                LocalSignalInfo localSignalInfo = new LocalSignalInfo(Layer3Id.Create(), fullNameInfo, pin.Value.GetSchematic(project), pin.HierarchyPath)
                {
                    IsHidden = pin.Value.IsHidden(),
                };

                localSignalInfo.AddPin(pin);
                globalSignalInfo.AddLocalSignal(localSignalInfo);
            }
        }

        /// <summary>
        /// Sort signals ascending by pins and objects by id
        /// </summary>
        public void SortSignalsPinsAndObjects()
        {
            // Covers the indexed signals and the three side lists; local signals of global ones
            // are sorted separately because AddOrUpdateSignal attaches them to their global signal
            // without indexing them.
            foreach (var signalInfo in signals.Values.Concat(wideSignals).Concat(busSignals).Concat(harnessSignals))
            {
                signalInfo.SortPins();
                signalInfo.SortObjects();

                if (signalInfo is GlobalSignalInfo globalSignalInfo)
                {
                    foreach (var localSignalInfo in globalSignalInfo.LocalSignals)
                    {
                        SignalInfo localSignal = localSignalInfo;
                        localSignal.SortPins();
                        localSignal.SortObjects();
                    }
                }
            }
        }

        /// <summary>
        /// Side-list signals reach the object occurrences collector but not signalsMap or signals,
        /// so GetSignal and GetSignalPins do not find them.
        /// </summary>
        public void AddWideSignal(SignalInfo newWideSignal)
        {
            objectsOccurrencesCollector.CollectObjectsOccurrences(newWideSignal);
            wideSignals.Add(newWideSignal);
        }

        public void AddBusSignal(SignalInfo newBusSignal)
        {
            objectsOccurrencesCollector.CollectObjectsOccurrences(newBusSignal);
            busSignals.Add(newBusSignal);
        }

        public void AddHarnessSignal(SignalInfo newHarnessSignal)
        {
            objectsOccurrencesCollector.CollectObjectsOccurrences(newHarnessSignal);
            harnessSignals.Add(newHarnessSignal);
        }

        /// <summary>
        /// Calls InitId on each top-level part entry, regular parts and MultiPartInfo wrappers
        /// alike, on each pin occurrence and, through the collector, on the object occurrences.
        /// </summary>
        public void InitIds()
        {
            foreach (List<IPartInfo> partInfos in parts.Values)
            {
                partInfos.ForEach(partInfo => { partInfo.InitId(); });
            }

            foreach (List<PinInfo> dictionaryPinOccurrences in pinIdToOccurrences.Values)
            {
                dictionaryPinOccurrences.ForEach(pinInfo => { pinInfo.InitId(); });
            }

            objectsOccurrencesCollector.InitIds();
        }
    }
}
