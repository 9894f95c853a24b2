using System;
using System.Linq;

namespace DXP
{
    public enum TAlignment
    {
        taLeftJustify,
        taRightJustify,
        taCenter         
    }


    public enum TBrowseItemsOption
    {
        eBrowseItemsOption_RevisionMandatory,
        eBrowseItemsOption_ShowItemsOnly,
        eBrowseItemsOption_ExcludePlannedRevisions,
        eBrowseItemsOption_PlannedRevisionsOnly,
        eBrowseItemsOption_AllowEditing,
        eBrowseItemsOption_AllowVaultChange,
        eBrowseItemsOption_SimpleMode,
        // Name the callers use for this member.
        IDM_BUI_HideVerbs
    }



    public enum TConfigItemType
    {		
		citPreference,
		citTemplate,
		citOutJob,
		citBOMTemplate,
		citLayerStack,
		citProjectTemplate
    }

    public enum TConfirmationOption
    {
        coNever,
        coAskFirst,
        coAskIfModified,
        coAlways
    }

    public enum TCreateKind
    {
        ckManual,
        ckAuto,
        ckAutoProject,
    }



    public enum TDocumentsBarGrouping
    {
        dbgNone,
        dbgByDocKind,
        dbgByProject
    }


    public enum TEDMS_GetOption
    {
        eGetOption_GetAllItemRevisions,
        eGetOption_GetEffectiveItemRevision,
        eGetOption_GetStateChanges,
        eGetOption_ExcludeParameters,
        eGetOption_IncludeHiddenRevisions,
        // Names the explorer's revision aspects use: the item with all its revisions, or with its latest one.
        defined_GetOptionRevisions,
        eGetOption_LatestRevision,
        F_lb_LatestRevision,
        // The item's attachments and children along with it (part requests).
        GetOption_IncludeAttachments,
        GetOption_IncludeChildren,
        // The item alone, and with the permissions of its share groups (life cycle aspect).
        eDGO_Nothing,
        eDGO_RetrieveShareGroupPermissions
    }


    public enum TEDMS_VaultFlag
    {
        edmsWait,
        edmsForceRefresh,
        edmsRefreshAfterAddUpdate,
        edmsShowDialog,
        EDMVF_RESERVED1,
        // Names the callers use for these members.
        IDM_VLT_FORCE_REQUEST,
        CONSTRUCTOR_CAN_THROW_EXCEPTIONS,
        VaultFlag_WaitForever = edmsWait,
        // The life cycle aspect's requests: ask the user (prompts, notes), take the files and references along,
        // and no callback while the host pumps the handle.
        EDMS_VAULT_FLAG_PROMPT = 7,
        EDMS_VAULT_FLAG_INCLUDE_FILES,
        EDMS_VAULT_FLAG_INCLUDE_REFERENCES,
        eDVF_DisableCallbackWhenHandlePumped
    }

    public enum TEDMS_VaultMode
    {
        eVaultMode_Personal,
        eVaultMode_Enterprise,
        eVaultMode_Satellite,
        eVaultMode_Web
    }


    public enum TEDM_ACLUserScopeMode
    {
        eUserScopeMode_User,
        eUserScopeMode_Organization,
        eUserScopeMode_All,
        eUserScopeMode_Group,
        eUserScopeMode_Owner,
        eUserScopeMode_Collaborator,
        // Name the callers use for this member.
        EDM_ACLUSM_ORGANIZATION = eUserScopeMode_Organization
    }

    public enum TEDM_ObjectClass
    {
        eObjectClass_Item,
        eObjectClass_ItemRevision,
        eObjectClass_Folder,
        eObjectClass_Facet,
        eObjectClass_DataFolder,
        eObjectClass_Operation,
        eObjectClass_LifeCycle,
        eObjectClass_LifeCycleStateTransition
    }

    public enum TEDM_SearchConditionFieldType
    {
        eIntegerType,			// such as, 20 or -15.
        eDoubleType,			// such as, 25.3 or -42.5.
        eDateTimeType,		// such as, 3:00 18-Oct-99.
        eTextType,			// such as, Hello World.
        eUnknownType			// If type is unknown.
    }

