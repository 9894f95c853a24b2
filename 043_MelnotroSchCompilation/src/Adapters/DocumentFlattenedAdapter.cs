/*
 * Presents a whole compiled project as one flattened schematic document, so callers of the
 * document interface see every part, net, rule and class of the project in a single place. Most
 * lists come straight from the ProjectAdapter. Derived lists such as rules, classes, rooms and
 * differential pairs are built by collector objects the first time they are read, and are then
 * kept in Lazy fields. The protected constructor shares those Lazy fields, so copies reuse work
 * already done. Net properties are resolved from an object handle through the compiled occurrences
 * collector, which picks one occurrence on the main hierarchy path. The result is cached per
 * object id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters.PropertiesDataModel;
using Melnotro.Sch.Compilation.Adapters.Collectors;
using Melnotro.Sch.Compilation.Adapters.Comparators;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel_SchematicInterface;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_PropertiesDataModel;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

using DXP_Workspace = RT_Workspace;
using DXP_SchDataModel = RT_SchDataModel;
using DXP_PropertiesDataModel = RT_PropertiesDataModel;

namespace Melnotro.Sch.Compilation.Adapters
{
    /// <summary>
    /// Hierarchy navigation is flattened away: the child, parent and sheet-symbol counts are zero,
    /// and the matching indexers return null.
    /// </summary>
    public class DocumentFlattenedAdapter : DocumentBaseAdapter
    {
        /// <summary>
        /// Each Lazy runs its factory on the first read of Value and then returns the same list.
        /// With the default thread-safety mode, the factory runs only once even if several threads
        /// read it.
        /// </summary>
        private Lazy<IReadOnlyList<PartAdapter>> partAdapters;
        private Lazy<IReadOnlyList<ComponentAdapter>> componentAdapters;
        private Lazy<IReadOnlyList<RuleAdapter>> ruleAdapters;
        private Lazy<IReadOnlyList<ChannelClassAdapter>> channelClassAdapters;
        private Lazy<IReadOnlyList<ComponentClassAdapter>> componentClassAdapters;
        private Lazy<IReadOnlyList<NetClassAdapter>> netClassAdapters;
        private Lazy<IReadOnlyList<DifferentialPairClassAdapter>> differentialPairClassAdapters;
        private Lazy<IReadOnlyList<RoomAdapter>> roomAdapters;
        private Lazy<Dictionary<string, List<INetItem>>> netItemFromPortName;
        private Lazy<Dictionary<string, List<INetItem>>> netItemFromCrossSheetText;
        /// <summary>
        /// Built on demand by DM_PartsAnnotate or DM_PartAnnotateCount instead of through a Lazy,
        /// so it stays null until one of them is called.
        /// </summary>
        private List<PartAdapter> partAnnotateAdapters;
        private Lazy<IReadOnlyDictionary<Layer3Id, NetAdapter>> netsMap;
        private Lazy<IReadOnlyDictionary<Layer3Id, HarnessNetAdapter>> harnessNetsMap;
        private Lazy<IReadOnlyDictionary<Layer3Id, DifferentialPairAdapter>> netIdToDifferentialPair;
        /// <summary>
        /// Cache of net properties keyed by object id. It is created on the first insert and is not
        /// shared with copies made through the protected constructor.
        /// </summary>
        private Dictionary<Layer2Id, NetPropertiesAdapter> objectIdToNetProperties;

        /// <summary>
        /// Only the Lazy wrappers are created here; nothing is collected until a member reads a
        /// Value.
        /// </summary>
        public DocumentFlattenedAdapter(Layer3Id id, ProjectAdapter project)
          : base(id, project)
        {
            partAdapters = new Lazy<IReadOnlyList<PartAdapter>>(Project.GetPartAdapters);
            componentAdapters = new Lazy<IReadOnlyList<ComponentAdapter>>(Project.GetComponentAdapters);
            ruleAdapters = new Lazy<IReadOnlyList<RuleAdapter>>((() => new RuleAdaptersCollector(this).CollectRuleAdapters()));
            channelClassAdapters = new Lazy<IReadOnlyList<ChannelClassAdapter>>((() => new ChannelClassAdaptersCollector(this).CollectChannelClassAdapters()));
            // Reading componentAdapters.Value inside the factory ties component classes to the
            // component list, which is built first if it has not been built yet.
            componentClassAdapters = new Lazy<IReadOnlyList<ComponentClassAdapter>>((() => new ComponentClassAdaptersCollector(this, componentAdapters.Value).CollectComponentClassAdapters()));
            netClassAdapters = new Lazy<IReadOnlyList<NetClassAdapter>>((() => new NetClassAdaptersCollector(this).CollectNetClassAdapters()));
            differentialPairClassAdapters = new Lazy<IReadOnlyList<DifferentialPairClassAdapter>>((() => new DifferentialPairClassAdaptersCollector(this).CollectDifferentialPairClassAdapters()));
            // Rooms are derived from component classes, so the first room access also triggers
            // component class and component collection.
            roomAdapters = new Lazy<IReadOnlyList<RoomAdapter>>((() => new RoomAdaptersCollector(componentClassAdapters.Value).CollectRoomAdapters()));
            netItemFromPortName = new Lazy<Dictionary<string, List<INetItem>>>(GetPortNameMap);
            netItemFromCrossSheetText = new Lazy<Dictionary<string, List<INetItem>>>(GetCrossSheetMap);
            netsMap = new Lazy<IReadOnlyDictionary<Layer3Id, NetAdapter>>(CollectNetsMap);
            harnessNetsMap = new Lazy<IReadOnlyDictionary<Layer3Id, HarnessNetAdapter>>(CollectHarnessNetsMap);
            netIdToDifferentialPair = new Lazy<IReadOnlyDictionary<Layer3Id, DifferentialPairAdapter>>(CollectNetIdToDifferentialPair);
        }

        /// <summary>
        /// Copies the Lazy references instead of creating new ones, so a value computed through
        /// either instance is visible to both. partAnnotateAdapters is copied as its current
        /// reference. If it is still null here, each instance later builds its own list. The
        /// net-properties cache is not copied, so the copy starts with an empty one.
        /// </summary>
        protected DocumentFlattenedAdapter(Layer3Id id, DocumentFlattenedAdapter documentFlattened)
          : base(id, documentFlattened)
        {
            partAdapters = documentFlattened.partAdapters;
            componentAdapters = documentFlattened.componentAdapters;
            ruleAdapters = documentFlattened.ruleAdapters;
            channelClassAdapters = documentFlattened.channelClassAdapters;
            componentClassAdapters = documentFlattened.componentClassAdapters;
            netClassAdapters = documentFlattened.netClassAdapters;
            differentialPairClassAdapters = documentFlattened.differentialPairClassAdapters;
            roomAdapters = documentFlattened.roomAdapters;
            partAnnotateAdapters = documentFlattened.partAnnotateAdapters;
            netItemFromPortName = documentFlattened.netItemFromPortName;
            netItemFromCrossSheetText = documentFlattened.netItemFromCrossSheetText;
            netsMap = documentFlattened.netsMap;
            harnessNetsMap = documentFlattened.harnessNetsMap;
            netIdToDifferentialPair = documentFlattened.netIdToDifferentialPair;
        }

        protected override IReadOnlyList<NetAdapter> CollectNetAdapters()
        {
            // ToList makes a new list, so sorting it does not reorder the sequence returned by the
            // project.
            var netAdapters = Project.GetNetAdapters().ToList();
            netAdapters.Sort(NetAdapter.CompareWithNamesInDescendingOrder);
            return netAdapters;
        }

        protected override IReadOnlyList<BusAdapter> CollectBusAdapters()
        {
            return Project.GetBusAdapters();
        }

        protected override IReadOnlyList<HarnessNetAdapter> CollectHarnessNetAdapters()
        {
            return Project.GetHarnessNetAdapters();
        }

        /// <summary>
        /// Net items are copied into an IDMObjectsList so they can be sorted per object type with
        /// the shared comparator.
        /// </summary>
        protected override IDMObjectsList CollectNetItemAdapters()
        {
            IDMObjectsList netItems = new IDMObjectsList();
            foreach (var item in Project.GetNetItemAdapters())
            {
                netItems.Add(item);
            }

            // The cross-sheet and port sorts are separate calls, each scoped to one object type.
            // Other item types are left in insertion order.
            netItems.Sort(IDMObjectType.eCrossSheet, NetItemAdaptersComparator.Instance);
            netItems.Sort(IDMObjectType.ePort, NetItemAdaptersComparator.Instance);
            return netItems;
        }

        protected override IReadOnlyList<SheetSymbolAdapter> CollectSheetSymbolAdapters()
        {
            var sheetSymbols = Project.GetSheetSymbolAdapters().ToList();
            sheetSymbols.Sort(SheetSymbolAdapter.Compare);
            return sheetSymbols;
        }

        protected override IReadOnlyList<HarnessConnectorAdapter> CollectHarnessConnectorAdapters()
        {
            var harnessConnectors = Project.GetHarnessConnectorAdapters().ToList();
            harnessConnectors.Sort(HarnessConnectorAdapter.Compare);
            return harnessConnectors;
        }

        protected override IReadOnlyList<BlanketAdapter> CollectBlanketAdapters()
        {
            return Project.GetBlanketAdapters();
        }

        protected override IReadOnlyList<DifferentialPairAdapter> CollectDifferentialPairAdapters()
        {
            // Pairs are built from the project's compiled data, and nets are resolved through
            // Project.GetNetAdapter.
            return new DifferentialPairAdaptersCollector(this, Project.CompiledData, Project.GetNetAdapter).CollectDifferentialPairAdapters();
        }

        /// <summary>
        /// Gathers the parameters of every physical document in project order, removes duplicates,
        /// and then sorts the survivors, so the comparator never sees a null entry.
        /// </summary>
        protected override IReadOnlyList<ParameterAdapter> CollectParameterAdapters()
        {
            var parameters = new List<ParameterAdapter>();

            foreach (var documentPhysical in Project.GetDocumentPhysicalAdapters())
            {
                parameters.AddRange(UDMUtils.GetObjectAdapters<ParameterAdapter>(documentPhysical.DM_ParameterCount(), documentPhysical.DM_Parameters));
            }

            RemoveRedundantParameters(parameters);

            parameters.Sort(ParameterAdapter.Compare);
            return parameters;
        }

        /// <summary>
        /// Groups parameters by name and configuration and removes all but the last of each group,
        /// keeping earlier entries for parameters named Rule unless a later entry has the same
        /// value. Entries are nulled first and removed together at the end, which keeps the stored
        /// indices valid during the scan.
        /// </summary>
        private void RemoveRedundantParameters(List<ParameterAdapter> parameters)
        {
            // Keys are matched ignoring case, so names that differ only in case fall into the same
            // group.
            var parametersMap = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i < parameters.Count; i++)
            {
                var parameter = parameters[i];
                string name = parameter.DM_Name() ?? string.Empty;
                string configurationName = parameter.DM_ConfigurationName() ?? string.Empty;
                // The control-character separator keeps name and configuration apart: "AB" with
                // "C" and "A" with "BC" give different keys. Null names and configurations are
                // treated as empty.
                string key = $"{name}{'\u0001'}{configurationName}";

                if (!parametersMap.TryGetValue(key, out var parameterIndices))
                {
                    parameterIndices = new List<int>();
                    parametersMap.Add(key, parameterIndices);
                }
                parameterIndices.Add(i);
            }

            bool removedAnything = false;

            foreach (var parameterIndices in parametersMap.Values)
            {
                // The last index of a group is never visited as parameter1, so at least one member
                // of every group survives.
                for (int i = 0; i < parameterIndices.Count - 1; i++)
                {
                    var parameter1 = parameters[parameterIndices[i]];
                    // All members of a group share the same name apart from case, so checking
                    // parameter1's name decides the rule for the whole comparison.
                    bool isRuleParameter = string.Equals(parameter1.DM_Name(), "Rule", StringComparison.OrdinalIgnoreCase);

                    for (int j = i + 1; j < parameterIndices.Count; j++)
                    {
                        var parameter2 = parameters[parameterIndices[j]];
                        // A non-Rule parameter is dropped as soon as any later entry exists. A
                        // Rule parameter is dropped only when a later entry has the same value
                        // ignoring case. Example: Rule values "A", "B" and "a" at indices 1, 2 and
                        // 4: index 1 is nulled because it matches index 4, while 2 and 4 stay.
                        if (!isRuleParameter || string.Equals(parameter1.DM_Value(), parameter2.DM_Value(), StringComparison.OrdinalIgnoreCase))
                        {
                            parameters[parameterIndices[i]] = null;
                            removedAnything = true;
                            // One later match is enough to drop parameter1, so the inner scan
                            // stops there.
                            break;
                        }
                    }
                }
            }

            // RemoveAll runs only when something was nulled, which avoids a pass over the list
            // when nothing changed.
            if (removedAnything)
            {
                parameters.RemoveAll(p => p == null);
            }
        }

        /// <summary>
        /// Text frames from each physical document are appended in project order and are not
        /// sorted, unlike most other collections here.
        /// </summary>
        protected override IReadOnlyList<TextFrameAdapter> CollectTextFrameAdapters()
        {
            var textFrames = new List<TextFrameAdapter>();

            foreach (var documentPhysical in Project.GetDocumentPhysicalAdapters())
            {
                foreach (var textFrame in UDMUtils.GetObjects(documentPhysical.DM_TextFrameCount(), i => documentPhysical.DM_TextFrames(i)))
                {
                    textFrames.Add(textFrame as TextFrameAdapter);
                }
            }

            return textFrames;
        }

        /// <summary>
        /// The top schematic stands in for the flattened document's source. The null-conditional
        /// gives null when no schematic is returned for the top id.
        /// </summary>
        public override ISchDataObject GetSourceObject()
        {
            return GetTopSchematic()?.SchData;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eDocument;
        }

        public override string DM_SchHandle()
        {
            return null;
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eDocumentObject;
        }

        public override string DM_FullPath()
        {
            // The path of the top schematic is used, since the flattened document has no file of
            // its own. The result is null when no top schematic is found.
            return GetTopSchematic()?.GetFilePath();
        }

        public override string DM_FileName()
        {
            return PathHelper.GetFileName(GetTopSchematic()?.GetFilePath());
        }

        /// <summary>
        /// Looks up the schematic whose id the project structure marks as top.
        /// </summary>
        private SchematicData GetTopSchematic()
        {
            return Project.Schematics.Get(Project.ProjectStructure.TopSchematicId);
        }

        /// <summary>
        /// This returns null, and the matching count is 0. A loop driven by DM_ChildDocumentCount
        /// therefore never calls it.
        /// </summary>
        public override IDocument DM_ChildDocuments(int argIndex)
        {
            return null;
        }

        public override IDocument DM_ChildDocumentsIgnoreScope(int argIndex)
        {
            return null;
        }

        public override IDocument DM_ParentDocuments(int argIndex)
        {
            return null;
        }

        public override ISheetSymbol DM_ParentSheetSymbols(int argIndex)
        {
            return null;
        }

        /// <summary>
        /// The index is passed straight to the lazily built list, so it must be in the range 0 to
        /// DM_ComponentCount() minus 1.
        /// </summary>
        public override IComponent DM_Components(int argIndex)
        {
            return componentAdapters.Value[argIndex];
        }

        public override IPart DM_Parts(int argIndex)
        {
            return partAdapters.Value[argIndex];
        }

        /// <summary>
        /// The indexer and DM_PartAnnotateCount share one filtered list, which leaves out inferred
        /// parts, so an index below that count always matches.
        /// </summary>
        public override IPart DM_PartsAnnotate(int argIndex)
        {
            if (partAnnotateAdapters == null)
            {
                partAnnotateAdapters = partAdapters.Value.Where(p => !p.DM_IsInferredObject()).ToList();
            }

            return partAnnotateAdapters[argIndex];
        }

        public override IRule DM_Rules(int argIndex)
        {
            return ruleAdapters.Value[argIndex];
        }

        public override IChannelClass DM_ChannelClasses(int argIndex)
        {
            return channelClassAdapters.Value[argIndex];
        }

        public override IComponentClass DM_ComponentClasses(int argIndex)
        {
            return componentClassAdapters.Value[argIndex];
        }

        public override INetClass DM_NetClasses(int argIndex)
        {
            return netClassAdapters.Value[argIndex];
        }

        public override IRoom DM_Rooms(int argIndex)
        {
            return roomAdapters.Value[argIndex];
        }

        public override int DM_ChildDocumentCount()
        {
            return 0;
        }

        public override int DM_ChildDocumentCountIgnoreScope()
        {
            return 0;
        }

        public override int DM_ParentDocumentCount()
        {
            return 0;
        }

        public override int DM_ParentSheetSymbolCount()
        {
            return 0;
        }

        public override int DM_ComponentCount()
        {
            return componentAdapters.Value.Count;
        }

        public override int DM_PartCount()
        {
            return partAdapters.Value.Count;
        }

        /// <summary>
        /// This builds the same filtered list as DM_PartsAnnotate if neither has run yet.
        /// </summary>
        public override int DM_PartAnnotateCount()
        {
            if (partAnnotateAdapters == null)
            {
                partAnnotateAdapters = partAdapters.Value.Where(p => !p.DM_IsInferredObject()).ToList();
            }

            return partAnnotateAdapters.Count;
        }

        public override int DM_RuleCount()
        {
            return ruleAdapters.Value.Count;
        }

        public override int DM_ChannelClassCount()
        {
            return channelClassAdapters.Value.Count;
        }

        public override int DM_ComponentClassCount()
        {
            return componentClassAdapters.Value.Count;
        }

        public override int DM_NetClassCount()
        {
            return netClassAdapters.Value.Count;
        }

        public override int DM_RoomCount()
        {
            return roomAdapters.Value.Count;
        }

        public override int DM_IndentLevel()
        {
            return 0;
        }

        public override string DM_DocumentID()
        {
            return null;
        }

        public override bool DM_IsDocumentFileLessEditing()
        {
            return false;
        }

        public override IDifferentialPairClass DM_DifferentialPairClasses(int argIndex)
        {
            return differentialPairClassAdapters.Value[argIndex];
        }

        public override int DM_DifferentialPairClassCount()
        {
            return differentialPairClassAdapters.Value.Count;
        }

        public override bool DM_IsDeviceSheet()
        {
            return false;
        }

        /// <summary>
        /// Groups ports by port name, ignoring case. Ports with a null or empty name are left out,
        /// so they can never be linked by name.
        /// </summary>
        private Dictionary<string, List<INetItem>> GetPortNameMap()
        {
            var portNameMap = new Dictionary<string, List<INetItem>>(StringComparer.OrdinalIgnoreCase);

            foreach (var port in ListUtils.GetObjects<INetItem>(DM_PortCount(), DM_Ports))
            {
                var portName = port.DM_PortName();
                if (!string.IsNullOrEmpty(portName))
                {
                    if (!portNameMap.TryGetValue(portName, out var ports))
                    {
                        ports = new List<INetItem>();
                        portNameMap.Add(portName, ports);
                    }

                    ports.Add(port);
                }
            }

            return portNameMap;
        }

        /// <summary>
        /// Same grouping as the port map, keyed by cross-sheet text. Each connector is cast to
        /// INetItem so both maps share one value type for GetLinkObject.
        /// </summary>
        private Dictionary<string, List<INetItem>> GetCrossSheetMap()
        {
            var crossSheetMap = new Dictionary<string, List<INetItem>>(StringComparer.OrdinalIgnoreCase);

            foreach (var crossSheet in ListUtils.GetObjects<ICrossSheet>(DM_CrossSheetConnectorCount(), DM_CrossSheetConnectors))
            {
                var crossSheetText = crossSheet.DM_CrossSheetText();
                if (!string.IsNullOrEmpty(crossSheetText))
                {
                    if (!crossSheetMap.TryGetValue(crossSheetText, out var crossSheets))
                    {
                        crossSheets = new List<INetItem>();
                        crossSheetMap.Add(crossSheetText, crossSheets);
                    }

                    crossSheets.Add((INetItem)crossSheet);
                }
            }

            return crossSheetMap;
        }

        /// <summary>
        /// Finds the net item linked to the given one. It first looks for another port with the
        /// same name and a different unique id. Only when no such port exists does it look for a
        /// cross-sheet connector with the same text. Example: ports "CLK" with ids A and B; passing
        /// A returns B. Passing an item that is alone in its group returns null.
        /// </summary>
        public INetItem GetLinkObject(INetItem netItem)
        {
            var uniqueId = netItem.DM_UniqueIdName();
            var portName = netItem.DM_PortName();

            if (!string.IsNullOrEmpty(portName))
            {
                if (netItemFromPortName.Value.TryGetValue(portName, out var ports))
                {
                    // The unique id excludes the item itself from its own group. When several
                    // partners exist, the first one in collection order wins.
                    var anotherPort = ports.FirstOrDefault(i => i.DM_UniqueIdName() != uniqueId);
                    if (anotherPort != null)
                    {
                        return anotherPort;
                    }
                }
            }

            // Reached when the item has no port name or no other port shares it.
            var crossSheetText = netItem.DM_CrossSheetText();
            if (!string.IsNullOrEmpty(crossSheetText))
            {
                if (netItemFromCrossSheetText.Value.TryGetValue(crossSheetText, out var crossSheets))
                {
                    var anotherCrossSheet = crossSheets.FirstOrDefault(i => i.DM_UniqueIdName() != uniqueId);
                    if (anotherCrossSheet != null)
                    {
                        return anotherCrossSheet;
                    }
                }
            }

            return null;
        }

        private IReadOnlyDictionary<Layer3Id, NetAdapter> CollectNetsMap()
        {
            // The project's dictionary is returned as is, with no copy made.
            return Project.GetNetsDictionary();
        }

        private IReadOnlyDictionary<Layer3Id, HarnessNetAdapter> CollectHarnessNetsMap()
        {
            var netsMap = new Dictionary<Layer3Id, HarnessNetAdapter>();
            foreach (var harnessNet in Project.GetHarnessNetAdapters())
            {
                // Dictionary.Add throws if two harness nets share an id, so ids are expected to be
                // unique.
                netsMap.Add(harnessNet.Id, harnessNet);
            }

            return netsMap;
        }

        /// <summary>
        /// Maps both the positive and the negative net id of every differential pair to that pair.
        /// A side that is not a NetAdapter is skipped. If a net id appears in two pairs, Add
        /// throws.
        /// </summary>
        private IReadOnlyDictionary<Layer3Id, DifferentialPairAdapter> CollectNetIdToDifferentialPair()
        {
            var netIdToDifferentialPair = new Dictionary<Layer3Id, DifferentialPairAdapter>();
            foreach (var differentialPair in GetDifferentialPairAdapters())
            {
                if (differentialPair.DM_PositiveNet() is NetAdapter positiveNet)
                {
                    netIdToDifferentialPair.Add(positiveNet.Id, differentialPair);
                }

                if (differentialPair.DM_NegativeNet() is NetAdapter negativeNet)
                {
                    netIdToDifferentialPair.Add(negativeNet.Id, differentialPair);
                }
            }

            return netIdToDifferentialPair;
        }

        /// <summary>
        /// Returns null when the net belongs to no differential pair.
        /// </summary>
        public DifferentialPairAdapter GetDifferentialPair(Layer3Id netId)
        {
            netIdToDifferentialPair.Value.TryGetValue(netId, out var differentialPair);
            return differentialPair;
        }

        /// <summary>
        /// Returns the cached value for the object id, or calls the generator and caches its
        /// result. The cache key ignores the TObjectId part of the tuple. A null result is not
        /// cached, so the generator runs again on the next call for that id.
        /// </summary>
        private NetPropertiesAdapter GetOrCreateNetProperties((Layer2Id objectId, TObjectId _) objectDetails, Func<(Layer2Id, TObjectId), NetPropertiesAdapter> netPropertiesGenerator)
        {
            if (objectIdToNetProperties == null || !objectIdToNetProperties.TryGetValue(objectDetails.objectId, out var netProperties))
            {
                netProperties = netPropertiesGenerator(objectDetails);
                if (netProperties != null)
                {
                    AddNetProperties(objectDetails.objectId, netProperties);
                }
            }

            return netProperties;
        }

        private void AddNetProperties(Layer2Id objectId, NetPropertiesAdapter netProperties)
        {
            if (objectIdToNetProperties == null)
            {
                objectIdToNetProperties = new Dictionary<Layer2Id, NetPropertiesAdapter>();
            }
            objectIdToNetProperties.Add(objectId, netProperties);
        }

        public override INetProperties DM_GetNetProperties(string objectHandle)
        {
            // The handle is translated into an object id and object type by the compiled data's
            // occurrences collector.
            var objectDetails = Project.CompiledData.GetObjectsOccurrencesCollector().GetObjectDetails(objectHandle);
            return GetOrCreateNetProperties(objectDetails, CreateNetProperties);
        }

        /// <summary>
        /// Builds net properties from the chosen occurrence. An occurrence with a harness entries
        /// path is looked up among harness nets, and any other occurrence among ordinary nets. The
        /// result is null if no occurrence was chosen or its signal id is missing from the relevant
        /// map.
        /// </summary>
        private NetPropertiesAdapter CreateNetProperties((Layer2Id objectId, TObjectId _) objectDetails)
        {
            NetPropertiesAdapter netProperties = null;
            var firstObjectOccurrence = GetObjectOccurrenceToUse(objectDetails);

            if (firstObjectOccurrence != null)
            {
                var netId = firstObjectOccurrence.GlobalSignal.Id;

                if (firstObjectOccurrence.HarnessEntriesPath == null)
                {
                    if (netsMap.Value.TryGetValue(netId, out var net))
                    {
                        netProperties = new NetPropertiesAdapter(firstObjectOccurrence, net, this);
                    }
                }
                else
                {
                    if (harnessNetsMap.Value.TryGetValue(netId, out var harnessNet))
                    {
                        netProperties = new NetPropertiesAdapter(firstObjectOccurrence, harnessNet, this);
                    }
                }
            }

            return netProperties;
        }

        /// <summary>
        /// Chooses one occurrence of the object on the main hierarchy path. The path is fixed by
        /// the first occurrence; if that occurrence's document is not a logical document on the
        /// main path, the scan stops and null is returned.
        /// </summary>
        private ObjectInfo GetObjectOccurrenceToUse((Layer2Id objectId, TObjectId _) objectDetails)
        {
            ObjectInfo firstObjectOccurrence = null;
            var collector = Project.CompiledData.GetObjectsOccurrencesCollector();
            HierarchyPath mainPathHead = null;
            int minRepeatValue = int.MaxValue;

            foreach (var objectOccurrence in collector.GetObjectOccurrences(objectDetails.objectId, objectDetails.Item2))
            {
                if (mainPathHead == null)
                {
                    var document = Project.GetDocumentByPath(objectOccurrence.Value.GetSchematicFilePath()) as DocumentLogicalAdapter;
                    if (document == null
                    || !Project.ProjectStructure.IsSchematicInMainPath(document.Schematic.Id))
                    {
                        break;
                    }

                    // First() needs the logical document to have at least one physical document.
                    // Its hierarchy path becomes the path every later occurrence must equal.
                    mainPathHead = document.GetDocumentPhysicalAdapters().First().HierarchyPath;
                }

                if (!objectOccurrence.HierarchyPath.Equals(mainPathHead))
                {
                    continue;
                }

                // A harness occurrence qualifies only when its entries path is empty. A non-empty
                // path leaves the current choice unchanged.
                if (objectOccurrence.HarnessEntriesPath != null)
                {
                    if (objectOccurrence.HarnessEntriesPath.IsEmpty())
                    {
                        firstObjectOccurrence = objectOccurrence;
                    }
                }
                else if (objectOccurrence.BusSignalIndex.HasValue)
                {
                    // Among bus occurrences, only the one with this exact index qualifies.
                    if (objectOccurrence.BusSignalIndex.Value == -2)
                    {
                        firstObjectOccurrence = objectOccurrence;
                    }
                }
                else if (objectOccurrence.RepeatValue.HasValue)
                {
                    // Repeated occurrences compete on repeat value, and the lowest one wins.
                    // Example: values 3, 1 and 2 pick the occurrence with 1.
                    if (objectOccurrence.RepeatValue.Value < minRepeatValue)
                    {
                        minRepeatValue = objectOccurrence.RepeatValue.Value;
                        firstObjectOccurrence = objectOccurrence;
                    }
                }
                else
                {
                    firstObjectOccurrence = objectOccurrence;
                }

                // Once any repeated occurrence has been seen, minRepeatValue is no longer
                // int.MaxValue, so the scan continues through every remaining occurrence to find
                // the lowest value. Otherwise, the first qualifying occurrence ends the scan.
                if (firstObjectOccurrence != null && minRepeatValue == int.MaxValue)
                {
                    break;
                }
            }

            return firstObjectOccurrence;
        }
    }
}
