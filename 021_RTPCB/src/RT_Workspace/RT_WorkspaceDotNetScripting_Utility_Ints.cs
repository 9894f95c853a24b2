using rt_basic;
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
    //**********************************************
    //      RT Workspace Enums
    //**********************************************

    {
    /// <summary>
    /// Members take values from 0 in order; callers across COM rely on these numbers, so add new
    /// members only at the end.
    /// </summary>
    public enum TAddRemoveParameterOption
        {
        eAddRemoveYes,
        eAddRemoveNo,
        eAddRemoveBlankConditional
        };

    public enum TChannelRoomNamingStyle
        {
        eChannelRoomNamingStyle_FlatNumericWithNames,
        eChannelRoomNamingStyle_FlatAlphaWithNames,
        eChannelRoomNamingStyle_NumericNamePath,
        eChannelRoomNamingStyle_AlphaNamePath,
        eChannelRoomNamingStyle_MixedNamePath
        };

    public enum TCompilationStage
        {
        eCompilationStage_Compiling,
        eCompilationStage_Flattening
        };

    /// <summary>
    /// eCompile_None is 0, so a default-initialised value means no compile.
    /// </summary>
    public enum TCompileMode
        {
        eCompile_None,
        eCompile_Document,
        eCompile_All,
        eCompile_Smart
        };

    public enum TComponentKind
        {
        eComponentKind_Standard,
        eComponentKind_Mechanical,
        /// <summary>
        /// Graphical means the component is graphically locked, as the note on this member says.
        /// </summary>
        eComponentKind_Graphical,   // graphically locked
        eComponentKind_NetTie_BOM,
        eComponentKind_NetTie_NoBOM,
        eComponentKind_Standard_NoBOM,
        eComponentKind_Jumper
        };

    /// <summary>
    /// Pins come first, then ports, then sheet entries, with eCC_UnConnected last; the groups rest
    /// on position, so inserting a member renumbers everything after it.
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

        eCC_UnConnected
        };

    /// <summary>
    /// Any factory matching this delegate builds a change manager that compares two projects; the
    /// flag chooses whether compilation errors are shown while it runs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IChangeManager TCreateChangeManagerFunction(
        [In][MarshalAs(UnmanagedType.Interface)] IProject Project1, 
        [In][MarshalAs(UnmanagedType.Interface)] IProject AProject2, 
        [In][MarshalAs(UnmanagedType.Interface)] IUpdateParameterOptions UpdateParamOptions, 
        [In][MarshalAs(UnmanagedType.I1)]Boolean ADisplayCompilationErrors);


    /// <summary>
    /// Passing false for AIsCollated gives draft output, per the note on that parameter.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate IOutputRunner TCreateOutpuRunnerFunction(

        [MarshalAs(UnmanagedType.BStr)] String AOutJobFileName,
        [MarshalAs(UnmanagedType.Interface)] IOutputMedium AOutputMedium,
        [MarshalAs(UnmanagedType.I1)]Boolean AIsCollated,           // AIsCollated=False means "draft"
        [MarshalAs(UnmanagedType.BStr)] String AConfigurationName,
        [MarshalAs(UnmanagedType.BStr)] String AParameters,
        [MarshalAs(UnmanagedType.BStr)] String AFileNamePrefix);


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

    public enum TDifferenceCheckLevel
        {
        eDifferenceCheck_Off,
        eDifferenceCheck_On,
        eDifferenceCheck_On_CaseSensitive
        }

    /// <summary>
    /// Grouping is a separate enum; this file does not link each TDifferenceKind to a
    /// TDifferenceGroup.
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
    /// Values follow the order written (eDifference_Undefined is 0, eDifference_ExtraComponent is
    /// 1), so stored or marshalled numbers break if members are inserted or reordered.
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

        /// <summary>
        /// eDifference_Rule ends the component section; the next member is a physical change inside
        /// the composition, per the comments between them.
        /// </summary>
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
        /// Newest kind, appended last so earlier values keep their numbers.
        /// </summary>
        eDifference_ChangedPinPropagationDelay
        };

    public enum TDocAnnotationScope
        {
        eDocAnnotationScope_All,
        eDocAnnotationScope_IgnoreSelected,
        eDocAnnotationScope_OnlySelected
        }

    public enum TDocAutoNetClassScope
        {
        eDocAutoNetClassScope_None,
        eDocAutoNetClassScope_LocalOnly,
        eDocAutoNetClassScope_All
        }


    public enum TDocumentOpenMode
        {
        eDOM_OpenAll,
        eDOM_FocusOpen,
        eDOM_DoNotFocusOpen
        }

    /// <summary>
    /// The same ECO call can perform an action, only validate it, or only ask whether it is
    /// supported; the mode decides.
    /// </summary>
    public enum TECO_Mode
        {
        eECO_PerformAction,
        eECO_ValidateAction,
        eECO_CheckSupportForAction
        }

    /// <summary>
    /// Groups are a separate enum from TErrorKind; nothing here maps a kind to its group.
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
    /// Numbering runs from eError_OffGridObject as 0; GetErrorKindFromString returns these values,
    /// so keep new kinds at the end.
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

        /// <summary>
        /// Last member; new error kinds go after this one to keep existing values fixed.
        /// </summary>
        eError_FloatingDirectiveObject
        }
    }