    public enum TEDM_SearchConditionOccur
    {
        eMust,			// must = return only records that contain this condition.
        eShould,		// should = include this condition before must condition(s)
        eMustNot		// don't return any records that contain this condition.
    }


    public enum TErrorLevel
    {
        eErrorLevelNoReport,		// No message be reported
        eErrorLevelWarning,		// A warning message, but not an error.
        eErrorLevelError,		// Error level message.
        eErrorLevelFatal		// A fatal error message.
    }


    public struct TFileOwnershipDetails
    {
        public string ComputerName;
        public string UserName;
        public string ProcessID;
    }

    public enum TFolderModalActionType
    {
        eBrowseEditFolder, // only browce or make new folder
        eMoveFolder,       
        eMoveItem          
    }

    public enum TFolderRefreshState
    {
        frsBegin,
        frsEnd
    }

    public enum TFontStyle
    {
        fsBold,
        fsItalic,
        fsUnderline,
        fsStrikeOut,
    }

    public enum TFontQueryMode
    {
        eGetFont, // when Editing using Edit property's font selector only
        eSetFont // when setting fonts programatically through scripting
    }

    public enum TFreeBinaryItemType
    {
        fbitUnknown,
        fbitFile,
        fbitLink,
        fbitDirectory,
        fbitShortcut
    }

    public enum TGroupDataType
    {
        gdtUnknow,
        gdtUsers, 
        gdtRoles 
    }

    public enum TLoginOption
    {
        eLoginOption_NoDialogs, // When logging in programmatically, do not show any login UI that may be needed.
        eLoginOption_UseCachedUserNameAndPassword, // Try the last user name and password encountered if any are present.
        eLoginOption_ErrorsInTitleBar, // -1 next to main title if there are warnings / errors in the Dialog Scripting log
        eLoginOption_HideSigninDialog, // hide signin panel
        eLoginOption_ShowSignInDialog, // show signin panel
        eLoginOption_PrivateServer // if vault is private server ('\\' in the begining)
    }

    public enum TMatchFileNameKind
    {
        eMatchByPath,
        eMatchByFileName
    }

    public enum TModalActionResult
    {
        mar_None,
        mar_Ok,
        mar_Cancel
    }    

    public enum TOptionsRecImportMode
    {
        imApplyAndLock,
        imApplyFirstTime,
        imDoNotApply
    }

    public enum TPenStyle
    {
        psSolid,
        psDash,
        psDot,
        psDashDot,
        psDashDotDot,
        psClear,
        psInsideFrame,
        psUserStyle,
        psAlternate
    }

    public enum TPluginAutoRunAction
    {
        paraInstall,
        paraUninstall,
        paraUpdate,
        paraAfterInstall,
        paraBeforeUninstall,
        paraBeforeUpdate,
        paraAfterUpdate
    }


    public enum TPluginsStatus
    {
        psActive,
        psInactive,
        psNeedsUpgrade,
        psNeedsRemoval,
        psInvalid
    }


    public enum TReleasedItemFormType
    {
        eReleasedItemForm_CreateNew,
        eReleasedItemForm_Edit,
        eReleasedItemForm_CreateNewSimple,
        eReleasedItemForm_EditSimple
    }

    public enum TRepositoryType
    {
        rtInternal,
        rtExternal
    }

    public enum TRevisionLevel
    {
        // In an Item revision list, 
        // the revision for the base Item doesn't show.
        eRevisionLevel_Base,			
        // L1 revisions are
        // normal, release ready revisions.
        eRevisionLevel_L1,
        // L2 revisions are
        // mock ups, to be upgraded to L1 later.
        eRevisionLevel_L2
    }
    
    public enum TShiftState
    {
        ssShift,
        ssAlt,
        ssCtrl,
        ssLeft,
        ssRight,
        ssMiddle,
        ssDouble,
        ssTouch,
        ssPen
    }

    public enum TTaskConditionType
    {
        tctAnd,
        tctOr
    }

    public enum TTaskSortDirection
    {
        tsdAsk,
        tsdDesc
    }

    public enum TTaskStateType
    {
        stUnknow,
        stAwaiting,
        stApproved,
        stRejected,
        stCancelled,
        stCompleted,
        stInProgress,
        // The kind of a custom (part request) state: still open, or closed.
        TASK_STATE_FINISHED = stCompleted,
        TASK_STATE_ACTIVE = stInProgress
    }

