namespace DXP
{
    /// <summary>
    /// Container of the notification code classes
    /// </summary>
    public sealed class NotificationCode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationCode() { }

        // Codes by the names the Active BOM document handles. The document codes are those of
        // DocumentNotificationCode (and RT_ClientServerInterface.DocUpdateNotifyCode); the
        // library, time-out and portal codes are the host's system notification codes.
        public const int Document_COMPILED = DocumentNotificationCode.DocumentCompiled;
        public const int DOCUMENT_DISPLAYED = (int)RT_ClientServerInterface.DocUpdateNotifyCode.Document_DISPLAYED;
        public const int DocumentCloseStage1 = DocumentNotificationCode.DocumentClosing;
        public const int BOARD_LIBRARY_UPDATED = 1001;
        public const int DEVICE_LIBRARY_UPDATED = 1002;
        public const int DEVICE_LIBRARY_INCLUDED = 1003;
        public const int DEVICE_LIBRARY_EXCLUDED = 1004;
        public const int TIMEOUT = 1005;
        public const int MELNOTRO_PORTAL_DATA_PACK_INSTALLED = 1006;

        /// <summary>
        /// Nested class for Document Notifications
        /// </summary>
        public sealed class DocumentNotificationCode
        {
            /// <summary>
            /// These numbers must equal the codes the host sends. The sequence has gaps (5, 13, 14,
            /// 20), so never assume the codes are contiguous.
            /// </summary>
            public const int DocumentLoading = 0;
            public const int DocumentOpening = 1;
            public const int DocumentClosing = 2;
            public const int DocumentActivating = 3;
            public const int DocumentNameChanging = 4;
            public const int DocumentCompiled = 6;
            public const int DocumentCompiling = 7;
            public const int DocumentBeforeClose = 8;
            public const int DocumentProjectChanged = 9;
            /// <summary>
            /// Notification that a document was saved
            /// </summary>
            public const int DocumentSaved = 10;
            public const int DocumentModifiedChanged = 11;
            public const int DocumentHidden = 12;
            public const int DocumentProjectActivating = 15;
            public const int DocumentScrapCompiling = 16;
            public const int DocumentScrapCompiled = 17;
            public const int ProjectClosing = 18;
            public const int DocumentClosed = 19;
            public const int ProjectVariantChanged = 21;
            public const int ProjectDeviceSheetsChanged = 22;
            public const int DocumentGenerated = 23;
            public const int DocumentRemoved = 24;
            public const int DocumentPreviewUpdated = 25;
            public const int DocumentProjectPreviewGenerationStarted = 26;
            public const int DocumentProjectPreviewGenerationFinished = 27;
            public const int ProjectVariantChangedSilently = 28;
            public const int DocumentBeforeSave = 29;
            public const int DocumentImport = 30;
            public const int ProjectOptionsChange = 31;
            public const int ProjectAddExistingFile = 32;
            public const int ProjectAddNewFile = 33;
            public const int ProjectRemoveFile = 34;
            public const int DocumentShowMessage = 35;
            public const int DocumentCreated = 36;
            public const int DocumentDisplayNameChanging = 37;
            public const int PauseInteractiveProcess = 38;
            public const int ResumeInteractiveProcess = 39;
            public const int DocumentAddedToProject = 40;
            public const int DocumentBeforeRelease = 41;
            public const int DocumentBeforeRemovedFromProject = 42;
            public const int DocumentReleased = 43;
            public const int DocumentExistingAddedToProject = 44;
            public const int DocumentValidationStarted = 45;
            public const int DocumentValidationFinished = 46;
            public const int ProjectImportStarted = 47;
            public const int ProjectImportFinished = 48;
            public const int ProjectCreated = 49;
            public const int ProjectDocumentsOrderChanged = 50;
            public const int ProjectDDMCompiled = 51;
            //All codes for edm workspace data

