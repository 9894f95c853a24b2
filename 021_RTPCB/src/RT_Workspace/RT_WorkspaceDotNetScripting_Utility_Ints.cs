/*
 * Declares the enumerations and two delegate types that the RT_Workspace COM interfaces use as
 * argument and return types, for example TConnectionCode from IWorkspaceUtils and
 * TCrossSelectZoomOption from IWorkspacePreferences. No enum sets an underlying type, so each is a
 * 32-bit int. Members without an initializer take the previous value plus one, starting from zero.
 * The numeric values are what cross the interop boundary, so the position of every implicitly
 * numbered member is significant. Several enums append extra names after their sequential members,
 * either as aliases equal to an existing member or with explicit values that continue past the
 * last implicit one.
 */
using rt_basic;
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
    //**********************************************
    //      RT Workspace Enums
    //**********************************************

    {
    /// <summary>
    /// The implicit members take 0, 1 and 2, so eAdd and eRemove at 3 and 4 are new values, not
    /// aliases of eAddRemoveYes and eAddRemoveNo. Code passing eAdd sends 3 across the boundary.
    /// </summary>
    public enum TAddRemoveParameterOption
        {
        eAddRemoveYes,
        eAddRemoveNo,
        eAddRemoveBlankConditional,
        // Names the callers use for these members.
        eAdd = 3,
        eRemove = 4,
        };

    /// <summary>
    /// Members 0 to 4 are implicit, and the explicit names continue from 5 to 11 without gaps. A
    /// new implicit style inserted before csNaming_Both_AlphaNumeric would also take 5, and since
    /// C# allows duplicate enum values, the compiler would not report it.
    /// </summary>
    public enum TChannelRoomNamingStyle
        {
        eChannelRoomNamingStyle_FlatNumericWithNames,
        eChannelRoomNamingStyle_FlatAlphaWithNames,
        eChannelRoomNamingStyle_NumericNamePath,
        eChannelRoomNamingStyle_AlphaNamePath,
        eChannelRoomNamingStyle_MixedNamePath,
        // Names the callers use for these members.
        csNaming_Both_AlphaNumeric = 5,
        csNaming_PowerPort_AlphaNumeric = 6,
        csNaming_PowerPort_AlphaNumeric_Alternating = 7,
        csNaming_Separate_Numeric = 8,
        eGenerateHierarchically = 9,
        sCHANNEL_ROOM_NAMING_STYLE_COMPONENT_DESIGNATOR = 10,
        sCHANNEL_ROOM_NAMING_STYLE_FULL_PATH = 11,
        };

    /// <summary>
    /// NoCompilationStage is 2, directly after the two real stages (Compiling at 0, Flattening at
    /// 1), rather than a zero or negative sentinel.
    /// </summary>
    public enum TCompilationStage
        {
        eCompilationStage_Compiling,
        eCompilationStage_Flattening,
        // Names the callers use for these members.
        NoCompilationStage = 2,
        };

    /// <summary>
    /// eCompile_None through eCompile_Smart take 0 to 3. COMPILE_MODE_SINGLE_DOCUMENT is a separate
    /// value, 4, not an alias of eCompile_Document, which is 1, so the two compare unequal.
    /// </summary>
    public enum TCompileMode
        {
        eCompile_None,
        eCompile_Document,
        eCompile_All,
        eCompile_Smart,
        // Names the callers use for these members.
        COMPILE_MODE_SINGLE_DOCUMENT = 4,
        };

    /// <summary>
    /// Standard is 0, counting up to Jumper at 6. TCK_Graphical and dkComponentGraphical both equal
    /// 2, dkComponentMechanical equals 1 and dkComponentNet equals 3, so each is interchangeable
    /// with the member it names.
    /// </summary>
    public enum TComponentKind
        {
        eComponentKind_Standard,
        eComponentKind_Mechanical,
        eComponentKind_Graphical,   // graphically locked
        eComponentKind_NetTie_BOM,
        eComponentKind_NetTie_NoBOM,
        eComponentKind_Standard_NoBOM,
        eComponentKind_Jumper,
        // Names the callers use for these members.
        TCK_Graphical = eComponentKind_Graphical,
        dkComponentGraphical = eComponentKind_Graphical,
        dkComponentMechanical = eComponentKind_Mechanical,
        dkComponentNet = eComponentKind_NetTie_BOM,
        /// <summary>
        /// eComponentKind_HarnessConnector through eModeComponent take 7 to 11, continuing after
        /// eComponentKind_Jumper at 6 without overlapping the aliases above.
        /// </summary>
        eComponentKind_HarnessConnector = 7,
        eComponentKind_JumperG = 8,
        eComponentKind_Normal = 9,
        eComponentKind_SignalHarness = 10,
        eModeComponent = 11,
        };

    /// <summary>
    /// The codes fall in blocks: pins take 0 to 7, ports 8 to 11, sheet entries 12 to 15, and
    /// eCC_UnConnected is 16. IWorkspaceUtils.GetConnectionCodeByShortString returns values of this
    /// type.
    /// </summary>
    public enum TConnectionCode
        {
        eCC_PinInput,
        eCC_PinIO,
        eCC_PinOutput,
        eCC_PinOpenCollector,
        eCC_PinPassive,
        eCC_PinHiZ,
        eCC_PinOpenEmitter,
        eCC_PinPower,

        eCC_PortInput,
        eCC_PortOutput,
        eCC_PortBidirectional,
        eCC_PortUnspecified,

        eCC_SheetEntryInput,
        eCC_SheetEntryOutput,
        eCC_SheetEntryBidirectional,
        eCC_SheetEntryUnspecified,

        eCC_UnConnected,
        // Names the callers use for these members.
        CONNECTION_ALLOWED = 17,
        ctBusConnect = 18,
        ctNonBusConnectB = 19,
        ctNonBusConnectC = 20,
        ctNonBusConnectE = 21,
        ctNonBusConnectI = 22,
        ctNonBusConnectO = 23,
        ctNonBusConnectP = 24,
        ctNonBusConnectR = 25,
        ctNonBusConnectZ = 26,
        ctNonBusTristateB = 27,
        ctNonBusTristateI = 28,
        ctNonBusTristateO = 29,
        ctNonBusTristateU = 30,
        ctUnidirectionalBidir = 31,
        ctUnidirectionalInput = 32,
        ctUnidirectionalOutput = 33,
        ctUnidirectionalUnknown = 34,
        eConnMatWhiteSpace = 35,
        /// <summary>
        /// eInvalidCode is the highest value but not the default: a zeroed TConnectionCode reads as
        /// eCC_PinInput.
        /// </summary>
        eInvalidCode = 36,
        };

    /// <summary>
    /// Delegate for a factory that builds an IChangeManager from two projects and update options.
    /// Its MarshalAs attributes apply when the delegate is turned into, or created from, a native
    /// function pointer, and the flag crosses as a one-byte boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IChangeManager TCreateChangeManagerFunction(
        [In][MarshalAs(UnmanagedType.Interface)] IProject Project1, 
        [In][MarshalAs(UnmanagedType.Interface)] IProject AProject2, 
        [In][MarshalAs(UnmanagedType.Interface)] IUpdateParameterOptions UpdateParamOptions, 
        [In][MarshalAs(UnmanagedType.I1)]Boolean ADisplayCompilationErrors);


    /// <summary>
    /// Delegate for a factory that returns an IOutputRunner. The file names, configuration,
    /// parameters and prefix cross as BSTR strings, and the medium crosses as an interface pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IOutputRunner TCreateOutpuRunnerFunction(

        [MarshalAs(UnmanagedType.BStr)] String AOutJobFileName,
        [MarshalAs(UnmanagedType.Interface)] IOutputMedium AOutputMedium,
        [MarshalAs(UnmanagedType.I1)]Boolean AIsCollated,           // AIsCollated=False means "draft"
        [MarshalAs(UnmanagedType.BStr)] String AConfigurationName,
        [MarshalAs(UnmanagedType.BStr)] String AParameters,
        [MarshalAs(UnmanagedType.BStr)] String AFileNamePrefix);


    /// <summary>
    /// Values 0 to 2 in order; this is the type returned by
    /// IWorkspacePreferences.GetCrossSelectZoomOption.
    /// </summary>
    public enum TCrossSelectZoomOption
        {
        eZoom_None,
        eZoom_Last,
        eZoom_All
        }

    public enum TDatabaseType
        {
        eDatabaseType_SQLServer,
        eDatabaseType_Access,
        eDatabaseType_MySQL,
        eDatabaseType_Oracle,
        eDatabaseType_Other
        };

    /// <summary>
    /// Off is 0, so a zeroed or default value means no difference checking; On_CaseSensitive is 2.
    /// </summary>
    public enum TDifferenceCheckLevel
        {
        eDifferenceCheck_Off,
        eDifferenceCheck_On,
        eDifferenceCheck_On_CaseSensitive
        }

    /// <summary>
    /// Six groups numbered 0 to 5, with eDifferenceGroup_Component as 0 and therefore the default.
    /// </summary>
    public enum TDifferenceGroup
        {
        eDifferenceGroup_Component,
        eDifferenceGroup_Net,
        eDifferenceGroup_Parameter,
        eDifferenceGroup_Physical,
        eDifferenceGroup_ClassCluster,
        eDifferenceGroup_SystemLevel
        }

    /// <summary>
    /// All 68 members are implicit, running from eDifference_Undefined at 0 to
    /// eDifference_ChangedPinPropagationDelay at 67, so each member's value is its position. For
    /// example, eDifference_NetName is 17 and eDifference_Rule is 24. Inserting a member mid-list
    /// renumbers everything after it.
    /// </summary>
    public enum TDifferenceKind
        {
    // Component
        eDifference_Undefined,
        eDifference_ExtraComponent,
        eDifference_ExtraNet,
        eDifference_ExtraNode,

        eDifference_ExtraComponentClass,
        eDifference_ExtraNetClass,
        eDifference_ExtraChannelClass,

        eDifference_ExtraComponentClassMember,
        eDifference_ExtraNetClassMember,
        eDifference_ExtraChannelClassMember,

        eDifference_ExtraRule,
        eDifference_ExtraRoomDefinition,
        eDifference_ExtraParameter,

        eDifference_ComponentDesignator,
        eDifference_ComponentFootprint,
        eDifference_ComponentComment,
        eDifference_ComponentKind,

        eDifference_NetName,

        eDifference_ComponentClassName,
        eDifference_NetClassName,
        eDifference_ChannelClassName,
        eDifference_RoomDefinition,

        eDifference_ParameterValue,
        eDifference_ParameterType,

        eDifference_Rule,
    // Physical change, but in the composition
        eDifference_ComponentDesignItemID,

        // Physical
        eDifference_ExtraSchematicObject,
        eDifference_ExtraPcbObject,

        eDifference_ChangedSchematicObject,
        eDifference_ChangedPcbObject,
        eDifference_ChangedPin,

        eDifference_ExtraDifferentialPair,
        eDifference_DifferentialPairPositiveNet,
        eDifference_DifferentialPairNegativeNet,
        eDifference_ComponentDescription,
        eDifference_ComponentLibrary,

        eDifference_ExtraClassCluster,
        eDifference_ExtraClassClusterMember,
        eDifference_ClassClusterClassName,

        eDifference_ConfigurableParameters,

        eDifference_ComponentVaultGUID,
        eDifference_ComponentItemGUID,
        eDifference_ComponentRevisionGUID,

        eDifference_NetColor,

        eDifference_ChangedPinPackageLength,

        eDifference_ExtraSystemDesignPin,
        eDifference_ComponentParameters,

        eDifference_ExtraSystemDesignModule,
        eDifference_ExtraSystemDesignFunctionalBlock,
        eDifference_ExtraSystemDesignModuleConnector,
        eDifference_ExtraSystemDesignConnection,

        eDifference_ChangedSystemDesignModuleProperties,
        eDifference_ChangedSystemDesignModuleFileName,
        eDifference_ChangedSystemDesignFunctionalBlock,
        eDifference_ChangedSystemDesignModuleConnector,
        eDifference_ChangedSystemDesignConnection,

        eDifference_ExtraSystemDesignPinInNet,
        eDifference_ChangedSystemDesignPinNetName,
        eDifference_SystemDesignPinSwap,
        eDifference_ChangedSystemDesignPhysicalConnection,
        eDifference_ExtraSystemDesignPhysicalConnection,

        eDifference_ChangedSystemDesignPin,

        eDifference_ExtraDifferentialPairClass,
        eDifference_DifferentialPairClassName,
        eDifference_ExtraDifferentialPairClassMember,

        eDifference_ComponentLocation,

        eDifference_ManagedComponentLibraryLink,

        /// <summary>
        /// This is the last member, at 67. New kinds added after it take 68 onward and leave every
        /// existing value unchanged.
        /// </summary>
        eDifference_ChangedPinPropagationDelay
        };

    /// <summary>
    /// eScopeAll is an alias equal to eDocAnnotationScope_All, which is 0 and also the default
    /// value.
    /// </summary>
    public enum TDocAnnotationScope
        {
        eDocAnnotationScope_All,
        eDocAnnotationScope_IgnoreSelected,
        eDocAnnotationScope_OnlySelected,
        // Names the callers use for these members.
        eScopeAll = eDocAnnotationScope_All,
        }

    /// <summary>
    /// Implicit values run from 0 to 2. DocAutoNetClassScope_Project and
    /// DocAutoNetClassScope_SheetOnly are new values, 3 and 4, not aliases of the All or LocalOnly
    /// members.
    /// </summary>
    public enum TDocAutoNetClassScope
        {
        eDocAutoNetClassScope_None,
        eDocAutoNetClassScope_LocalOnly,
        eDocAutoNetClassScope_All,
        // Names the callers use for these members.
        DocAutoNetClassScope_Project = 3,
        DocAutoNetClassScope_SheetOnly = 4,
        }


    /// <summary>
    /// eDOM_OpenAll is 0 and so is also the default; the three modes are 0 to 2.
    /// </summary>
    public enum TDocumentOpenMode
        {
        eDOM_OpenAll,
        eDOM_FocusOpen,
        eDOM_DoNotFocusOpen
        }

    /// <summary>
    /// The three implicit modes take 0, 1 and 2, and Perform, Validation and Check are aliases of
    /// them. DM_ALLOW, DM_COMMIT and DM_TEST are separate values: 3, 4 and 5.
    /// </summary>
    public enum TECO_Mode
        {
        eECO_PerformAction,
        eECO_ValidateAction,
        eECO_CheckSupportForAction,
        // Names the callers use for these members.
        Check = eECO_CheckSupportForAction,
        DM_ALLOW = 3,
        DM_COMMIT = 4,
        DM_TEST = 5,
        Perform = eECO_PerformAction,
        Validation = eECO_ValidateAction,
        }

    /// <summary>
    /// Twelve groups numbered 0 to 11, from eErrorGroupDocument to eErrorGroupSdMatedParts.
    /// </summary>
    public enum TErrorGroup
        {
        eErrorGroupDocument,
        eErrorGroupComponent,
        eErrorGroupParameters,
        eErrorGroupBus,
        eErrorGroupNet,
        eErrorGroupMisc,
        eErrorGroupConstraint,
        eErrorGroupHarnesses,
        eErrorGroupHighLevelCodeSymbols,
        eErrorGroupFSM,
        eErrorGroupSdConnections,
        eErrorGroupSdMatedParts
        }

    /// <summary>
    /// The implicit members run from eError_OffGridObject at 0 to eError_FloatingDirectiveObject at
    /// 124, and the explicit names continue one by one from 125 to eHasNoError at 262. A member
    /// added in the middle of the implicit run renumbers every later implicit member. It also makes
    /// the last of them collide with the explicit run, which C# allows silently as duplicate enum
    /// values.
    /// </summary>
    public enum TErrorKind
        {
    // Document
        eError_OffGridObject,
        eError_OffDocumentObject,
        eError_MissingChildDocument,
        eError_MissingChildProject,
        eError_PortNotLinkedToSheetSymbol,
        eError_SheetEntryNotLinkedToPort,
        eError_DuplicateDocumentNumbers,
    // Net
        eError_UnconnectedWire,
        eError_UnconnectedNetItem,
        eError_NetWithNoDrivingSource,
        eError_FloatingInputPinsOnNet,
        eError_DifferentConnectionCodesOnNet,
        eError_MultipleSameConnectionCodeOnNet,
        eError_MultipleNamesForNet,
        eError_AddingItemsFromHiddenNetToNet,
        eError_AddingHiddenNet,
        eError_PowerObjectScopeChange,
        eError_NetParameterInvalidName,
        eError_NetParameterInvalidValue,
    // Signal integrity
        eError_MismatchedBusSectionOrdering,
        eError_MismatchedFirstGenericIndex,
        eError_MismatchedSecondGenericIndex,
        eError_MismatchedIOTypeOnBus,
        eError_BusIndexOutOfRange,
    // Bus
        eError_RangeSyntaxError,
        eError_IllegalBusDefinition,
        eError_IllegalBusRangeValue,
        eError_MismatchedBusWidths,
        eError_MismatchedBusLabelOrdering,
        eError_MixedGenericAndNumericBusLabels,
    // Component
        eError_UnDesignatedPart,
        eError_DuplicateComponentDesignator,
        eError_DuplicateSheetSymbolDesignator,
        eError_DuplicateNets,
        eError_DuplicatePinsInComponent,
        eError_DuplicateSheetEntrysInSheetSymbol,
        eError_DuplicatePortsInDocument,
        eError_DuplicateSubParts,
        eError_MismatchedHiddenPinConnections,
    // Parameters
        eError_MismatchedPinVisibility,
        eError_SameParameterWithDifferentValues,
        eError_SameParameterWithDifferentTypes,
        eError_MissingModel,
        eError_ModelInDifferentLocation,
        eError_MissingModelInFile,
        eError_DuplicateModelsFound,
        eError_MissingModelParameter,
        eError_ErrorInModelParameter,

        eError_DuplicatePinsInPortMap,
        eError_MissingPinInPortMap,
        eError_MissingPinsPortMapSequence,
        eError_DuplicateImplementation,
        eError_UnusedPartInComponent,
        eError_ExtraPinInComponentDisplayMode,
        eError_MissingPinInComponentDisplayMode,

        eError_MismatchedBusAndWire,
        eError_FloatingNetLabel,
        eError_FloatingPowerObject,
        eError_SinglePinNet,
        eError_SignalWithNoLoad,
        eError_SignalWithNoDriver,
        eError_SignalWithMultipleDrivers,
        eError_AutoAssignedPin,

    // Warnings message list box is turned off if error reports are generated because in that case errors are shown in the ERC list box
        eError_NoError,

        eError_MultipleTopLevelDocuments,
        eError_MultipleConfigurationTargets,
        eError_ConflictingConstraints,
        eError_MissingConfigurationTarget,

        eError_DuplicateUniqueIDs,

        eError_DifferentialPairMissingPositiveNet,
        eError_DifferentialPairMissingNegativeNet,
        eError_DifferentialPairSameNetInMultiplePairs,
        eError_DifferentialPairMisConnected,
        eError_DifferentialPairInversedPolarity,
        eError_DifferentialPairUnconnectedNet,

    // Config data
        eError_ConstraintPortWithoutPin,
        eError_ConstraintBoardNotFound,
        eError_ConstraintConnectorCreationFailed,
        eError_ConstraintDuplicateBoardInstance,

        eError_MissingChildEntity,

    // Open buses
        eError_OpenBusLinkForbidden,
        eError_OpenBusLinkMismatchingPorts,
        eError_HarnessDefinitionConflict,
        eError_HarnessNetMissingHarnessType,
        eError_UnknownHarnessDefinitionName,
        eError_BusNetItemOnHarnessNet,
        eError_HarnessItemOnWireNet,
        eError_HarnessItemOnBusNet,
        eError_HarnessConnectorNameSyntax,
        eError_MultipleHarnessTypesOnHarnessNet,
        eError_OpenBusCascadedInterconnects,
        eError_OpenBusArbiterLoop,

    // Melnotro Code Symbol
        eError_CodeSymbolMissingExportedRoutine,
        eError_CodeSymbolNoExportedRoutines,
        eError_CodeSymbolDuplicateCodeEntryNames,
        eError_CodeSymbolReservedNamesUsed,
        eError_CodeSymbolIdentifierCaseMismatch,

    // HDL Identifier
        eError_HDLIdentifierRenamed,

        eError_AmbiguousDeviceSheet,

        eError_SheetNamesClash,

        eError_MissingModelEditor,

    // FSM states
        eError_DuplicateFSMStatesInDocument,
        eError_NoInputToFSMState,
        eError_NoOutputFromFSMState,
        eError_MultipleFSMTransitionsBetweenStates,
        eError_FSMTransitionEmptyCondition,
        eError_NoDefaultFSMState,
        eError_UnreachableFSMStates,

        eError_UnusedFSMPort,

    // ECO
        eError_UnApplicableRevisionState,
        eError_VariantIntegrity,
        eError_OutOfDateRevision,
        eError_ObsoleteRevision,

        eError_SdDifferentNetNames,
        eError_SdEmptyEntry,
        eError_SdNoMatedPart,
        eError_SdNoExternalNet,
        eError_SdUnresolvedConflict,

        eError_CircularDocumentDependency,
        eError_MultiChannelAlternate,
        eError_AlternateItemFail,

        eError_UnsynchronizedSchAndExternalNetNames,

        eError_DeletedComponent,
        eError_GenericComponent,

        eError_FloatingDirectiveObject,
        // Names the callers use for these members.
        BusSliceShortedWithNet = 125,
        DuplicateComponentID = 126,
        ERROR_UNKNOWN_ERROK_KIND = 127,
        MULTIPLE_NET_NAMES = 128,
        MULTIPLE_NET_NAMES_ON_NET = 129,
        NETS_WITH_DIFFERENT_CONNECTION_CODES = 130,
        NoCommonBusSliceWithBusSliceObject = 131,
        NoCommonBusSliceWithWire = 132,
        NonPartCompilesGenericUniqueIDAttachedObject = 133,
        /// <summary>
        /// None is 134, Ok is 135, eErrKind_NoError is 235 and eHasNoError is 262. These are four
        /// distinct numbers, none of them equal to eError_NoError, so a success test against one of
        /// them does not match the others.
        /// </summary>
        None = 134,
        Ok = 135,
        eAllMask = 136,
        eErrKind_AcdObjectDirective = 137,
        eErrKind_AmbiguousDeviceSheetPathResolution = 138,
        eErrKind_AutomaticDesignatorToPhysicalPortDeviceReassignment = 139,
        eErrKind_BROnNetAddToNet = 140,
        eErrKind_BROnNetAddToSheet = 141,
        eErrKind_BadComponentModelParameters = 142,
        eErrKind_BadHiddenPinConnections = 143,
        eErrKind_Bus_ContainsHarness = 144,
        eErrKind_Bus_ElectricalType = 145,
        eErrKind_Bus_GenericFirstIndex = 146,
        eErrKind_Bus_GenericSecondIndex = 147,
        eErrKind_Bus_IllegalDefinition = 148,
        eErrKind_Bus_IndexOutOfRange = 149,
        eErrKind_Bus_LabelOrder = 150,
        eErrKind_Bus_Labeling = 151,
        eErrKind_Bus_RangeValueError = 152,
        eErrKind_Bus_SectionIndexOrder = 153,
        eErrKind_Bus_SyntaxError = 154,
        eErrKind_Bus_Width = 155,
        eErrKind_CannotAddAlternateItem = 156,
        eErrKind_CircularDocumentDependency = 157,
        eErrKind_ComponentDeleted = 158,
        eErrKind_ConflictingConstraints = 159,
        eErrKind_ConnectorInstanceCreationFailure = 160,
        eErrKind_ConstraintBoardInstanceNotFound = 161,
        eErrKind_ConstraintConfigurationHasDuplicateBoardInstance = 162,
        eErrKind_ConstraintHarnessConnectorWithoutConnector = 163,
        eErrKind_DiffPairDuplicateNet = 164,
        eErrKind_DiffPairMissingNegativeNet = 165,
        eErrKind_DiffPairMissingPositiveNet = 166,
        eErrKind_DiffPairNetNotConnectToDiffPairPin = 167,
        eErrKind_DiffPairNotProperlyConnectedToDevice = 168,
        eErrKind_DiffPairPolarityInversion = 169,
        eErrKind_DifferentNetNames = 170,
        eErrKind_DuplicateCodeEntryNames = 171,
        eErrKind_DuplicateComponentImplementationPinsUsage = 172,
        eErrKind_DuplicateComponentImplementations = 173,
        eErrKind_DuplicateComponentModelName = 174,
        eErrKind_DuplicateNetNames = 175,
        eErrKind_DuplicatePartDesignator = 176,
        eErrKind_DuplicatePins = 177,
        eErrKind_DuplicatePortNames = 178,
        eErrKind_DuplicateSheetEntries = 179,
        eErrKind_DuplicateSheetSymbolName = 180,
        eErrKind_DuplicateSubParts = 181,
        eErrKind_EntryIsEmpty = 182,
        eErrKind_ErrNetClosenessPossibleConflict = 183,
        eErrKind_ErrNetInputFloat = 184,
        eErrKind_ErrNetMultipleNames = 185,
        eErrKind_ErrNetMultipleObjs = 186,
        eErrKind_ErrNetNoDriver = 187,
        eErrKind_ErrUnConnectedObjsInNet = 188,
        eErrKind_ErrUnConnectedWires = 189,
        eErrKind_ExternalNetNameAndSchematicNetNameAreNotMatched = 190,
        eErrKind_ExtraPinInDisplayMode = 191,
        eErrKind_FloatingNetLabel = 192,
        eErrKind_FloatingPowerObject = 193,
        eErrKind_FsmEngine_DuplicateStates = 194,
        eErrKind_FsmEngine_MultipleTransitionBetweenStates = 195,
        eErrKind_FsmEngine_NoDefaultStateSpecified = 196,
        eErrKind_FsmEngine_NoInputTransitionToState = 197,
        eErrKind_FsmEngine_NoOutputTransitionFromState = 198,
        eErrKind_FsmEngine_TransitionWithNoCondition = 199,
        eErrKind_FsmEngine_UnreachableStates = 200,
        eErrKind_FsmEngine_UnusedPorts = 201,
        eErrKind_GenericComponent = 202,
        eErrKind_Harness_ConflictingDefinition = 203,
        eErrKind_Harness_ConnectorLabelSyntax = 204,
        eErrKind_Harness_ContainsBus = 205,
        eErrKind_Harness_ContainsHarness = 206,
        eErrKind_Harness_MissingHarnessType = 207,
        eErrKind_Harness_MultipleHarnessType = 208,
        eErrKind_Harness_UnknownHarnessType = 209,
        eErrKind_HdlIdentifierIllegalCharRenamed = 210,
        eErrKind_IdentifierCaseMismatch = 211,
        eErrKind_InapplicableComponentRevisionState = 212,
        eErrKind_IncoherentProjectVariantLinkError = 213,
        eErrKind_MisconnectedBusWireObject = 214,
        eErrKind_MisconnectedComponentImplementationPins = 215,
        eErrKind_MismatchedPinVisibility = 216,
        eErrKind_MissingComponentImplementationPins = 217,
        eErrKind_MissingComponentModel = 218,
        eErrKind_MissingComponentModelParameters = 219,
        eErrKind_MissingComponentModels = 220,
        eErrKind_MissingExportedFunction = 221,
        eErrKind_MissingExportedFunctions = 222,
        eErrKind_MissingModelEditor = 223,
        eErrKind_MissingPinInDisplayMode = 224,
        eErrKind_MissingTarget = 225,
        eErrKind_ModelsFoundInDifferentModelLocations = 226,
        eErrKind_MultiValueParameterKinds = 227,
        eErrKind_MultiValueParameters = 228,
        eErrKind_MultipleGlobalPowerObjectScope = 229,
        eErrKind_MultipleOutputs = 230,
        eErrKind_MultipleTargets = 231,
        eErrKind_MultipleTopDocuments = 232,
        eErrKind_Net_Param_IdMustNotBeNaN = 233,
        eErrKind_Net_Param_ValueMustNotBeNaN = 234,
        eErrKind_NoError = 235,
        eErrKind_NoInput = 236,
        eErrKind_NoMatedPart = 237,
        eErrKind_NoNet = 238,
        eErrKind_NoOutput = 239,
        eErrKind_ObsoleteComponentRevision = 240,
        eErrKind_Obus_ArbiterLoop = 241,
        eErrKind_Obus_CascadedInterconnect = 242,
        eErrKind_Obus_ForbiddenLink = 243,
        eErrKind_Obus_IncorrectDataAddrWidth = 244,
        eErrKind_OffGrid = 245,
        eErrKind_OnePinNet = 246,
        eErrKind_OutOfDateComponentRevision = 247,
        eErrKind_OutsideSheet = 248,
        eErrKind_PortLinkedToMissingParent = 249,
        eErrKind_ReservedCodeEntryName = 250,
        eErrKind_SheetEntry_LinkedTo_MissingSheet = 251,
        eErrKind_SheetFileMultipleUsage = 252,
        eErrKind_SheetNamesClash = 253,
        eErrKind_SheetSymbolMissingChildHdlEntityPort = 254,
        eErrKind_SheetSymbolMissingChildProject = 255,
        eErrKind_SheetSymbolMissingChildSheet = 256,
        eErrKind_UnDesignatedPart = 257,
        eErrKind_UniqueIdError = 258,
        eErrKind_UnresolvedConflict = 259,
        eErrKind_UnsupportedId_MultiChannel_Alternate_Item = 260,
        eErrKind_UnusedSubpartInComponent = 261,
        eHasNoError = 262,
        /// <summary>
        /// eNoError is an alias that resolves to eError_NoError, which is 63, not to any of the
        /// explicit no-error names above.
        /// </summary>
        eNoError = eError_NoError,
        }
    }
