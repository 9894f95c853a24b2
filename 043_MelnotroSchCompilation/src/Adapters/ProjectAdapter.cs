/*
 * Exposes one compiled schematic project to the native workspace through IProjectAdapterExt, built
 * over a CompiledData instance that supplies the project data, structure, hierarchies and
 * occurrence collector. Document adapters are built lazily on first access. DoCompile builds the
 * flattened document and the unified data model with UDMModelBuilder, then copies each collector's
 * results into read-only fields that the getters serve. Until DoCompile runs, those fields hold
 * empty collections, and per-schematic lookups with no entry return shared static empty
 * collections instead of null. Violations and messages go through a ViolationManager owned by this
 * instance, with validators resolved through IoCProvider and started on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using static Melnotro.Sch.Base.Utils.Extensions;
using Melnotro.Sch.Compilation.Adapters.Collectors;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Compilation.ModelUtils;
using Melnotro.Sch.Compilation.ViolationManager;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Verification;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Core;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using NLog;
using RT_ClientServerInterface;
using RT_SafeInterfaceList;
using RT_Workspace;
using Rt_Schematic;
using Rt_UnifiedDataModel;

using IDocument = RT_Workspace.IDocument;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ProjectAdapter : IProjectAdapterExt
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Created in the constructor from this adapter and CompiledData's occurrence collector,
        /// and exposed through the ViolationManager property and passed to validators and
        /// notifiers.
        /// </summary>
        private readonly ViolationManager.ViolationManager violationManager;

        /// <summary>
        /// Fallback results for the per-schematic getters when a schematic hierarchy id has no
        /// entry, so callers always get a collection. They are static, so every ProjectAdapter
        /// instance returns the same objects.
        /// </summary>
        private static readonly Dictionary<Layer3Id, NetAdapter>
            EmptyNetsDictionary = new Dictionary<Layer3Id, NetAdapter>();

        private static readonly List<BusAdapter> EmptyBusesList = new List<BusAdapter>();
        private static readonly List<HarnessNetAdapter> EmptyHarnessNetsList = new List<HarnessNetAdapter>();
        private static readonly IDMObjectsList EmptyNetItemsList = new IDMObjectsList();
        private static readonly List<SheetSymbolAdapter> EmptySheetSymbolsList = new List<SheetSymbolAdapter>();
        private static readonly List<HarnessConnectorAdapter> EmptyHarnessConnectorsList = new List<HarnessConnectorAdapter>();
        private static readonly List<BlanketAdapter> EmptyBlanketsList = new List<BlanketAdapter>();

        /// <summary>
        /// Throws ArgumentNullException for a null compiledData, before any other field is set.
        /// ProjectData is taken from compiledData.Project once and is not refreshed afterwards.
        /// </summary>
        public ProjectAdapter(CompiledData compiledData)
        {
            CompiledData = compiledData ?? throw new ArgumentNullException(nameof(compiledData));
            ProjectData = compiledData.Project;
            violationManager = new ViolationManager.ViolationManager(this, CompiledData.GetObjectsOccurrencesCollector());
            // The lambda reads ProjectHierarchies only when documents.Value is first used, so the
            // document collection reflects CompiledData.Hierarchies at that moment, not at
            // construction.
            documents = new Lazy<DocumentAdaptersCollection>(() => new DocumentAdaptersCollection(ProjectData, ProjectHierarchies, this));
        }

        internal CompiledData CompiledData { get; }
        internal ProjectData ProjectData { get; }

        public ProjectStructure ProjectStructure => CompiledData.ProjectStructure;
        private ProjectHierarchies ProjectHierarchies => CompiledData.Hierarchies;

        /// <summary>
        /// Only stored here. Every log message in this class reads ProjectData.Version instead.
        /// </summary>
        public int Version { get; set; }

        public IViolationManager ViolationManager => violationManager;

        public ISchematicsCollection Schematics => ProjectData.Schematics;

        /// <summary>
        /// True once DoCompile has assigned documentFlattenedAdapter. The same null check drives
        /// NeedsCompile, the early return in DoCompile and the early return in NotificationProcess.
        /// </summary>
        public bool IsFlattened()
        {
            return documentFlattenedAdapter != null;
        }

        #region SA Models

        /// <summary>
        /// These model fields start as empty collections and are replaced wholesale by the Collect
        /// methods during DoCompile. Getters called before compilation therefore return empty
        /// results rather than null.
        /// </summary>
        private IReadOnlyList<ComponentAdapter> componentAdapters = new List<ComponentAdapter>();
        private IReadOnlyDictionary<Layer3Id, ComponentAdapter> componentAdaptersMap =
            new Dictionary<Layer3Id, ComponentAdapter>();
        private IReadOnlyList<PartAdapter> partAdapters = new List<PartAdapter>();

        /// <summary>
        /// netAdapters is keyed by Layer3Id and backs GetNetAdapter, GetNetAdapters and
        /// GetNetsDictionary. globalToLocalNetAdapters maps one net id to a list of local nets and
        /// is read only by TryGetLocalNets.
        /// </summary>
        private IReadOnlyDictionary<Layer3Id, NetAdapter> netAdapters = new Dictionary<Layer3Id, NetAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, Dictionary<Layer3Id, NetAdapter>> schematicHIdToNetsDictionary =
            new Dictionary<HierarchyObjId, Dictionary<Layer3Id, NetAdapter>>();
        private IReadOnlyDictionary<Layer3Id, List<NetAdapter>> globalToLocalNetAdapters = new Dictionary<Layer3Id, List<NetAdapter>>();

        private IReadOnlyList<BusAdapter> busAdapters = new List<BusAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, List<BusAdapter>> schematicHIdToBusesList =
            new Dictionary<HierarchyObjId, List<BusAdapter>>();

        private IReadOnlyList<HarnessNetAdapter> harnessNetAdapters = new List<HarnessNetAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, List<HarnessNetAdapter>> schematicHIdToHarnessNetsList =
            new Dictionary<HierarchyObjId, List<HarnessNetAdapter>>();

        private IReadOnlyDictionary<Layer3Id, NetItemAdapter> netItemAdapters =
            new Dictionary<Layer3Id, NetItemAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, IDMObjectsList> schematicHIdToNetItemsList =
            new Dictionary<HierarchyObjId, IDMObjectsList>();
        /// <summary>
        /// Removed net items per schematic. An unknown schematic falls back to the same shared
        /// EmptyNetItemsList as GetNetItemsList.
        /// </summary>
        private IReadOnlyDictionary<HierarchyObjId, IDMObjectsList> schematicHIdToRemovedNetItemsList =
            new Dictionary<HierarchyObjId, IDMObjectsList>();

        /// <summary>
        /// Unlike the other adapter maps, sheet symbols are keyed by ChannelHierarchyObjId rather
        /// than HierarchyObjId.
        /// </summary>
        private IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters =
            new Dictionary<ChannelHierarchyObjId, SheetSymbolAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, List<SheetSymbolAdapter>> schematicHIdToSheetSymbolsList =
            new Dictionary<HierarchyObjId, List<SheetSymbolAdapter>>();

        private IReadOnlyDictionary<HierarchyObjId, HarnessConnectorAdapter> harnessConnectorAdapters =
            new Dictionary<HierarchyObjId, HarnessConnectorAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, List<HarnessConnectorAdapter>> schematicHIdToHarnessConnectorsList =
            new Dictionary<HierarchyObjId, List<HarnessConnectorAdapter>>();

        private IReadOnlyList<BlanketAdapter> blanketAdapters = new List<BlanketAdapter>();
        private IReadOnlyDictionary<HierarchyObjId, List<BlanketAdapter>> schematicHIdToBlanketsList =
            new Dictionary<HierarchyObjId, List<BlanketAdapter>>();

        public IReadOnlyList<PartAdapter> GetPartAdapters()
        {
            return partAdapters;
        }

        public IReadOnlyList<ComponentAdapter> GetComponentAdapters()
        {
            return componentAdapters;
        }

        /// <summary>
        /// TryGetValue leaves item at its default for an unknown id, so this returns null when the
        /// id is missing or before compilation.
        /// </summary>
        public NetAdapter GetNetAdapter(Layer3Id netAdapterId)
        {
            netAdapters.TryGetValue(netAdapterId, out var item);
            return item;
        }

        public IEnumerable<NetAdapter> GetNetAdapters()
        {
            return netAdapters.Values;
        }

        public IReadOnlyDictionary<Layer3Id, NetAdapter> GetNetsDictionary()
        {
            return netAdapters;
        }

        /// <summary>
        /// For a schematic hierarchy id absent from the map, item stays null and the shared
        /// EmptyNetsDictionary is returned. The bus, harness net, net item, sheet symbol, harness
        /// connector and blanket getters below follow the same pattern.
        /// </summary>
        public IReadOnlyDictionary<Layer3Id, NetAdapter> GetNetsDictionary(HierarchyObjId schematicHId)
        {
            schematicHIdToNetsDictionary.TryGetValue(schematicHId, out var item);
            return item ?? EmptyNetsDictionary;
        }

        public IReadOnlyList<BusAdapter> GetBusAdapters()
        {
            return busAdapters;
        }

        public IReadOnlyList<BusAdapter> GetBusesList(HierarchyObjId schematicHId)
        {
            schematicHIdToBusesList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyBusesList;
        }

        public IReadOnlyList<HarnessNetAdapter> GetHarnessNetAdapters()
        {
            return harnessNetAdapters;
        }

        public IReadOnlyList<HarnessNetAdapter> GetHarnessNetsList(HierarchyObjId schematicHId)
        {
            schematicHIdToHarnessNetsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyHarnessNetsList;
        }

        public IEnumerable<NetItemAdapter> GetNetItemAdapters()
        {
            return netItemAdapters.Values;
        }

        public IDMObjectsList GetNetItemsList(HierarchyObjId schematicHId)
        {
            schematicHIdToNetItemsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyNetItemsList;
        }

        public IDMObjectsList GetRemovedNetItemsList(HierarchyObjId schematicHId)
        {
            schematicHIdToRemovedNetItemsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyNetItemsList;
        }

        public IEnumerable<SheetSymbolAdapter> GetSheetSymbolAdapters()
        {
            return sheetSymbolAdapters.Values;
        }

        public IReadOnlyList<SheetSymbolAdapter> GetSheetSymbolsList(HierarchyObjId schematicHId)
        {
            schematicHIdToSheetSymbolsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptySheetSymbolsList;
        }

        public IEnumerable<HarnessConnectorAdapter> GetHarnessConnectorAdapters()
        {
            return harnessConnectorAdapters.Values;
        }

        public IReadOnlyList<HarnessConnectorAdapter> GetHarnessConnectorsList(HierarchyObjId schematicHId)
        {
            schematicHIdToHarnessConnectorsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyHarnessConnectorsList;
        }

        public IReadOnlyList<BlanketAdapter> GetBlanketAdapters()
        {
            return blanketAdapters;
        }

        public IReadOnlyList<BlanketAdapter> GetBlanketsList(HierarchyObjId schematicHId)
        {
            schematicHIdToBlanketsList.TryGetValue(schematicHId, out var item);
            return item ?? EmptyBlanketsList;
        }
        #endregion
        #region UDM Implementation

        private ObjectsOccurrencesCollector objectsOccurrencesCollector;
        private readonly Lazy<DocumentAdaptersCollection> documents;
        private DocumentFlattenedAdapter documentFlattenedAdapter;
        private volatile bool isInCompilationState;

        /// <summary>
        /// The first call to any documents.Value member builds the DocumentAdaptersCollection.
        /// Returns null when no logical document has this id.
        /// </summary>
        public DocumentLogicalAdapter GetDocumentLogicalAdapter(Layer2Id docLogicalAdapterId)
        {
            documents.Value.DocumentsLogical.TryGetValue(docLogicalAdapterId, out var document);
            return document;
        }

        public IReadOnlyList<DocumentLogicalAdapter> GetDocumentLogicalAdapters()
        {
            // ToList creates a new list on each call, so callers get a snapshot that later changes
            // to the collection do not affect.
            return documents.Value.DocumentsLogical.Values.ToList();
        }

        public DocumentPhysicalAdapter GetDocumentPhysicalAdapter(
            Layer2Id docPhysicalAdapterId, HierarchyPath docPhysicalAdapterHierarchyPath)
        {
            // Combines the id and hierarchy path into the HierarchyObjId key used by the overload
            // below.
            var docPhysicalAdapterHId = new HierarchyObjId(docPhysicalAdapterId, docPhysicalAdapterHierarchyPath);
            return GetDocumentPhysicalAdapter(docPhysicalAdapterHId);
        }

        public DocumentPhysicalAdapter GetDocumentPhysicalAdapter(HierarchyObjId docPhysicalAdapterHId)
        {
            documents.Value.TryGetDocumentPhysical(docPhysicalAdapterHId, out var document);
            return document;
        }

        public IReadOnlyList<DocumentPhysicalAdapter> GetDocumentPhysicalAdapters()
        {
            return documents.Value.DocumentsPhysical;
        }

        public void DoCompile()
        {
            // Compilation runs at most once per adapter. Once documentFlattenedAdapter is set,
            // later calls return immediately.
            if (documentFlattenedAdapter != null)
                return;

            // The field is volatile so that IsInCompilationState reads the current value from any
            // thread. The finally block resets it even when the build throws.
            isInCompilationState = true;
            try
            {
                // The null-conditional call skips progress reporting when DebugAdapter has no
                // Access object. The matching ProgressEnd in finally is skipped in the same case.
                DebugAdapter.Instance.Access?.ProgressStart(ProgressType.eProgressType_Design_Compile);

                // Created before the builder because the builder receives it as the flattened
                // document it fills.
                documentFlattenedAdapter = new DocumentFlattenedAdapter(Layer3Id.Create(), this);
                
                // GetDocumentPhysicalAdapter is passed as a method group so the builder can
                // resolve physical documents by hierarchy id through the lazily built document
                // collection.
                var modelBuilder = new UDMModelBuilder(this, CompiledData, documentFlattenedAdapter, GetDocumentPhysicalAdapter);
                modelBuilder.Build();

                // Each Collect call writes its own separate fields, so their order does not change
                // the result. They must run after Build, because the collectors are filled there.
                CollectSheetSymbolAdapters(modelBuilder.SheetSymbolAdaptersCollector);
                CollectHarnessConnectorAdapters(modelBuilder.HarnessConnectorAdaptersCollector);
                CollectComponentAdapters(modelBuilder.ComponentAdaptersCollector);
                CollectNetItemAdapters(modelBuilder.NetItemAdaptersCollector);
                CollectNetAdapters(modelBuilder.NetAdaptersCollector);
                CollectBlanketAdapters(modelBuilder.BlanketAdaptersCollector);

                // This is the only place objectsOccurrencesCollector is assigned.
                // GetConnectionLinkOccurrences relies on DoCompile having run first.
                objectsOccurrencesCollector = CompiledData.GetObjectsOccurrencesCollector();
            }
            finally
            {
                isInCompilationState = false;
                DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.eProgressType_Design_Compile);
            }
        }

        private void CollectSheetSymbolAdapters(SheetSymbolAdaptersCollector sheetSymbolAdaptersCollector)
        {
            sheetSymbolAdapters = sheetSymbolAdaptersCollector.GetSheetSymbolAdapters();
            schematicHIdToSheetSymbolsList = sheetSymbolAdaptersCollector.GetSchematicHIdToSheetSymbolsList();
        }

        private void CollectHarnessConnectorAdapters(HarnessConnectorAdaptersCollector harnessConnectorAdaptersCollector)
        {
            harnessConnectorAdapters = harnessConnectorAdaptersCollector.GetHarnessConnectorAdapters();
            schematicHIdToHarnessConnectorsList = harnessConnectorAdaptersCollector.GetSchematicHIdToHarnessConnectorsList();
        }

        /// <summary>
        /// componentAdaptersMap is the lookup NotificationProcess uses to turn part occurrence ids
        /// into component adapters.
        /// </summary>
        private void CollectComponentAdapters(ComponentAdaptersCollector componentAdaptersCollector)
        {
            componentAdapters = componentAdaptersCollector.GetComponentAdapters();
            componentAdaptersMap = componentAdaptersCollector.GetComponentAdaptersMap();
            partAdapters = componentAdaptersCollector.GetPartAdapters();
        }

        private void CollectNetItemAdapters(NetItemAdaptersCollector netItemAdaptersCollector)
        {
            netItemAdapters = netItemAdaptersCollector.GetNetItemAdapters();
            schematicHIdToNetItemsList = netItemAdaptersCollector.GetSchematicHIdToNetItemsList();
            schematicHIdToRemovedNetItemsList = netItemAdaptersCollector.GetSchematicHIdToRemovedNetItemsList();
        }

        /// <summary>
        /// One collector supplies three families, nets, buses and harness nets, each as a global
        /// collection plus a per-schematic index.
        /// </summary>
        private void CollectNetAdapters(NetAdaptersCollector netAdaptersCollector)
        {
            netAdapters = netAdaptersCollector.GetNetAdapters();
            schematicHIdToNetsDictionary = netAdaptersCollector.GetSchematicHIdToNetsDictionary();
            globalToLocalNetAdapters = netAdaptersCollector.GetGlobalToLocalNetAdapters();

            busAdapters = netAdaptersCollector.GetBusAdapters();
            schematicHIdToBusesList = netAdaptersCollector.GetSchematicHIdToBusesList();

            harnessNetAdapters = netAdaptersCollector.GetHarnessNetAdapters();
            schematicHIdToHarnessNetsList = netAdaptersCollector.GetSchematicHIdToHarnessNetsList();

        }

        private void CollectBlanketAdapters(BlanketAdaptersCollector blanketAdaptersCollector)
        {
            blanketAdapters = blanketAdaptersCollector.GetBlanketAdapters();
            schematicHIdToBlanketsList = blanketAdaptersCollector.GetSchematicHIdToBlanketsList();
        }

        public void NotificationProcess(ComparisonResult result = null)
        {
            // Before DoCompile there is no flattened document to report, so no notification is
            // sent at all.
            if (documentFlattenedAdapter == default)
                return;

            var projectPath = ProjectData.ProjectFilePath;
            var notifier = IoCProvider.Resolve<IUDMModelChangeNotifier>();
            // The whole flattened model is always announced first. The component-level
            // notification that follows is sent only when a comparison result is supplied.
            notifier.Notify(projectPath, ProjectData.Version, documentFlattenedAdapter, violationManager);

            //because CO not show overlapping text when parameter refdes is changed
            if (result != null)
            {
                var componentsAdded = new List<RT_Workspace.IDMObject>();
                var componentsUpdated = new List<RT_Workspace.IDMObject>();
                var componentsRemoved = new List<IntPtr>();

                // Added and updated occurrence ids without an entry in componentAdaptersMap are
                // skipped. For example, three added ids of which two are mapped give an added
                // count of 2.
                foreach (var occ in result.AddedPartsOccurrencesIds)
                {
                    if (componentAdaptersMap.TryGetValue(occ, out var component))
                    {
                        componentsAdded.Add(component);
                    }
                }
                foreach (var occ in result.UpdatedPartsOccurrencesIds)
                {
                    if (componentAdaptersMap.TryGetValue(occ, out var component))
                    {
                        componentsUpdated.Add(component);
                    }
                }
                
                // Removed occurrences are not looked up in the map. Each one is passed as an
                // IntPtr built from its id's hash code.
                foreach (var occ in result.RemovedPartsOccurrencesIds)
                {
                    componentsRemoved.Add(new IntPtr(occ.GetHashCode()));
                }

                Logger.Info("(V{3}) Nofify UDM changes, A: {0} / U: {1} / R: {2}", componentsAdded.Count, componentsUpdated.Count, componentsRemoved.Count, ProjectData.Version);
                // The second notification is sent only if at least one list is non-empty. For
                // example, A:0, U:0, R:0 is logged but not sent.
                if (componentsAdded.Count > 0 || componentsUpdated.Count > 0 || componentsRemoved.Count > 0)
                    notifier.Notify(projectPath, ProjectData.Version, componentsAdded, componentsUpdated, componentsRemoved);
            }
        }

        #endregion

        #region IProjectAdapter Members

        public bool GetReportSuppressedErrorsInMessages()
        {
            // Reads the project options on every call, so changes to the options show up without
            // recompiling.
            return ProjectData.GetOptions().ReportSuppressedErrorsInMessages;
        }

        public IUnifiedDataModel GetDataModel()
        {
            // Returns null when the owner has no OriginalProject.
            return ProjectData.Owner.OriginalProject?.DM_DataModel();
        }

        public IDocument GetPhysicalDocument(int index)
        {
            Logger.Trace("(V{1}) ProjectAdapter.GetPhysicalDocument (Index:{0})", index, ProjectData.Version);
            // The index must lie in the range from 0 to GetPhysicalDocumentsCount() minus 1. Both
            // methods read the same DocumentsPhysical list.
            return documents.Value.DocumentsPhysical[index];
        }

        public int GetPhysicalDocumentsCount()
        {
            Logger.Trace("(V{0}) ProjectAdapter.GetPhysicalDocumentsCount", ProjectData.Version);
            return documents.Value.DocumentsPhysical.Count;
        }

        public IDocument GetTopLevelLogicalDocument()
        {
            Logger.Trace("(V{0}) ProjectAdapter.GetTopLevelLogicalDocument", ProjectData.Version);
            // The top logical document is found by the top schematic's file path. If the schematic
            // is not in Schematics, a null path is passed to the lookup.
            var documentPath = Schematics.Get(ProjectStructure.TopSchematicId)?.GetFilePath();
            documents.Value.TryGetDocumentLogicalByPath(documentPath, out var document);
            return document;
        }

        public IDocument GetTopLevelPhysicalDocument()
        {
            Logger.Trace("(V{0}) ProjectAdapter.GetTopLevelPhysicalDocument", ProjectData.Version);
            // The top physical document is the top schematic with an empty hierarchy path, which
            // is the root occurrence.
            var topSchematicHId = new HierarchyObjId(ProjectStructure.TopSchematicId, HierarchyPath.Empty);
            documents.Value.TryGetDocumentPhysical(topSchematicHId, out var document);
            return document;
        }

        /// <summary>
        /// This method is called by native code for flattened project (documents) each time when
        /// the user refreshes documents (view for objects driven from net-driven view)
        /// </summary>
        public IDocument GetDocumentFlattened()
        {
            Logger.Trace("(V{1}) ProjectAdapter.GetDocumentFlattened {0}", documentFlattenedAdapter != null, ProjectData.Version);
            // Returns null until DoCompile has run.
            return documentFlattenedAdapter;
        }

        public int GetViolationsCount()
        {
            Logger.Trace("(V{0}) ProjectAdapter.GetViolationsCount", ProjectData.Version);
            // Validation is started, if needed, before reading the count, so the count includes
            // its results. GetViolation does the same before indexing.
            IoCProvider.Resolve<IProjectValidator>().StartIfNeeded(ProjectData, CompiledData, violationManager);
            return violationManager.GetViolations().Count;
        }

        public IViolation GetViolation(int index)
        {
            Logger.Trace("ProjectAdapter.GetViolation (Index:{0})", index);
            IoCProvider.Resolve<IProjectValidator>().StartIfNeeded(ProjectData, CompiledData, violationManager);
            return violationManager.GetViolation(index);
        }

        public void ClearViolations()
        {
            Logger.Trace("(V{0}) ProjectAdapter.ClearViolations", ProjectData.Version);
        }

        /// <summary>
        /// This method is called from AD17.98 code (Update)
        /// </summary>
        public IDocument GetDocumentByPath(string documentPath)
        {
            // Only logical documents are searched here, by full path.
            documents.Value.TryGetDocumentLogicalByPath(documentPath, out var document);
            // AFF has special case for RT code because
            // it was not possible to reload the project very often.
            // The project can be reload only if at least one document has no implementation

            if (document != null)
                return document;

            Logger.Debug($"(V{ProjectData.Version}) Try to get missing document: {documentPath} from project: {ProjectData.ProjectFilePath}");
            // When no document matches, a new SchematicData is built with a fresh Layer2Id, an
            // empty sheet and the requested path, and it is owned by this project. Its adapter is
            // not stored, so each such call returns a new object.
            var schematicData = new SchematicData(Layer2Id.Create(), new SchDataSheet(null, TObjectId.eSheet), null, documentPath);
            schematicData.SetOwner(ProjectData);

            return new DocumentLogicalAdapter(Layer3Id.Create(), this, schematicData);
        }

        /// <summary>
        /// Always passes forceCompile as false, so only MainCompile can trigger the background
        /// compiler.
        /// </summary>
        public bool Compile(bool populateMessagesManager, out bool shouldPopulate)
        {
            return Compile(populateMessagesManager, false, out shouldPopulate);
        }

        private bool Compile(bool populateMessagesManager, bool forceCompile, out bool shouldPopulate)
        {
            Logger.Info("(V{3}) ProjectAdapter.Compile ({0} - PopulateMessagesManager:{1}, ForceCompile:{2})", ProjectData.ProjectFilePath, populateMessagesManager, forceCompile, ProjectData.Version);

            // Set to true on every path through this overload. MainCompile sets it to false only
            // when it compiles a single document itself.
            shouldPopulate = true;

            // If the owner is not a ProjectContainer, projectContainer is null. The forced compile
            // is then skipped, and because a null ProjectState does not equal eLoaded,
            // ProjectActivate is still called.
            var projectContainer = ProjectData.Owner as ProjectContainer;
            if (forceCompile)
            {
                // Notifications are issued only when the messages manager is not being populated,
                // which is the inverse of populateMessagesManager.
                projectContainer?.BackgroundCompiler?.CompileIfNeeded(populateMessagesManager,
                    issueNotifications: !populateMessagesManager);
            }

            // Any state other than eLoaded asks the dynamic compiler to activate the project by
            // its file path.
            if (projectContainer?.ProjectState != ProjectState.eLoaded)
            {
                IoCProvider.Resolve<ISchDynamicCompilatorExt>().ProjectActivate(ProjectData.ProjectFilePath);
            }

            return true;
        }

        public void PopulateMessagesManager(bool showMessagePanel)
        {
            // Both the on-demand and the long-running validation are started before the messages
            // manager is cleared and refilled. The logged count is the number of messages that
            // PopulateMessagesManager reports.
            var protectValidator = IoCProvider.Resolve<IProjectValidator>();
            protectValidator.StartIfNeeded(ProjectData, CompiledData, ViolationManager);
            protectValidator.StartLongRunning(ProjectData, CompiledData, ViolationManager);
            ViolationManager.ClearMessagesManager();
            var count = ViolationManager.PopulateMessagesManager(showMessagePanel);
            Logger.Info("(V{1}) ProjectAdapter.PopulateMessagesManager ({0})", count, ProjectData.Version);
        }

        public IDocument GetScrapDocument(string documentPath)
        {
            Logger.Trace("(V{1}) ProjectAdapter.GetScrapDocument (DocumentPath:{0})", documentPath, ProjectData.Version);
            documents.Value.TryGetDocumentLogicalByPath(documentPath, out var document);
            return document;
        }

        public TFlattenMode GetHierarchyModeForCompile()
        {
            // Read from CompiledData on each call, not cached here.
            var result = CompiledData.HierarchyMode;
            Logger.Trace("(V{1}) ProjectAdapter.GetHierarchyModeForCompile: {0}", result, ProjectData.Version);
            return result;
        }

        public bool IsInCompilationState()
        {
            Logger.Trace("(V{1}) ProjectAdapter.IsInCompilationState: {0}", isInCompilationState,  ProjectData.Version);
            return isInCompilationState;
        }

        public bool NeedsCompile()
        {
            // True until DoCompile assigns the flattened document, and the inverse of IsFlattened.
            var result = documentFlattenedAdapter == null;
            Logger.Trace("(V{1}) ProjectAdapter.NeedsCompile: {0}", result, ProjectData.Version);
            return result;
        }

        public IDocument GetDocumentByDocumentId(string documentId)
        {
            Logger.Trace("(V{1}) ProjectAdapter.GetDocumentByDocumentId (DocumentId:{0})", documentId, ProjectData.Version);
            // Looks up a logical document by its unique id string. Returns null when none matches.
            documents.Value.TryGetDocumentLogicalByUniqueId(documentId, out var document);
            return document;
        }

        public void SetConnectedNetsColor(INet net, uint color)
        {
            Logger.Trace("(V{1}) ProjectAdapter.SetConnectedNetsColor (Net, Color:{0})", color, ProjectData.Version);

            // The 'as' cast turns a net that is not a NetAdapter into null before it is handed to
            // AddNet. The color is applied once, after all nets are added.
            var netColorUtils = new NetColorUtils(this);
            netColorUtils.AddNet(net as NetAdapter);
            netColorUtils.SetColor(color);
        }

        public void SetConnectedNetsColor(ISafeInterfaceList nets, uint color)
        {
            Logger.Trace("(V{1}) ProjectAdapter.SetConnectedNetsColor (Nets, Color:{0})", color, ProjectData.Version);

            var netColorUtils = new NetColorUtils(this);
            // Walks the native safe list by count and index, adding each element the same way as
            // the single-net overload, then sets the color once for all of them.
            for (int index = 0; index < nets.GetCount_ISafeInterfaceList(); index++)
            {
                netColorUtils.AddNet(nets.Get_ISafeInterfaceList(index) as NetAdapter);
            }
            netColorUtils.SetColor(color);
        }

        /// <summary>
        /// Returns false and a null list for an unknown id, or for any id before compilation.
        /// </summary>
        public bool TryGetLocalNets(Layer3Id netAdapterId, out List<NetAdapter> localNetAdapters)
        {
            return globalToLocalNetAdapters.TryGetValue(netAdapterId, out localNetAdapters);
        }

        public IEnumerable<ObjectInfo> GetConnectionLinkOccurrences(Layer2Id connectionLinkId)
        {
            // objectsOccurrencesCollector is set only by DoCompile, so this call depends on
            // compilation having run first.
            return objectsOccurrencesCollector.GetConnectionLinkOccurrences(connectionLinkId);
        }

        public IDocument GetDocumentByName(string documentName)
        {
            Logger.Trace("(V{1}) ProjectAdapter.GetDocumentByName (DocumentName:{0})", documentName, ProjectData.Version);
            documents.Value.TryGetDocumentLogicalByName(documentName, out var document);
            return document;
        }

        public bool MainCompile(TCompileMode compileMode, IDocument specificDocument, bool forceCompile, out bool shouldPopulate)
        {
            Logger.Trace("(V{3}) ProjectAdapter.MainCompile (CompileMode:{0}, SpecificDocument:{1}, Force:{2})", compileMode, specificDocument, forceCompile, ProjectData.Version);

            // Only single-document mode with a supplied document compiles that document alone and
            // reports shouldPopulate as false. Every other mode falls through to a project compile
            // with populateMessagesManager set to true.
            if (specificDocument != null && compileMode == TCompileMode.COMPILE_MODE_SINGLE_DOCUMENT)
            {
                if (specificDocument is DocumentLogicalAdapter)
                {
                    shouldPopulate = false;
                    return specificDocument.DM_Compile();
                } 
                else if (specificDocument.DM_ObjectKind() == TWorkspaceObjectId.eAnySchIc &&
                         documents.Value.TryGetDocumentLogicalByPath(specificDocument.DM_FullPath(), out var document))
                {
                    shouldPopulate = false;
                    return document.DM_Compile();
                }
            }
            return Compile(true, forceCompile, out shouldPopulate);
        }

        public void SetErrorLevels(TErrorKind errorKind, TErrorLevel errorLevel)
        {
            Logger.Trace("(V{2}) ProjectAdapter.SetErrorLevels (ErrorKind:{0}, ErrorLevel:{1})", errorKind, errorLevel, ProjectData.Version);

            // WereErrorLevelsModified is set after every change, even when the new level matches
            // the old one.
            var options = ProjectData.GetOptions();
            options.ErrorReporting.SetErrorLevel(errorKind, errorLevel);
            options.WereErrorLevelsModified = true;
        }

        public void SetErrorLevelsForConnections(TConnectionCode row, TConnectionCode column, TErrorLevel errorLevel)
        {
            Logger.Trace("(V{3}) ProjectAdapter.SetErrorLevelsForConnections (Row:{0}, Column:{1}, ErrorLevel:{2})", row, column, errorLevel, ProjectData.Version);

            var options = ProjectData.GetOptions();
            // Sets one cell of the ERC connection matrix, addressed by the row and column
            // connection codes, and flags the options as modified the same way.
            options.ERCConnectionMatrix.SetErrorLevel(row, column, errorLevel);
            options.WereErrorLevelsModified = true;
        }

        public IEnumerable<Part> GetPartsByPhysicalName(string physicalName)
        {
            // Parts are grouped by physical name. An unknown name yields an empty sequence.
            if (!CompiledData.GetParts().TryGetValue(physicalName, out var parts))
            {
                return Enumerable.Empty<Part>();
            } 
            else
            {
                // The query is deferred, so it flattens each part into its sub-parts and returns
                // each sub-part's Part only when enumerated. For example, one part with two
                // sub-parts yields two entries.
                return parts
                    .SelectMany(part => part.GetSubParts())
                    .Select(subPart => subPart.Part);
            }
        }

        /// <summary>
        /// This is an iterator, so the signals map is read only when enumeration starts. An unknown
        /// physical name yields nothing.
        /// </summary>
        public IEnumerable<ConnectionLink> GetConnectionLinksByPhysicalName(string physicalName)
        {
            if (CompiledData.GetSignalsMap().TryGetValue(physicalName, out var signals))
            {
                foreach (var signal in signals)
                {
                    foreach (var @object in signal.Objects)
                    {
                        // Keeps only objects tagged eConnectionLink whose Value actually is a
                        // ConnectionLink. Objects that fail either test are skipped.
                        if (@object.Type == TObjectId.eConnectionLink && @object.Value is ConnectionLink connectionLink)
                        {
                            yield return connectionLink;
                        }
                    }
                }
            }
        }

        public IVirtualParametersManager GetVirtualParameterManager()
        {
            Logger.Trace("(V{0}) ProjectAdapter.GetVirtualParameterManager", ProjectData.Version);

            // Returns null when the project's owner is not a ProjectContainer.
            return (ProjectData.Owner as ProjectContainer)?.GetVirtualParametersManager();
        }
        #endregion
    }
}