            //document data related
            public const int DocumentWorkspaceLoadBegin = 101;
            public const int DocumentWorkspaceLoadEnd = 102;
            public const int DocumentWorkspaceSaveBegin = 103;
            public const int DocumentWorkspaceSaveEnd = 104;
            //codes for document's(pcb specific) concurrency processes
            public const int DocumentRouterStarted = 200;
            public const int DocumentRouterStopped = 201;
            //Notifications of EDM 3rd generation extension-only releases
            public const int DocumentOwnershipChanged = 300;
            public const int DocumentChangedOutsideEditor = 301;
            //Notifications for Software Platform
            public const int DocumentSwPlatformOpened = 400;
            public const int DocumentSwPlatformChanged = 401;
            public const int DocumentSwPlatformOptionChanged = 402;
            public const int DocumentSwPlatformCompiled = 403;
            //Notifications for VHDL
            public const int DocumentHDLWaveSignalDeleting = 500;
            //Notifications for properties change in Properties panel
            public const int DocumentPropertiesChanged = 600;
            //Notifications for 'Enhanced Change Order'
            public const int DocumentECO_Begin = 700;
            public const int DocumentECO_End = 701;
            // Names the schematic compiler uses for these codes (project codes come with a project path).
            public const int DOCUMENT_OPENING = DocumentOpening;
            public const int PROJECT_OPENING = DocumentOpening;
            public const int DOCUMENT_ACTIVATE = DocumentActivating;
            public const int DOCUMENT_RENAMING = DocumentNameChanging;
            public const int PROJECT_COMPILED = DocumentCompiled;
            public const int PROJECT_CHANGED = DocumentProjectChanged;
            public const int PROJECT_ACTIVATE = DocumentProjectActivating;
            public const int PROJECT_CLOSING = ProjectClosing;
            public const int DOCUMENT_CLOSED = DocumentClosed;
            public const int DOCUMENT_REMOVED = DocumentRemoved;
            public const int PROJECT_SETTINGS_CHANGED = ProjectOptionsChange;
            public const int DOCUMENT_ADDED = DocumentAddedToProject;
            public const int DOCUMENT_REMOVING = DocumentBeforeRemovedFromProject;
            public const int DOCUMENT_INSERTED = DocumentExistingAddedToProject;
            public const int PROJECT_IMPORT_STARTED = ProjectImportStarted;
            public const int PROJECT_IMPORT_FINISHED = ProjectImportFinished;
            public const int PROJECT_DOCUMENTS_ORDER_CHANGED = ProjectDocumentsOrderChanged;
            public const int PROJECT_DDM_COMPILED = ProjectDDMCompiled;
            //Notifications for Silent Reloading of files
            public const int DocumentSilentReloaded = 800;
            //Notifications for Batch Opening of docs
            public const int DocumentsBatchOpen_Begin = 900;
            public const int DocumentsBatchOpen_End = 901;

            /// <summary>
            /// Not for creating
            /// </summary>
            private DocumentNotificationCode() { }

