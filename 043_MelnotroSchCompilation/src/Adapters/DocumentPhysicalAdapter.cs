/*
 * Represents one schematic at one position in the design hierarchy as a physical document, paired
 * with the logical document for the same schematic. The Collect overrides fetch nets, buses, net
 * items, sheet symbols, harness objects and blankets from the project using the key built by
 * GetSchematicHId, which combines the schematic id and the hierarchy path. Derived strings such as
 * the instance path, room names, sheet-index path and document number are computed on first
 * request and cached in private fields, and the protected copy constructor carries those caches to
 * the new instance. Room names are built bottom-up by walking DM_PhysicalDocumentParent while the
 * logical document has more than one physical instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters.Collectors;
using Melnotro.Sch.Compilation.Adapters.Comparators;
using Melnotro.Sch.Compilation.AdaptersFactories;
using Melnotro.Sch.Compilation.AdaptersFactories.Collectors;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    /// <summary>
    /// Physical view of a schematic: the schematic data is shared with DocumentLogicalAdapter,
    /// while HierarchyPath tells this instance apart from other instances of the same sheet.
    /// </summary>
    public class DocumentPhysicalAdapter : DocumentAdapter
    {
        /// <summary>
        /// The string fields below are lazy caches where null means not yet computed; an empty
        /// string is a valid cached result and is not recomputed.
        /// </summary>
        private string physicalInstancePath;
        private string physicalRoomName;
        private string defaultPhysicalRoomName;
        /// <summary>
        /// Filled on the first CollectParameterAdapters call that finds a SheetNumber parameter
        /// without an override; an empty value means no suffix is added.
        /// </summary>
        private string physicalSheetsIndicesPath;
        private string physicalDocumentNumber;
        private DocumentAnnotationOptionsAdapter annotationOptions;

        public HierarchyPath HierarchyPath { get; }
        public DocumentLogicalAdapter DocumentLogicalAdapter { get; }

        public DocumentPhysicalAdapter(Layer3Id id, ProjectAdapter project, SchematicData schematic, HierarchyPath hierarchyPath, DocumentLogicalAdapter documentLogicalAdapter)
            : base(id, project, schematic)
        {
            HierarchyPath = hierarchyPath;
            DocumentLogicalAdapter = documentLogicalAdapter;
        }

        /// <summary>
        /// Copies the cached values as well as the path and logical adapter, so the new adapter
        /// does not recompute them; the annotation options object is shared by reference.
        /// </summary>
        protected DocumentPhysicalAdapter(Layer3Id id, DocumentPhysicalAdapter documentPhysical)
            : base(id, documentPhysical)
        {
            HierarchyPath = documentPhysical.HierarchyPath;
            DocumentLogicalAdapter = documentPhysical.DocumentLogicalAdapter;
            physicalInstancePath = documentPhysical.physicalInstancePath;
            physicalRoomName = documentPhysical.physicalRoomName;
            defaultPhysicalRoomName = documentPhysical.defaultPhysicalRoomName;
            physicalSheetsIndicesPath = documentPhysical.physicalSheetsIndicesPath;
            annotationOptions = documentPhysical.annotationOptions;
            physicalDocumentNumber = documentPhysical.physicalDocumentNumber;
        }

        /// <summary>
        /// Sorting with NetAdapter.Compare makes the order independent of the dictionary's
        /// enumeration order.
        /// </summary>
        protected override IReadOnlyList<NetAdapter> CollectNetAdapters()
        {
            var netAdapters = Project.GetNetsDictionary(GetSchematicHId()).Values.ToList();
            netAdapters.Sort(NetAdapter.Compare);
            return netAdapters;
        }

        protected override IReadOnlyList<BusAdapter> CollectBusAdapters()
        {
            return Project.GetBusesList(GetSchematicHId());
        }

        protected override IReadOnlyList<HarnessNetAdapter> CollectHarnessNetAdapters()
        {
            return Project.GetHarnessNetsList(GetSchematicHId());
        }

        /// <summary>
        /// Combines current and removed net items for this hierarchy key into one list; Sort is
        /// then called only for the cross-sheet and port object types.
        /// </summary>
        protected override IDMObjectsList CollectNetItemAdapters()
        {
            IDMObjectsList objects = new IDMObjectsList();
            HierarchyObjId schematicHierarchyId = GetSchematicHId();
            objects.CopyFromAnotherList(Project.GetNetItemsList(schematicHierarchyId));
            objects.CopyFromAnotherList(Project.GetRemovedNetItemsList(schematicHierarchyId));
            objects.Sort(IDMObjectType.eCrossSheet, NetItemAdaptersComparator.Instance);
            objects.Sort(IDMObjectType.ePort, NetItemAdaptersComparator.Instance);
            return objects;
        }

        protected override IReadOnlyList<ParameterAdapter> CollectParameterAdapters()
        {
            IReadOnlyList<ParameterAdapter> parameterAdapters = base.CollectParameterAdapters();

            // If SheetNumber exists and has no override, its value gets "." plus the sheet-indices
            // path, e.g. value "3" with path "2" becomes "3.2".
            ParameterAdapter sheetNumberParameterAdapter = parameterAdapters.FirstOrDefault(p => string.Equals("SheetNumber", p.DM_Name(), StringComparison.OrdinalIgnoreCase));
            if (sheetNumberParameterAdapter != null && !sheetNumberParameterAdapter.Parameter.HasOverrideValue())
            {
                // Computed at most once per adapter and reused on later calls.
                if (physicalSheetsIndicesPath == null)
                    physicalSheetsIndicesPath = DocumentPropertiesUtils.CalculatePhysicalSheetsIndicesPath(Schematic, HierarchyPath, Project.ProjectStructure, Project.Schematics);

                if (physicalSheetsIndicesPath.Length != 0)
                    sheetNumberParameterAdapter.Parameter.SetValue(sheetNumberParameterAdapter.DM_Value() + "." + physicalSheetsIndicesPath);
            }

            // SheetTotal, when present, is set to the project's physical document count whether or
            // not it has an override.
            ParameterAdapter sheetTotalParameterAdapter = parameterAdapters.FirstOrDefault(p => string.Equals("SheetTotal", p.DM_Name(), StringComparison.OrdinalIgnoreCase));
            sheetTotalParameterAdapter?.Parameter.SetValue(Project.GetPhysicalDocumentsCount().ToString());

            return parameterAdapters;
        }

        protected override IReadOnlyList<SheetSymbolAdapter> CollectSheetSymbolAdapters()
        {
            return Project.GetSheetSymbolsList(GetSchematicHId());
        }

        protected override IReadOnlyList<HarnessConnectorAdapter> CollectHarnessConnectorAdapters()
        {
            return Project.GetHarnessConnectorsList(GetSchematicHId());
        }

        protected override IReadOnlyList<BlanketAdapter> CollectBlanketAdapters()
        {
            return Project.GetBlanketsList(GetSchematicHId());
        }

        /// <summary>
        /// Physical documents always report an empty differential pair list.
        /// </summary>
        protected override IReadOnlyList<DifferentialPairAdapter> CollectDifferentialPairAdapters()
        {
            return new List<DifferentialPairAdapter>();
        }

        /// <summary>
        /// Keeps only the parent entries reached through the same sheet symbol and channel value as
        /// the last step of HierarchyPath, so a shared child sheet is linked only to the parent it
        /// was entered from.
        /// </summary>
        protected override IReadOnlyList<SchematicEntryInfo> ParentSchematicsFactory()
        {
            Layer2Id parentSheetSymbolId = HierarchyPath.GetBottomId();
            int channelValue = HierarchyPath.GetBottomChannelValue();

            return Project.ProjectStructure.GetSchematicParentSchematicsInfos(Schematic.Id, false)
                .Where(schEntryInfo => schEntryInfo.ParentSheetSymbolId == parentSheetSymbolId && schEntryInfo.ChannelValue == channelValue)
                .ToList();
        }

        /// <summary>
        /// The collector receives GetDocumentPhysicalAdapter so it can resolve other physical
        /// documents while filtering the project's components by schematic id and path.
        /// </summary>
        internal override IReadOnlyList<ComponentAdapter> CollectComponentAdapters()
        {
            ComponentAdaptersCollector collector = new ComponentAdaptersCollector(Project, Project.CompiledData, this, Project.GetDocumentPhysicalAdapter);
            collector.CollectComponentAdapters(Project.GetComponentAdapters(), Schematic.Id, HierarchyPath);
            return collector.GetComponentAdapters();
        }

        /// <summary>
        /// This key is what every Project lookup in the Collect methods uses.
        /// </summary>
        public HierarchyObjId GetSchematicHId()
        {
            return new HierarchyObjId(Schematic.Id, HierarchyPath);
        }

        /// <summary>
        /// Get Instance Uniqueids Path of the corresponding physical instance.
        /// </summary>
        public string GetPhysicalInstanceUniqueIdPath()
        {
            return HierarchyPath.GetUniqueIdsPathString();
        }

        /// <summary>
        /// Uses the room name from the compiled hierarchy details and falls back to the instance
        /// name when it is empty; the result is cached.
        /// </summary>
        public string GetDefaultPhysicalRoomName()
        {
            if (defaultPhysicalRoomName == null)
            {
                defaultPhysicalRoomName = Project.CompiledData.Hierarchies.GetRoomDetails(Schematic.Id, HierarchyPath).RoomName;
                if (defaultPhysicalRoomName.Length == 0)
                    defaultPhysicalRoomName = DM_PhysicalInstanceName();
            }
            return defaultPhysicalRoomName;
        }

        /// <summary>
        /// Replaces the computed room name; passing null makes DM_PhysicalRoomName compute it again
        /// on the next call.
        /// </summary>
        public void SetPhysicalRoomName(string value)
        {
            physicalRoomName = value;
        }

        /// <summary>
        /// Ties left by the base comparison are broken by comparing default room names with the
        /// alphanumeric comparator.
        /// </summary>
        public static int Compare(DocumentPhysicalAdapter docPhysical1, DocumentPhysicalAdapter docPhysical2)
        {
            int result = DocumentAdapter.Compare(docPhysical1, docPhysical2);
            return result != 0 ? result : AlphaNumericComparatorFast.Instance.Compare(docPhysical1.GetDefaultPhysicalRoomName(), docPhysical2.GetDefaultPhysicalRoomName());
        }

        /// <summary>
        /// Builds the room name using the project's channel room naming options.
        /// </summary>
        private string DefinePhysicalRoomName()
        {
            // A non-channel instance keeps its instance name when its logical document has at most
            // one physical instance, or when no other instance shares that name.
            if (DM_ChannelIndex() == 0)
            {
                if (DocumentLogicalAdapter.DM_PhysicalDocumentCount() <= 1 || IsUniqueInstance())
                    return DM_PhysicalInstanceName();
            }

            ProjectOptions projectOptions = Project.ProjectData.GetOptions();

            TChannelRoomNamingStyle roomNamingStyle = projectOptions.ChannelRoomNamingStyle;

            // In hierarchical mode each level above contributes a prefix plus a designator number.
            if (roomNamingStyle == TChannelRoomNamingStyle.eGenerateHierarchically)
            {
                string channelRoomName = "";
                DocumentPhysicalAdapter wrkParentDocument = this;
                // Top-level documents have indent level 1, so numbering starts with digits there;
                // the flag flips at each level, so levels alternate between numbers and
                // PartUtils.GetSlotId values.
                bool useNumbers = ((IDocument)this).DM_IndentLevel() % 2 != 0;

                while (wrkParentDocument != null && wrkParentDocument.DocumentLogicalAdapter.DM_PhysicalDocumentCount() > 1)
                {
                    int channelIndex = wrkParentDocument.DM_ChannelIndex();
                    string designatorPrefix;
                    string designatorNumber;

                    // Channel instances use their channel prefix and index; other instances use
                    // their instance name and 1-based physical document index.
                    if (channelIndex > 0)
                    {
                        designatorPrefix = wrkParentDocument.DM_ChannelPrefix();
                        designatorNumber = useNumbers ? channelIndex.ToString() : PartUtils.GetSlotId(channelIndex);
                    }
                    else
                    {
                        designatorPrefix = wrkParentDocument.DM_PhysicalInstanceName();
                        designatorNumber = useNumbers ? wrkParentDocument.PhysicalDocumentIndex().ToString() : PartUtils.GetSlotId(wrkParentDocument.PhysicalDocumentIndex());
                    }

                    // The name is built from the bottom up, so the separator goes in front of the
                    // part already built; e.g. prefix "CH" with index 2 and numbers on gives
                    // "CH2", and the parent level's text is then placed before it with the
                    // separator.
                    if (channelRoomName.Length != 0)
                    {
                        channelRoomName = projectOptions.ChannelRoomLevelSeparator + channelRoomName;
                    }
                    channelRoomName = designatorPrefix + designatorNumber + channelRoomName;

                    // The loop stops when the parent is null, is not a physical adapter, or its
                    // logical document has a single physical instance.
                    wrkParentDocument = wrkParentDocument.DM_PhysicalDocumentParent() as DocumentPhysicalAdapter;
                    useNumbers = !useNumbers;
                }
                return channelRoomName;
            }

            // Any other naming style falls back to the default room name.
            return GetDefaultPhysicalRoomName();
        }

        /// <summary>
        /// True when no other physical instance of the same logical document has the same instance
        /// name, compared case-insensitively.
        /// </summary>
        private bool IsUniqueInstance()
        {
            IEnumerable<DocumentPhysicalAdapter> allPhysicalInstances = UDMUtils.GetObjectAdapters<DocumentPhysicalAdapter>(DocumentLogicalAdapter.DM_PhysicalDocumentCount(), DocumentLogicalAdapter.DM_PhysicalDocument);
            foreach (DocumentPhysicalAdapter documentPhysicalAdapter in allPhysicalInstances)
            {
                if (!documentPhysicalAdapter.Id.Equals(Id) &&
                    string.Equals(documentPhysicalAdapter.DM_PhysicalInstanceName(), DM_PhysicalInstanceName(), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Resolves a child through the sheet symbol in this schematic: builds the channel
        /// designator for the child's channel index, extends the path one level down, then fetches
        /// the adapter for that path.
        /// </summary>
        private IDocument GetChildDocument(SchematicEntryInfo childSchematicEntryInfo)
        {
            SheetSymbol parentSheetSymbol = Schematic.GetObject<SheetSymbol>(childSchematicEntryInfo.ParentSheetSymbolId);
            if (parentSheetSymbol != null)
            {
                string channelDesignator = ChannelsNames.Create(parentSheetSymbol.GetDesignator(), parentSheetSymbol.Id, Project.ProjectStructure.GetSchematicEntry(childSchematicEntryInfo.ChildSchematicId)).GetName(childSchematicEntryInfo.ChannelIndex);

                HierarchyPath childDocumentPhysicalPath = HierarchyPath.MoveDown(parentSheetSymbol.Id, parentSheetSymbol.GetSchematicId(), channelDesignator);

                return Project.GetDocumentPhysicalAdapter(childSchematicEntryInfo.ChildSchematicId, childDocumentPhysicalPath);
            }
            // A missing sheet symbol is logged, and null is returned to the caller.
            Logger.Error("SheetSymbol with ID = {0} doesn't exist in DocumentPhysicalAdapter's SchematicData.", childSchematicEntryInfo.ParentSheetSymbolId);
            return null;
        }

        // IDM
        public override IDocument DM_LogicalDocument()
        {
            return DocumentLogicalAdapter;
        }

        public override bool DM_IsPhysicalDocument()
        {
            return true;
        }

        public override string DM_PhysicalInstancePath()
        {
            // Built on first request with a backslash separator, then cached.
            return physicalInstancePath ?? (physicalInstancePath = UDMUtils.PhysicalInstancePath(this, "\\"));
        }

        public override string DM_PhysicalInstanceName()
        {
            // The first parent sheet symbol's logical designator, or the schematic name when there
            // is no parent sheet symbol.
            return ParentSheetSymbols.FirstOrDefault()?.DM_LogicalDesignator() ?? Schematic.GetName();
        }

        /// <summary>
        /// Cached; an empty computed name falls back to the instance name.
        /// </summary>
        public override string DM_PhysicalRoomName()
        {
            if (physicalRoomName == null)
            {
                physicalRoomName = DefinePhysicalRoomName();
                if (physicalRoomName.Length == 0)
                    physicalRoomName = DM_PhysicalInstanceName();
            }
            return physicalRoomName;
        }

        public override IDocument DM_PhysicalDocumentParent()
        {
            // Uses the first parent schematic and this path moved up one level; returns null when
            // there are no parents.
            return ParentSchematics.Value.Count > 0 ? Project.GetDocumentPhysicalAdapter(ParentSchematics.Value[0].ParentSchematicId, HierarchyPath.MoveUp()) : null;
        }

        public override int DM_ChannelIndex()
        {
            return DocumentPropertiesUtils.GetChannelIndex(Schematic, HierarchyPath, Project.ProjectStructure, Project.Schematics);
        }

        /// <summary>
        /// Takes the bottom designator up to the last occurrence of the channel value's digits,
        /// e.g. "Amp3" with value 3 gives "Amp"; returns null when there is no channel or the
        /// digits are not found.
        /// </summary>
        public override string DM_ChannelPrefix()
        {
            int channelIndex = HierarchyPath.GetBottomChannelValue();
            if (channelIndex != MultipleNames.NoChannel)
            {
                string parentSheetSymboldesignator = HierarchyPath.GetBottomDesignator();
                int channelIndexInDesignator = parentSheetSymboldesignator.LastIndexOf(channelIndex.ToString(), StringComparison.OrdinalIgnoreCase);
                if (channelIndexInDesignator != -1)
                {
                    return parentSheetSymboldesignator.Substring(0, channelIndexInDesignator);
                }
            }

            return null;
        }

        public override IDocument DM_ChildDocuments(int argIndex)
        {
            return GetChildDocument(ChildSchematics.Value[argIndex]);
        }

        /// <summary>
        /// In hierarchical scopes the child is reached through a sheet symbol and extended path;
        /// otherwise it is resolved at the empty path.
        /// </summary>
        public override IDocument DM_ChildDocumentsIgnoreScope(int argIndex)
        {
            if (ProjectUtils.IsOneOfHierarchicalScopes(Project.GetHierarchyModeForCompile()))
            {
                return GetChildDocument(ChildSchematicsIgnoreScope.Value[argIndex]);
            }

            return Project.GetDocumentPhysicalAdapter(ChildSchematicsIgnoreScope.Value[argIndex].ChildSchematicId, HierarchyPath.Empty);
        }

        public override IDocument DM_ParentDocuments(int argIndex)
        {
            // argIndex selects the parent schematic, but the path is always this path moved up one
            // level.
            return Project.GetDocumentPhysicalAdapter(ParentSchematics.Value[argIndex].ParentSchematicId, HierarchyPath.MoveUp());
        }

        public override int DM_IndentLevel()
        {
            // An empty path gives level 1, and each level of depth adds one.
            return HierarchyPath.Length + 1;
        }

        // IDocument
        public override bool DM_Compile()
        {
            return true;
        }

        public override int DM_SheetSizeX()
        {
            return DocumentLogicalAdapter.DM_SheetSizeX();
        }

        public override int DM_SheetSizey()
        {
            return DocumentLogicalAdapter.DM_SheetSizey();
        }

        public override IDocumentAnnotationOptions DM_AnnotationOptions()
        {
            // Created with default settings on first request and cached.
            return annotationOptions ?? (annotationOptions = new DocumentAnnotationOptionsAdapter());
        }

        public override int PhysicalDocumentIndex()
        {
            // Converts the zero-based global index at the bottom of the path to 1-based.
            return HierarchyPath.GetBottomGlobalIndex() + 1;
        }

        public override string PhysicalDocumentNumber()
        {
            // Computed once from the project structure, then cached.
            return physicalDocumentNumber ??
                   (physicalDocumentNumber = DocumentPropertiesUtils.GetPhysicalDocumentNumber(Schematic, HierarchyPath, Project.ProjectStructure, Project.Schematics));
        }

        // Fields
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
