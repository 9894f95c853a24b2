using RT_ClientServerInterface;
using RT_XLibrariesInterfaces;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Pack = 1 leaves no padding between the three fields, so the managed layout must match the
    /// host record byte for byte; reordering or adding fields shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFileLessViolationKindRec
    {
        public Rt_ComponentValidation.TFileLessViolationKind Kind;

        public TErrorLevel Level;

        public Rt_ComponentValidation.TFileLessViolationGroup Group;
    }

    public enum TFieldKeyType
    {
        eFieldType_Key,
        eFieldType_Normal
    }

    public enum TFilterKind
    {
        eFilter_All,
        eFilter_Documents,
        eFilter_Projects,
        eFilter_Workspaces,
        eFilter_ProjectSource_PCB,
        eFilter_ProjectSource_FPGA,
        eFilter_ProjectSource_Core,
        eFilter_ProjectSource_EMB,
        eFilter_ProjectSource_ILB,
        eFilter_ECOFiles,
        eFilter_ProjectSource_SCR,
        eFilter_ProjectSource_SystemDesign,
        eFilter_ProjectSource_Harness
    }

    public enum TFlattenMode
    {
        eFlatten_Smart,
        eFlatten_Flat,
        eFlatten_Hierarchical_GlobalPorts,
        eFlatten_Global,
        eFlatten_Hierarchical_Strict
    }

    /// <summary>
    /// Ordinals are shared with the host; None comes last, at 5, so it is not the default value.
    /// </summary>
    public enum TFlowState
    {
        eState_UpToDate,
        eState_OutOfDate,
        eState_Failed,
        eState_Missing,
        eState_Running,
        eState_None
    }

    /// <summary>
    /// Factory callbacks handed to the host; the returned object crosses as a COM interface
    /// pointer, so a managed implementation must itself be COM-visible.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IInstancesFactory TGetInstancesFactoryFunction();

    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IWorkspace TGetWorkspaceFunction();

    public enum THighlightMethod
    {
        eHighlight_Filter,
        eHighlight_Zoom,
        eHighlight_Select,
        eHighlight_Graph,
        eHighlight_Dim,
        eHighlight_Thicken,
        eHighlight_ZoomCursor,
        eHighlight_ForceSmooth
    }

    public enum TLibraryScope
    {
        /// <summary>
        /// The member name is matched by ordinal, not by spelling; keep it as written so that
        /// existing callers still compile.
        /// </summary>
        lsCurrentComponnet,
        lsAllComponents
    }

    /// <summary>
    /// Values are positional from zero and sent to the host as integers, so new kinds may only be
    /// added at the end; inserting one renumbers every later kind.
    /// </summary>
    public enum TModificationKind
    {
        eModification_Unknown,
        eModification_RemoveNode,
        eModification_RemoveComponentClassMember,
        eModification_RemoveNetClassMember,
        eModification_RemoveChannelClassMember,
        eModification_RemoveRule,
        eModification_RemoveNet,
        eModification_RemoveComponent,
        eModification_ChangeComponentFootPrint,
        eModification_ChangeComponentComment,
        eModification_ChangeComponentDesignator,
        eModification_ChangeComponentKind,
        eModification_AnnotateComponent,
        eModification_AddComponent,
        eModification_ChangeNetName,
        eModification_AddNet,
        eModification_AddNode,
        eModification_RemoveComponentClass,
        eModification_RemoveNetClass,
        eModification_RemoveDifferentialPair,
        eModification_RemoveChannelClass,
        eModification_ChangeComponentClassName,
        eModification_ChangeNetClassName,
        eModification_ChangeDifferentialPairPositiveNetName,
        eModification_ChangeDifferentialPairNegativeNetName,
        eModification_ChangeChannelClassName,
        eModification_AddComponentClass,
        eModification_AddNetClass,
        eModification_AddDifferentialPair,
        eModification_AddChannelClass,
        eModification_AddComponentClassMember,
        eModification_AddNetClassMember,
        eModification_AddChannelClassMember,
        eModification_RemoveRoom,
        eModification_ChangeRoom,
        eModification_AddRoom,
        eModification_AddParameter,
        eModification_RemoveParameter,
        eModification_ChangeParameterName,
        eModification_ChangeParameterValue,
        eModification_ChangeParameterType,
        eModification_AddRule,
        eModification_ChangeRule,
        eModification_FullPartUpdate,
        eModification_UpdatePartSymbol,
        eModification_UpdateImplementationValues,
        eModification_AddImplementation,
        eModification_RemoveImplementation,
        eModification_UpdateCurrentImplementation,
        eModification_ChangePinName,
        eModification_ChangePinElectrical,
        eModification_ChangePortElectrical,
        eModification_SwapPin,
        eModification_ChangePinSwapId_Pin,
        eModification_AddConstraintGroup,
        eModification_RemoveConstraintGroup,
        eModification_AddPort,
        eModification_RemovePort,
        eModification_ChangePortName,
        eModification_ChangeComponentLibRef,
        eModification_ChangePin,
        eModification_ChangePhysicalFootPrint,
        eModification_ChangeSubPartID,
        eModification_ChangeLibraryReference,
        eModification_AnnotatePhysicalComponent,
        eModification_FullDeviceSheetUpdate,
        eModification_ChangeComponentDescription,
        eModification_ChangeComponentLibrary,
        eModification_AddClusterClass,
        eModification_AddClusterClassMember,
        eModification_RemoveClusterClass,
        eModification_RemoveClusterClassMember,
        eModification_ChangeClassClusterClassName,
        eModification_ChangeComponentConfigurableParameters,
        eModification_ChangeNoERC,
        eModification_ChangeComponentVaultGUID,
        eModification_ChangeComponentItemGUID,
        eModification_ChangeComponentRevisionGUID,
        eModification_ChangeNetColor,
        eModification_ChangePinPackageLength,
        eModification_AddFunctionalBlock,
        eModification_RemoveFunctionalBlock,
        eModification_ChangeFunctionalBlock,
        eModification_AddDiagramPin,
        eModification_RemoveDiagramPin,
        eModification_ChangeDiagramPin,
        eModification_AddMBAEmbeddedDocument,
        eModification_RemoveMBAEmbeddedDocument,
        eModification_ChangeMBAEmbeddedDocument,
        eModification_ChangeComponentParameters,
        eModification_AddSystemDesignModule,
        eModification_RemoveSystemDesignModule,
        eModification_ChangeSystemDesignModuleProperties,
        eModification_AddSystemDesignModuleConnector,
        eModification_RemoveSystemDesignModuleConnector,
        eModification_ChangeSystemDesignModuleConnector,
        eModification_AddSystemDesignConnection,
        eModification_RemoveSystemDesignConnection,
        eModification_ChangeSystemDesignConnection,
        eModification_ChangeSystemDesignModuleFileName,
        eModification_ChangeSystemDesignFunctionalBlock,
        eModification_AddPin,
        eModification_RemovePin,
        eModification_AddSystemDesignPinToNet,
        eModification_RemoveSystemDesignPinFromNet,
        eModification_ChangeSystemDesignPinNetName,
        eModification_SystemDesignPinSwap,
        eModification_ChangeSystemDesignPhysicalConnection,
        eModification_AddSystemDesignPhysicalConnection,
        eModification_RemoveSystemDesignPhysicalConnection,
        eModification_ChangeSystemDesignPin,
        eModification_DifferentialPairClassAdd,
        eModification_DifferentialPairClassRemove,
        eModification_DifferentialPairClassChangeName,
        eModification_DifferentialPairClassMemberAdd,
        eModification_DifferentialPairClassMemberRemove,
        eModification_ChangeComponentLocation,
        eModification_ChangeManagedComponentLibraryLink,
        eModification_ChangePinPropagationDelay
    }

    /// <summary>
    /// Statuses track a change through support, verification and execution in that order, and the
    /// numeric values are shared with the host.
    /// </summary>
    public enum TModificationStatus
    {
        eStatusNone,
        eStatusIsSupported,
        eStatusIsNotSupported,
        eStatusPassedVerification,
        eStatusFailedVerification,
        eStatusPassedExecution,
        eStatusFailedExecution
    }

    public enum TNavigationAction
    {
        eNA_None,
        eNA_Highlight,
        eNA_Navigate,
        eNA_Browse
    }

    public enum TNetScope
    {
        eScopeLocal,
        eScopeInterface,
        eScopeGlobal
    }

    /// <summary>
    /// Ordinal values are shared with the host; keep the existing order.
    /// </summary>
    public enum TOutputCategory
    {
        eOutput_Netlist,
        eOutput_Simulator,
        eOutput_Documentation,
        eOutput_Assembly,
        eOutput_Fabrication,
        eOutput_Report,
        eOutput_Other,
        eOutput_Validation,
        eOutput_Export,
        eOutput_PostProcess
    }

    public enum TOutputJobVariantScope
    {
        eVariantScope_DefinedForEachOutput,
        eVariantScope_DefinedForWholeOutputJob,
        eVariantScope_DefinedFromConfiguration
    }

    /// <summary>
    /// Ordinals are shared with the host; Success is the last value, 3.
    /// </summary>
    public enum TOutputResult
    {
        eOutputResult_DidNotRun,
        eOutputResult_Cancelled,
        eOutputResult_Failure,
        eOutputResult_Success
    }

    public enum TPCBClassMemberKind
    {
        eClassMemberKind_Net,
        eClassMemberKind_Component,
        eClassMemberKind_FromTo,
        eClassMemberKind_Pad,
        eClassMemberKind_Layer,
        eClassMemberKind_DesignChannel,
        eClassMemberKind_DifferentialPair,
        eClassMemberKind_Polygon,
        eClassMemberKind_SplitPlane,
        eClassMemberKind_ObjectClass
    }

    public enum TParameterAddMode
    {
        eParameterAdd_Default,
        eParameterAdd_Never,
        eParameterAdd_Always,
        eParameterAdd_IfNotBlankInLibrary
    }

    public enum TParameterKind
    {
        eParameterKind_String,
        eParameterKind_Boolean,
        eParameterKind_Integer,
        eParameterKind_Float
    }

    public enum TParameterRemoveMode
    {
        eParameterRemove_Default,
        eParameterRemove_Never,
        eParameterRemove_IfBlankInLibrary
    }

    public enum TParameterUpdateMode
    {
        eParameterUpdate_Default,
        eParameterUpdate_Never,
        eParameterUpdate_Always
    }

    public enum TPathMode
    {
        ePathAbsolute,
        ePathRelative
    }

    public enum TPinElectrical
    {
        eElectricInput,
        eElectricIO,
        eElectricOutput,
        eElectricOpenCollector,
        eElectricPassive,
        eElectricHiZ,
        eElectricOpenEmitter,
        eElectricPower
    }

    /// <summary>
    /// Its only member has the value 0, which is also what default(TPublisherPageFlag) gives.
    /// </summary>
    public enum TPublisherPageFlag
    {
        ePublisherPageFlag_SceneChange
    }

    public enum TReleaseDistributionPart
    {
        eReleaseDistributionPart_SourceDocuments,
        eReleaseDistributionPart_BillOfMaterials,
        eReleaseDistributionPart_AssemblyOutputs,
        eReleaseDistributionPart_FabricationOutputs
    }

    public enum TReleaseLocation
    {
        eReleaseLocation_ProjectFolder,
        eReleaseLocation_GlobalRepository,
        eReleaseLocation_VersionControlRepository
    }

    public enum TReleaseManagerKind
    {
        rmPCB,
        rmFPGA
    }

    public enum TSchematicNetlister
    {
        eSchematicNetlister_VHDL,
        eSchematicNetlister_Verilog
    }

    public enum TSearchMode
    {
        eSearchModeCurrentDatabase,
        eSearchModeSpecifiedDatabase,
        eSearchModeMultipleDatabases,
        eSearchModeWindowsFileSystem
    }

    public enum TSheetNumberMethod
    {
        eSheetNumberMethod_Increase,
        eSheetNumberMethod_Decrease
    }

    public enum TSheetNumberOrder
    {
        eSheetNumberOrder_Display,
        eSheetNumberOrder_DepthFirst,
        eSheetNumberOrder_BreadthFirst
    }

    public enum TSignalDirection
    {
        eSignalUndefined,
        eSignalInput,
        eSignalOutput,
        eSignalInOut
    }

    /// <summary>
    /// Ordinals cross the interop boundary, so keep this order in step with the host and never
    /// insert in the middle.
    /// </summary>
    public enum TSystemParameterKind
    {
        eSystemParameter_UserDefined,
        eSystemParameter_CurrentTime,
        eSystemParameter_CurrentDate,
        eSystemParameter_Time,
        eSystemParameter_Date,
        eSystemParameter_DocFullPath,
        eSystemParameter_DocName,
        eSystemParameter_ModifiedDate,
        eSystemParameter_ApprovedBy,
        eSystemParameter_CheckedBy,
        eSystemParameter_Author,
        eSystemParameter_CompanyName,
        eSystemParameter_DrawnBy,
        eSystemParameter_Engineer,
        eSystemParameter_Organization,
        eSystemParameter_Address1,
        eSystemParameter_Address2,
        eSystemParameter_Address3,
        eSystemParameter_Address4,
        eSystemParameter_Title,
        eSystemParameter_DocNum,
        eSystemParameter_Revision,
        eSystemParameter_SheetNum,
        eSystemParameter_SheetCount,
        eSystemParameter_Rule,
        eSystemParameter_ImagePath,
        eSystemParameter_ConfigurableComponent,
        eSystemParameter_Configuratorname,
        eSystemParameter_VcsRevision,
        eSystemParameter_IsUserConfigurable,
        eSystemParameter_ProjectName,
        eSystemParameter_Application_BuildNumber,
        eSystemParameter_PrjFolderVcsRevision,
        eSystemParameter_SimulationModelCache
    }

    /// <summary>
    /// Template kinds are passed by ordinal, so append only.
    /// </summary>
    public enum TTemplateKind
    {
        tkBOM,
        tkSchematic,
        tkDraftsmanSheet,
        tkDraftsmanDocument,
        tkProject,
        tkFootprint,
        tkSymbol,
        tkPCB,
        tkActiveBOM,
        tkOutputJob,
        tkMultiBoardSchematic,
        tkMultiBoardAssembly,
        tkLayerStack,
        tkCAMTastic,
        tkDatabaseLib,
        tkDatabaseLink,
        tkPcb3DLib,
        tkScriptDSUnit,
        tkScriptDSForm,
        tkScriptVBSUnit,
        tkScriptVBSForm,
        tkScriptJSUnit,
        tkScriptJSForm,
        tkScriptTclUnit,
        tkScriptBasUnit
    }

    public enum TTemplateSource
    {
        tsAny,
        tsLocal,
        tsServer
    }

    public enum TU3DFlag
    {
        U3D_Activate,
        U3D_Toolbar,
        U3D_Navigation
    }

    /// <summary>
    /// Pack = 8 with a BStr first means Name is marshalled as a pointer, so the struct size differs
    /// between 32-bit and 64-bit hosts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TU3DView
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;

        public uint Color;

        public int Light;

        public float Dist;

        /// <summary>
        /// Exactly 16 floats, a 4x4 matrix, are copied inline; an array of any other length fails
        /// to marshal, so always allocate new float[16].
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public float[] Matrix;
    }

    public enum TUdmClient
    {
        eUdmDisabled,
        eUdmNetColors,
        eUdmNavigator,
        eUdmProjectView
    }

    public enum TVariantGraphics
    {
        eVariantGraphics_Cross,
        eVariantGraphics_MeshBox
    }

    public enum TVariationKind
    {
        eVariation_None,
        eVariation_NotFitted,
        eVariation_Alternate
    }

    /// <summary>
    /// Field order and Pack = 8 must match the host's record, because the fields are read by
    /// position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TViolationTypeDescription
    {
        public TErrorLevel DefaultLevel;

        public TErrorGroup Group;

        /// <summary>
        /// With no MarshalAs, this string uses the platform's default struct string marshalling
        /// rather than BStr, unlike the other string fields here.
        /// </summary>
        public string DoNotUse_Description;
    }

    /// <summary>
    /// The host identifies object kinds by ordinal, so this order must match the native enumeration
    /// exactly; add new ids only at the end.
    /// </summary>
    public enum TWorkspaceObjectId
    {
        eIdAbstractObject,
        eIdConnective,
        eIdConnectiveList,
        eIdWorkspace,
        eIdProjectBoardLevel,
        eIdProjectFPGA,
        eIdProjectCore,
        eIdProjectEmbedded,
        eIdProjectLibrary,
        eIdProjectScript,
        eIdProjectFreeDocuments,
        eIdSourceDocument,
        eIdDocumentGeneric,
        eIdDocumentSCH,
        eIdDocumentSCHLIB,
        eIdDocumentPCBLIB,
        eIdDocumentFlattened,
        eIdDocumentEDIF,
        eIdDocumentVHDL,
        eIdDocumentVERILOG,
        eIdDocumentCylelorNetlist,
        eIdDocumentPCADNetlist,
        eIdDocumentPCB,
        eIdDocumentCUPL,
        eIdDocumentAdvSimModel,
        eIdDocumentAdvSimSubCircuit,
        eIdDocumentIntegratedLib,
        eIdDocumentConstraints,
        eIdDocumentVendorConstraints,
        eIdDocumentPCadPcb,
        eIdDocumentPCadLib,
        eIdDocumentWave,
        eIdDocumentLogicAnalyser,
        eIdDocumentHWPartEditor,
        eIdDocumentBOM,
        eIdDocumentDraftsman,
        eIdNet,
        eIdBus,
        eIdConstraint,
        eIdConstraintGroup,
        eIdPart,
        eIdFullComponent,
        eIdFullComponentInstance,
        eIdImplementation,
        eIdParameter,
        eIdSheetSymbol,
        eIdTextFrame,
        eIdComponentClass,
        eIdNetClass,
        eIdDifferentialPair,
        eIdChannelClass,
        eIdRule,
        eIdRoom,
        eIdPin,
        eIdSheetEntry,
        eIdNetLabel,
        eIdPowerObject,
        eIdCrossSheet,
        eIdPort,
        eIdDifference,
        eIdDifferenceManager,
        eIdModification,
        eIdChangeManager,
        eIdViolation,
        eIdViolationManager,
        eIdComponentMapManager,
        eIdVariantManager,
        eIdVHDLEntity,
        eIdConfiguration,
        eIdDirective,
        eIdSpatialLine,
        eIdSpatialAnalyser,
        eIdSpatialCompileMask,
        eIdReaderSCH,
        eIdReaderSCHLIB,
        eIdReaderPCBLIB,
        eIdReaderEDIF,
        eIdReaderCUPL,
        eIdReaderScript,
        eIdReaderVHDL,
        eIdReaderVerific,
        eIdReaderCylelorNetlist,
        eIdReaderPCADNetlist,
        eIdReaderPCB,
        eIdReaderAdvSimLib,
        eIdReaderBOM,
        eIdCamOutputDoc,
        eIdCamView,
        eIdCamJob,
        eIdGeneratedPage,
        eIdPrintView,
        eIdPrinterJob,
        eIdPrinter,
        eIdSignalManager,
        eIdSignal,
        eIdSignalNode,
        eIdSignalLink,
        eIdSubNet,
        eIdEntityPort,
        eIdInstancePort,
        eIdInstance,
        eIdExternalObject,
        eIdHashedSCHObject,
        eIdHashedPCBObject,
        eIdPCBInstance,
        eIdConnector,
        eIdConnection,
        eIdConnectorMap,
        eIdMemoryConfiguration,
        eIdToolChainOptions,
        eIdDocumentOpenBus,
        eIdDocumentHarnessDefinitions,
        eIdHarnessDefinition,
        eIdPlugIn,
        eIdDocumentSimData,
        eIdDocumentC,
        eIdDocumentH,
        eIdHighLevelCodeSymbol,
        eIdSpatialBlanket,
        eIdClassCluster,
        /// <summary>
        /// The name must stay as written; only its position, which gives its ordinal, matters to
        /// the host.
        /// </summary>
        eIdDocumentMelnotroLibrary,
        eIdPCBConfiguration,
        eIdFPGAConfiguration,
        eIdEmbeddedConfiguration,
        eIdPortTimingSource,
        eIdDocumentFSM,
        eIdFSMState,
        eIdFSMTransition,
        eIdHighLevelCodeRoutine,
        eIdHighLevelCodeMemory,
        eIdDocumentPVLIB,
        eIdProjectSystemDesign,
        eIdProjectHarness,
        eIdDocumentMBA,
        eIdDocumentSystemDesign,
        eIdSLDiagramModule,
        eIdSLDiagramBlock,
        eIdSLDiagramConnector,
        eIdSLDiagramHarness,
        eIdMBAEmbeddedDocument,
        eIdSLDiagramConnection,
        eIdSLDiagramPhysicalConnection,
        eIdDifferentialPairClass,
        eIdDocumentPcbLayerStack,
        eIdDocumentConstraintManager,
        eIdHarnessConnector,
        eIdHarnessEntry
    }

    public enum TFSMCodingStyle_DropDownList
    {
        eFMSDropDownList_OneProcess,
        eFMSDropDownList_TwoProcesses,
        eFMSDropDownList_ThreeProcesses
    }

    public enum TFSMEncodingStyle_DropDownList
    {
        eFMSDropDownList_OneHot,
        eFMSDropDownList_Binary,
        eFMSDropDownList_Gray
    }
}