            /// <summary>
            /// Maps those display strings asociated with the Document Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>A constant string with the document notification</returns>
            public static string ToString(int argCode)
            {
                // Any code without a case below, including the gaps and any future host code,
                // returns this empty string. Callers should fall back to the number.
                string result = string.Empty;

                // The case labels must stay distinct constants, so the compiler rejects two names
                // sharing one value. Each new code needs its own case here to get a display name.
                switch (argCode)
                {
                    case DocumentLoading:
                        result = "Document Loading";
                        break;
                    case DocumentOpening:
                        result = "Document Opening";
                        break;
                    case DocumentClosing:
                        result = "Document Closing";
                        break;
                    case DocumentActivating:
                        result = "Document Activating";
                        break;
                    case DocumentNameChanging:
                        result = "Document Name Changing";
                        break;
                    case DocumentCompiled:
                        result = "Document Compiled";
                        break;
                    case DocumentCompiling:
                        result = "Document Compiling";
                        break;
                    case DocumentBeforeClose:
                        result = "Document Before Close";
                        break;
                    case DocumentProjectChanged:
                        result = "Document Project Changed";
                        break;
                    case DocumentSaved:
                        result = "Document Saved";
                        break;
                    case DocumentModifiedChanged:
                        result = "Document Modified Changed";
                        break;
                    case DocumentHidden:
                        result = "Document Hidden";
                        break;
                    case DocumentProjectActivating:
                        result = "Document ProjectActivating";
                        break;
                    case DocumentScrapCompiling:
                        result = "Document Scrap Compiling";
                        break;
                    case DocumentScrapCompiled:
                        result = "Document Scrap Compiled";
                        break;
                    case ProjectClosing:
                        result = "Document ProjectClosing";
                        break;
                    case DocumentClosed:
                        result = "Document Closed";
                        break;
                    case ProjectVariantChanged:
                        result = "Document Project Variant Changed";
                        break;
                    case ProjectDeviceSheetsChanged:
                        result = "Document Project Device Sheet Changed";
                        break;
                    case DocumentGenerated:
                        result = "Document Generated";
                        break;
                    case DocumentRemoved:
                        result = "Document Removed";
                        break;
                    case DocumentPreviewUpdated:
                        result = "Document Preview Updated";
                        break;
                    case DocumentProjectPreviewGenerationStarted:
                        result = "Document Project Generation Started";
                        break;
                    case DocumentProjectPreviewGenerationFinished:
                        result = "Document Project Preview Generation Finished";
                        break;
                    // This case is out of numeric order. The order of cases does not affect the
                    // result, but look here when checking that every code is listed.
                    case ProjectDocumentsOrderChanged:
                        result = "Project Documents Order Changed";
                        break;
                    case ProjectVariantChangedSilently:
                        result = "Project Variant Changed Silently";
                        break;
                    case DocumentBeforeSave:
                        result = "Document Before Save";
                        break;
                    case DocumentImport:
                        result = "Document Import";
                        break;
                    case ProjectOptionsChange:
                        result = "Project Options Change";
                        break;
                    case ProjectAddExistingFile:
                        result = "Project Add Existing File";
                        break;
                    case ProjectAddNewFile:
                        result = "Project Add New File";
                        break;
                    case ProjectRemoveFile:
                        result = "Project Remove File";
                        break;
                    case DocumentShowMessage:
                        result = "Document Show Message";
                        break;
                    case DocumentCreated:
                        result = "Document Created";
                        break;
                    case DocumentDisplayNameChanging:
                        result = "Document Display Name Changing";
                        break;
                    case PauseInteractiveProcess:
                        result = "Pause Interactive Process";
                        break;
                    case ResumeInteractiveProcess:
                        result = "Resume Interactive Process";
                        break;
                    case DocumentAddedToProject:
                        result = "Document Added To Project";
                        break;
                    case DocumentBeforeRelease:
                        result = "Document Before Release";
                        break;
                    case DocumentBeforeRemovedFromProject:
                        result = "Document Before Removed From Project";
                        break;
                    case DocumentReleased:
                        result = "Document Released";
                        break;
                    case DocumentExistingAddedToProject:
                        result = "Document Existing Added To Project";
                        break;
                    case DocumentValidationStarted:
                        result = "Document Validation Started";
                        break;
                    case DocumentValidationFinished:
                        result = "Document Validation Finished";
                        break;
                    case ProjectImportStarted:
                        result = "Project Import Started";
                        break;
                    case ProjectImportFinished:
                        result = "Project Import Finished";
                        break;
                    case ProjectCreated:
                        result = "Project Created";
                        break;
                    case ProjectDDMCompiled:
                        result = "Project DDM Compiled";
                        break;
                    case DocumentWorkspaceLoadBegin:
                        result = "Document Workspace Load Begin";
                        break;
                    case DocumentWorkspaceLoadEnd:
                        result = "Document Workspace Load End";
                        break;
                    case DocumentWorkspaceSaveBegin:
                        result = "Document Workspace Save Begin";
                        break;
                    case DocumentWorkspaceSaveEnd:
                        result = "Document Workspace Save End";
                        break;
                    case DocumentRouterStarted:
                        result = "Document Router Started";
                        break;
                    case DocumentRouterStopped:
                        result = "Document Router Stopped";
                        break;
                    case DocumentOwnershipChanged:
                        result = "Document Ownership Changed";
                        break;
                    case DocumentChangedOutsideEditor:
                        result = "Document Changed by Outside Editor";
                        break;
                    case DocumentSwPlatformOpened:
                        result = "Document sw Platform Opened";
                        break;
                    case DocumentSwPlatformChanged:
                        result = "Document sw Platform Changed";
                        break;
                    case DocumentSwPlatformOptionChanged:
                        result = "Document sw Platform Options Changed";
                        break;
                    case DocumentSwPlatformCompiled:
                        result = "Document sw Platform Compiled";
                        break;
                    case DocumentHDLWaveSignalDeleting:
                        result = "Document HDL Wave Signal Deleting";
                        break;
                    case DocumentPropertiesChanged:
                        result = "Document Properties Changed";
                        break;
                    case DocumentECO_Begin:
                        result = "Document ECO Begin";
                        break;
                    case DocumentECO_End:
                        result = "Document ECO End";
                        break;
                    case DocumentSilentReloaded:
                        result = "Document Silent Reloaded";
                        break;
                    case DocumentsBatchOpen_Begin:
                        result = "Documents Batch Open Begin";
                        break;
                    case DocumentsBatchOpen_End:
                        result = "Documents Batch Open End";
                        break;
                }

                // The result is never null, so callers can use it directly and test for emptiness.
                return result;
            }
        }
        /// <summary>
        /// Nested class for View Notifications
        /// </summary>
        public sealed class ViewNotificationCode
        {
            /// <summary>
            /// These values must equal the host's view codes. There are gaps at 4, 5, 13 and 14,
            /// and the navigation codes start at 150.
            /// </summary>
            public const int DocumentDataInserted = 0;
            public const int DocumentDataDeleted = 1;
            public const int DocumentDataModified = 2;
            public const int DocumentDataRefresh = 3;
            public const int ApplicationStartupComplete = 6;
            /// <summary>
            /// Notification that the DXP MDI child form will be shutdown as part
            /// of overall application shutdown
            /// </summary>
            public const int ApplicationShutdownStarted = 7;
            public const int LicenseDetailsChanged = 8;
            public const int PanelsChanged = 9;
            /// <summary>
            /// Refreshing license information does not alter existing availabilities.
            /// </summary>
            public const int LicenseDetailsChangedRefreshDisplay = 10;
            public const int AvailableUpdatesListRetrieved = 11;
            public const int ApplicationDeactivated = 12;
            public const int ImportedPreferences = 15;
            public const int AutoRoamEvaluationFinished = 16;
            public const int GuiShowed = 17;
            public const int ObjectNavigated = 150;
            public const int GroupNavigated = 155;
            /// <summary>
            /// Notification that navigation hitory has changed
            /// </summary>
            public const int NavigationHistory = 160;
            public const int RefreshNavigationPanels = 170;
            public const int ObjectCrossprobed = 180;
            public const int GroupCrossprobed = 185;
            public const int BeginRefreshNavigationPanels = 190;
            public const int FavoriteFoldersChanged = 200;
            /// <summary>
            /// Notification that navigation scope has changed
            /// </summary>
            public const int ScopeChanged = 210;
            // Names the schematic compiler uses for these codes.
            public const int APPLICATION_STARTUP = ApplicationStartupComplete;
            public const int APPLICATION_CLOSE = ApplicationShutdownStarted;
            public const int PROCESS_PRIV_LOADED = GuiShowed;

