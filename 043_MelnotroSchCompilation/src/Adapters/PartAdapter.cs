/*
 * Adapts one schematic part instance, described by an IPartInfo, to the IPart data-model
 * interface. Parameters, implementations and annotation options are built on first use through
 * Lazy fields; the annotation options object also holds the pending annotation values that the
 * setters write and the DM_New getters read. The owner document is not stored: each access to
 * OwnerDocument asks the supplied provider, using the part's schematic id and hierarchy path. The
 * protected copy constructor hands the same lists, Lazy instances and option objects to the new
 * adapter, so a copy and its source see each other's annotation changes. The Compare methods give
 * a total order for sorting parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Compilation.UpdateOptions;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interface.Design.Implementation;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Documents;
using Melnotro.Sch.DataModel.Documents.Interfaces;
using Melnotro.Sch.DataModel.Objects.Extensions;
using Melnotro.Sch.SignalCreator;
using Melnotro.Sch.SignalCreator.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.ModelUtils;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_Library;
using RT_SchDataModel;
using RT_SchSharedInterfaces;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class PartAdapter : BaseAdapter, IPart, IPartExt
    {
        public IPartInfo PartInfo { get; }
        public List<NetItemPinAdapter> Pins { get; }
        /// <summary>
        /// Created on first access. A copy made through the protected constructor shares this
        /// object only if it already existed when the copy was made; otherwise each adapter later
        /// creates its own.
        /// </summary>
        public ModelChangesAdapter ModelChanges => modelChanges ?? (modelChanges = new ModelChangesAdapter());

        private ModelChangesAdapter modelChanges;
        private ComponentAdapter ownerComponent;
        private string uniqueIdName;
        private string uniqueIdPath;
        private int channelOffset;
        /// <summary>
        /// Called again on every OwnerDocument access, so the owner document always reflects what
        /// the provider returns at that moment.
        /// </summary>
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;
        private DocumentAdapter OwnerDocument => ownerDocumentProvider.Invoke(PartInfo.Part.GetSchematicId(), PartInfo.HierarchyPath);

        /// <summary>
        /// Each Lazy runs its Collect method once, on first Value access. The copy constructor
        /// passes the same Lazy instances along, so source and copy share one result.
        /// </summary>
        private readonly Lazy<IReadOnlyList<PartParameterAdapter>> partParameterAdapters;
        private readonly Lazy<IReadOnlyList<ImplementationBaseAdapter>> implementations;
        private readonly Lazy<PartAnnotationOptions> annotationOptions;

        public PartAdapter(Layer3Id id, IPartInfo partInfo, Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, List<NetItemPinAdapter> pins = null) : base(id)
        {
            PartInfo = partInfo;
            Pins = pins ?? new List<NetItemPinAdapter>();
            this.ownerDocumentProvider = ownerDocumentProvider;
            uniqueIdName = PartInfo.UniqueId;
			// OwnerDocument is resolved here, so the provider must already work at construction
			// time. Parts on a logical document get the fixed path "$$$"; all other parts use the
			// hierarchy's unique-id path. DM_UniqueId later joins the path and uniqueIdName with a
			// backslash.
			uniqueIdPath = this.OwnerDocument is DocumentLogicalAdapter
                ? "$$$"
			    : PartInfo.HierarchyPath.GetUniqueIdsPathString();

            // -1 marks an offset that has not been assigned; SetChannelOffset replaces it.
            channelOffset = -1;
            partParameterAdapters = new Lazy<IReadOnlyList<PartParameterAdapter>>(CollectPartParameterAdapters);
            implementations = new Lazy<IReadOnlyList<ImplementationBaseAdapter>>(CollectImplementations);
            annotationOptions = new Lazy<PartAnnotationOptions>(CollectAnnotationOptions);
        }

		/// <summary>
		/// The copy gets a new id but keeps the same PartInfo and the same Pins list instance, so
		/// AddPin on either adapter changes both. Cached comment, GUIDs and the external handle are
		/// copied as values at copy time.
		/// </summary>
		protected PartAdapter(Layer3Id id, PartAdapter part) : base(id, part)
        {
			PartInfo = part.PartInfo;
            Pins = part.Pins;
            modelChanges = part.modelChanges;
            ownerComponent = part.ownerComponent;
            uniqueIdName = part.uniqueIdName;
            uniqueIdPath = part.uniqueIdPath;
            channelOffset = part.channelOffset;
            ownerDocumentProvider = part.ownerDocumentProvider;
            partParameterAdapters = part.partParameterAdapters;
            implementations = part.implementations;
            annotationOptions = part.annotationOptions;
            externalPartHandle = part.externalPartHandle;
            footprintItemGuid = part.footprintItemGuid;
            footprintRevisionGuid = part.footprintRevisionGuid;
            comment = part.comment;
            libraryUpdatePartOptions = part.libraryUpdatePartOptions;
        }

        public static int Compare(PartAdapter part1, PartAdapter part2) =>
            Compare(part1, part2, false);

        public static int CompareWithAlternatePartsInInvertedOrder(PartAdapter part1, PartAdapter part2) =>
            Compare(part1, part2, true);

        /// <summary>
        /// Falls through the keys in order: base adapter order, calculated designator, logical
        /// designator, owner document name (all alphanumeric), project variant index, index in
        /// sheet, then location. Only the variant step depends on the flag. For example, with
        /// variant indices 0 and 2 the result is -2, so part1 sorts first; in inverted mode it
        /// becomes 2, so part1 sorts after part2.
        /// </summary>
        private static int Compare(PartAdapter part1, PartAdapter part2, bool alternatePartsInInvertedOrder)
        {
            var result = BaseAdapter.Compare(part1, part2);
            if (result != 0) return result;

            result = AlphaNumericComparatorFast.Instance.Compare(part1.DM_CalculatedDesignator(), part2.DM_CalculatedDesignator());
            if (result != 0) return result;

            result = AlphaNumericComparatorFast.Instance.Compare(part1.DM_LogicalDesignator(), part2.DM_LogicalDesignator());
            if (result != 0) return result;

            result = AlphaNumericComparatorFast.Instance.Compare(part1.DM_OwnerDocumentName(), part2.DM_OwnerDocumentName());
            if (result != 0) return result;

            result = part1.PartInfo.ProjectVariantIndex - part2.PartInfo.ProjectVariantIndex;
            if (result != 0) return alternatePartsInInvertedOrder ? -result : result;

            // Operands are reversed on purpose, so a higher save index sorts first. The location
            // comparison below is reversed in the same way.
            result = part2.PartInfo.Part.SchData.GetIndexInSheetForSave() -
                     part1.PartInfo.Part.SchData.GetIndexInSheetForSave();
            if (result != 0) return result;

            return part2.PartInfo.Part.Location.CompareTo(part1.PartInfo.Part.Location);
        }

        /// <summary>
        /// Wraps each implementation record found in the part's schematic data. It adds one extra
        /// static "Sub-Project" SCH implementation when the part names a sheet part file that is
        /// neither empty nor an asterisk. The list is sorted before returning, so
        /// DM_Implementations indexes follow ImplementationBaseAdapter.Compare, not storage order.
        /// </summary>
        protected virtual IReadOnlyList<ImplementationBaseAdapter> CollectImplementations()
        {
            var result = new List<ImplementationBaseAdapter>();
            // The lambda delays resolving the owner document until an implementation adapter
            // actually asks for it.
            Func<IDocument> documentProvider = () => OwnerDocument;
            var componentData = PartInfo.Part.SchData;
            var downstreamImplementations = SchematicUtils.GetObjects<ISchDataImplementation>(componentData.Count(), i => componentData.GetAt(i));
            foreach (ISchDataImplementation impl in downstreamImplementations)
			    result.Add(new ComponentImplementationAdapter(Layer3Id.Create(), impl, this, documentProvider));

            var sheetFileName = componentData.GetSheetPartFileName();
            if (!string.IsNullOrEmpty(sheetFileName) && !sheetFileName.IsAsterisk())
            {
                var subProjectImplementation =
                    new ComponentStaticImplementationAdapter(Layer3Id.Create(), this, documentProvider) {
                        Description = "Sub-Project",
                        ModelName = sheetFileName,
                        ModelType = "SCH",
                        PortMap = string.Empty
                    };
                // The sub-project carries the target file name as a parameter named after the
                // eSheet workspace object id.
                var sheetFileNamePropertyName = Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.eSheet);
                subProjectImplementation.DM_AddParameterBase(sheetFileNamePropertyName, componentData.GetTargetFileName());

                result.Add(subProjectImplementation);
            }

            result.Sort(ImplementationBaseAdapter.Compare);
            return result;
        }

        /// <summary>
        /// Parameters are read in alphanumeric name order, and the result is re-sorted with
        /// ParameterAdapter.Compare. That means the final order is set by that comparer, and the
        /// first pass only decides which duplicate is kept.
        /// </summary>
        private IReadOnlyList<PartParameterAdapter> CollectPartParameterAdapters()
        {
            var partParameters = new List<PartParameterAdapter>();
            foreach (var parameter in PartInfo.GetParameters().Values.OrderBy(param=> param.Name, AlphaNumericComparatorFast.Instance))
            {
                var parameterName = parameter.Name;
                // The double negation means "some already added parameter matches this name and
                // value". A directive parameter repeated with the same value is dropped, while one
                // with the same name but a different value is still added.
                if (parameterName.IsDirectiveParameterName() && !partParameters.All(param => !param.AreSameByNameValue(parameterName, parameter.Value)))
                    continue;

                partParameters.Add(new PartParameterAdapter(Layer3Id.Create(), parameter, this, ownerDocumentProvider));
            }
            partParameters.Sort(ParameterAdapter.Compare);
            return partParameters;
        }

        /// <summary>
        /// Parts on a logical document never have a designator record and take their lock from the
        /// schematic data. Otherwise the project annotations are searched by unique id name and
        /// hierarchy path, and a hit supplies the lock. If the owner document, its project data or
        /// the annotations are null, or no record is found, the defaults are returned with both
        /// flags false.
        /// </summary>
        private PartAnnotationOptions CollectAnnotationOptions()
        {
            var ownerDocument = OwnerDocument;
            if (ownerDocument is DocumentLogicalAdapter)
                return new PartAnnotationOptions
                {
                    HasDesignatorRecord = false,
                    DesignatorLocked = PartInfo.Part.SchData.GetDesignatorLocked(),
                };

            Annotations annotations = ownerDocument?.Project.ProjectData?.Owner.Annotations;
            if (annotations != null &&
                annotations.TryGetDesignatorAnnotationData(uniqueIdName, PartInfo.HierarchyPath,
                    out var designatorAnnotationData))
                return new PartAnnotationOptions
                {
                    HasDesignatorRecord = true, DesignatorLocked = designatorAnnotationData.PhysicalDesignatorLocked
                };

            return new PartAnnotationOptions {HasDesignatorRecord = false, DesignatorLocked = false};
        }
        
        internal override IDMObjectType ObjectType() => IDMObjectType.ePart;
        public void AddPin(NetItemPinAdapter pin) => Pins.Add(pin);
        public virtual ComponentAdapter GetOwnerComponent() => ownerComponent;
        public virtual void SetOwnerComponent(ComponentAdapter ownerComponentToSet) => ownerComponent = ownerComponentToSet;
        public virtual bool HasOwnerComponent() => ownerComponent != null;

        /// <summary>
        /// Inferred (alternate) parts always give an empty list. A variation counts when it is the
        /// same part or has the same footprint as this part's footprint, and it adds a value only
        /// if it defines the named parameter. Several matching variations can add duplicate values.
        /// </summary>
        public IReadOnlyList<string> CollectParameterVariedValues(string parameterName)
        {
            var variedValues = new List<string>();
            if (DM_IsInferredObject())
                return variedValues;

            foreach (var variation in PartInfo.GetVariations())
            {
                if (!variation.IsSamePart(PartInfo.Footprint) && !variation.HasSameFootprint(PartInfo.Footprint))
                    continue;

                if (variation.TryGetParameter(parameterName, out var variedParameterValue))
                    variedValues.Add(variedParameterValue);
            }
            return variedValues;
        }

        public LibraryUpdatePartOptionsAdapter GetLibraryUpdatePartOptions()
        {
            // Created lazily; copies share it only if it existed when they were made.
            return libraryUpdatePartOptions ?? (libraryUpdatePartOptions = new LibraryUpdatePartOptionsAdapter());
        }

        public string GetSimpleCalculatedString() => PartInfo.GetParameter("Comment")?.Value;

        /// <summary>
        /// A missing Comment parameter gives an empty string, unlike GetSimpleCalculatedString,
        /// which gives null. When the evaluated value is empty but the raw value is an asterisk,
        /// the raw asterisk is returned so it is not lost.
        /// </summary>
        private string GetComment()
		{
			var commentParameter = PartInfo.GetParameter("Comment");
            if (commentParameter != null)
                return commentParameter.Value.Length == 0 && commentParameter.RawValue.IsAsterisk() ? commentParameter.RawValue : commentParameter.Value;

            return string.Empty;
        }

        public PartAnnotationOptions GetAnnotationOptions() => annotationOptions.Value;

        #region IPart implementations
        
		/// <summary>
		/// Indexes the sorted parameter list, so an index outside 0 to DM_ParameterCount()-1
		/// throws.
		/// </summary>
		public override IParameter DM_Parameters(int argIndex) => partParameterAdapters.Value[argIndex];
		public override int DM_ParameterCount() => partParameterAdapters.Value.Count;
		public override bool DM_IsInferredObject() => PartInfo.IsAlternatePart;
		public override int DM_LocationX() => PartInfo.Part.Location.X;
		public override int DM_LocationY() => PartInfo.Part.Location.Y;
		
		public override string DM_LongDescriptorString() =>
            ObjectsDescriptorsUtils.GetPartDescriptor(DM_FullPhysicalDesignator(), DM_LogicalDesignator(), false, 1);

        public override string DM_ShortDescriptorString() => DM_FullPhysicalDesignatorForDisplay();

		public override string DM_PrimaryCrossProbeString() => DM_LogicalDesignator();

		public override string DM_SecondaryCrossProbeString() =>
            DM_PartID().ToString();

		public override IDocument DM_OwnerDocument() => OwnerDocument;

		/// <summary>
		/// Only PartParameterAdapter arguments are accepted; anything else throws. For a formula,
		/// the provider is seeded with the target parameter through AddOrUpdate and then the part's
		/// other parameters through TryAdd, so the target entry is never replaced. Special values
		/// come from the first sub-part, and First throws if there are none. The value returned is
		/// parameter.Value as it stands after these steps.
		/// </summary>
		public override string DM_CalculateParameterValue(IParameter argParameter)
        {
            if (argParameter is not PartParameterAdapter parameterAdapter)
                throw ExceptionUtils.CreateInvalidOperationException("DM_CalculateParameterValue", this);

            var parameter = parameterAdapter.Parameter;
            if (parameter.Value.IsFormulaString())
            {
                var projectData = PartInfo.ProjectData;
                var formulaEvaluationProvider = new ParametersProvider(GetObjectId(), projectData);
                formulaEvaluationProvider.AddOrUpdate(parameter.Name, parameter);

                foreach (var part in partParameterAdapters.Value)
                {
                    var param = part.Parameter;
                    formulaEvaluationProvider.TryAdd(param.Name, new ParameterInfo(param));
                }

                var firstSubPart = PartInfo.GetSubParts().First();
                firstSubPart.TryToFindAndFillSpecialValues(formulaEvaluationProvider);

                if (parameter.Value.IsFormulaString())
                    FormulaEvaluatorUtils.Evaluate(formulaEvaluationProvider, projectData, PartInfo.Part.GetSchematic(projectData), PartInfo.HierarchyPath);
            }

            return parameter.Value;	
        }

        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.ePart;

        public override string DM_GetStringParameterValue(string argParameterName) =>
            DM_GetParameterByName(argParameterName)?.DM_Value();

        /// <summary>
        /// Case-insensitive, and it returns the first match in the sorted parameter list, or null
        /// when there is none.
        /// </summary>
        public override IParameter DM_GetParameterByName(string argParameterName) =>
            partParameterAdapters.Value.FirstOrDefault(p =>
                string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase));

		public override bool IsValidForComparision() => PartInfo.IsValidForComparison();
        /// <summary>
        /// For example, a physical designator R5 gives the scope InComponent('R5').
        /// </summary>
        public override string GetRuleScope() => $"InComponent('{DM_PhysicalDesignator()}')";
		public override ISchDataObject GetSourceObject() => PartInfo.Part.SchData;
        public virtual INetItem DM_Pins(int index) => Pins[index];

        public virtual IComponentImplementation DM_Implementations(int index) => implementations.Value[index];
        /// <summary>
        /// Matches on model type alone, ignoring whether the implementation is current.
        /// DM_CurrentImplementation, in contrast, also requires DM_IsCurrent.
        /// </summary>
        private string GetImplementationModelName(string modelType) =>
            implementations.Value.FirstOrDefault(i => string.Equals(modelType, i.DM_ModelType(), StringComparison.OrdinalIgnoreCase))?.DM_ModelName();

        public IComponentImplementation DM_CurrentImplementation(string modelType) => implementations.Value.FirstOrDefault(i => i.DM_IsCurrent() && string.Equals(modelType, i.DM_ModelType(), StringComparison.OrdinalIgnoreCase));
        public virtual int DM_PinCount() => Pins.Count;

        public virtual int DM_ImplementationCount() => implementations.Value.Count;

        public int DM_DesignatorLocationX() => PartInfo.GetDesignatorLocation().X;

        public int DM_DesignatorLocationY() => PartInfo.GetDesignatorLocation().Y;

        /// <summary>
        /// The reference, center and first-pin locations, layer, rotation, instance count and
        /// height are fixed values that do not depend on the part.
        /// </summary>
        public int DM_ReferenceLocationX() => 0;

        public int DM_ReferenceLocationY() => 0;

        public int DM_CenterLocationX() => 0;

        public int DM_CenterLocationY() => 0;

        public int DM_FirstPinLocationX() => 0;

        public int DM_FirstPinLocationY() => 0;

        public string DM_Layer() => "None";

        public double DM_Rotation() => 0.0;

        public string DM_Footprint() => PartInfo.Footprint;

		private string comment;
        /// <summary>
        /// Computed on the first call and cached. A later change to the Comment parameter is not
        /// reflected, and a copy keeps whatever value was cached at copy time.
        /// </summary>
        public string DM_Comment() => comment ?? (comment = GetComment());

        public string DM_SubProject() => GetImplementationModelName("SCH");

        public string DM_ChildVHDLEntity() => GetImplementationModelName("VHDL");
        public string DM_PhysicalDesignator() => PartInfo.FullDesignatorInfo.ComponentPhysicalDesignator;
        public string DM_FullPhysicalDesignator() => PartInfo.FullDesignatorInfo.PartPhysicalDesignator;
        public string DM_FullLogicalDesignator() => PartInfo.FullDesignatorInfo.PartLogicalDesignator;
        public string DM_FullPhysicalDesignatorForDisplay() => PartInfo.FullDesignatorInfo.PartPhysicalDesignatorForDisplay;
        public string DM_FullLogicalDesignatorForDisplay() => PartInfo.FullDesignatorInfo.PartLogicalDesignatorForDisplay;
        public IDocument DM_ChildProjectSheet() => null;

        public int DM_InstanceCount() => 0;
        public string DM_LogicalDesignator() => PartInfo.FullDesignatorInfo.ComponentLogicalDesignator;
        /// <summary>
        /// The assigned and calculated designators both return the component physical designator.
        /// SetCalculatedDesignator writes the physical designator, so these results follow it.
        /// </summary>
        public string DM_AssignedDesignator() => PartInfo.FullDesignatorInfo.ComponentPhysicalDesignator;
        public string DM_CalculatedDesignator() => PartInfo.FullDesignatorInfo.ComponentPhysicalDesignator;
        /// <summary>
        /// For example, a part on a logical document with uniqueIdName X1 gives "$$$\X1".
        /// </summary>
        public string DM_UniqueId() => uniqueIdPath + "\\" + uniqueIdName;
        public string DM_UniqueIdName() => uniqueIdName;
        public string DM_UniqueIdPath() => uniqueIdPath;
        public string DM_PartType() => DM_Comment();
        public string DM_LibraryReference() => PartInfo.GetLibraryReference();

        public string DM_ConfiguratorName()
		{
            // The parameter name is looked up in the system parameter name table. A missing
            // parameter passes null to GetValueToReturn.
            var configuratorName = RT_Workspace.Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_ConfigName];
            return UDMUtils.GetValueToReturn(DM_GetParameterByName(configuratorName)?.DM_Value());
		}

        public string DM_ConfigurationParameters()
		{
            var configurationParameters = RT_Workspace.Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_ConfigParameters];
            return UDMUtils.GetValueToReturn(DM_GetParameterByName(configurationParameters)?.DM_Value());
        }

        public string DM_SourceLibraryName() => PartInfo.GetSourceLibraryName();
		
		public string DM_SourceUniqueId() => null;
        public string DM_SourceHierarchicalPath() => null;
        public string DM_SourceDesignator() => null;
        public string DM_Description() => PartInfo.Part.SchData.GetComponentDescription();

        public virtual int DM_PartID() => PartInfo.Part.CurrentPartId;

        public byte DM_DisplayMode() => PartInfo.Part.SchData.GetDisplayMode();

        public int DM_MaxPartCount() => PartInfo.Part.GetPartsCount();

        public IDocument DM_LogicalOwnerDocument() => OwnerDocument;
		
        public virtual int DM_ChannelOffset() => channelOffset;
        public bool DM_DesignatorLocked() => annotationOptions.Value.DesignatorLocked;
        public bool DM_PartIdLocked() => PartInfo.Part.SchData.GetPartIdLocked();
        public TComponentKind DM_ComponentKind() => PartInfo.Part.SchData.GetComponentKind();
        public string DM_NewDesignator() => annotationOptions.Value.NewDesignator;
        /// <summary>
        /// When no old part id has been set, this returns 0; DM_NewPartId instead falls back to the
        /// current part id.
        /// </summary>
        public int DM_OldPartId() => annotationOptions.Value.OldPartId ?? 0;
        /// <summary>
        /// Both setters write into the shared annotation options object, so copies of this adapter
        /// see the change.
        /// </summary>
        public void DM_SetOldPartId(int oldPartId) => annotationOptions.Value.OldPartId = oldPartId;
        public virtual int DM_NewPartId() => annotationOptions.Value.NewPartId ?? DM_PartID();
        public void DM_SetNewPartId(int newPartId) => annotationOptions.Value.NewPartId = newPartId;
		
		public int DM_Height() => 0;

		/// <summary>
		/// Not supported on this adapter, and it always throws; DM_Replicate below behaves the same
		/// way.
		/// </summary>
		public virtual void DM_AddConfigurationParameters() =>
            throw ExceptionUtils.CreateInvalidOperationException("DM_AddConfigurationParameters", this);
		
		public void DM_SetExternalPartHandle(string pcbComponentHandle) =>
            externalPartHandle = pcbComponentHandle;
		
        /// <summary>
        /// The count comes from PartAdapterUtils and can differ from DM_PinCount, which only counts
        /// the Pins list.
        /// </summary>
        public virtual int DM_AllPinCount() => PartAdapterUtils.GetAllPinCount(this, Pins);

		public IPart DM_Replicate(IDMObject document) =>
            throw ExceptionUtils.CreateInvalidOperationException("DM_Replicate", this);
		
        public void DM_SetFootprintItemGUID(string value) => footprintItemGuid = value;
        public void DM_SetFootprintRevisionGUID(string value) => footprintRevisionGuid = value;

        public string DM_ExternalPartHandle() => externalPartHandle;

        public string DM_DatabaseTableName() => PartInfo.Part.SchData.GetDatabaseTableName();
        public TLibIdentifierKind DM_LibIdentifierKind() => PartInfo.GetLibIdentifierKind();
        public string DM_LibraryIdentifier() => PartInfo.GetLibraryIdentifier();
        public string DM_DesignItemID() => PartInfo.GetDesignItemId();
        public string DM_SymbolReference() => PartInfo.GetSymbolReference();
        public bool DM_UseLibraryName() => PartInfo.GetUseLibraryName();
        public bool DM_UseDBTableName() => PartInfo.GetUseDbTableName();
        /// <summary>
        /// These annotation accessors read and write the lazily built options, so the first call
        /// may trigger the owner-document and annotation lookup in CollectAnnotationOptions.
        /// </summary>
        public string DM_NewPhysicalDesignator() => annotationOptions.Value.NewPhysicalDesignator;
        public bool DM_NewHasDesignatorRecord() => annotationOptions.Value.NewHasDesignatorRecord;
        public void DM_SetNewPhysicalDesignator(string value) => annotationOptions.Value.NewPhysicalDesignator = value;
        public void DM_SetNewHasDesignatorRecord(bool value) => annotationOptions.Value.NewHasDesignatorRecord = value;
        public void DM_SetNewDesignatorLocked(bool value) => annotationOptions.Value.NewDesignatorLocked = value;
        public string DM_VaultGUID() => PartInfo.GetVaultGuid();
        public string DM_ItemGUID() => PartInfo.GetItemGuid();
        public string DM_RevisionGUID() => PartInfo.GetRevisionGuid();

        private bool ImplementationIsOfType(IComponentImplementation implementation, string type) =>
            implementation.DM_IsCurrent() && string.Equals(implementation.DM_ModelType(), type, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Prefers a current PCBLIB implementation and falls back to a current PCADLib one. The
        /// as-cast gives null when the match is not a ComponentImplementationAdapter, for example
        /// the static sub-project entry.
        /// </summary>
        public ComponentImplementationAdapter GetFootprintModel() =>
            (implementations.Value.FirstOrDefault(i => ImplementationIsOfType(i, "PCBLIB")) ?? implementations.Value.FirstOrDefault(i => ImplementationIsOfType(i, "PCADLib"))) as ComponentImplementationAdapter;

        /// <summary>
        /// A non-empty GUID set through DM_SetFootprintItemGUID takes priority. Otherwise the GUID
        /// comes from the footprint model, or null when there is none; the revision GUID below
        /// works the same way.
        /// </summary>
        public string DM_FootprintItemGUID()
        {
            if (!string.IsNullOrEmpty(footprintItemGuid))
                return footprintItemGuid;

            return GetFootprintModel()?.GetModelItemGUID();
        }

        public string DM_FootprintRevisionGUID()
        {
            if (!string.IsNullOrEmpty(footprintRevisionGuid))
                return footprintRevisionGuid;

            return GetFootprintModel()?.GetModelRevisionGUID();
        }

        public virtual string DM_VariationUniqueID() => null;
        public bool DM_IsGenericComponent() => PartInfo.Part.SchData.IsGenericComponent();
        public void DM_SetGenericComponentTemplateGuid(string argValue) => PartInfo.Part.SchData.SetGenericComponentTemplateGuid(argValue);
        #endregion

        /// <summary>
        /// Changing the unique id name or path changes DM_UniqueId as well.
        /// </summary>
        public void SetUniqueIdName(string value) => uniqueIdName = value;
        public void SetUniqueIdPath(string value) => uniqueIdPath = value;
        /// <summary>
        /// Replaces the -1 set by the constructor, and DM_ChannelOffset returns it.
        /// </summary>
        public void SetChannelOffset(int value) => channelOffset = value;
        public DocumentPhysicalAdapter GetOwnerDocumentPhysical() => OwnerDocument as DocumentPhysicalAdapter;

        private string externalPartHandle;
        private string footprintItemGuid;
        private string footprintRevisionGuid;

        /// <summary>
        /// Null becomes an empty string. The designator is written both to the part and to the
        /// designator info, so DM_LogicalDesignator reflects it at once.
        /// </summary>
        public void SetLogicalDesignator(string value)
        {
            value = value ?? "";

            PartInfo.Part.SetDesignator(value);
            PartInfo.FullDesignatorInfo.SetLogicalDesignator(value);
        }

        public void SetNewDesignator(string value)
        {
            // Reading Value here can trigger the annotation lookup first, and the new designator
            // is then kept in the shared options.
            annotationOptions.Value.NewDesignator = value;
        }

        public void SetPartIdLocked(bool value)
        {
            // Writes directly to the part's schematic data, which DM_PartIdLocked reads back.
            PartInfo.Part.SchData.SetPartIdLocked(value);
        }

        public bool GetNewDesignatorLocked()
        {
            return annotationOptions.Value.NewDesignatorLocked;
        }

        public void SetDesignatorLocked(bool value)
        {
            // Changes only the cached annotation options that DM_DesignatorLocked reads. The
            // schematic data and the annotation records are left unchanged.
            annotationOptions.Value.DesignatorLocked = value;
        }

        public void SetCalculatedDesignator(string designator)
        {
            // Null is stored as an empty string. The physical designator it writes is what
            // DM_PhysicalDesignator, DM_CalculatedDesignator and the comparison order use.
            PartInfo.FullDesignatorInfo.SetPhysicalDesignator(designator ?? "", true);
        }

        private LibraryUpdatePartOptionsAdapter libraryUpdatePartOptions;
    }
}
