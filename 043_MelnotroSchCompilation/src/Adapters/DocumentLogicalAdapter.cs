/*
 * Presents one schematic as a logical document through the DM_ interface, compiling it on demand
 * into a UDM model and answering queries from that model. DM_Compile compiles a logical view of
 * the project rooted at this schematic, reusing the project's variants, annotations and settings,
 * and stores a UDMModelBuilder. The builder's collectors feed the Collect overrides that build UDM
 * collections, and they also feed the lazily built net and harness-net lookup maps. Accessors for
 * compiled content call CompileIfNeeded first, so the first query triggers the compile. Sheet
 * size, parent and child lookups read the schematic and project directly and do not compile. The
 * adapter also holds the physical document adapters attached to it, and copies share that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters.Collectors;
using Melnotro.Sch.Compilation.Adapters.Comparators;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.AdaptersUtils.Generators;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Compilation.Model.MultiChannel;
using Melnotro.Sch.Compilation.NetItemIndexesAssigners;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Design.Model;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.SignalCreator;
using Melnotro.Sch.SignalCreator.Exceptions;
using Melnotro.Sch.SignalCreator.Interfaces;
using Melnotro.Sch.SignalCreator.Logger;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using Melnotro.Sch.SignalCreator.ProjectUtils.Visitor;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class DocumentLogicalAdapter : DocumentAdapter
    {
        #region ===== Fields =====

        /// <summary>
        /// Port adapters keyed by port id. The field stays null until CollectNetItemAdapters meets
        /// a removed port adapter. A compile does not clear it, so entries persist across compiles,
        /// and a later adapter with the same id replaces the earlier one.
        /// </summary>
        private Dictionary<Layer2Id, NetItemPortAdapter> portsMap;
        /// <summary>
        /// Sheet entry adapters keyed by sheet entry id, with the same lifetime and null behaviour
        /// as portsMap.
        /// </summary>
        private Dictionary<Layer2Id, NetItemSheetEntryAdapter> sheetEntriesMap;
        /// <summary>
        /// Null until DM_Compile runs. Every Collect method treats a null builder, or a null
        /// collector on it, as an empty result. CompileIfNeeded uses this builder's CompiledData as
        /// the compiled flag.
        /// </summary>
        private UDMModelBuilder udmModelBuilder;
        private Lazy<IReadOnlyDictionary<Layer3Id, NetAdapter>> netsMap;
        private Lazy<IReadOnlyDictionary<Layer3Id, HarnessNetAdapter>> harnessNetsMap;
        /// <summary>
        /// The reference is readonly, but copies made by the protected constructor point at the
        /// same list, so adding or sorting through any of them changes all of them.
        /// </summary>
        private readonly List<DocumentPhysicalAdapter> documentPhysicalAdapters = new List<DocumentPhysicalAdapter>();

        #endregion
        #region ===== Constructor =====

        public DocumentLogicalAdapter(Layer3Id id, ProjectAdapter project, SchematicData schematic) : base(id, project,
            schematic) {
            // The maps are built on first lookup and then kept until the next compile. GetNet and GetHarnessNet compile
            // before reading them, so that first lookup sees the compiled collector.
            netsMap = new Lazy<IReadOnlyDictionary<Layer3Id, NetAdapter>>(CollectNetsMap);
            harnessNetsMap = new Lazy<IReadOnlyDictionary<Layer3Id, HarnessNetAdapter>>(CollectHarnessNetsMap);
        }

        protected DocumentLogicalAdapter(Layer3Id id, DocumentLogicalAdapter documentLogical) : base(id,
            documentLogical) {
            // Copies made through this constructor share the physical-copy list with the source
            // and start from its port and sheet-entry maps, builder and lazy net maps. A compile
            // replaces the builder and the net maps of the compiled instance only.
            documentPhysicalAdapters = documentLogical.documentPhysicalAdapters;
            portsMap = documentLogical.portsMap;
            sheetEntriesMap = documentLogical.sheetEntriesMap;
            udmModelBuilder = documentLogical.udmModelBuilder;
            netsMap = documentLogical.netsMap;
            harnessNetsMap = documentLogical.harnessNetsMap;
        }

        #endregion
        #region ===== Collecting UDM collections =====

        /// <summary>
        /// Copies the collector's values into a new list and sorts it with NetAdapter.Compare, so
        /// the result has a fixed order instead of the dictionary's enumeration order.
        /// </summary>
        protected override IReadOnlyList<NetAdapter> CollectNetAdapters() {
            var netAdaptersCollector = udmModelBuilder?.NetAdaptersCollector;
            // Before a compile, or when the builder has no collector, an empty list is returned
            // instead of null.
            if (netAdaptersCollector == null) {
                return new List<NetAdapter>();
            }

            var adapters = netAdaptersCollector.GetNetAdapters().Values.ToList();
            adapters.Sort(NetAdapter.Compare);
            return adapters;
        }
        
        protected override IReadOnlyList<BusAdapter> CollectBusAdapters() {
            var netAdaptersCollector = udmModelBuilder?.NetAdaptersCollector;
            if (netAdaptersCollector == null) {
                return new List<BusAdapter>();
            }
            // Returned as the collector supplies it, with no sort here, unlike nets and sheet
            // symbols.
            return netAdaptersCollector.GetBusAdapters();
        }

        protected override IReadOnlyList<HarnessNetAdapter> CollectHarnessNetAdapters() {
            var netAdaptersCollector = udmModelBuilder?.NetAdaptersCollector;
            if (netAdaptersCollector == null) {
                return new List<HarnessNetAdapter>();
            }
            return netAdaptersCollector.GetHarnessNetAdapters();
        }
        
        /// <summary>
        /// Gathers the live net item adapters first and the removed ones after them, then sorts the
        /// cross-sheet and port groups with NetItemAdaptersComparator. Only the removed port and
        /// sheet entry adapters are recorded in portsMap and sheetEntriesMap.
        /// </summary>
        protected override IDMObjectsList CollectNetItemAdapters() {
            var netItemsAdapter = new IDMObjectsList();
            var netItemAdaptersCollector = udmModelBuilder?.NetItemAdaptersCollector;
            // With no builder or no collector, the result is an empty list.
            if (netItemAdaptersCollector != null) {
                foreach (var item in netItemAdaptersCollector.GetNetItemAdapters().Values) {
                    netItemsAdapter.Add(item);
                }

                // Removed net items are output at the very end to avoid affecting indices
                // of other items inside the UDM. 
                foreach (var item in netItemAdaptersCollector.GetRemovedNetItemAdapters().Values) {
                    netItemsAdapter.Add(item);
                    if (item is NetItemPortAdapter portAdapter) {
                        // The map is created on the first removed port. Indexer assignment lets a
                        // repeated id overwrite the earlier entry instead of throwing.
                        portsMap ??= new Dictionary<Layer2Id, NetItemPortAdapter>();
                        portsMap[portAdapter.Port.Id] = portAdapter;
                    }
                    else if (item is NetItemSheetEntryAdapter sheetEntryAdapter) {
                        sheetEntriesMap ??= new Dictionary<Layer2Id, NetItemSheetEntryAdapter>();
                        sheetEntriesMap[sheetEntryAdapter.SheetEntry.Id] = sheetEntryAdapter;
                    }
                }

                // Both sorts run after both loops, over a list that already holds the removed
                // items.
                netItemsAdapter.Sort(IDMObjectType.eCrossSheet, NetItemAdaptersComparator.Instance);
                netItemsAdapter.Sort(IDMObjectType.ePort, NetItemAdaptersComparator.Instance);
            }

            return netItemsAdapter;
        }

        protected override IReadOnlyList<SheetSymbolAdapter> CollectSheetSymbolAdapters() {
            var sheetSymbolAdaptersCollector = udmModelBuilder?.SheetSymbolAdaptersCollector;
            if (sheetSymbolAdaptersCollector == null) {
                return new List<SheetSymbolAdapter>();
            }

            // Same pattern as nets: the values are copied to a new list, then ordered with
            // SheetSymbolAdapter.Compare.
            var adapters = sheetSymbolAdaptersCollector.GetSheetSymbolAdapters().Values.ToList();
            adapters.Sort(SheetSymbolAdapter.Compare);
            return adapters;
        }

        protected override IReadOnlyList<HarnessConnectorAdapter> CollectHarnessConnectorAdapters() {
            var harnessConnectorAdaptersCollector = udmModelBuilder?.HarnessConnectorAdaptersCollector;
            if (harnessConnectorAdaptersCollector == null) {
                return new List<HarnessConnectorAdapter>();
            }

            var adapters = harnessConnectorAdaptersCollector.GetHarnessConnectorAdapters().Values.ToList();
            adapters.Sort(HarnessConnectorAdapter.Compare);
            return adapters;
        }
        
        protected override IReadOnlyList<BlanketAdapter> CollectBlanketAdapters() {
            var blanketAdaptersCollector = udmModelBuilder?.BlanketAdaptersCollector;
            if (blanketAdaptersCollector == null) {
                return new List<BlanketAdapter>();
            }
            return blanketAdaptersCollector.GetBlanketAdapters();
        }

        /// <summary>
        /// Needs both the compiled data and the net collector, and returns an empty list if either
        /// is missing. The collector's GetNetAdapter is handed over as a method group, so the pair
        /// collector looks nets up through this document's own net collector.
        /// </summary>
        protected override IReadOnlyList<DifferentialPairAdapter> CollectDifferentialPairAdapters() {
            var compiledData = udmModelBuilder?.CompiledData;
            var netAdaptersCollector = udmModelBuilder?.NetAdaptersCollector;
            if (compiledData == null || netAdaptersCollector == null) {
                return new List<DifferentialPairAdapter>();
            }

            var collector = new DifferentialPairAdaptersCollector(this,
                compiledData,
                netAdaptersCollector.GetNetAdapter);

            return collector.CollectDifferentialPairAdapters();
        }

        /// <summary>
        /// Parents come from the project structure for this schematic's id, so no compile is
        /// needed.
        /// </summary>
        protected override IReadOnlyList<SchematicEntryInfo> ParentSchematicsFactory() {
            return Project.ProjectStructure.GetSchematicParentSchematicsInfos(Schematic.Id, false);
        }

        internal override IReadOnlyList<ComponentAdapter> CollectComponentAdapters() {
            var componentAdaptersCollector = udmModelBuilder?.ComponentAdaptersCollector;
            if (componentAdaptersCollector == null) {
                return new List<ComponentAdapter>();
            }
            return componentAdaptersCollector.GetComponentAdapters();
        }

        protected override CompilationType GetCompilationType() {
            return CompilationType.Logical;
        }

        #endregion
        #region ===== DocumentPhysicalAdapter =====

        /// <summary>
        /// Returns the live list, not a copy. Changing the list while a caller enumerates it makes
        /// List's enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerable<DocumentPhysicalAdapter> GetDocumentPhysicalAdapters() {
            return documentPhysicalAdapters;
        }

        /// <summary>
        /// Appends without sorting. Call SortDocumentPhysicalAdapters after adding, so that
        /// DM_PhysicalDocument indices and DM_IndentLevel's first element follow
        /// DocumentPhysicalAdapter.Compare.
        /// </summary>
        public void AddDocumentPhysicalAdapter(DocumentPhysicalAdapter documentPhysicalAdapter) {
            documentPhysicalAdapters.Add(documentPhysicalAdapter);
        }
        
        public void SortDocumentPhysicalAdapters() {
            documentPhysicalAdapters.Sort(DocumentPhysicalAdapter.Compare);
        }

        #endregion
        #region ===== NetItems =====

        /// <summary>
        /// Compiles first, then calls InitNetItemsIfNeeded, and only then reads portsMap, which is
        /// filled only inside CollectNetItemAdapters. Returns null when the map was never created
        /// or holds no such id.
        /// </summary>
        public NetItemPortAdapter GetPort(Layer2Id portId) {
            CompileIfNeeded();
            InitNetItemsIfNeeded();

            NetItemPortAdapter adapter = null;
            portsMap?.TryGetValue(portId, out adapter);
            return adapter;
        }

        /// <summary>
        /// Follows the same sequence as GetPort, against sheetEntriesMap.
        /// </summary>
        public NetItemSheetEntryAdapter GetSheetEntry(Layer2Id sheetEntryId) {
            CompileIfNeeded();
            InitNetItemsIfNeeded();
            
            NetItemSheetEntryAdapter adapter = null;
            sheetEntriesMap?.TryGetValue(sheetEntryId, out adapter);
            return adapter;
        }

        #endregion
        #region ===== Compilation =====

        /// <summary>
        /// A null builder and a builder without compiled data both trigger DM_Compile. A compile
        /// that leaves CompiledData null is tried again on the next call.
        /// </summary>
        private void CompileIfNeeded() {
            if (udmModelBuilder?.CompiledData == null) {
                DM_Compile();
            }
        }

        /// <summary>
        /// Returns null when DM_Project returns null.
        /// </summary>
        private IDocument GetOriginalDocument(string documentPath) {
            return DM_Project()?.DM_GetOriginalDocumentFromPath(documentPath);
        }
        #endregion
        #region ===== UDM interface methods =====

        public override int DM_PhysicalDocumentCount() {
            return documentPhysicalAdapters.Count;
        }

        /// <summary>
        /// No compile happens here. argIndex goes straight into ChildSchematics.Value, and the
        /// child schematic id is resolved to its logical adapter through the project.
        /// </summary>
        public override IDocument DM_ChildDocuments(int argIndex) {
            return Project.GetDocumentLogicalAdapter(ChildSchematics.Value[argIndex].ChildSchematicId);
        }
        
        public override IDocument DM_ChildDocumentsIgnoreScope(int argIndex) {
            return Project.GetDocumentLogicalAdapter(ChildSchematicsIgnoreScope.Value[argIndex].ChildSchematicId);
        }

        /// <summary>
        /// Each compiled-content accessor calls CompileIfNeeded before delegating, so the base
        /// implementation sees populated collectors even on the very first call.
        /// </summary>
        public override INetItem DM_Ports(int argIndex) {
            CompileIfNeeded();
            return base.DM_Ports(argIndex);
        }

        public override ICrossSheet DM_CrossSheetConnectors(int argIndex) {
            CompileIfNeeded();
            return base.DM_CrossSheetConnectors(argIndex);
        }

        public override IComponent DM_Components(int argIndex) {
            CompileIfNeeded();
            return base.DM_Components(argIndex);
        }

        public override IBus DM_Buses(int argIndex) {
            CompileIfNeeded();
            return base.DM_Buses(argIndex);
        }

        public override IPart DM_Parts(int argIndex) {
            CompileIfNeeded();
            return base.DM_Parts(argIndex);
        }
        
        public override IPart DM_PartsAnnotate(int argIndex) {
            CompileIfNeeded();
            return base.DM_PartsAnnotate(argIndex);
        }

        public override ISheetSymbol DM_SheetSymbols(int argIndex) {
            CompileIfNeeded();
            return base.DM_SheetSymbols(argIndex);
        }

        public override INet DM_Nets(int argIndex) {
            CompileIfNeeded();
            return base.DM_Nets(argIndex);
        }

        public override IDifferentialPair DM_DifferentialPairs(int argIndex) {
            CompileIfNeeded();
            return base.DM_DifferentialPairs(argIndex);
        }

        /// <summary>
        /// Like the child lookup, this indexes ParentSchematics.Value directly and maps the parent
        /// id to its logical adapter without compiling.
        /// </summary>
        public override IDocument DM_ParentDocuments(int argIndex) {
            return Project.GetDocumentLogicalAdapter(ParentSchematics.Value[argIndex].ParentSchematicId);
        }

        /// <summary>
        /// Counts compile first too, so a count taken before any compile agrees with the indices
        /// later passed to DM_Ports.
        /// </summary>
        public override int DM_PortCount() {
            CompileIfNeeded();
            return base.DM_PortCount();
        }

        public override int DM_CrossSheetConnectorCount() {
            CompileIfNeeded();
            return base.DM_CrossSheetConnectorCount();
        }

        public override int DM_ComponentCount() {
            CompileIfNeeded();
            return base.DM_ComponentCount();
        }

        public override int DM_BusCount() {
            CompileIfNeeded();
            return base.DM_BusCount();
        }

        public override int DM_PartCount() {
            CompileIfNeeded();
            return base.DM_PartCount();
        }
        
        public override int DM_PartAnnotateCount() {
            CompileIfNeeded();
            return base.DM_PartAnnotateCount();
        }

        public override int DM_SheetSymbolCount() {
            CompileIfNeeded();
            return base.DM_SheetSymbolCount();
        }

        public override int DM_NetCount() {
            CompileIfNeeded();
            return base.DM_NetCount();
        }

        public override int DM_DifferentialPairCount() {
            CompileIfNeeded();
            return base.DM_DifferentialPairCount();
        }

        /// <summary>
        /// Uses the first physical adapter, so the answer depends on the current list order.
        /// Returns 0 when no physical adapter is attached.
        /// </summary>
        public override int DM_IndentLevel() {
            var physicalAdapter = documentPhysicalAdapters.FirstOrDefault();
            if (physicalAdapter != null) {
                return physicalAdapter.DM_IndentLevel();
            }

            return 0;
        }

        public override void DM_UpdateDateModified() {
            // The using declaration disposes the wrapper when the method ends. When there is no
            // original document, the update call is skipped.
            using var documentWrapper = new ComWrapperExt<IDocument>(GetOriginalDocument(DM_FullPath()), DM_Project(), false);
            var document = documentWrapper.Value;
            document?.DM_UpdateDateModified();
        }

        /// <summary>
        /// Runs the base compile first. It then builds a logical project from this schematic and
        /// the project data, with structure and hierarchies derived under the options' hierarchy
        /// mode.
        /// </summary>
        public override bool DM_Compile() {
            base.DM_Compile();

            var projectData = Project.ProjectData;
            var projectDataLogical = new ProjectDataLogical(Schematic, projectData);
            var projectStructure = new ProjectStructureBuilder(projectDataLogical.Schematics)
                .Build(projectDataLogical.GetOptions().HierarchyMode);
            var projectHierarchies = HierarchyBuilder.Build(projectDataLogical, projectStructure);
            // Variants, annotations and settings are taken from the project's existing compiled
            // data, so this compile uses the same values as the project-level one.
            var compilationSettings = Project.CompiledData.CompilationSettings;

            var compiledData = ProjectCompiler.CreateCompiledData(projectDataLogical,
                projectStructure,
                projectHierarchies,
                Project.CompiledData.ProjectVariants,
                Project.CompiledData.Annotations,
                compilationSettings);
            
            // The order is fixed: ids are initialised, then the builder is created and built, and
            // only then are the lookup maps reset.
            compiledData.InitIds();
            // The resolver lambda ignores hierarchyPath and maps any schematic id to the project's
            // logical adapter for that id.
            udmModelBuilder = new UDMModelBuilder(Project, compiledData, this, 
                (id, hierarchyPath) => Project.GetDocumentLogicalAdapter(id));
            udmModelBuilder.Build();
            // Fresh Lazy instances replace the old ones, so the next GetNet or GetHarnessNet
            // builds its map from the new collector. Only this instance's fields change; copies
            // keep their own.
            netsMap = new Lazy<IReadOnlyDictionary<Layer3Id, NetAdapter>>(CollectNetsMap);
            harnessNetsMap = new Lazy<IReadOnlyDictionary<Layer3Id, HarnessNetAdapter>>(CollectHarnessNetsMap);
            // True only when the builder produced compiled data.
            return udmModelBuilder?.CompiledData != null;
        }

        public override INet DM_HarnessNets(int argIndex) {
            CompileIfNeeded();
            return base.DM_HarnessNets(argIndex);
        }

        public override int DM_HarnessNetCount() {
            CompileIfNeeded();
            return base.DM_HarnessNetCount();
        }

        public override ISheetSymbol DM_HarnessConnectors(int argIndex) {
            CompileIfNeeded();
            return base.DM_HarnessConnectors(argIndex);
        }

        public override int DM_HarnessConnectorCount() {
            CompileIfNeeded();
            return base.DM_HarnessConnectorCount();
        }
        
        public override IBlanket DM_Blankets(int argIndex) {
            CompileIfNeeded();
            return base.DM_Blankets(argIndex);
        }

        public override int DM_BlanketCount() {
            CompileIfNeeded();
            return base.DM_BlanketCount();
        }

        /// <summary>
        /// Sheet sizes come straight from the schematic, without compiling.
        /// </summary>
        public override int DM_SheetSizeX() {
            return Schematic.SheetSizeX;
        }

        public override int DM_SheetSizey() {
            return Schematic.SheetSizeY;
        }

        public override IDocument DM_PhysicalDocument(int argIndex)
        {
            // List indexer: an argIndex outside 0 to Count - 1 throws ArgumentOutOfRangeException.
            return documentPhysicalAdapters[argIndex];
        }

        public override bool DM_OpenAndFocusDocument()
        {
            // The original document for this path is wrapped and disposed on return. The result is
            // false when there is no original document.
            using var document = new ComWrapperExt<IDocument>(GetOriginalDocument(DM_FullPath()), DM_Project(), false);

            return document.Value?.DM_OpenAndFocusDocument() ?? false;
        }
        #endregion
        #region ===== FSConn support methods =====

        public override IDocumentAnnotationOptions DM_AnnotationOptions() {
            var document = GetOriginalDocument(DM_FullPath());
            if (document == null) {
                // When no original document exists, a default DocumentAnnotationOptionsAdapter is
                // returned, so this branch never yields null.
                return new DocumentAnnotationOptionsAdapter();
            }

            // The wrapper is held while the options are read and disposed when the method returns.
            using var docWrapper = new ComWrapperExt<IDocument>(document, DM_Project(), false);
            return document.DM_AnnotationOptions();
        }

        /// <summary>
        /// Factory for netsMap. It hands back the collector's dictionary as returned, or an empty
        /// one when nothing is compiled.
        /// </summary>
        private IReadOnlyDictionary<Layer3Id, NetAdapter> CollectNetsMap() {
            var collector = udmModelBuilder?.NetAdaptersCollector;
            if (collector == null) {
                return new Dictionary<Layer3Id, NetAdapter>();
            }
            return collector.GetNetAdapters();
        }

        /// <summary>
        /// Factory for harnessNetsMap, keyed by adapter.Id. Dictionary.Add throws ArgumentException
        /// if two harness net adapters share an id. Lazy caches that exception until DM_Compile
        /// installs a new Lazy.
        /// </summary>
        private IReadOnlyDictionary<Layer3Id, HarnessNetAdapter> CollectHarnessNetsMap() {
            var map = new Dictionary<Layer3Id, HarnessNetAdapter>();
            
            var collector = udmModelBuilder?.NetAdaptersCollector;
            if (collector != null) {
                foreach (var adapter in collector.GetHarnessNetAdapters()) {
                    map.Add(adapter.Id, adapter);
                }
            }
            return map;
        }

        /// <summary>
        /// Returns null for an id that is not in the map.
        /// </summary>
        public NetAdapter GetNet(Layer3Id netId) {
            CompileIfNeeded();

            netsMap.Value.TryGetValue(netId, out NetAdapter adapter);
            return adapter;
        }

        /// <summary>
        /// Returns null for an unknown id, after the same compile-then-read sequence as GetNet.
        /// </summary>
        public HarnessNetAdapter GetHarnessNet(Layer3Id harnessNetId) {
            CompileIfNeeded();

            harnessNetsMap.Value.TryGetValue(harnessNetId, out HarnessNetAdapter adapter);
            return adapter;
        }
        
        /// <summary>
        /// Method to ease accessing ObjectInfo corresponding to given schematic object in the logical document.
        /// This method handles the case when (exactly) the same object is included from another schematic document many times,
        /// and will return any of its occurrences. 
        /// </summary>
        /// <returns>ObjectInfo in ProjectData</returns>
        public ObjectInfo GetMatchingObjectOccurrence(ObjectInfo physicalObjectOccurrence) {
            CompileIfNeeded();

            var compiledData = udmModelBuilder?.CompiledData;
            if (compiledData != null) {
                var objectId = physicalObjectOccurrence.Value.Id;
                var objectType = physicalObjectOccurrence.Type;
                // Candidates are narrowed by the object's id and type, then compared ignoring
                // hierarchy. The first match in the collector's order wins. For example, of three
                // occurrences where the second and third match, the second is returned.
                foreach (var objectOccurrence in compiledData.GetObjectsOccurrencesCollector().GetObjectOccurrences(objectId, objectType)) {
                    if (objectOccurrence.EqualsWithoutHierarchy(physicalObjectOccurrence)) {
                        return objectOccurrence;
                    }
                }
            }

            // Also reached when compilation produced no data, not only when nothing matched.
            return null;
        }
        #endregion
    }
}