            /// <summary>
            /// Not for creating
            /// </summary>
            private ViewNotificationCode() { }

            /// <summary>
            /// Maps those display strings asociated with the View Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>A constant string with the view notification</returns>
            public static string ToString(int argCode)
            {
                // An unlisted code yields the empty string, not the number.
                string result = string.Empty;

                // A code added to ViewNotificationCode needs a matching case here, or it shows as
                // empty.
                switch (argCode)
                {
                    case DocumentDataInserted:
                        result = "Document Data Inserted";
                        break;
                    case DocumentDataDeleted:
                        result = "Document Data Deleted";
                        break;
                    case DocumentDataModified:
                        result = "Document Data Modified";
                        break;
                    case DocumentDataRefresh:
                        // The display text of a case may differ from its constant's name. Callers
                        // that parse this text would depend on the exact wording.
                        result = "Document Document Data Refresh";
                        break;
                    case ApplicationStartupComplete:
                        result = "Application Startup Complete";
                        break;
                    case ApplicationShutdownStarted:
                        result = "Application Shutdown Started";
                        break;
                    case LicenseDetailsChanged:
                        result = "License Details Changed";
                        break;
                    case PanelsChanged:
                        result = "Panels Changed";
                        break;
                    case LicenseDetailsChangedRefreshDisplay:
                        result = "License Details Changed Refresh Display";
                        break;
                    case AvailableUpdatesListRetrieved:
                        result = "Available Updates List Retrieved";
                        break;
                    case ApplicationDeactivated:
                        result = "Application Deactivated";
                        break;
                    case ImportedPreferences:
                        result = "Imported Preferences";
                        break;
                    case AutoRoamEvaluationFinished:
                        result = "Auto Roam Evaluation Finished";
                        break;
                    case GuiShowed:
                        result = "GUI Showed";
                        break;
                    case ObjectNavigated:
                        result = "Object Navigated";
                        break;
                    case GroupNavigated:
                        result = "Group Navigated";
                        break;
                    case NavigationHistory:
                        result = "Navigation History";
                        break;
                    case RefreshNavigationPanels:
                        result = "Refresh Navigation Panels";
                        break;
                    case ObjectCrossprobed:
                        result = "Object Crossprobed";
                        break;
                    case GroupCrossprobed:
                        result = "Group Crossprobed";
                        break;
                    case BeginRefreshNavigationPanels:
                        result="Begin Refresh Navigation Panels";
                        break;
                    case FavoriteFoldersChanged:
                        result = "Favorite Folders Changed";
                        break;
                    case ScopeChanged:
                        result = "Scope Changed";
                        break;
                }
                // The result is never null.
                return result;
            }
        }

        /// <summary>
        /// Nested class for Document Request Notifications
        /// </summary>
        public sealed class DocumentRequestCode
        {
            /// <summary>
            /// These are the host's request codes for asking whether a document may compile (0) or
            /// close (1).
            /// </summary>
            public const int DocumentCanCompile = 0;
            public const int DocumentCanClose = 1;

            /// <summary>
            /// Not for creating
            /// </summary>
            private DocumentRequestCode() { }

            /// <summary>
            /// No display strings are defined for the Document Request Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string here. Callers that need readable output must
                // format the number themselves.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Document Form Notifications
        /// </summary>
        public sealed class DocumentFormNotificationCode
        {
            /// <summary>
            /// These form-state codes are 0 to 4 with no gaps.
            /// </summary>
            public const int DocumentFormActivated = 0;
            public const int DocumentFormDeActivated = 1;
            public const int DocumentFormCreated = 2;
            public const int DocumentFormDestroyed = 3;
            public const int DocumentFormShown = 4;

            /// <summary>
            /// Not for creating
            /// </summary>
            private DocumentFormNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the Document Form Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string, so these form codes have no display text.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Module Notifications
        /// </summary>
        public sealed class ModuleNotificationCode
        {
            /// <summary>
            /// Zero is the only module code defined.
            /// </summary>
            public const int ModuleLoaded = 0;

