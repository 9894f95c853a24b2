/*
 * Abstract base for schematic document adapters that answer IDocument, IDMObject and IDXPDocument
 * queries from collected adapter objects. Each per-document collection is built on first use
 * through a Lazy wrapping an abstract Collect hook, then served from that cached list by the
 * indexed DM_ accessors and their count methods. A second constructor copies another adapter's
 * Lazy instances and revision id, so both adapters share one set of collections and each Collect
 * hook runs once for the pair. Many IDocument members return fixed values, and several throw the
 * exception built by ExceptionUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using DMObjectInteraction.Interfaces;
using DXP;
using JetBrains.Annotations;
using RT_ClientServerInterface;
using RT_PropertiesDataModel;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class DocumentBaseAdapter : BaseAdapter, IDocument, IDMObject, IDXPDocument, IDocumentExt
    {
        #region Fields

        /// <summary>
        /// Each Lazy is created in the constructor but runs its Collect method only on the first
        /// read of Value. Later reads return the same list, and adapters copied from this one read
        /// that same cached list.
        /// </summary>
        [NotNull] private readonly Lazy<IReadOnlyList<ComponentAdapter>> uniqueComponents;
        [NotNull] private readonly Lazy<IReadOnlyList<NetAdapter>> netAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<BusAdapter>> busAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<HarnessNetAdapter>> harnessNetAdapters;
        [NotNull] private readonly Lazy<IDMObjectsList> netItemAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<SheetSymbolAdapter>> sheetSymbolAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<HarnessConnectorAdapter>> harnessConnectorAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<BlanketAdapter>> blanketAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<DifferentialPairAdapter>> differentialPairAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<ParameterAdapter>> parameterAdapters;
        [NotNull] private readonly Lazy<IReadOnlyList<TextFrameAdapter>> textFrameAdapters;
        /// <summary>
        /// A new GUID for each adapter built from a project, carried over by the copying
        /// constructor and reported as text by DM_ObjectRevisionId.
        /// </summary>
        [NotNull] private readonly Guid revisionId = Guid.NewGuid();

        /// <summary>
        /// Cache for DM_ImageIndex; the values 0 and 62 are treated as unresolved there and looked
        /// up again.
        /// </summary>
        private int imageIndex;
        /// <summary>
        /// Filled on first use by PhysicalSheetNumber; it stays null while no SheetNumber parameter
        /// is found.
        /// </summary>
        [CanBeNull] private string physicalSheetNumber;

        #endregion

        #region Abstract members

        /// <summary>
        /// Subclass hooks that build each collection; they run from the Lazy fields at first
        /// access, not during construction, so subclass fields are already set when they run.
        /// </summary>
        [NotNull] protected abstract IReadOnlyList<NetAdapter> CollectNetAdapters();
        [NotNull] protected abstract IReadOnlyList<BusAdapter> CollectBusAdapters();
        [NotNull] protected abstract IReadOnlyList<HarnessNetAdapter> CollectHarnessNetAdapters();
        [NotNull] protected abstract IDMObjectsList CollectNetItemAdapters();
        [NotNull] protected abstract IReadOnlyList<SheetSymbolAdapter> CollectSheetSymbolAdapters();
        [NotNull] protected abstract IReadOnlyList<HarnessConnectorAdapter> CollectHarnessConnectorAdapters();
        [NotNull] protected abstract IReadOnlyList<BlanketAdapter> CollectBlanketAdapters();
        [NotNull] protected abstract IReadOnlyList<DifferentialPairAdapter> CollectDifferentialPairAdapters();
        [NotNull] protected abstract IReadOnlyList<ParameterAdapter> CollectParameterAdapters();
        [NotNull] protected abstract IReadOnlyList<TextFrameAdapter> CollectTextFrameAdapters();

        /// <summary>
        /// Per-document lookups each subclass supplies; the indexed accessors are used here
        /// together with their count methods, for example DM_Components with DM_ComponentCount.
        /// </summary>
        public abstract string DM_FullPath();
        public abstract string DM_FileName();
        public abstract IDocument DM_ChildDocuments(int argIndex);
        public abstract IDocument DM_ChildDocumentsIgnoreScope(int argIndex);
        public abstract IDocument DM_ParentDocuments(int argIndex);
        public abstract ISheetSymbol DM_ParentSheetSymbols(int argIndex);
        public abstract IComponent DM_Components(int argIndex);
        public abstract IPart DM_Parts(int argIndex);
        public abstract IPart DM_PartsAnnotate(int argIndex);
        public abstract IRule DM_Rules(int argIndex);
        public abstract IChannelClass DM_ChannelClasses(int argIndex);
        public abstract IComponentClass DM_ComponentClasses(int argIndex);
        public abstract INetClass DM_NetClasses(int argIndex);
        public abstract IRoom DM_Rooms(int argIndex);
        public abstract int DM_ChildDocumentCount();
        public abstract int DM_ChildDocumentCountIgnoreScope();
        public abstract int DM_ParentDocumentCount();
        public abstract int DM_ParentSheetSymbolCount();
        public abstract int DM_ComponentCount();
        public abstract int DM_PartCount();
        public abstract int DM_PartAnnotateCount();
        public abstract int DM_RuleCount();
        public abstract int DM_ChannelClassCount();
        public abstract int DM_ComponentClassCount();
        public abstract int DM_NetClassCount();
        public abstract int DM_RoomCount();
        public abstract int DM_IndentLevel();
        public abstract string DM_DocumentID();
        public abstract bool DM_IsDocumentFileLessEditing();
        public abstract IDifferentialPairClass DM_DifferentialPairClasses(int argIndex);
        public abstract int DM_DifferentialPairClassCount();
        public abstract bool DM_IsDeviceSheet();

        #endregion

        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException for a null project; the Lazy fields only record their
        /// Collect delegates here, so no collection is built yet.
        /// </summary>
        protected DocumentBaseAdapter([NotNull] Layer3Id id, [NotNull] ProjectAdapter project)
            : base(id)
        {
            Project = project ?? throw new ArgumentNullException(nameof(project));

            uniqueComponents = new Lazy<IReadOnlyList<ComponentAdapter>>(CollectUniqueComponents);
            netAdapters = new Lazy<IReadOnlyList<NetAdapter>>(CollectNetAdapters);
            busAdapters = new Lazy<IReadOnlyList<BusAdapter>>(CollectBusAdapters);
            harnessNetAdapters = new Lazy<IReadOnlyList<HarnessNetAdapter>>(CollectHarnessNetAdapters);
            netItemAdapters = new Lazy<IDMObjectsList>(CollectNetItemAdapters);
            sheetSymbolAdapters = new Lazy<IReadOnlyList<SheetSymbolAdapter>>(CollectSheetSymbolAdapters);
            harnessConnectorAdapters = new Lazy<IReadOnlyList<HarnessConnectorAdapter>>(CollectHarnessConnectorAdapters);
            blanketAdapters = new Lazy<IReadOnlyList<BlanketAdapter>>(CollectBlanketAdapters);
            differentialPairAdapters = new Lazy<IReadOnlyList<DifferentialPairAdapter>>(CollectDifferentialPairAdapters);
            parameterAdapters = new Lazy<IReadOnlyList<ParameterAdapter>>(CollectParameterAdapters);
            textFrameAdapters = new Lazy<IReadOnlyList<TextFrameAdapter>>(CollectTextFrameAdapters);
        }

        /// <summary>
        /// Shares the Lazy objects of documentBase instead of creating new ones. If documentBase
        /// has already built a list, this adapter sees that list; if not, whichever adapter reads
        /// first builds it for both. imageIndex and physicalSheetNumber are copied as they stand
        /// now, and later caching of them stays per instance.
        /// </summary>
        protected DocumentBaseAdapter([NotNull] Layer3Id id, [NotNull] DocumentBaseAdapter documentBase)
            : base(id, documentBase)
        {
            Project = documentBase.Project;

            revisionId = documentBase.revisionId;
            uniqueComponents = documentBase.uniqueComponents;
            netAdapters = documentBase.netAdapters;
            busAdapters = documentBase.busAdapters;
            harnessNetAdapters = documentBase.harnessNetAdapters;
            netItemAdapters = documentBase.netItemAdapters;
            sheetSymbolAdapters = documentBase.sheetSymbolAdapters;
            harnessConnectorAdapters = documentBase.harnessConnectorAdapters;
            blanketAdapters = documentBase.blanketAdapters;
            differentialPairAdapters = documentBase.differentialPairAdapters;
            parameterAdapters = documentBase.parameterAdapters;
            textFrameAdapters = documentBase.textFrameAdapters;

            imageIndex = documentBase.imageIndex;
            physicalSheetNumber = documentBase.physicalSheetNumber;
        }

        #endregion

        #region Collecting

        /// <summary>
        /// Keeps the first component for each DM_DesignItemID, in the order DM_Components returns
        /// them. HashSet.Add returns false on a repeat, so IDs R1, R2, R1 yield two adapters.
        /// </summary>
        [NotNull]
        private IReadOnlyList<ComponentAdapter> CollectUniqueComponents()
        {
            var result = new List<ComponentAdapter>();
            var designItemIds = new HashSet<string>();

            foreach (var component in UDMUtils.GetObjectAdapters<ComponentAdapter>(DM_ComponentCount(), DM_Components))
            {
                if (designItemIds.Add(component.DM_DesignItemID()))
                    result.Add(component);
            }

            return result;
        }

        internal override IDMObjectType ObjectType() => IDMObjectType.eDocument;

        #endregion

        #region Public API

        /// <summary>
        /// Owning project, non-null after either constructor; parameter calculation and the project
        /// and options lookups go through it.
        /// </summary>
        [NotNull] public ProjectAdapter Project { get; }

        /// <summary>
        /// Get net from cache, if not calculate it 
        /// </summary>
        [NotNull, PublicAPI]
        public IReadOnlyList<NetAdapter> GetNetAdapters() => netAdapters.Value;

        /// <summary>
        /// Returns the harness net list as NetAdapter items, which relies on IReadOnlyList&lt;T&gt;
        /// covariance with HarnessNetAdapter converting to NetAdapter.
        /// </summary>
        [NotNull, PublicAPI]
        public IReadOnlyList<NetAdapter> GetHarnessNetAdapters() => harnessNetAdapters.Value;

        [NotNull, PublicAPI]
        public IReadOnlyList<DifferentialPairAdapter> GetDifferentialPairAdapters() => differentialPairAdapters.Value;

        /// <summary>
        /// Forces the net-item collection to be built now rather than on the first port or
        /// cross-sheet query; once it exists, the check skips the read.
        /// </summary>
        protected void InitNetItemsIfNeeded()
        {
            if (!netItemAdapters.IsValueCreated)
                _ = netItemAdapters.Value;
        }

        /// <summary>
        /// Indexes the cached parameter list directly, so range handling is left to that list's
        /// indexer.
        /// </summary>
        public override IParameter DM_Parameters(int argIndex) => parameterAdapters.Value[argIndex];

        public override int DM_ParameterCount() => parameterAdapters.Value.Count;

        #endregion

        #region Implementation of IDMObject

        public override string DM_LongDescriptorString()
            => ObjectsDescriptorsUtils.GetDocumentDescriptor(DM_PhysicalInstanceName(), DM_FileName());

        #endregion

        #region Implementation of IParameterizedObject

        public override IDocument DM_OwnerDocument() => null;
        public override string DM_OwnerDocumentName() => DM_FileName();

        #endregion

        #region Implementation IParameterizedObjectAdapter

        /// <see cref="IParameterizedObjectAdapter.DM_CalculateParameterValue(IParameter)"/>
        public override string DM_CalculateParameterValue(IParameter argParameter)
        {
            // Only a parameter whose original owner is a DocumentAdapter is computed from this
            // document's parameters and that owner's Schematic. A physical owner also supplies its
            // hierarchy path, any other owner uses HierarchyPath.Empty, and other owners fall back
            // to the base calculation.
            switch (argParameter.DM_OriginalOwner())
            {
                case DocumentAdapter document:
                {
                    var hierarchPath = document is DocumentPhysicalAdapter documentPhysical ? documentPhysical.HierarchyPath : HierarchyPath.Empty;
                    return GetCalculatedParameterValue(argParameter, GetObjectId(), parameterAdapters.Value, Project.ProjectData, document.Schematic, hierarchPath);
                }
                default:
                    return base.DM_CalculateParameterValue(argParameter);
            }
        }

        /// <summary>
        /// Returns null when no parameter matches the name.
        /// </summary>
        public override string DM_GetStringParameterValue(string argParameterName)
            => DM_GetParameterByName(argParameterName)?.DM_Value();

        /// <summary>
        /// Ordinal case-insensitive comparison, so "sheetnumber" matches "SheetNumber"; the first
        /// match wins if names repeat.
        /// </summary>
        public override IParameter DM_GetParameterByName(string argParameterName)
            => parameterAdapters.Value.FirstOrDefault(p =>
                string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase));

        #endregion

        #region Implementation of IDXPDocument

        /// <summary>
        /// The as cast yields null when the project is not an IDXPProject.
        /// </summary>
        IDXPProject IDXPDocument.DM_Project() => DM_Project() as IDXPProject;

        #endregion

        #region Implementation of IDocument

        public virtual bool DM_DocumentIsLoaded() => true;
        public virtual bool DM_LoadDocument() => true;
        public string DM_DocumentKind() => "SCH";

        /// <summary>
        /// Trace: on the first call imageIndex is 0, so the base value is fetched; if it is 5, it
        /// is cached and returned on later calls without lookup. If the base gives 62, the helper
        /// is asked by kind "SCH". If no helper exists, or the helper answers 0 or 62, the lookup
        /// runs again on the next call.
        /// </summary>
        public override int DM_ImageIndex()
        {
            if (imageIndex != 0 && imageIndex != 62)
                return imageIndex;

            imageIndex = base.DM_ImageIndex();

            if (imageIndex != 62)
                return imageIndex;

            if (SchCompilator.Instance?.GetIDMObjectHelper() is IDMObjectHelper helper)
                imageIndex = helper.GetImageIndexFromDocumentKind(DM_DocumentKind());

            return imageIndex;
        }

        public bool DM_IsPrimaryImplementationDocument() => false;
        [CanBeNull] public virtual IDocument DM_LogicalDocument() => null;
        /// <summary>
        /// Follows Project.ProjectData.Owner with no null checks along the chain.
        /// </summary>
        [CanBeNull] public IProject DM_Project() => Project.ProjectData.Owner.OriginalProject;

        public virtual bool DM_IsPhysicalDocument() => false;
        [CanBeNull] public virtual string DM_PhysicalInstancePath() => null;
        [CanBeNull] public virtual string DM_PhysicalInstanceName() => null;
        [CanBeNull] public virtual string DM_PhysicalRoomName() => null;
        [CanBeNull] public virtual IDocument DM_PhysicalDocumentParent() => null;
        public virtual int DM_PhysicalDocumentCount() => 0;
        public int DM_CurrentInstanceNumber() => 0;

        public virtual int DM_ChannelIndex() => 0;
        [CanBeNull] public virtual string DM_ChannelPrefix() => null;
        /// <summary>
        /// Reads the project options on every call; nothing is cached here.
        /// </summary>
        public TChannelRoomNamingStyle DM_ChannelRoomNamingStyle() => Project.ProjectData.GetOptions().ChannelRoomNamingStyle;

        /// <summary>
        /// Ports and cross-sheet connectors come from the one shared net-item list, picked out by
        /// IDMObjectType, so the index and count apply within that type.
        /// </summary>
        [CanBeNull] public virtual INetItem DM_Ports(int argIndex) => netItemAdapters.Value.Get<NetItemAdapter>(argIndex, IDMObjectType.ePort);
        [CanBeNull] public virtual ICrossSheet DM_CrossSheetConnectors(int argIndex) => netItemAdapters.Value.Get<NetItemCrossSheetAdapter>(argIndex, IDMObjectType.eCrossSheet);
        /// <summary>
        /// Indexes the deduplicated list, so DM_UniqueComponentCount can be lower than
        /// DM_ComponentCount when design item IDs repeat.
        /// </summary>
        [CanBeNull] public IComponent DM_UniqueComponents(int argIndex) => uniqueComponents.Value[argIndex];
        [CanBeNull] public virtual IBus DM_Buses(int argIndex) => busAdapters.Value[argIndex];
        /// <summary>
        /// Unique parts and VHDL entities are always reported as absent: null items and a count of
        /// 0.
        /// </summary>
        [CanBeNull] public IPart DM_UniqueParts(int argIndex) => null;
        [CanBeNull] public virtual ISheetSymbol DM_SheetSymbols(int argIndex) => sheetSymbolAdapters.Value[argIndex];
        [CanBeNull] public virtual INet DM_Nets(int argIndex) => netAdapters.Value[argIndex];
        [CanBeNull] public ITextFrame DM_TextFrames(int argIndex) => textFrameAdapters.Value[argIndex];
        [CanBeNull] public virtual IDifferentialPair DM_DifferentialPairs(int argIndex) => differentialPairAdapters.Value[argIndex];
        [CanBeNull] public IVHDLEntity DM_VHDLEntities(int argIndex) => null;
        /// <summary>
        /// Constraint groups are unsupported: both the accessor and its count throw the exception
        /// built by ExceptionUtils.
        /// </summary>
        [CanBeNull] public IConstraintGroup DM_ConstraintGroups(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_ConstraintGroups), this);

        public virtual int DM_PortCount() => netItemAdapters.Value.Count(IDMObjectType.ePort);
        public virtual int DM_CrossSheetConnectorCount() => netItemAdapters.Value.Count(IDMObjectType.eCrossSheet);
        public int DM_UniqueComponentCount() => uniqueComponents.Value.Count;
        public virtual int DM_BusCount() => busAdapters.Value.Count;
        public int DM_UniquePartCount() => 0;
        public virtual int DM_SheetSymbolCount() => sheetSymbolAdapters.Value.Count;
        public virtual int DM_NetCount() => netAdapters.Value.Count;
        public int DM_TextFrameCount() => textFrameAdapters.Value.Count;
        public virtual int DM_DifferentialPairCount() => differentialPairAdapters.Value.Count;
        public int DM_VHDLEntityCount() => 0;
        public int DM_ConstraintGroupCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_ConstraintGroupCount), this);

        public string DM_ModelKind() => "SCH";
        public virtual void DM_UpdateDateModified() { }
        /// <summary>
        /// Compile throws unless a subclass overrides it, while the scrap-compile variants return
        /// true without doing any work.
        /// </summary>
        public virtual bool DM_Compile() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_Compile), this);
        public bool DM_ScrapCompile(bool argForceCompile) => true;
        [CanBeNull] public virtual IViolation DM_CreateViolation(TErrorKind argErrorKind, string argErrorString) => throw ExceptionUtils.CreateInvalidOperationException("Not implemented: IDocument.DM_CreateViolation", this);

        public bool DM_DocumentIsTextual() => false;
        [CanBeNull] public virtual ISignalManager DM_SignalManager() => null;
        public int DM_SpatialAnalysisForTest() { return 0; }
        [CanBeNull] public virtual INet DM_HarnessNets(int argIndex) => harnessNetAdapters.Value[argIndex];
        public virtual int DM_HarnessNetCount() => harnessNetAdapters.Value.Count;
        [CanBeNull] public virtual ISheetSymbol DM_HarnessConnectors(int argIndex) => harnessConnectorAdapters.Value[argIndex];
        public virtual int DM_HarnessConnectorCount() => harnessConnectorAdapters.Value.Count;

        public bool DM_ScrapCompileWithOptions(bool argForceCompile, [NotNull] string argOptions) => true;

        [CanBeNull] public virtual string DM_GetItemRevisionGUID() => null;
        public virtual void DM_SetItemRevisionGUID(string argS) { }

        [CanBeNull] public virtual IBlanket DM_Blankets(int argIndex) => blanketAdapters.Value[argIndex];
        public virtual int DM_BlanketCount() => blanketAdapters.Value.Count;

        /// <summary>
        /// Walks every component, not only unique ones. A configurator name such as "My Core" adds
        /// "Configurator:My_Core"; a name equal to WB_ASP in any letter case also adds a fixed
        /// toolchain entry with spaces replaced by underscores. A NEXUS_CORE parameter sends the
        /// component to the helper as IPartProperties, which is null when it does not implement
        /// that interface. The method always returns true.
        /// </summary>
        public bool DM_GetRequiredCapabilities(ICapabilityList argCapabilities)
        {
            var components = UDMUtils.GetObjects<IComponent>(DM_ComponentCount(), DM_Components);

            foreach (var component in components)
            {
                var c = component.DM_ConfiguratorName();

                if (c != null)
                {
                    argCapabilities.AddFromString("Configurator:" + c.Replace(' ', '_'));

                    if (c.Equals("WB_ASP", StringComparison.OrdinalIgnoreCase))
                        argCapabilities.AddFromString("Toolchain:" + "TASKING CHC".Replace(' ', '_'));
                }

                var parameter = component.DM_GetParameterByName("NEXUS_CORE");
                var isNexusComponent = parameter != null;

                if (isNexusComponent && SchCompilator.Instance?.GetIDMObjectHelper() is IDMObjectHelper helper)
                    helper.PartProperties_GetCapabilitiesByDeviceName(component as IPartProperties, argCapabilities);
            }

            return true;
        }

        public bool DM_NeedsScrapCompile() => false;

        // State Machines
        public int DM_FSMStateCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMStateCount), this);
        public IDM_FSMState DM_FSMState(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMState), this);
        public int DM_FSMTransitionCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMTransitionCount), this);
        public IDM_FSMTransition DM_FSMTransition(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMTransition), this);
        public INetItem DM_FSMClockPort() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMClockPort), this);
        public INetItem DM_FSMResetPort() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_FSMResetPort), this);

        public bool DM_SmartLoad() => true;
        /// <summary>
        /// Fixed default sheet dimensions, used unless a subclass overrides them.
        /// </summary>
        public virtual int DM_SheetSizeX() => 1150;
        public virtual int DM_SheetSizey() => 760;
        public virtual IDocument DM_PhysicalDocument(int argIndex) => null;
        public bool DM_SpatialAnalysis(bool argForce, bool argllowAbort, bool argbortOnMouseMove) => true;
        public virtual void DM_DocumentLoaded() { }

        /// <summary>
        /// Looks up the server document by full path on every call, with no caching.
        /// </summary>
        [CanBeNull] public IServerDocument DM_ServerDocument() => GlobalVars.Client.GetDocumentByPath(DM_FullPath());

        public bool DM_IsRequired() => false;
        public virtual bool DM_OpenAndFocusDocument() => false;

        [CanBeNull] public string DM_GetState_DocDisplayName() => DM_FileName();
        /// <summary>
        /// Throws unless a subclass overrides it, so callers of a base-only adapter get an
        /// exception rather than annotation options.
        /// </summary>
        [CanBeNull] public virtual IDocumentAnnotationOptions DM_AnnotationOptions() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_AnnotationOptions), this);

        /// <summary>
        /// Adapters copied through the second constructor report the same revision id as their
        /// source.
        /// </summary>
        [CanBeNull] public string DM_ObjectRevisionId() => revisionId.ToString();
        /// <summary>
        /// Builds a new ECO document through ECOUtils on every call unless overridden.
        /// </summary>
        [CanBeNull] public virtual IDocument DM_GetDocumentForECO() => ECOUtils.CreateDocumentForECO(this);

        public virtual int PhysicalDocumentIndex() => 1;
        [CanBeNull] public virtual string PhysicalDocumentNumber() => null;

        /// <summary>
        /// A found value is cached, but a missing SheetNumber parameter leaves the field null, so
        /// the lookup repeats on every call until one exists.
        /// </summary>
        [CanBeNull] public string PhysicalSheetNumber() => physicalSheetNumber ?? (physicalSheetNumber = DM_GetParameterByName("SheetNumber")?.DM_Value());
        [CanBeNull] public virtual INetProperties DM_GetNetProperties(string objectHandle) => null;

        #endregion
    }
}