    public enum TTaskType
    {
        ttUnknow,
        ttLyfeCycleChangeRequest,
        ttPartRequest,
        TASK_TYPE_PART_REQUEST = ttPartRequest
    }

    public enum TTaskUserActionType
    {		
        uatUnknow,
        uatDirectChangeTransition,
        uatCreateTask,
        uatApproveRejectTask,
        uatCancelTask,
        uatDeleteTask,
        uatNoActions,
        uatRemind,
        // Names the explorer plug-ins use (same as in Rt_EDMS.TTaskUserActionType).
        uattStart,
        uattApprove,
        uattDeny,
        TASK_USER_ACTION_TYPE_CHANGE_LIFECYCLE_STATE = uatDirectChangeTransition,
        TASK_USER_ACTION_TYPE_CREATE_TASK = uatCreateTask,
        TASK_USER_ACTION_TYPE_PROCESS_TASK = uatApproveRejectTask,
        TASK_USER_ACTION_TYPE_CANCEL_TASK = uatCancelTask
    }

    public enum TULB_LifeCycleManagement
    {		
        eLifeCycleManagement_Simple,
        eLifeCycleManagement_Structured,
        // Names the explorer's files use for these members.
        ULB_LIFE_CYCLE_MODE_SIMPLE = eLifeCycleManagement_Simple,
        ULB_LIFE_CYCLE_MODE_STRUCTURED = eLifeCycleManagement_Structured
    }


    public enum TULB_ReleasedFileType
    {	
        eReleasedFileType_Design,
        eReleasedFileType_Released,
        eReleasedFileType_BOM,
        eReleasedFileType_Images
    }

    public enum TUpdateCheckFrequency
    {
        Never,
        EveryDay,
        Every3days,
        EveryWeek,
        Every2Weeks,
        EveryMonth,		
        OnStartUp
    }


    public enum TVaultActionNotification
    {
        // Item related notifications
        eVaultAction_ItemDeleted, // called below the Item level, such as <document> tag in .xml file
        eVaultAction_ItemCreated,
        eVaultAction_ItemUpdated,
        // Revision related notifications
        eVaultAction_RevisionDeleted,
        eVaultAction_RevisionCreated,
        eVaultAction_RevisionUpdated,
        eVaultAction_RevisionStateTransition,
        eVaultAction_RevisionStateTransitionPerApprove, 
        eVaultAction_BeforeItemDelete,
        eVaultAction_AfterItemDelete,
        eVaultAction_ItemsDeleted,
        eVaultAction_ItemMoved	
    }


    public enum TVCSStatus
    {
        /// <summary>
        /// File is under source control.
        /// </summary>
        vcsControlled,
        /// <summary>
        /// File is locked by someone else.
        /// </summary>
        vcsLocked,
        /// <summary>
        /// File is locked by the current logged-in user (me).
        /// </summary>
        vcsByMe,
        /// <summary>
        /// Project is in single user mode, and file is out of source control as
        /// a result of some user (not necessarily me) having it open in Design Explorer.
        /// </summary>
        vcsNoMultiple,
        /// <summary>
        /// File in hand (i.e. open in Design Explorer) is different than one in vault.
        /// </summary>
        vcsOutOfDate,
        /// <summary>
        /// File in hand has been modified, i.e. it's dirty.
        /// </summary>
        vcsModified,
        /// <summary>
        /// File exists in source control but is missing (deleted) locally.
        /// </summary>
        vcsMissing,
        /// <summary>
        /// File is a valid one, but has been added ('put') to source control from another location.
        /// </summary>
        vcsAdded,
        /// <summary>
        /// Project is in MSSCC mode, and file has been deleted by a user other than the current user.
        /// </summary>
        vcsDeleted,
        /// <summary>
        /// Status is unclear; the rare case where it cannot be reliably determined whether
        /// a file is checked in or not, nor whether it out of date or not.
        /// Look at Messages panel for relevant error to get to the bottom of the problem.
        /// </summary>
        vcsInconsistent,
        /// <summary>
        /// This status is typically not seen since the result is so fast, but in the case of a large Project
        /// with hundreds (or more) of files, or a file that is located in network drive across a slow connection,
        /// it might be reported. The idea here is to be dynamic but not freeze the IDE during a status determining process.
        /// </summary>
        vcsRefreshing
    }