            /// <summary>
            /// Not for creating
            /// </summary>
            private ModuleNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the Module Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }
        /// <summary>
        /// Nested class for System Notifications
        /// </summary>
        public sealed class SystemNotificationCode
        {
            /// <summary>
            /// These must match the host's system codes. Codes 9 and 13 are skipped, and the last
            /// two jump to 100 and 101.
            /// </summary>
            public const int LibrariesUpdated = 0;
            public const int SystemPreferencesChanged = 1;
            public const int TextEditPreferencesChanged = 2;
            public const int PCBPreferencesChanged = 3;
            public const int SchPreferencesChanged = 4;
            public const int SchPreferencesChangedWithUpdate = 5;
            public const int CamtasticPreferencesChanged = 6;
            public const int PCB3DPreferencesChanged = 7;
            public const int VersionControlPreferencesChanged = 8;
            public const int SchPreferencesChangedUpdateStringsFont = 10;
            public const int CustomDynamicHelpUpdated = 11;
            public const int EmbeddedPreferencesChanged = 12;
            public const int ScriptingPreferencesChanged = 14;
            public const int FPGAPreferencesChanged = 15;
            public const int ReleaseManagementChanged = 16;
            public const int LabFeaturesChanged = 17;
            /// <summary>
            /// Notification regarding version control (like: GIT) preferences when
            /// Corresponding OCX does not render as supported.
            /// Hence, the version control preferences are saved with a notification,
            /// though these aren't yet to be applied.
            /// Made lightly used for DXPServer use on client side,
            /// so it doesn't reinstate the already stored version control prefs.
            /// </summary>
            public const int VersionControlPreferencesChangedButNotYetApplied = 18;
            public const int InstallationManagerPreferencesChanged = 19;
            public const int MorfikPreferencesChanged = 20;
            public const int WebAppsPreferencesChanged = 21;
            public const int ConfigurationPreferncesLoaded = 22;
            public const int VersionControlAddedRepositoryNotFromUI = 23;
            public const int DXPServerConnected = 24;
            public const int DXPServerDisconnected= 25;
            public const int EDMSPreferencesChanged = 26;
            public const int DXPServerUserOnlineStateChanged = 27;
            public const int WebAppHostRefreshSceneCategory = 28;
            public const int LicenseChangedForceLease = 29;
            public const int DXPServerUserLoggedIn = 30;
            public const int DXPServerPreferencesChanged = 31;
            public const int DXPServerAfterPreferencesChanged = 32;
            public const int DXPServerAfterVCSRepoListChanged = 33;
            public const int EDMSChannelReconnected = 34;
            public const int ComponentTypesPreferencesChanged = 35;
            public const int PartProvidersPreferencesChanged = 36;
            public const int LibrariesMigrated = 37;
            public const int LicensesUsed = 38;
            public const int SystemPreferencesCanceled = 39;
            /// <summary>
            /// These codes are outside the 0 to 39 run. Code that range-checks system codes must
            /// allow for them.
            /// </summary>
            public const int OS_PowerRestored = 100;
            public const int PreferencesChangedAndSaved = 101;
            // Requests to change the editing of device sheets.
            public const int REQ_READONLY_DEVICESHEETS = 102;
            public const int REQ_READWRITE_DEVICESHEETS = 103;
            public const int REQ_UPDATE_DEVICESHEETS = 104;

            /// <summary>
            /// Not for creating
            /// </summary>
            private SystemNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the System Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Melnotro Portal Notifications
        /// </summary>
        public sealed class DXPMelnotroPortalCode
        {
            /// <summary>
            /// The portal codes jump from 6 to 10, 15 and 20. Treat them as distinct values, not a
            /// range.
            /// </summary>
            public const int LoggedIn = 0;
            public const int LoggedOut = 1;
            public const int FailedLogin = 2;
            public const int ResettingPassword = 3;
            public const int LoggedInInvalidSession = 4;
            public const int CacheLoaded = 5;
            /// <summary>
            /// The user has temporarily logged in
            /// </summary>
            public const int TemporarilyLoggedIn = 6;
            public const int ConnectWithMelnotroChanged = 10;
            public const int RetrievedOperator = 15;
            public const int RetrievedOperatorAccount = 20;
            /// <summary>
            /// Not for creating
            /// </summary>
            private DXPMelnotroPortalCode() { }

