/*
 * Declares the shared value sets and small records of the workspace layer. The enums cover
 * filters, flattening, highlighting, modifications, parameters, pins, system parameters,
 * templates, variants and workspace object ids; there are also three sequentially laid out records
 * and two delegates that return COM interfaces. Base members of each enum are numbered by position
 * from zero. Many enums then add caller names that either equal a base member or carry an explicit
 * number of their own. Nothing here runs: callers rely on each member's number and on each
 * record's field order and packing, so these must stay fixed wherever values are stored, compared
 * or marshalled.
 */
using RT_ClientServerInterface;
using RT_XLibrariesInterfaces;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Sequential with Pack = 1 lays Kind, Level and Group out in declaration order with no
    /// alignment padding between them, so the marshalled size is just the sum of the three field
    /// sizes; moving or inserting a field shifts the offset of every field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFileLessViolationKindRec
    {
        public Rt_ComponentValidation.TFileLessViolationKind Kind;

        /// <summary>
        /// Level has the same TErrorLevel type as TViolationTypeDescription.DefaultLevel, so a
        /// record's level and a violation type's default level compare directly without a cast.
        /// </summary>
        public TErrorLevel Level;

        public Rt_ComponentValidation.TFileLessViolationGroup Group;
    }

    /// <summary>
    /// eFieldType_Key is 0, so a field of this type that is never assigned, or
    /// default(TFieldKeyType), reads as a key field rather than a normal one.
    /// </summary>
    public enum TFieldKeyType
    {
        eFieldType_Key,
        eFieldType_Normal
    }

    /// <summary>
    /// Filters number 0 to 12 by position, with eFilter_All at 0 as the default. eFilter_ECOFiles
    /// (9) sits between the ILB source (8) and the SCR source (10), so the project-source members
    /// do not form one unbroken range: a check from eFilter_ProjectSource_PCB (4) to
    /// eFilter_ProjectSource_Harness (12) also admits ECO files.
    /// </summary>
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

    /// <summary>
    /// The five base modes are Smart 0, Flat 1, Hierarchical_GlobalPorts 2, Global 3 and
    /// Hierarchical_Strict 4. Every name after them is given a value explicitly; a new name left
    /// unassigned would take the previous member's value plus one and could silently equal an
    /// unrelated mode.
    /// </summary>
    public enum TFlattenMode
    {
        eFlatten_Smart,
        eFlatten_Flat,
        eFlatten_Hierarchical_GlobalPorts,
        eFlatten_Global,
        eFlatten_Hierarchical_Strict,
        // Names the callers use for these members. The schematic engine's: None is the automatic
        // mode (the engine detects Hierarchical, Logical or Physical from the sheets); ports only
        // global is the flat mode, ports and net labels global the global mode, power ports local
        // the strict hierarchical mode; its two hierarchical scopes are the hierarchical modes.
        None = eFlatten_Smart,
        FlattenGlobalScopeOnly = eFlatten_Flat,
        FlattenFullNamedScope = eFlatten_Global,
        FlattenLocalScopeOnly = eFlatten_Hierarchical_Strict,
        Hierarchical = eFlatten_Hierarchical_GlobalPorts,
        /// <summary>
        /// Aliases may go through other aliases: Logical is FlattenGlobalScopeOnly, which is
        /// eFlatten_Flat, so Logical is 1; Physical resolves through FlattenFullNamedScope to
        /// eFlatten_Global, 3.
        /// </summary>
        Logical = FlattenGlobalScopeOnly,
        Physical = FlattenFullNamedScope,
        /// <summary>
        /// FM_CHANNELS_HORIZ shares 2 with Hierarchical and eFlatten_Hierarchical_GlobalPorts, and
        /// FM_HIERARCHICAL shares 4 with FlattenLocalScopeOnly, so a switch may name only one
        /// member of each group, because case labels with equal values do not compile.
        /// </summary>
        FM_CHANNELS_HORIZ = eFlatten_Hierarchical_GlobalPorts,
        FM_HIERARCHICAL = eFlatten_Hierarchical_Strict,
        /// <summary>
        /// The names from here take 12 to 17, apart from the base modes; 5 to 11 carry no name, so
        /// casting one of those numbers gives a value that ToString prints as the bare number and
        /// that no case label matches.
        /// </summary>
        TFlattenMode_Flatten = 12,
        eByChannel = 13,
        eByGroup = 14,
        eByProject = 15,
        eFull = 16,
        sFLATTEN_CROSS_SHEET = 17,
    }

    /// <summary>
    /// eState_UpToDate is 0, so an unassigned state reads as up to date, not as eState_None, which
    /// is 5.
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
    /// Takes no arguments; the return attribute has the result marshalled as a COM interface
    /// pointer when the delegate crosses to or from unmanaged code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IInstancesFactory TGetInstancesFactoryFunction();

    /// <summary>
    /// Same shape as TGetInstancesFactoryFunction, with the workspace interface as the marshalled
    /// result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IWorkspace TGetWorkspaceFunction();

    /// <summary>
    /// Base methods by position: Filter 0, Zoom 1, Select 2, Graph 3, Dim 4, Thicken 5, ZoomCursor
    /// 6, ForceSmooth 7; the caller names below reuse these values except the two given explicit
    /// numbers.
    /// </summary>
    public enum THighlightMethod
    {
        eHighlight_Filter,
        eHighlight_Zoom,
        eHighlight_Select,
        eHighlight_Graph,
        eHighlight_Dim,
        eHighlight_Thicken,
        eHighlight_ZoomCursor,
        eHighlight_ForceSmooth,
        // Names the callers use for these members.
        HIGHLIGHTMETHOD_SELECT = eHighlight_Select,
        /// <summary>
        /// cSELECT, HIGHLIGHTMETHOD_SELECT, eHighlightMethod_Select and HighlightMethod_Select all
        /// equal eHighlight_Select, 2; Enum.ToString on 2 may return any of these names, so compare
        /// values, not names.
        /// </summary>
        cSELECT = eHighlight_Select,
        cZOOM = eHighlight_Zoom,
        eHighlightMethod_Dim = eHighlight_Dim,
        /// <summary>
        /// eHighlightMethod_Mask is its own value 8, so it is not equal to HighlightMethod_Mask,
        /// which is eHighlight_Filter (0); eHighlightMethod_ZoomCursorOn likewise takes 9 rather
        /// than eHighlight_ZoomCursor's 6.
        /// </summary>
        eHighlightMethod_Mask = 8,
        eHighlightMethod_Select = eHighlight_Select,
        eHighlightMethod_Thicken = eHighlight_Thicken,
        eHighlightMethod_Zoom = eHighlight_Zoom,
        eHighlightMethod_ZoomCursorOn = 9,
        HighlightMethod_Select = eHighlight_Select,
        HighlightMethod_Zoom = eHighlight_Zoom,
        // Masking the rest is the filter method; a plain (not masked or dimmed) highlight is the graph method.
        HighlightMethod_Mask = eHighlight_Filter,
        HighlightMethod_Clear = eHighlight_Graph,
    }

    /// <summary>
    /// lsCurrentComponnet is 0 and lsAllComponents 1; the two caller names take 2 and 3 as new
    /// values and equal neither base scope.
    /// </summary>
    public enum TLibraryScope
    {
        lsCurrentComponnet,
        lsAllComponents,
        // Names the callers use for these members.
        eLibraryScopeNoConf = 2,
        eLibraryScope_Multiple = 3,
    }

    /// <summary>
    /// Base kinds number 0 to 118 by position, from eModification_Unknown at 0, also the default,
    /// to eModification_ChangePinPropagationDelay at 118. A new base kind inserted anywhere but
    /// after the last shifts every later kind and every alias that names one.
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
        eModification_ChangePinPropagationDelay,
        // Names the callers use for these members.
        Document_Modification_Module_Project = 119,
        Functional_Block_Designator = eModification_ChangeSystemDesignFunctionalBlock,
        /// <summary>
        /// The explicit numbers continue straight after the base kinds: 119 for the first caller
        /// name, then 120 here and 121 for Net_ReplacePin, so none of them collides with a base
        /// kind.
        /// </summary>
        MODIFIED_ACTIVATE = 120,
        MODIFIED_ID = eModification_ChangeSubPartID,
        Net_AddPinToNet = eModification_AddSystemDesignPinToNet,
        Net_ChangeNetName = eModification_ChangeNetName,
        Net_RemovePinFromNet = eModification_RemoveSystemDesignPinFromNet,
        Net_ReplacePin = 121,
        /// <summary>
        /// Each alias is exactly the member it names: Net_SwapPins is eModification_SwapPin, not
        /// eModification_SystemDesignPinSwap, while Net_AddPinToNet and Net_RemovePinFromNet are
        /// the system design pin-to-net kinds.
        /// </summary>
        Net_SwapPins = eModification_SwapPin,
        Schematic_Modification_Component_Comment = eModification_ChangeComponentComment,
        Schematic_Modification_Component_Designator = eModification_ChangeComponentDesignator,
    }

    /// <summary>
    /// Statuses come in pairs after eStatusNone (0, the default): support 1 and 2, verification 3
    /// and 4, execution 5 and 6, with the positive outcome first in each pair.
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

    /// <summary>
    /// eNA_None is 0, the value of an unassigned action; Highlight, Navigate and Browse follow as 1
    /// to 3.
    /// </summary>
    public enum TNavigationAction
    {
        eNA_None,
        eNA_Highlight,
        eNA_Navigate,
        eNA_Browse
    }

    /// <summary>
    /// Base scopes are Local 0, Interface 1 and Global 2. eNetScopeLocal and eNetScopeGlobal alias
    /// the first and last, and eScopeInterface has no caller name. eNetScopePower (3) and
    /// eScheme_Harness (4) are new values that equal no base scope.
    /// </summary>
    public enum TNetScope
    {
        eScopeLocal,
        eScopeInterface,
        eScopeGlobal,
        // Names the callers use for these members.
        eNetScopeGlobal = eScopeGlobal,
        eNetScopeLocal = eScopeLocal,
        eNetScopePower = 3,
        eScheme_Harness = 4,
    }

    /// <summary>
    /// Categories number 0 to 9 by position; eOutput_Netlist is 0 and so is what an unassigned
    /// category reads as.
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

    /// <summary>
    /// eVariantScope_DefinedForEachOutput is 0 and the default; the whole-job scope is 1 and the
    /// configuration scope 2.
    /// </summary>
    public enum TOutputJobVariantScope
    {
        eVariantScope_DefinedForEachOutput,
        eVariantScope_DefinedForWholeOutputJob,
        eVariantScope_DefinedFromConfiguration
    }

    /// <summary>
    /// DidNotRun 0, Cancelled 1, Failure 2, Success 3; an unassigned result reads as DidNotRun.
    /// </summary>
    public enum TOutputResult
    {
        eOutputResult_DidNotRun,
        eOutputResult_Cancelled,
        eOutputResult_Failure,
        eOutputResult_Success
    }

    /// <summary>
    /// Member kinds number 0 to 9 by position, from Net at 0 through ObjectClass at 9.
    /// </summary>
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

    /// <summary>
    /// The add, remove and update modes each put Default at 0 and Never at 1, so an unassigned mode
    /// in any of them is Default. Beyond that the numbers differ: 2 is Always here and in the
    /// update mode, but IfBlankInLibrary in the remove mode.
    /// </summary>
    public enum TParameterAddMode
    {
        eParameterAdd_Default,
        eParameterAdd_Never,
        eParameterAdd_Always,
        eParameterAdd_IfNotBlankInLibrary
    }

    /// <summary>
    /// Base kinds are String 0, Boolean 1, Integer 2 and Float 3, and String is what an unassigned
    /// kind reads as; the ePK_ and eParameter_ names that point at a base kind reuse its value.
    /// </summary>
    public enum TParameterKind
    {
        eParameterKind_String,
        eParameterKind_Boolean,
        eParameterKind_Integer,
        eParameterKind_Float,
        // Names the callers use for these members.
        dkParameterDesignator = 4,
        /// <summary>
        /// The dk names take 4 to 7 as new values, so none of them equals a base kind.
        /// </summary>
        dkParameterImplementation = 5,
        dkParameterPart = 6,
        dkParameterVariation = 7,
        ePK_Boolean = eParameterKind_Boolean,
        ePK_Float = eParameterKind_Float,
        ePK_Integer = eParameterKind_Integer,
        /// <summary>
        /// ePK_Text is 8, a value of its own: it does not equal eParameterKind_String or its alias
        /// eParameter_String, which are 0.
        /// </summary>
        ePK_Text = 8,
        eParameter_String = eParameterKind_String,
    }

    /// <summary>
    /// Three values: Default 0, Never 1 and IfBlankInLibrary 2. Its counterpart by name,
    /// IfNotBlankInLibrary, is 3 in the add mode; since the numbers do not line up, convert between
    /// these enums by name, not by casting the number.
    /// </summary>
    public enum TParameterRemoveMode
    {
        eParameterRemove_Default,
        eParameterRemove_Never,
        eParameterRemove_IfBlankInLibrary
    }

    /// <summary>
    /// Default 0, Never 1, Always 2, then the caller name eNoUpdate as the new value 3, which does
    /// not equal eParameterUpdate_Never.
    /// </summary>
    public enum TParameterUpdateMode
    {
        eParameterUpdate_Default,
        eParameterUpdate_Never,
        eParameterUpdate_Always,
        // Names the callers use for these members.
        eNoUpdate = 3,
    }

    /// <summary>
    /// ePathAbsolute is 0, so an unassigned mode reads as absolute.
    /// </summary>
    public enum TPathMode
    {
        ePathAbsolute,
        ePathRelative
    }

    /// <summary>
    /// Base kinds by position: Input 0, IO 1, Output 2, OpenCollector 3, Passive 4, HiZ 5,
    /// OpenEmitter 6, Power 7. Caller names that equal a base member reuse its number; the eight
    /// others take 8 to 15, one each.
    /// </summary>
    public enum TPinElectrical
    {
        eElectricInput,
        eElectricIO,
        eElectricOutput,
        eElectricOpenCollector,
        eElectricPassive,
        eElectricHiZ,
        eElectricOpenEmitter,
        eElectricPower,
        // Names the callers use for these members.
        eElectricalIO = eElectricIO,
        eElectricalInput = eElectricInput,
        eElectricalOutput = eElectricOutput,
        eHiZPin = eElectricHiZ,
        /// <summary>
        /// eInputOutputPin is 8, a new value, so it does not equal eElectricIO or eElectricalIO,
        /// which are 1.
        /// </summary>
        eInputOutputPin = 8,
        eInputPin = eElectricInput,
        eOpenCollectorPin = eElectricOpenCollector,
        eOpenEmitterPin = eElectricOpenEmitter,
        eOutputPin = eElectricOutput,
        ePassivePin = eElectricPassive,
        /// <summary>
        /// ePinE_IO, ePinE_Input, ePinE_Output and ePinE_Passive are 9 to 12, and NotConnected,
        /// Unspecified and ePirE_Passive take 13 to 15; ePinE_Passive (12), ePirE_Passive (15) and
        /// ePassivePin (4) are three different values.
        /// </summary>
        ePinE_IO = 9,
        ePinE_Input = 10,
        ePinE_Output = 11,
        ePinE_Passive = 12,
        ePinElectricalPassive = eElectricPassive,
        ePinElectrical_NotConnected = 13,
        ePinUnspecified = 14,
        ePirE_Passive = 15,
        ePowerPin = eElectricPower,
    }

    public enum TPublisherPageFlag
    {
        ePublisherPageFlag_SceneChange
    }

    /// <summary>
    /// Parts number 0 to 3 by position, with source documents at 0 as the default.
    /// </summary>
    public enum TReleaseDistributionPart
    {
        eReleaseDistributionPart_SourceDocuments,
        eReleaseDistributionPart_BillOfMaterials,
        eReleaseDistributionPart_AssemblyOutputs,
        eReleaseDistributionPart_FabricationOutputs
    }

    /// <summary>
    /// The project folder is 0 and the default; the global repository is 1 and the version control
    /// repository 2.
    /// </summary>
    public enum TReleaseLocation
    {
        eReleaseLocation_ProjectFolder,
        eReleaseLocation_GlobalRepository,
        eReleaseLocation_VersionControlRepository
    }

    /// <summary>
    /// rmPCB is 0, what an unassigned kind reads as; rmFPGA is 1.
    /// </summary>
    public enum TReleaseManagerKind
    {
        rmPCB,
        rmFPGA
    }

    /// <summary>
    /// VHDL is 0, so an unassigned netlister reads as VHDL; Verilog is 1.
    /// </summary>
    public enum TSchematicNetlister
    {
        eSchematicNetlister_VHDL,
        eSchematicNetlister_Verilog
    }

    /// <summary>
    /// Search modes number 0 to 3, with the current database at 0 as the default.
    /// </summary>
    public enum TSearchMode
    {
        eSearchModeCurrentDatabase,
        eSearchModeSpecifiedDatabase,
        eSearchModeMultipleDatabases,
        eSearchModeWindowsFileSystem
    }

    /// <summary>
    /// Increase is 0 and the default; Decrease is 1.
    /// </summary>
    public enum TSheetNumberMethod
    {
        eSheetNumberMethod_Increase,
        eSheetNumberMethod_Decrease
    }

    /// <summary>
    /// Display order is 0 and the default; depth-first is 1, breadth-first 2.
    /// </summary>
    public enum TSheetNumberOrder
    {
        eSheetNumberOrder_Display,
        eSheetNumberOrder_DepthFirst,
        eSheetNumberOrder_BreadthFirst
    }

    /// <summary>
    /// eSignalUndefined is 0, the default. eSignalInOut is 3, numerically eSignalInput |
    /// eSignalOutput (1 | 2); because 3 is a declared member, ToString prints that combination as
    /// eSignalInOut even without a Flags attribute.
    /// </summary>
    public enum TSignalDirection
    {
        eSignalUndefined,
        eSignalInput,
        eSignalOutput,
        eSignalInOut
    }

    /// <summary>
    /// Base kinds number 0 to 33 by position. For the aliases below: Address1 to Address4 are 15 to
    /// 18, Title 19, DocNum 20, Revision 21, SheetNum 22, SheetCount 23 and ImagePath 25.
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
        eSystemParameter_SimulationModelCache,
        // Names the callers use for these members.
        SystemParameterKind_DrawnBy = eSystemParameter_DrawnBy,
        SystemParameterKind_Revision = eSystemParameter_Revision,
        SystemParameterKind_Title = eSystemParameter_Title,
        cSystemParameterAddress1 = eSystemParameter_Address1,
        cSystemParameterAddress2 = eSystemParameter_Address2,
        cSystemParameterAddress3 = eSystemParameter_Address3,
        cSystemParameterAddress4 = eSystemParameter_Address4,
        cSystemParameterDocNum = eSystemParameter_DocNum,
        cSystemParameterOrganisation = eSystemParameter_Organization,
        cSystemParameterRevision = eSystemParameter_Revision,
        cSystemParameterSheetCount = eSystemParameter_SheetCount,
        cSystemParameterSheetNum = eSystemParameter_SheetNum,
        cSystemParameterTitle = eSystemParameter_Title,
        /// <summary>
        /// Explicit numbers start at 34, right after eSystemParameter_SimulationModelCache (33),
        /// and run up to 74 with gaps no name takes, such as 45, 47, 48 and 53; casting a gap
        /// number gives a value ToString prints as the bare number.
        /// </summary>
        eDesignRuleReportServicePack = 34,
        /// <summary>
        /// The eNameAdd names are new values 35 to 44, not aliases: eNameAddTitle is 44, while
        /// cSystemParameterTitle, eSP_TITLE, SystemParameterKind_Title and spkTitle all equal
        /// eSystemParameter_Title, 19.
        /// </summary>
        eNameAddAddress1 = 35,
        eNameAddAddress2 = 36,
        eNameAddAddress3 = 37,
        eNameAddAddress4 = 38,
        eNameAddDocNum = 39,
        eNameAddOrgName = 40,
        eNameAddRevision = 41,
        eNameAddSheetCount = 42,
        eNameAddSheetNum = 43,
        eNameAddTitle = 44,
        eSP_ADDRESS1 = eSystemParameter_Address1,
        eSP_ADDRESS2 = eSystemParameter_Address2,
        eSP_ADDRESS3 = eSystemParameter_Address3,
        eSP_ADDRESS4 = eSystemParameter_Address4,
        eSP_CURRENTDATE = eSystemParameter_CurrentDate,
        eSP_CURRENTIPC2581_REVISION = 46,
        eSP_CURRENTTIME = eSystemParameter_CurrentTime,
        eSP_DocumentFullPathAndName = eSystemParameter_DocFullPath,
        eSP_DocumentName = eSystemParameter_DocName,
        eSP_ENGINEERNAME = eSystemParameter_Engineer,
        eSP_FINALIPC2581_REVISION = 49,
        eSP_IMAGEPATH = eSystemParameter_ImagePath,
        eSP_IMAGEREFERENCE = eSystemParameter_ImagePath,
        /// <summary>
        /// eSP_IMAGEPATH, eSP_IMAGEREFERENCE and eSP_IMAGEVALIDFLAG all equal
        /// eSystemParameter_ImagePath, 25, so once stored they cannot be told apart;
        /// eSP_PROJECTREVISION and eSP_PROJECTNAME likewise both equal
        /// eSystemParameter_ProjectName, 30.
        /// </summary>
        eSP_IMAGEVALIDFLAG = eSystemParameter_ImagePath,
        eSP_ISSHIPPEDSHEET = 50,
        eSP_ISSHIPSHEET = 51,
        eSP_ORGANIZATIONNAME = eSystemParameter_Organization,
        eSP_PROJECTNAME = eSystemParameter_ProjectName,
        eSP_PROJECTREVISION = eSystemParameter_ProjectName,
        eSP_SCHEMATICREFERENCE = 52,
        eSP_SHEETNUMBER = eSystemParameter_SheetNum,
        eSP_SHEETSCOPEALLNUMBER = 54,
        eSP_SHEETSCOPEALLORIGIN = 55,
        eSP_SHEETSCOPEOWNNUMBER = 56,
        eSP_SHEETSCOPEOWNORIGIN = 57,
        eSP_SHEETTOTAL = eSystemParameter_SheetCount,
        eSP_SIZE = 59,
        eSP_TITLE = eSystemParameter_Title,
        eSysParameter_VCS_Revision = eSystemParameter_VcsRevision,
        eSysParameter_Workspace_VCS_Revision = 61,
        eSystemParameterGeneric022 = 62,
        eSystemParameter_BuildNumber = eSystemParameter_Application_BuildNumber,
        eSystemParameter_ConfigName = eSystemParameter_Configuratorname,
        eSystemParameter_ConfigParameters = eSystemParameter_ConfigurableComponent,
        /// <summary>
        /// ConfigParameters and ConfigurationParameters both equal ConfigurableComponent (26),
        /// while ConfigName and Configurator both equal Configuratorname (27).
        /// </summary>
        eSystemParameter_ConfigurationParameters = eSystemParameter_ConfigurableComponent,
        eSystemParameter_Configurator = eSystemParameter_Configuratorname,
        eSystemParameter_CurrentVariation = 66,
        eSystemParameter_DocumentFullPathAndName = eSystemParameter_DocFullPath,
        eSystemParameter_DocumentModifiedDate = eSystemParameter_ModifiedDate,
        eSystemParameter_DocumentName = eSystemParameter_DocName,
        eSystemParameter_IsNotConfigurable = 69,
        eSystemParameter_LibraryVcsRevision = 70,
        eSystemParameter_LocalRuleName = eSystemParameter_Rule,
        eSystemParameter_VCS_Revision = eSystemParameter_VcsRevision,
        eSystemParameter_VariationName = 72,
        kSPK_Manufacturer = 73,
        kSPK_Value = 74,
        /// <summary>
        /// The spk names repeat aliases already given by the c and eSP families; a switch over this
        /// enum can name only one of spkTitle, cSystemParameterTitle and eSP_TITLE, since case
        /// labels with equal values do not compile.
        /// </summary>
        spkAddress1 = eSystemParameter_Address1,
        spkAddress2 = eSystemParameter_Address2,
        spkAddress3 = eSystemParameter_Address3,
        spkAddress4 = eSystemParameter_Address4,
        spkDocNumber = eSystemParameter_DocNum,
        spkOrganization = eSystemParameter_Organization,
        spkRevision = eSystemParameter_Revision,
        spkSheetCount = eSystemParameter_SheetCount,
        spkSheetNumber = eSystemParameter_SheetNum,
        spkTitle = eSystemParameter_Title,
    }

    /// <summary>
    /// Base kinds number 0 to 24 by position, from tkBOM at 0 to tkScriptBasUnit at 24; tkProject
    /// is 4, tkFootprint 5, tkSymbol 6 and tkPCB 7.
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
        tkScriptBasUnit,
        // Names the callers use for these members (three naming families: plain, TT_ and c-prefixed).
        ActiveBOM = tkActiveBOM,
        BOM = tkBOM,
        BSLayerStack = tkLayerStack,
        CAMTastic = tkCAMTastic,
        DatabaseLib = tkDatabaseLib,
        DatabaseLink = tkDatabaseLink,
        /// <summary>
        /// Default continues at 25, right after tkScriptBasUnit, and IBIS takes 26; both are values
        /// of their own, so Default is not tkBOM.
        /// </summary>
        Default = 25,
        DraftsmanDocument = tkDraftsmanDocument,
        DraftsmanSheet = tkDraftsmanSheet,
        Draftsman_Document = tkDraftsmanDocument,
        Draftsman_Sheet = tkDraftsmanSheet,
        Footprint = tkFootprint,
        IBIS = 26,
        LayerStack = tkLayerStack,
        MultiBoardAssembly = tkMultiBoardAssembly,
        MultiBoardSchDoc = tkMultiBoardSchematic,
        OutputJob = tkOutputJob,
        PCB = tkPCB,
        /// <summary>
        /// PCBLibrary equals tkFootprint (5), as do Footprint, TTEMPLATEKIND_PCBLIB, TT_Footprint
        /// and cPCBFootprint; SchematicLibrary and the other symbol names equal tkSymbol (6).
        /// </summary>
        PCBLibrary = tkFootprint,
        PCBProject = tkProject,
        Pcb3DLib = tkPcb3DLib,
        Schematic = tkSchematic,
        SchematicLibrary = tkSymbol,
        ScriptBasUnit = tkScriptBasUnit,
        ScriptDSForm = tkScriptDSForm,
        ScriptDSUnit = tkScriptDSUnit,
        ScriptJSForm = tkScriptJSForm,
        ScriptJSUnit = tkScriptJSUnit,
        ScriptTclUnit = tkScriptTclUnit,
        ScriptVBSForm = tkScriptVBSForm,
        ScriptVBSUnit = tkScriptVBSUnit,
        TK_BOMDocumentTemplate = tkBOM,
        TTEMPLATEKIND_BOM = tkBOM,
        TTEMPLATEKIND_PCBLIB = tkFootprint,
        TTEMPLATEKIND_SCHLIB = tkSymbol,
        TT_ActiveBOM = tkActiveBOM,
        TT_BOM = tkBOM,
        TT_CAMTastic = tkCAMTastic,
        TT_DBLib = tkDatabaseLib,
        TT_DBLink = tkDatabaseLink,
        TT_Doc_Draftsman = tkDraftsmanDocument,
        TT_Footprint = tkFootprint,
        TT_Layerstack = tkLayerStack,
        TT_MultiBoardAssembly = tkMultiBoardAssembly,
        TT_MultiBoardSchematic = tkMultiBoardSchematic,
        TT_OutputJobFile = tkOutputJob,
        TT_PCB = tkPCB,
        TT_Pcb3DLib = tkPcb3DLib,
        TT_Project = tkProject,
        TT_ScriptForm_Delphi = tkScriptDSForm,
        TT_ScriptForm_Javascript = tkScriptJSForm,
        TT_ScriptForm_VB = tkScriptVBSForm,
        TT_ScriptUnit_Basic = tkScriptBasUnit,
        TT_ScriptUnit_Delphi = tkScriptDSUnit,
        TT_ScriptUnit_Javascript = tkScriptJSUnit,
        TT_ScriptUnit_Tcl = tkScriptTclUnit,
        TT_ScriptUnit_VB = tkScriptVBSUnit,
        TT_Sheet_Draftsman = tkDraftsmanSheet,
        TT_Sheet_Schematic = tkSchematic,
        TT_Symbol = tkSymbol,
        cActiveBOM = tkActiveBOM,
        cCAMTastic = tkCAMTastic,
        cDatabaseLib = tkDatabaseLib,
        // Grid categories with no kind of their own: other documents, other templates, schematic templates, scripts.
        cDoc = 27,
        /// <summary>
        /// cNone is 28, not 0: the zero value of this enum is tkBOM, so an unassigned kind reads as
        /// a BOM template rather than as cNone.
        /// </summary>
        cNone = 28,
        cSch = 29,
        cScript = 30,
        cDraftsmanDoc = tkDraftsmanDocument,
        cDraftsmanSheet = tkDraftsmanSheet,
        cMultiBoardAssembly = tkMultiBoardAssembly,
        cMultiBoardSchematic = tkMultiBoardSchematic,
        cOutJob = tkOutputJob,
        cPCBDoc = tkPCB,
        cPCBFootprint = tkFootprint,
        cProject = tkProject,
        cSchSheet = tkSchematic,
        cSchSym = tkSymbol,
        cScriptBasUnit = tkScriptBasUnit,
        cScriptDSForm = tkScriptDSForm,
        cScriptDSUnit = tkScriptDSUnit,
        cScriptJSForm = tkScriptJSForm,
        cScriptJSUnit = tkScriptJSUnit,
        cScriptTclUnit = tkScriptTclUnit,
        cScriptVBSForm = tkScriptVBSForm,
        cScriptVBSUnit = tkScriptVBSUnit,
    }

    /// <summary>
    /// Only three distinct values exist, tsAny 0, tsLocal 1 and tsServer 2, since every caller name
    /// below is an alias. TS_All and TS_ServerAndLocal are tsAny; Local, LocalOnly, TS_ClientCache
    /// and TS_Local are tsLocal; Server, TS_Server and TS_ServerRepository are tsServer.
    /// </summary>
    public enum TTemplateSource
    {
        tsAny,
        tsLocal,
        tsServer,
        // Names the callers use for these members.
        Any = tsAny,
        Local = tsLocal,
        LocalOnly = tsLocal,
        Server = tsServer,
        TS_All = tsAny,
        TS_ClientCache = tsLocal,
        TS_Local = tsLocal,
        TS_Server = tsServer,
        TS_ServerAndLocal = tsAny,
        TS_ServerRepository = tsServer,
    }

    /// <summary>
    /// Flags number 0 to 2 by position; U3D_Activate is 0, the default.
    /// </summary>
    public enum TU3DFlag
    {
        U3D_Activate,
        U3D_Toolbar,
        U3D_Navigation
    }

    /// <summary>
    /// With Pack 8 the fields keep declaration order at natural alignment. In a 64-bit process Name
    /// takes bytes 0 to 7, Color 8, Light 12, Dist 16 and Matrix 20 to 83, rounded up to 88 bytes
    /// in all; in 32-bit the pointer is 4 bytes and the total is 80.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TU3DView
    {
        /// <summary>
        /// BStr marshals Name as a pointer to a COM BSTR, so the record holds that pointer here,
        /// not the characters.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;

        public uint Color;

        public int Light;

        public float Dist;

        /// <summary>
        /// ByValArray with SizeConst 16 stores the sixteen floats, 64 bytes, inline in the record
        /// rather than behind a pointer; the managed array needs 16 elements to fill that space.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public float[] Matrix;
    }

    /// <summary>
    /// eUdmDisabled is 0, so an unassigned client reads as disabled.
    /// </summary>
    public enum TUdmClient
    {
        eUdmDisabled,
        eUdmNetColors,
        eUdmNavigator,
        eUdmProjectView
    }

    /// <summary>
    /// eVariantGraphics_Cross is 0 and the default, and the caller name Cross is that same value;
    /// MeshBox is 1.
    /// </summary>
    public enum TVariantGraphics
    {
        eVariantGraphics_Cross,
        eVariantGraphics_MeshBox,
        // Names the callers use for these members.
        Cross = eVariantGraphics_Cross,
    }

    /// <summary>
    /// Base kinds are None 0, NotFitted 1 and Alternate 2; Fitted is eVariation_None, so an
    /// unassigned variation reads as fitted.
    /// </summary>
    public enum TVariationKind
    {
        eVariation_None,
        eVariation_NotFitted,
        eVariation_Alternate,
        // Names the callers use for these members.
        AlternatePart = 3,
        Fitted = eVariation_None,
        NotFitted = eVariation_NotFitted,
        TVK_DifferentPart = 4,
        TVK_NotFitted = eVariation_NotFitted,
        VariationKind_Alternate = eVariation_Alternate,
        dkVariation_Installed = 5,
        eSVariationKind_ReplaceComponent = 6,
        eVariationKind_Alternate = eVariation_Alternate,
        /// <summary>
        /// AlternatePart (3) and eVariationKind_AlternatePart (7) are two different values. Neither
        /// equals eVariation_Alternate (2), unlike VariationKind_Alternate and
        /// eVariationKind_Alternate. eVariationKind_FitVariation equals eVariation_NotFitted, 1.
        /// </summary>
        eVariationKind_AlternatePart = 7,
        eVariationKind_Configured = 8,
        eVariationKind_Design = 9,
        eVariationKind_FitVariation = eVariation_NotFitted,
        eVariationKind_NotFitted = eVariation_NotFitted,
    }

    /// <summary>
    /// Pack 8 keeps DefaultLevel, Group and the description in declaration order at natural
    /// alignment for marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TViolationTypeDescription
    {
        public TErrorLevel DefaultLevel;

        public TErrorGroup Group;

        /// <summary>
        /// Unlike TU3DView.Name this string has no MarshalAs, so its unmanaged form follows the
        /// marshaller's default for a string field.
        /// </summary>
        public string DoNotUse_Description;
    }

    /// <summary>
    /// Base ids number 0 to 146 by position, from eIdAbstractObject at 0, the default, to
    /// eIdHarnessEntry at 146; for example eIdDocumentSCH is 13, eIdDocumentPCB 22, eIdSheetSymbol
    /// 45 and eIdPin 53.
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
        eIdHarnessEntry,
        // Names the callers use for these members.
        VerificationViolationText = 147,
        /// <summary>
        /// Explicit numbers continue from 147, right after eIdHarnessEntry, up to 181; within that
        /// range only 165 to 167, 169 and 170 have no name.
        /// </summary>
        cDocKind_MuxBlockSheet = 148,
        cwSchematic = 149,
        cwSheetSymbol = eIdSheetSymbol,
        eAccelPortObj = 150,
        eAnySchIc = 151,
        eBlanketObject = eIdSpatialBlanket,
        eBus = eIdBus,
        eChannelClass = eIdChannelClass,
        eComponentClass = eIdComponentClass,
        eCrossSheet = eIdCrossSheet,
        eCrossSheetConnector = 152,
        eDifferentialPair = eIdDifferentialPair,
        eDifferentialPairClass = eIdDifferentialPairClass,
        eDifferentialPairUdm = 153,
        eDirective = eIdDirective,
        eDocumentObject = 154,
        eHarnessDriverPinObj = 155,
        eHarnessEntry = eIdHarnessEntry,
        eLabel = eIdNetLabel,
        eNetClass = eIdNetClass,
        eNetObject = eIdNet,
        eNoWorkspaceObject = 156,
        ePCBLib = 157,
        eParameterObject = eIdParameter,
        ePart = eIdPart,
        /// <summary>
        /// ePin, eWOPin, etPin and WO_Pin all equal eIdPin, 53, and the sheet symbol names
        /// cwSheetSymbol, eSheetSymbol, eWO_SheetSymbol, etSheetSymbol and WO_SheetSymbol all equal
        /// 45.
        /// </summary>
        ePin = eIdPin,
        ePort = eIdPort,
        ePowerObject = eIdPowerObject,
        eSMPortConnector = 158,
        /// <summary>
        /// eSchComponent (159) and etComponent (173) are new values that equal neither each other
        /// nor eIdFullComponent (41) or eIdPart (40).
        /// </summary>
        eSchComponent = 159,
        eSchematicConnection = 160,
        eSheet = 161,
        eSheetEntry = eIdSheetEntry,
        eSheetSymbol = eIdSheetSymbol,
        eSignal = eIdSignal,
        eSignalLink = eIdSignalLink,
        eSignalManager = eIdSignalManager,
        eSignalNode = eIdSignalNode,
        eSignalPin = 162,
        eSignalPort = 163,
        eSubnet = eIdSubNet,
        eTextFrame = eIdTextFrame,
        eUnassignedObject = 164,
        eViolation = eIdViolation,
        eWOPin = eIdPin,
        eWOPort = eIdPort,
        eWOPowerObject = eIdPowerObject,
        eWO_PORT = eIdPort,
        eWO_PcbRules = 168,
        eWO_Room = eIdRoom,
        eWO_SHEETENTRY = eIdSheetEntry,
        eWO_SheetSymbol = eIdSheetSymbol,
        eWObjKind_SheetEntry = eIdSheetEntry,
        eWS_ObjKind_Other = 171,
        eWorkspaceObjectId_ManagedSheet = 172,
        etBus = eIdBus,
        etComponent = 173,
        etCrossSheetConnector = 174,
        etDifferentialPair = eIdDifferentialPair,
        etFilename = 175,
        etHarnessConnector = eIdHarnessConnector,
        etHarnessConnectorDefinition = 176,
        etHarnessEntry = eIdHarnessEntry,
        etHarnessEntryDefinition = 177,
        etNetLabel = eIdNetLabel,
        etNoErcMarker = 178,
        etPart = eIdPart,
        etPin = eIdPin,
        etPort = eIdPort,
        etPowerObject = eIdPowerObject,
        etSchParameter = 179,
        etSheetPin = 180,
        etSheetSymbol = eIdSheetSymbol,
        etWire = 181,
        wosSchDoc = eIdDocumentSCH,
        // Names the Sch parts use, in the order of the members above.
        WO_Abstract = eIdAbstractObject,
        /// <summary>
        /// Each WO_ name equals a base id, following the base order: WO_ConnectiveItem is
        /// eIdConnective (1), WO_Sheet is eIdDocumentSCH (13) and WO_PCB is eIdDocumentPCB (22). A
        /// WO_ name and the eId it equals are the same value, so a stored value shows nothing of
        /// which name was used.
        /// </summary>
        WO_ConnectiveItem = eIdConnective,
        WO_ConnectiveItemList = eIdConnectiveList,
        WO_ProjectGroup = eIdWorkspace,
        WO_PCBProject = eIdProjectBoardLevel,
        WO_FPGAProject = eIdProjectFPGA,
        WO_CoreProject = eIdProjectCore,
        WO_EmbeddedProject = eIdProjectEmbedded,
        WO_IntegratedLibrary = eIdProjectLibrary,
        WO_ScriptProject = eIdProjectScript,
        WO_FreeDocuments = eIdProjectFreeDocuments,
        WO_Document = eIdSourceDocument,
        WO_DocumentGeneric = eIdDocumentGeneric,
        WO_Sheet = eIdDocumentSCH,
        WO_SchLib = eIdDocumentSCHLIB,
        WO_PCBLibrary = eIdDocumentPCBLIB,
        WO_FlattenedProject = eIdDocumentFlattened,
        WO_EDIF = eIdDocumentEDIF,
        WO_VHDL = eIdDocumentVHDL,
        WO_Verilog = eIdDocumentVERILOG,
        WO_NetListCylelor = eIdDocumentCylelorNetlist,
        WO_NetListP99 = eIdDocumentPCADNetlist,
        WO_PCB = eIdDocumentPCB,
        WO_CUPL = eIdDocumentCUPL,
        WO_MDL = eIdDocumentAdvSimModel,
        WO_CKT = eIdDocumentAdvSimSubCircuit,
        WO_IntegratedLib = eIdDocumentIntegratedLib,
        WO_Constraints = eIdDocumentConstraints,
        WO_VendorConstraints = eIdDocumentVendorConstraints,
        WO_P99PCB = eIdDocumentPCadPcb,
        WO_P99PCBLib = eIdDocumentPCadLib,
        WO_WaveSimulation = eIdDocumentWave,
        WO_LogicAnalyser = eIdDocumentLogicAnalyser,
        WO_MagmaHWEditor = eIdDocumentHWPartEditor,
        WO_BOM = eIdDocumentBOM,
        WO_DraftsmanDocument = eIdDocumentDraftsman,
        WO_Net = eIdNet,
        WO_Bus = eIdBus,
        WO_Constraint = eIdConstraint,
        WO_ConstraintGroup = eIdConstraintGroup,
        WO_Partline = eIdPart,
        WO_Component = eIdFullComponent,
        WO_CompInstance = eIdFullComponentInstance,
        WO_Model = eIdImplementation,
        WO_Parameter = eIdParameter,
        WO_SheetSymbol = eIdSheetSymbol,
        WO_TextFrame = eIdTextFrame,
        WO_ComponentClass = eIdComponentClass,
        WO_NetClass = eIdNetClass,
        WO_DifferentialPair = eIdDifferentialPair,
        WO_ChannelClass = eIdChannelClass,
        WO_Rule = eIdRule,
        WO_Room = eIdRoom,
        WO_Pin = eIdPin,
        WO_SheetEntry = eIdSheetEntry,
        WO_NetLabel = eIdNetLabel,
        WO_PowerPort = eIdPowerObject,
        WO_OffSheetConnector = eIdCrossSheet,
        WO_Port = eIdPort,
        WO_Difference = eIdDifference,
        WO_DifferenceManager = eIdDifferenceManager,
        WO_Modification = eIdModification,
        WO_Modifications = eIdChangeManager,
        WO_Violation = eIdViolation,
        WO_Violations = eIdViolationManager,
        WO_MappingManager = eIdComponentMapManager,
        WO_VariantManager = eIdVariantManager,
        WO_VHDLEntity = eIdVHDLEntity,
        WO_Configuration = eIdConfiguration,
        WO_NetParameter = eIdDirective,
        WO_Line = eIdSpatialLine,
        WO_SpatialAnalyzer = eIdSpatialAnalyser,
        WO_SpatialCompileMask = eIdSpatialCompileMask,
        WO_SheetProcessor = eIdReaderSCH,
        WO_SchLibraryProcessor = eIdReaderSCHLIB,
        WO_PCBLibraryProcessor = eIdReaderPCBLIB,
        WO_EDIFProcessor = eIdReaderEDIF,
        WO_CUPLProcessor = eIdReaderCUPL,
        WO_ScriptProcessor = eIdReaderScript,
        WO_VHDLProcessor = eIdReaderVHDL,
        WO_VerificProcessor = eIdReaderVerific,
        WO_NetListFileProcessor = eIdReaderCylelorNetlist,
        WO_P99NetListFileProcessor = eIdReaderPCADNetlist,
        WO_BoardProcessor = eIdReaderPCB,
        WO_AdvSimLibraryDocProcessor = eIdReaderAdvSimLib,
        WO_BOMProcessor = eIdReaderBOM,
        WO_CamOutputDoc = eIdCamOutputDoc,
        WO_CamView = eIdCamView,
        WO_CamJob = eIdCamJob,
        WO_GeneratedPage = eIdGeneratedPage,
        WO_PrintView = eIdPrintView,
        WO_PrintViewJob = eIdPrinterJob,
        WO_Printer = eIdPrinter,
        WO_SignalManager = eIdSignalManager,
        WO_Signal = eIdSignal,
        WO_SignalNode = eIdSignalNode,
        WO_SignalLink = eIdSignalLink,
        WO_Subnet = eIdSubNet,
        WO_EntityPort = eIdEntityPort,
        WO_InstancePort = eIdInstancePort,
        WO_Instance = eIdInstance,
        WO_Connector = eIdExternalObject,
        WO_Harness = eIdHashedSCHObject,
        WO_Signaling = eIdHashedPCBObject,
        WO_PCBInstance = eIdPCBInstance,
        WO_PortMapping = eIdConnector,
        WO_ConnectorMapping = eIdConnection,
        WO_ConnectorMap = eIdConnectorMap,
        WO_MemoryConfiguration = eIdMemoryConfiguration,
        WO_ToolChain = eIdToolChainOptions,
        WO_OPENBUS = eIdDocumentOpenBus,
        WO_FPGACableCable = eIdDocumentHarnessDefinitions,
        WO_FPGACableDefinition = eIdHarnessDefinition,
        WO_AdvSimData = eIdPlugIn,
        WO_SimData = eIdDocumentSimData,
        WO_C = eIdDocumentC,
        WO_H = eIdDocumentH,
        WO_CodeRecoderSymbol = eIdHighLevelCodeSymbol,
        WO_SpatialBlanket = eIdSpatialBlanket,
        WO_StructureClass = eIdClassCluster,
        WO_AliumLibrary = eIdDocumentMelnotroLibrary,
        WO_PCBConfig = eIdPCBConfiguration,
        WO_FPGAConfig = eIdFPGAConfiguration,
        WO_EmbeddedConfig = eIdEmbeddedConfiguration,
        WO_AdvSimPortTimingSource = eIdPortTimingSource,
        WO_StateExplorer = eIdDocumentFSM,
        WO_StateExplorerState = eIdFSMState,
        WO_StateExplorerTransition = eIdFSMTransition,
        WO_CodeRoutine = eIdHighLevelCodeRoutine,
        WO_CodeMemory = eIdHighLevelCodeMemory,
        WO_PadViaLibrary = eIdDocumentPVLIB,
        WO_SystemDesignDocument = eIdProjectSystemDesign,
        WO_HarnessDocument = eIdProjectHarness,
        WO_MultiBoardAssembly = eIdDocumentMBA,
        WO_MultiBoardSchematic = eIdDocumentSystemDesign,
        WO_MultiBoardSchematicModule = eIdSLDiagramModule,
        WO_MultiBoardSchematicFunctionalBlock = eIdSLDiagramBlock,
        WO_MultiBoardSchematicConnector = eIdSLDiagramConnector,
        WO_MultiBoardSchematicHarness = eIdSLDiagramHarness,
        WO_MBAEmbeddedDoc = eIdMBAEmbeddedDocument,
        WO_MultiBoardSchematicConnection = eIdSLDiagramConnection,
        WO_MultiBoardSchematicPhysicalConnection = eIdSLDiagramPhysicalConnection,
        WO_DifferentialPairClass = eIdDifferentialPairClass,
        WO_PCBLayerStack = eIdDocumentPcbLayerStack,
        WO_HarnessDefinitionConnector = eIdHarnessConnector,
        WO_HarnessDefinitionEntry = eIdHarnessEntry,
    }

    /// <summary>
    /// Entries number from 0 in declaration order, with one process at 0 as the default; the
    /// encoding style below follows the same scheme with one-hot at 0. Both enums use the
    /// eFMSDropDownList_ prefix, which is allowed because each member is scoped to its own enum
    /// type.
    /// </summary>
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