    public enum TVaultExplorerPanels
    {
        vep_ModalButtons, // Open/Move/Copy/Link... buttons panel
        vep_VaultSelection, // vault list, search
        vep_VaultTree, // vault folders tree
        vep_Items, // items browser window
        vep_Footer, // files name panel
        vep_Details,
        vep_Navigation
    }

    public enum TVcsAddFlag
    {
        vcsAddFlag_AlsoCommit,
    }

    public enum TVcsCommand
    {
        cmdNone,
        
        cmdAddProject,
        cmdRemoveProject,
        cmdSynchronizeProject,
        cmdAdd,
        cmdRemove,
        cmdGet,
        cmdLock,
        cmdCheckIn,
        cmdUnlock,
        cmdHistory,
        cmdDifferences,
        cmdProperties,
        cmdRefresh,
        cmdRun,
        cmdCommit,
        cmdUpdate,
        cmdAddFolder,
        cmdBringToDate,
        cmdCheckInProject,
        cmdCommitProject,
        cmdRefreshProject,
        cmdUpdateProject,
        cmdCleanUp,
        cmdDelete,
        cmdRevert,
        cmdResolve,
        cmdCompareWithHead

    }
    #region TaskDialog types

    [Flags()]
    public enum TaskDialogCommonButtons
    {
        tcbNone = 0x0,
        tcbOk = 0x1,
        tcbYes = 0x2,
        tcbNo = 0x4,
        tcbCancel = 0x8,
        tcbRetry = 0x10,
        tcbClose = 0x20,
        // Names the callers use for these members.
        None = tcbNone,
        Cancel = tcbCancel
    }

    [Flags()]
    public enum TaskDialogFlags
    {
        tfNone = 0x0,
        tfEnableHyperlinks = 0x1,
        tfUseHiconMain = 0x2,
        tfUseHiconFooter = 0x4,
        tfAllowDialogCancellation = 0x8,
        tfUseCommandLinks = 0x10,
        tfUseCommandLinksNoIcon = 0x20,
        tfExpandFooterArea = 0x40,
        tfExpandedByDefault = 0x80,
        tfVerificationFlagChecked = 0x100,
        tfShowProgressBar = 0x200,
        tfShowMarqueeProgressBar = 0x400,
        tfCallbackTimer = 0x800,
        tfPositionRelativeToWindow = 0x1000,
        tfRtlLayout = 0x2000,
        tfNoDefaultRadioButton = 0x4000,
        tfCanBeMinimized = 0x8000
    }

    public enum TaskDialogIcon
    {
        tiBlank,
        tiWarning,
        tiQuestion,
        tiError,
        tiInformation,
        tiNotUsed,
        tiShield,
        // Names the callers use for these members.
        Warning = tiWarning,
        Information = tiInformation,
        Critical = tiError,
        eIconWarning = tiWarning,
        eWarning = tiWarning,
        Error = tiError,
        TD_WARNING_ICON = tiWarning,
        TD_ERROR_ICON = tiError,
        TDIcon_Confirm = tiQuestion
    }
    #endregion

    public enum TaskDialogResult
    {
        trUnknown = 0,
        trCancel = 1,
        trButton1 = 2,
        trButton2 = 3,
        trButton3 = 4,
        trButton4 = 5,
        trButton5 = 6,
        trButton6 = 7,
        trButton7 = 8,
        trButton8 = 9,
        trButton9 = 10,
        trButton10 = 11,
        // Names the callers use for these members.
        Cancel = trCancel,
        Ok = trButton1,
        Yes = trButton1,
        Button2 = trButton2,
        CommandButton1 = trButton1,
        CommandLink1 = trButton1,
        CommandButton2 = trButton2,
        CommandButton3 = trButton3,
        AdvertisementLinkClicked = trButton1,
        eChooseExisting = trButton1,
        eChooseCustom = trButton2,
        eChooseDefault = trButton3,
        TDResult_Cancel = trCancel,
        TDResult_Command1 = trButton1,
        TDResult_Command2 = trButton2
    }    
}