            /// <summary>
            /// No display strings are defined for the Portal Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Messages Notifications
        /// </summary>
        public sealed class MessagesNotificationCode
        {
            /// <summary>
            /// Add a message to the displayed messages in Messages panels
            /// </summary>
            public const int MessagesAdd = 0;
            /// <summary>
            /// Replace the last displayed message in Messages panels
            /// </summary>
            public const int MessagesReplaceLast = 1;
            /// <summary>
            /// Completely replace all messages (can mean deletion when no message is sent in the parameter list)
            /// </summary>
            public const int MessagesFullUpdate = 2;
            /// <summary>
            /// Clear up all messages in the Message panels
            /// </summary>
            public const int MessagesClearAll = 3;
            /// <summary>
            /// Replace the last displayed message in the Messages panels ONLY of the same class (messageclass number being sent just after this code)
            /// </summary>
            public const int MessagesReplaceLastOfSameClass = 4;
            /// <summary>
            /// Update Messages panels
            /// </summary>
            public const int MessagesUpdateWindow = 5;

            /// <summary>
            /// Not for creating
            /// </summary>
            private MessagesNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the Messages Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Drag Drop Notifications
        /// </summary>
        public sealed class DragDropNotificationCode
        {
            /// <summary>
            /// The only drag-drop code is 1, not 0.
            /// </summary>
            public const int DragDropFinished = 1;

            /// <summary>
            /// Not for creating
            /// </summary>
            private DragDropNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the Drag Drop Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for VCS Notifications
        /// </summary>
        public sealed class VCSNotificationCode
        {
            /// <summary>
            /// The VCS codes start at 1, and 4 is not defined.
            /// </summary>
            public const int DocumentsCommited = 1;
            public const int VCSStatusChanged = 2;
            public const int VCSRevisionsChanged = 3;
            public const int VCSLocationInRepositoryChanged = 5;
            public const int VCSFilesDeleted = 6;
            public const int VCSProjectCheckouted = 7;
            public const int VCSProjectChanged = 8;
            public const int VCSFileStatusChanged = 9;
            public const int VCSFileUploaded = 10;
            public const int VCSDocumentsReverted = 11;
            public const int VCSDocumentsBeforeCommit = 12;
            public const int VCSProjectRemotelyChanged = 13;
            public const int VCSProjectCommited = 14;
            public const int VCSUploadComplete = 15;
            public const int VCSProjectPushed = 16;
            public const int VCSProjectUpdated = 17;
            public const int VCSDocumentsRevertedRenamed = 18;
            public const int VCSProjectRevertedToRevision = 19;

            /// <summary>
            /// Not for creating
            /// </summary>
            private VCSNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the VCS Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }
        /// <summary>
        /// Nested class for Nexus Notifications
        /// </summary>
        public sealed class NexusNotificationsCode
        {
            /// <summary>
            /// Only 5 and 6 are defined for Nexus.
            /// </summary>
            public const int NexusPortsChanged = 5;
            public const int NexusPortChainsChanged = 6;

            /// <summary>
            /// Not for creating
            /// </summary>
            private NexusNotificationsCode() { }

            /// <summary>
            /// No display strings are defined for the Nexus Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for WebBrowser Notifications
        /// </summary>
        public sealed class WebBrowserNotificationCode
        {
            public const int WebBrowserLocationChange = 0;

            /// <summary>
            /// Not for creating
            /// </summary>
            private WebBrowserNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the WebBrowser Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for SoftDesign Notifications
        /// </summary>
        public sealed class SoftDesignNotificationCode
        {
            public const int SoftDesignNanoboardsChanged = 1;

            /// <summary>
            /// Not for creating
            /// </summary>
            private SoftDesignNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the SoftDesign Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for EDM Notifications
        /// </summary>
        public sealed class EDMNotificationCode
        {
            /// <summary>
            /// The EDM codes run from 1 to 11. The member names mix underscore styles, so use them
            /// exactly as written.
            /// </summary>
            public const int EDMNotificationVaultsChanged = 1;
            public const int EDMNotificationReleaseCommitted = 2;
            public const int EDMNotificationRefreshVaultExplorerView = 3;
            public const int EDMNotificationReleasedCloneItem = 4;
            public const int EDM_Notification_ReleaseCommittedBatch = 5;
            public const int EDMNotification_TakeOverManagedProjectCreation = 6;
            public const int EDMNotification_TakeOverProjectReleaser = 7;
            public const int EDMNotificationFolderParametersUpdated = 8;
            public const int EDMNotificationWorkspaceLoaded = 9;
            public const int EDMNotificationItemsDeleted = 10;
            public const int EDMNotificationDocumentUsersChanged = 11;

            /// <summary>
            /// Not for creating
            /// </summary>
            private EDMNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the EDM Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for DXPServer Notifications
        /// </summary>
        public sealed class DXPServerNotificationCode
        {
            public const int EDMSDXPServerDataSavedToStorage = 1;

            /// <summary>
            /// Not for creating
            /// </summary>
            private DXPServerNotificationCode() { }
            /// <summary>
            /// No display strings are defined for the DXP Server Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for Comments Notifications
        /// </summary>
        public sealed class CommentsNotificationCode
        {
            /// <summary>
            /// The comment codes run from 1 to 7 with no gaps.
            /// </summary>
            public const int EDMSCommentsNotificationSelectComment = 1;
            public const int EDMSCommentsNotificationSelectObject = 2;
            public const int EDMSCommentsNotificationAddComment = 3;
            public const int EDMSCommentsNotificationUpdateCommentData = 4;
            public const int EDMSCommentsNotificationThreadsChanged = 5;
            public const int EDMSCommentsNotificationUpdate = 6;
            public const int EDMSCommentsNotificationThreadUpdated = 7;

            /// <summary>
            /// Not for creating
            /// </summary>
            private CommentsNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the Comments Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for EDM PCB Release Specific Notifications
        /// </summary>
        public sealed class EDMPCBReleaseNotificationCode
        {
            // Notifications specific to BoardRelease
            public const int EDMNotificationPCBReleaseBeforeGeneratorsRun = 0;
            /// <summary>
            /// Board release codes run from 0 to 4, in the order the constants are listed.
            /// </summary>
            public const int EDMNotificationPCBReleaseBeforeCommitRelease = 1;
            public const int EDMNotificationPCBReleaseReviewPackage = 2;
            public const int EDMNotificationPCBReleaseReviewValidate = 3;
            public const int EDMNotificationPCBReleaseInitiatePublish = 4;

            /// <summary>
            /// Not for creating
            /// </summary>
            private EDMPCBReleaseNotificationCode() { }

            /// <summary>
            /// No display strings are defined for the EDMPCBRelease Notification Codes.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString(int argCode)
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Nested class for EventNavigated Notifications
        /// </summary>
        public sealed class EventNavigatedCode
        {
            public const int Navigated = 0;

            /// <summary>
            /// Not for creating
            /// </summary>
            private EventNavigatedCode() { }

            /// <summary>
            /// No display strings are defined for the EventNavigated Code.
            /// </summary>
            /// <param name="argCode">Code</param>
            /// <returns>An empty string</returns>
            public static string ToString( int argCode )
            {
                // Every code gives the empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Values for the ID field in the statusbar
        /// </summary>
        public sealed class StatusBarCommands
        {
            /// <summary>
            /// Positive values choose a status bar panel by number (1 to 4). Negative values are
            /// commands, not panels, so a sign test tells the two apart.
            /// </summary>
            public const int StatusBarPanel1 = 1;
            public const int StatusBarPanel2 = 2;
            public const int StatusBarPanel3 = 3;
            public const int StatusBarPanel4 = 4;
            /// <summary>
            /// Push (-3) and Pop (-4), the progress bar Start/Stop pair, and the Begin/End pairs
            /// come in pairs. Each begin needs its matching end.
            /// </summary>
            public const int StatusBarSetDefault = -1;
            public const int StatusBarWindowCaption = -2;
            public const int StatusBarPush = -3;
            public const int StatusBarPop = -4;
            public const int StatusBarProgressBarStart = -5;
            public const int StatusBarProgressBarStop = -6;
            public const int StatusBarProgressBarStep = -7;
            public const int StatusBarComplexOpBegin = -8;
            public const int StatusBarComplexOpEnd = -9;
            public const int StatusBarUndeterminedOpBegin = -10;
            public const int StatusBarUndeterminedOpEnd = -11;

            /// <summary>
            /// Not for creating
            /// </summary>
            private StatusBarCommands() { }
        }

        /// <summary>
        /// Nested class for Image Index Codes
        /// </summary>
        public sealed class ImageIndexMarkerCode
        {
            /// <summary>
            /// No Error
            /// </summary>
            public const int ImageIndexMarkerNoError = 71;

            /// <summary>
            /// Warning
            /// </summary>
            public const int ImageIndexMarkerWarning = 72;

            /// <summary>
            /// Error
            /// </summary>
            public const int ImageIndexMarkerError = 73;

            /// <summary>
            /// Fatal Error
            /// </summary>
            public const int ImageIndexMarkerFatal = 74;

            /// <summary>
            /// This value lies well outside 71 to 74, so the marker codes cannot be treated as a
            /// contiguous range. DXPConstant repeats these five values, and the two copies must
            /// stay equal.
            /// </summary>
            public const int ImageIndexMarkerSuppressed = 259;

            /// <summary>
            /// Not for creating
            /// </summary>
            private ImageIndexMarkerCode() { }
        }

        /// <summary>
        /// DXPConstant class
        /// </summary>
        public sealed class DXPConstant
        {
            /// <summary>
            /// Used for param list parsing, in this case for 'GetActionState' entry.
            /// </summary>
            public const string GetStateParameter = "GetActionState";
            /// <summary>
            /// Used for param list parsing
            /// </summary>
            public const string GetStateCaption = "Caption";
            /// <summary>
            /// Used for param list parsing
            /// </summary>
            public const string GetStateBitmap = "Bitmap";
            /// <summary>
            /// Used for param list parsing
            /// </summary>
            public const string GetStateEnabled = "Enabled";
            /// <summary>
            /// Used for param list parsing
            /// </summary>
            public const string GetStateChecked = "Checked";
            /// <summary>
            /// Parameter identifier for "Value"
            /// </summary>
            public const string ValueParam = "Value";
            /// <summary>
            /// Parameter identifier for "Edit"
            /// </summary>
            public const string EditParam = "Edit";
            /// <summary>
            /// Parameter identifier for "ListItems"
            /// </summary>
            public const string ListParam = "ListItems";
            /// <summary>
            /// Parameter identifier for "GetList"
            /// </summary>
            public const string GetListParam = "GetList";
            /// <summary>
            /// Parameter identifier for "Mode"
            /// </summary>
            public const string ModeParam = "Mode";
            /// <summary>
            /// Parameter identifier for "Path"
            /// </summary>
            public const string PathParam = "Path";
            /// <summary>
            /// Parameter identifier for "GetCount"
            /// </summary>
            public const string GetCountParam = "GetCount";
            /// <summary>
            /// Parameter identifier for "GetItem"
            /// </summary>
            public const string GetItemParam = "GetItem";

            /// <summary>
            /// Strings &amp; Parameter Lists... separated by a pipe "|"
            /// </summary>
            public const string ParamDelimiter = "|";

            /// <summary>
            /// Secondary delimiter, the control character 0x02.
            /// </summary>
            public static string ParamDelim2
            {
                // In C#, "\x" reads up to four hex digits. Writing more hex characters right after
                // "\x2" in this literal would change the character instead of appending text.
                get { return string.Empty + "\x2";}
            }

            /// <summary>
            /// CValuesDelimiter_Tilda
            /// </summary>
            public const string CValuesDelimiter = "~";
            /// <summary>
            /// LockedFilesRecordName
            /// </summary>
            public const string LockedFilesRecordName = "LockedFiles.loc";
            /// <summary>
            /// Used when determining locked file info...
            /// this is the section name within the file
            /// </summary>
            public const string SectionName = "LockedFile";
            /// <summary>
            /// Name of the locked file
            /// </summary>
            public const string LockedFileName = "Filename";
            /// <summary>
            /// Name of computer that created the locked file
            /// </summary>
            public const string ComputerName = "ComputerName";
            /// <summary>
            /// Name of the user that created the locked file
            /// </summary>
            public const string UserName = "UserName";
            /// <summary>
            /// Process ID of application that created the locked file
            /// </summary>
            public const string ProcessID = "ProcessID";
            /// <summary>
            /// Extension used to denote a Lock File...
            /// NOTE This is not dot "." by itself, rather "loc"
            /// </summary>
            public const string LockFileExtensionSuffix = "loc";
            /// <summary>
            /// Lock filename prefix 
            /// </summary>
            public const string LockFileNamePrefix = "~$";

            /// <summary>
            /// Error Markers...
            /// Type of error marker 'no error'.
            /// </summary>
            public const int ImageIndexMarkerNoError = 71;

            /// <summary>
            /// Error Markers...
            /// Type of error marker 'warning'.
            /// </summary>
            public const int ImageIndexMarkerWarning = 72;

            /// <summary>
            /// Error Markers...
            /// Type of error marker 'error'.
            /// </summary>
            public const int ImageIndexMarkerError = 73;

            /// <summary>
            /// Error Markers...
            /// Type of error marker 'fatal error'.
            /// </summary>
            public const int ImageIndexMarkerFatal = 74;

            /// <summary>
            /// Error Markers...
            /// Type of error marker 'suppressed hint'.
            /// </summary>
            public const int ImageIndexMarkerSuppressed = 259;

            /// <summary>
            /// Error Markers...
            /// An array of errors in incremental order.
            /// </summary>
            public static int[] ImageIndexErrorLevels
            {
                // Index 0 is the least severe level (no error) and index 3 the most severe
                // (fatal). The suppressed marker is not part of this order.
                get
                {
                    // The same array instance is returned on every call, not a new copy.
                    return DXPConstant.imageIndexErrorLevels;
                }
            }
            
            /// <summary>
            /// Used for the creation of Temporary files
            /// </summary>
            public const string ADTempFileNamePrefix = "Pro";

            /// <summary>
            /// Not for creating
            /// </summary>
            private DXPConstant() { }

            /// <summary>
            /// The elements must stay in ascending severity, because ImageIndexErrorLevels is
            /// documented as incremental. Adding a level means changing the declared length of 4 as
            /// well.
            /// </summary>
            private static readonly int[] imageIndexErrorLevels = new int[4] { DXPConstant.ImageIndexMarkerNoError, DXPConstant.ImageIndexMarkerWarning, DXPConstant.ImageIndexMarkerError, DXPConstant.ImageIndexMarkerFatal };

        }
    }
}
