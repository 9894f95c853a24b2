/*
 * Drives a window for browsing, editing and choosing default document templates kept either in a
 * local folder or in server vaults. Commands call the template manager for each user action and
 * then reload the affected template kinds through its asynchronous list calls. Server, local and
 * settings-default results each arrive in a callback that rebuilds the single shared `templates`
 * list. Each rebuild re-marks defaults through ApplyDefaults and recreates the two filtered,
 * sorted and grouped views bound to the grids. SetStateControls must run first to read preferences
 * and the logged-in vault and start the three loads; GetStateControls writes the chosen source,
 * folder and defaults back.
 */
using Melnotro.Controls.Wpf;
using System.Collections.Generic;
using System.Windows.Input;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Rt_EDMS;
using RT_Workspace;
using System;
using Melnotro.Dxp.Classes;
using System.Windows;
using Melnotro.Edp.Classes;
using Melnotro.Edp.CoreComponents.Interfaces;
using Melnotro.Controls.Wpf.FileDialogs;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.TemplateManager.Models;

namespace Melnotro.TemplateManager.ViewModels
{
    public partial class TemplatesViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Status texts are written into a template's TemplatePath, so the path column shows
        /// link-checking progress or failure instead of a real path.
        /// </summary>
        private const string CheckingLinkStatus = "Checking link...";
        private const string WrongLinkStatus = "Wrong item reference";
        private const string LoadingLocalErrorMessage = "Loading local templates error. Please try again.";
        private const string LoadingServerErrorMessage = "Loading server templates error. Please check connection and try again.";
        /// <summary>
        /// The three loading messages are chosen by LoadingErrorMessage according to which of the
        /// two error flags are set.
        /// </summary>
        private const string LoadingServerLocalErrorMessage = "Loading server and local templates error. Please check connection and try again.";

        /// <summary>
        /// Holds the concrete type because the constructor casts to it; an ITemplateManager of any
        /// other class makes the constructor throw InvalidCastException.
        /// </summary>
        private readonly TemplateManager templateManager;
        /// <summary>
        /// May be null when no workspace exists, so every use goes through the null-conditional
        /// operator and falls back to Local or a null path.
        /// </summary>
        private readonly IWorkspacePreferences preferences;

        /// <summary>
        /// Single backing store for both grids: server and local templates of all kinds, including
        /// defaults added from settings, live here and are separated only by the view filters.
        /// </summary>
        private readonly List<TemplateInfoViewModel> templates = new List<TemplateInfoViewModel>();
        /// <summary>
        /// Footprints picked one by one from the server; they are appended again after every server
        /// reload that includes the Footprint kind, because that reload removes all server
        /// footprints first.
        /// </summary>
        private readonly List<TemplateInfoViewModel> footprintsFromServer = new List<TemplateInfoViewModel>();
        /// <summary>
        /// Every value of the kind enum, used as the kind set whenever a refresh is not limited to
        /// particular kinds.
        /// </summary>
        private readonly TTemplateKind[] allKinds = (TTemplateKind[])Enum.GetValues(typeof(TTemplateKind));

        private ICommand selectTemplatesFolderCommand;
        private ICommand refreshCommand;
        private ICommand setAsDefaultCommand;
        private ICommand setAsDefaultMenuCommand;

        private ICommand replaceDefaultCommand;

        private ICommand addTemplateCommand;
        private ICommand addDefaultFromDiskCommand;
        private ICommand addDefaultFromServerCommand;
        private ICommand migrateCommand;
        private ICommand uploadTemplateFromDiskCommand;

        private ICommand editCommand;
        private ICommand deleteCommand;
        private ICommand uploadNewTemplateRevisionCommand;
        private ICommand chooseTemplateFromServerCommand;
        private ICommand cloneCommand;
        private ICommand downloadCommand;
        private ICommand changeStateCommand;
        private ICommand historyCommand;
        private ICommand propertiesCommand;

        private TTemplateSource selectedTemplateSource;
        private bool isDefaultsMode;
        private List<IULB_LifeCycleState> lifeCycleStates;
        private TemplateInfoViewModel currentTemplateInfo;
        private TemplateInfoViewModel currentDefaultTemplate;
        private string templatesFolderPath;
        /// <summary>
        /// Number of outstanding asynchronous loads; the UI stays disabled while it is above zero.
        /// </summary>
        private int loadingCounter;
        private bool isLoadingServerError;
        private bool isLoadingLocalError;
        private bool isUiDisabled;
        private bool isConnected;
        /// <summary>
        /// Set while SelectedTemplateSource is assigned from code so that its setter skips the
        /// refresh it runs for user changes.
        /// </summary>
        private bool isProgramChange;
        /// <summary>
        /// Tracks default changes that are not yet saved; GetModified reports it and
        /// GetStateControls clears it.
        /// </summary>
        private bool defaultsModified;
        private IEDMS_Vault loggedinVault;
        /// <summary>
        /// Set by the source setter on a Server-to-Local switch and read by OnLocalTemplatesResult,
        /// which restores the saved local defaults and then clears it.
        /// </summary>
        private bool isLocalShowedAfterHide;

        /// <summary>
        /// Pending request handles kept so ClearAsyncResults can cancel their callbacks; the
        /// callbacks null them once handled.
        /// </summary>
        private ITemplatesAsyncResult asyncServerTemplatesResult;
        /// <summary>
        /// Kinds requested by the latest server refresh; the callback replaces only server
        /// templates of these kinds.
        /// </summary>
        private TTemplateKind[] asyncServerTemplatesResultKinds;

        private ITemplatesAsyncResult asyncLocalTemplatesResult;
        private TTemplateKind[] asyncLocalTemplatesResultKinds;

        private ITemplatesAsyncResult asyncDefaultTemplatesResult;

        /// <summary>
        /// Vault lookups by GUID; only vaults that were found are stored, so an unknown GUID is
        /// looked up again on every call.
        /// </summary>
        private Dictionary<string, IEDMS_Vault> guidVaultCache = new Dictionary<string, IEDMS_Vault>();
        /// <summary>
        /// Folder trees per vault, filled by OnFoldersResult; the first tree stored for a vault is
        /// kept.
        /// </summary>
        private Dictionary<IEDMS_Vault, HashSet<IULB_Folder>> vaultFoldersCache = new Dictionary<IEDMS_Vault, HashSet<IULB_Folder>>();
        private List<IULB_FoldersResult> asyncFoldersResults = new List<IULB_FoldersResult>();

        /// <summary>
        /// Local defaults captured when the user hides local templates, so they can be restored
        /// when local templates are shown again.
        /// </summary>
        private List<TemplateInfoViewModel> localDefaultsBeforeHide = new List<TemplateInfoViewModel>();
        /// <summary>
        /// Defaults read from settings; each list rebuild re-applies them with creation so that
        /// missing ones are added as entries.
        /// </summary>
        private List<TemplateInfoViewModel> defaultsFromSettings = new List<TemplateInfoViewModel>();

        public TemplatesViewModel(ITemplateManager itemplateManager)
        {
            // Preferences are read once here; SetStateControls and GetStateControls later load
            // from and save to the same object.
            templateManager = (TemplateManager)itemplateManager;
            preferences = EDP.GlobalVars.EDPWorkspace?.DM_Preferences();
            TemplateSources = new List<TTemplateSource> { TTemplateSource.Local, TTemplateSource.Server };
        }

        public List<TTemplateSource> TemplateSources { get; private set; }

        public TTemplateSource SelectedTemplateSource
        {
            get
            {
                return selectedTemplateSource;
            }
            set
            {
                // The flags compare the old and new value, so they must be computed before Set
                // overwrites the field.
                bool isSourceChanging = selectedTemplateSource != value;
                bool isLocalHidden = selectedTemplateSource == TTemplateSource.Local && value == TTemplateSource.Server;
                isLocalShowedAfterHide = selectedTemplateSource == TTemplateSource.Server && value == TTemplateSource.Local;
                Set(ref selectedTemplateSource, value, nameof(SelectedTemplateSource));
                if (isSourceChanging && !isProgramChange)
                {
                    if (isLocalHidden)
                    {
                        // Switching to Server hides local entries without removing them, but
                        // server defaults set meanwhile unmark local defaults of the same kind and
                        // subkind, so the current local defaults are saved first.
                        localDefaultsBeforeHide = templates.Where(t => t.IsDefault && t.Location == TemplateLocation.Local).ToList();
                    }
                    if (isLocalShowedAfterHide)
                    {
                        // Showing local templates again reloads them from the folder; the callback
                        // then restores the saved local defaults. Other changes only need the
                        // views refiltered.
                        RefreshLocalTemplates(TemplatesFolderPath);
                    }
                    else
                    {
                        RefreshCollections();
                    }
                }
            }
        }

        public bool IsDefaultsMode
        {
            get
            {
                return isDefaultsMode;
            }
            set
            {
                Set(ref isDefaultsMode, value, nameof(IsDefaultsMode));
            }
        }

        public bool IsLifecycleAvailable { get; private set; }

        public ICollectionView Templates { get; private set; }

        public ICollectionView Defaults { get; private set; }

        public TemplateInfoViewModel CurrentTemplateInfo
        {
            get
            {
                return currentTemplateInfo;
            }
            set
            {
                Set(ref currentTemplateInfo, value, nameof(CurrentTemplateInfo));
                OnPropertyChanged("IsLocalMenuVisible");
                OnPropertyChanged("IsServerMenuVisible");
                OnPropertyChanged("IsAddMenuVisible");
                OnPropertyChanged("IsCurrentTemplateInfoConnected");
            }
        }

        public TemplateInfoViewModel CurrentDefaultTemplate
        {
            get
            {
                return currentDefaultTemplate;
            }
            set
            {
                Set(ref currentDefaultTemplate, value, nameof(CurrentDefaultTemplate));
            }
        }

        public bool IsUiDisabled
        {
            get
            {
                return isUiDisabled;
            }
            set
            {
                Set(ref isUiDisabled, value, nameof(IsUiDisabled));
            }
        }

        /// <summary>
        /// IsConnected is checked before loggedinVault is dereferenced; SetStateControls sets both
        /// together, so a true IsConnected means the vault is not null. GUIDs are compared
        /// case-insensitively.
        /// </summary>
        public bool IsCurrentTemplateInfoConnected => CurrentTemplateInfo != null && IsConnected && CurrentTemplateInfo.Location == TemplateLocation.Server && CurrentTemplateInfo.VaultGUID.Equals(loggedinVault.GetVaultGUID(), StringComparison.OrdinalIgnoreCase);

        public string TemplatesFolderPath
        {
            get
            {
                return templatesFolderPath;
            }
            set
            {
                Set(ref templatesFolderPath, value, nameof(TemplatesFolderPath));
            }
        }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
            private set
            {
                Set(ref isConnected, value, nameof(IsConnected));
                OnPropertyChanged("IsAddMenuVisible");
                OnPropertyChanged("IsCurrentTemplateInfoConnected");
            }
        }

        public bool IsLoadingServerError
        {
            get
            {
                return isLoadingServerError;
            }
            private set
            {
                Set(ref isLoadingServerError, value, nameof(IsLoadingServerError));
                OnPropertyChanged("IsLoadingError");
                OnPropertyChanged("LoadingErrorMessage");
            }
        }

        public bool IsLoadingLocalError
        {
            get
            {
                return isLoadingLocalError;
            }
            private set
            {
                Set(ref isLoadingLocalError, value, nameof(IsLoadingLocalError));
                OnPropertyChanged("IsLoadingError");
                OnPropertyChanged("LoadingErrorMessage");
            }
        }

        public string LoadingErrorMessage
        {
            get
            {
                // Example: server error only gives the server message, local only gives the local
                // message, both give the combined message, and neither gives an empty string.
                return !IsLoadingServerError ? (IsLoadingLocalError ? LoadingLocalErrorMessage : string.Empty) : (!IsLoadingLocalError ? LoadingServerErrorMessage : LoadingServerLocalErrorMessage);
            }
        }

        public bool IsLoadingError => IsLoadingServerError || IsLoadingLocalError;

        public bool IsAddMenuVisible => IsServerMenuVisible && IsConnected;

        public bool IsServerMenuVisible => !IsLocalMenuVisible;

        public bool IsLocalMenuVisible => CurrentTemplateInfo != null && CurrentTemplateInfo.Location == TemplateLocation.Local;

        /// <summary>
        /// Commands are created on first access and cached; every CanExecute predicate includes
        /// !IsUiDisabled, so all actions are blocked while any load is outstanding.
        /// </summary>
        public ICommand SelectTemplatesFolderCommand => selectTemplatesFolderCommand ?? (selectTemplatesFolderCommand = new SimpleCommand(SelectTemplatesFolder, () => !IsUiDisabled));

        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new SimpleCommand(Refresh, () => !IsUiDisabled));

        public ICommand SetAsDefaultCommand => setAsDefaultCommand ?? (setAsDefaultCommand = new SimpleCommand(SetAsDefault, () => !IsUiDisabled));

        public ICommand SetAsDefaultMenuCommand => setAsDefaultMenuCommand ?? (setAsDefaultMenuCommand = new SimpleCommand(SetAsDefaultMenu, SetAsDefaultMenuCanExecute));

        public ICommand ReplaceDefaultCommand => replaceDefaultCommand ?? (replaceDefaultCommand = new SimpleCommand(ReplaceDefault, () => !IsUiDisabled));

        /// <summary>
        /// Parameterised with the template kind; adding to the server also requires a logged-in
        /// vault.
        /// </summary>
        public ICommand AddTemplateCommand => addTemplateCommand ?? (addTemplateCommand = new RelayCommand<TTemplateKind>(AddTemplate, k => !IsUiDisabled && IsConnected));

        public ICommand AddDefaultFromDiskCommand => addDefaultFromDiskCommand ?? (addDefaultFromDiskCommand = new RelayCommand<TTemplateKind>(AddDefaultFromDisk, k => !IsUiDisabled));

        public ICommand AddDefaultCommand => addDefaultFromServerCommand ?? (addDefaultFromServerCommand = new RelayCommand<TTemplateKind>(AddDefaultFromServer, k => !IsUiDisabled && IsConnected));

        public ICommand MigrateCommand => migrateCommand ?? (migrateCommand = new SimpleCommand(Migrate, () => CurrentTemplateInfo != null && !IsUiDisabled && IsConnected));

        public ICommand UploadTemplateFromDiskCommand => uploadTemplateFromDiskCommand ?? (uploadTemplateFromDiskCommand = new SimpleCommand(UploadTemplateFromDisk, () => !IsUiDisabled));

        public ICommand EditCommand => editCommand ?? (editCommand = new SimpleCommand(Edit, EditCanExecute));

        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new SimpleCommand(Delete, DeleteCanExecute));

        public ICommand UploadNewTemplateRevisionCommand => uploadNewTemplateRevisionCommand ?? (uploadNewTemplateRevisionCommand = new SimpleCommand(UploadNewTemplateRevision, () => !IsUiDisabled && IsCurrentTemplateInfoConnected));

        public ICommand ChooseTemplateFromServerCommand => chooseTemplateFromServerCommand ?? (chooseTemplateFromServerCommand = new SimpleCommand(ChooseTemplateFromServer, () => !IsUiDisabled && IsConnected));

        /// <summary>
        /// Cloning is refused for the Default kind and for templates of a vault other than the
        /// logged-in one.
        /// </summary>
        public ICommand CloneCommand => cloneCommand ?? (cloneCommand = new SimpleCommand(Clone, () => !IsUiDisabled && IsCurrentTemplateInfoConnected && CurrentTemplateInfo.Kind != TTemplateKind.Default));

        public ICommand DownloadCommand => downloadCommand ?? (downloadCommand = new SimpleCommand(Download, () => !IsUiDisabled && IsCurrentTemplateInfoConnected));

        public ICommand ChangeStateCommand => changeStateCommand ?? (changeStateCommand = new SimpleCommand(ChangeState, () => !IsUiDisabled && IsCurrentTemplateInfoConnected && IsLifecycleAvailable));

        public ICommand HistoryCommand => historyCommand ?? (historyCommand = new SimpleCommand(History, () => !IsUiDisabled && IsCurrentTemplateInfoConnected));

        public ICommand PropertiesCommand => propertiesCommand ?? (propertiesCommand = new SimpleCommand(Properties, () => !IsUiDisabled && IsCurrentTemplateInfoConnected));

        private void SelectTemplatesFolder()
        {
            // The path changes only when the dialog is confirmed; setting it does not reload
            // anything, so local templates from the new folder appear after Refresh or the next
            // SetStateControls.
            if (FolderChooserDialog.Show(TemplatesFolderPath, out var newValue))
            {
                TemplatesFolderPath = newValue;
            }
        }

        private void SetAsDefault()
        {
            // The command bound to SetAsDefault checks only IsUiDisabled, so the full menu
            // condition is repeated here before delegating.
            if (!SetAsDefaultMenuCanExecute())
            {
                return;
            }
            SetAsDefaultMenu();
        }

        private void SetAsDefaultMenu()
        {
            defaultsModified = true;
            // Without creation, the current entry is matched to itself and becomes the only
            // default of its kind and subkind.
            ApplyDefaults(new List<TemplateInfoViewModel>() { CurrentTemplateInfo }, false);
            RefreshCollections();
        }

        private bool SetAsDefaultMenuCanExecute()
        {
            // A template can become default only if it is not one already, its kind is not
            // excluded, and it is local or belongs to the logged-in vault.
            return !IsUiDisabled && CurrentTemplateInfo != null && !CurrentTemplateInfo.IsDefault && !Consts.DisabledForSetAsDefaultKinds.Contains(CurrentTemplateInfo.Kind) && (CurrentTemplateInfo.Location == TemplateLocation.Local || IsCurrentTemplateInfoConnected);
        }

        private void Refresh()
        {
            // Server results are forced past the cache; both loads run at once and each takes one
            // loading count.
            RefreshServerTemplates(true);
            RefreshLocalTemplates(TemplatesFolderPath);
        }

        private void ReplaceDefault()
        {
            if (CurrentDefaultTemplate == null)
            {
                return;
            }
            // The replacement is chosen from the same place as the current default; for a server
            // default the current vault and item GUIDs are passed to the chooser.
            if (CurrentDefaultTemplate.Location == TemplateLocation.Local)
            {
                AddDefaultFromDisk(CurrentDefaultTemplate.Kind);
            }
            else
            {
                AddDefaultTemplateFromServer(CurrentDefaultTemplate.Kind, CurrentDefaultTemplate.VaultGUID, CurrentDefaultTemplate.ItemGUID);
            }
        }

        private void AddTemplate(TTemplateKind kind)
        {
            bool added;
            // A server reload, limited to the added kind, happens only when the manager reports
            // that a template was added.
            templateManager.AddNewTemplate(kind, out added);
            if (added)
            {
                RefreshServerTemplates(true, new[] { kind });
            }
        }

        private void AddDefaultFromDisk(TTemplateKind kind)
        {
            // A null result leaves defaults and the modified flag unchanged.
            var result = templateManager.ChooseDefaultTemplateFromDisk(kind);
            if (result != null)
            {
                defaultsModified = true;
                // With creation, a chosen template that is not in the list yet is added as a new
                // entry and marked default.
                ApplyDefaults(new List<TemplateInfoViewModel>() { CreateTemplate(result) }, true);
                RefreshCollections();
            }
        }

        private void AddDefaultFromServer(TTemplateKind kind)
        {
            AddDefaultTemplateFromServer(kind);
        }

        /// <summary>
        /// The GUID parameters default to empty strings for a fresh choice; ReplaceDefault passes
        /// the current default's GUIDs.
        /// </summary>
        private void AddDefaultTemplateFromServer(TTemplateKind kind, string currentVauldGuid = "", string currentItemGuid = "")
        {
            var result = templateManager.ChooseDefaultTemplateFromServer(kind, currentVauldGuid, currentItemGuid);
            if (result != null)
            {
                defaultsModified = true;
                ApplyDefaults(new List<TemplateInfoViewModel>() { CreateTemplate(result) }, true);
                RefreshCollections();
            }
        }

        private void Migrate()
        {
            // Migration uses the selected template's path and kind; on success only that kind is
            // reloaded from the server.
            if (templateManager.MigrateTemplate(CurrentTemplateInfo.TemplatePath, CurrentTemplateInfo.Kind))
            {
                RefreshServerTemplates(true, new[] { CurrentTemplateInfo.Kind });
            }
        }

        private void UploadTemplateFromDisk()
        {
            if (templateManager.UploadTemplateFromDisk())
            {
                RefreshServerTemplates(true);
            }
        }

        private void Edit()
        {
            // Server templates are opened by revision GUID and local ones by file path; false
            // means edit, not clone.
            switch (CurrentTemplateInfo.Location)
            {
                case TemplateLocation.Server:
                    templateManager.EditServerTemplate(CurrentTemplateInfo.RevisionGUID, false);
                    break;
                case TemplateLocation.Local:
                    templateManager.EditLocalTemplate(CurrentTemplateInfo.TemplatePath);
                    break;
            }
        }

        private bool EditCanExecute()
        {
            // Default-kind server templates cannot be edited, nothing is editable in defaults
            // mode, and server templates must belong to the logged-in vault.
            return !IsUiDisabled && !IsDefaultsMode && CurrentTemplateInfo != null && (CurrentTemplateInfo.Location != TemplateLocation.Server || CurrentTemplateInfo.Kind != TTemplateKind.Default) && (CurrentTemplateInfo.Location == TemplateLocation.Local || IsCurrentTemplateInfoConnected);
        }

        private void Delete()
        {
            // In defaults mode Delete only unmarks the selected default; otherwise it removes the
            // template itself.
            if (IsDefaultsMode)
            {
                DeleteDefault();
            }
            else
            {
                DeleteTemplate();
            }
        }

        private bool DeleteCanExecute()
        {
            // Deleting a default needs only a selection; deleting a template also needs it to be
            // local or from the logged-in vault.
            return IsDefaultsMode
                ? !IsUiDisabled && CurrentDefaultTemplate != null
                : !IsUiDisabled && CurrentTemplateInfo != null && (CurrentTemplateInfo.Location == TemplateLocation.Local || IsCurrentTemplateInfoConnected);
        }

        private void DeleteDefault()
        {
            defaultsModified = true;
            // The entry stays in the list; it only leaves the Defaults view, whose filter requires
            // IsDefault.
            CurrentDefaultTemplate.IsDefault = false;
            RefreshCollections();
        }

        private void DeleteTemplate()
        {
            bool done = false;
            switch (CurrentTemplateInfo.Location)
            {
                case TemplateLocation.Server:
                    done = templateManager.DeleteServerTemplate(CurrentTemplateInfo.ItemGUID, CurrentTemplateInfo.ItemHRID);
                    break;
                case TemplateLocation.Local:
                    done = templateManager.DeleteLocalTemplate(CurrentTemplateInfo.TemplatePath);
                    break;
            }
            if (done)
            {
                // A local delete invalidates the LocalOnly cache and a server delete the Server
                // cache, each for the deleted kind only.
                var source = CurrentTemplateInfo.Location == TemplateLocation.Local ? TTemplateSource.LocalOnly : TTemplateSource.Server;
                templateManager.InvalidateCache(source, CurrentTemplateInfo.Kind);
                // Removing it from the footprint picks as well keeps the next server reload from
                // adding it back.
                footprintsFromServer.Remove(CurrentTemplateInfo);
                templates.Remove(CurrentTemplateInfo);
                RefreshCollections();
            }
        }

        private void UploadNewTemplateRevision()
        {
            if (templateManager.UploadNewTemplateRevision(CurrentTemplateInfo.ItemGUID, CurrentTemplateInfo.RevisionGUID, CurrentTemplateInfo.FolderGUID, CurrentTemplateInfo.Kind))
            {
                // The selection is saved because the reload can replace CurrentTemplateInfo before
                // the footprint is marked default below.
                var item = CurrentTemplateInfo;
                RefreshServerTemplates(true, new[] { CurrentTemplateInfo.Kind });
                if (item.Kind == TTemplateKind.Footprint)
                {
                    // ApplyDefaults then unmarks other footprints of the same subkind and marks
                    // the matching entry, so the revised footprint becomes the default.
                    ApplyDefaults(new List<TemplateInfoViewModel>() { item }, false);
                }
            }
        }

        private void ChooseTemplateFromServer()
        {
            var ti = templateManager.ChooseTemplateFromServer(TTemplateKind.Footprint);
            // A pick already present with the same revision GUID is ignored, so no duplicate entry
            // is added.
            if (ti != null && !templates.Any(t => t.RevisionGUID == ti.ItemRevisionGUID()))
            {
                var item = CreateTemplate(ti);
                footprintsFromServer.Add(item);
                // Not forced, so the reload may be served from the cache; the callback appends
                // footprintsFromServer, which now holds the pick.
                RefreshServerTemplates(false, new[] { TTemplateKind.Footprint });
                // Runs against the list as it is when called, without creation.
                ApplyDefaults(new List<TemplateInfoViewModel>() { item }, false);
            }
        }

        private void Clone()
        {
            // The same edit call with true opens a clone of the selected revision.
            templateManager.EditServerTemplate(CurrentTemplateInfo.RevisionGUID, true);
        }

        private void Download()
        {
            templateManager.DownloadServerTemplate(CurrentTemplateInfo.RevisionGUID);
        }

        private void ChangeState()
        {
            // A lifecycle state change reloads only the selected template's kind when the manager
            // reports success.
            if (templateManager.ChangeStateServerTemplate(CurrentTemplateInfo.RevisionGUID))
            {
                RefreshServerTemplates(true, new[] { CurrentTemplateInfo.Kind });
            }
        }

        private void History()
        {
            templateManager.OpenHistoryServerTemplate(CurrentTemplateInfo.ItemGUID);
        }

        private void Properties()
        {
            // Property edits may touch any kind, so all server kinds are reloaded.
            if (templateManager.EditPropertiesServerTemplate(CurrentTemplateInfo.ItemGUID))
            {
                RefreshServerTemplates(true);
            }
        }

        private TemplateInfoViewModel CreateTemplate(ITemplateInfo templateInfo)
        {
            // Only server templates get extra data: the vault display name, whether the vault is
            // the logged-in one, and the lifecycle state name and color.
            var template = new TemplateInfoViewModel(templateInfo);
            if (template.Location == TemplateLocation.Server)
            {
                var vault = GetVaultByGUID(template.VaultGUID);
                if (vault != null)
                {
                    template.LocationName = vault.GetHRID();
                    // With no logged-in vault the left side is null while VaultGUID is non-empty
                    // here, because the vault was found by it, so the flag is false.
                    template.IsVaultConnected = loggedinVault?.GetVaultGUID() == template.VaultGUID;
                }
                if (IsLifecycleAvailable)
                {
                    var state = lifeCycleStates?.FirstOrDefault(s => s.GetGUID() == template.RevisionStateGUID);
                    if (state != null)
                    {
                        template.RevisionState = state.GetHRID();
                        // The state's text color is formatted as eight hex digits, converted by
                        // the helper, and prefixed with # for HTML-style binding.
                        template.RevisionStateHtmlColor = $"#{Utils.GetRevisionStateTrueColor(state.GetTextColor().ToString("X8"))}";
                    }
                }
            }
            return template;
        }

        /// <summary>
        /// Example: SetStateControls starts three loads, so the counter goes 0, 1, 2, 3 and the UI
        /// is disabled on the first; it is re-enabled only when the third callback brings it back
        /// to zero.
        /// </summary>
        private void SetLoadingStatus()
        {
            if (loadingCounter == 0)
            {
                IsUiDisabled = true;
            }
            loadingCounter++;
        }

        private void ResetLoadingStatus()
        {
            // Clamping at zero keeps an extra reset, such as the one in SetStateControls, from
            // making the counter negative.
            loadingCounter--;
            if (loadingCounter < 0)
            {
                loadingCounter = 0;
            }
            if (loadingCounter == 0)
            {
                IsUiDisabled = false;
            }
        }

        private void RefreshServerTemplates(bool forceRefresh, TTemplateKind[] kinds = null)
        {
            SetLoadingStatus();
            asyncServerTemplatesResultKinds = kinds ?? allKinds;
            // The handle is kept so a later SetStateControls can cancel this callback before
            // starting new loads.
            asyncServerTemplatesResult = templateManager.AsyncGetServerTemplateListForEditing(new TTemplateKindSet(asyncServerTemplatesResultKinds), forceRefresh, OnServerTemplatesResult);
        }

        private void OnServerTemplatesResult(ITemplatesAsyncResult result)
        {
            // On failure the current list is left as it is; only the error flag and the loading
            // count change.
            if (!result.IsSuccess())
            {
                IsLoadingServerError = true;
                ResetLoadingStatus();
                return;
            }
            if (asyncServerTemplatesResultKinds == null)
            {
                IsLoadingServerError = true;
                ResetLoadingStatus();
                return;
            }
            IsLoadingServerError = false;
            // Server defaults of the reloaded kinds are captured before their entries are removed
            // so they can be re-marked on the fresh entries.
            var defaults = templates.Where(t => t.IsDefault && asyncServerTemplatesResultKinds.Contains(t.Kind) && t.Location == TemplateLocation.Server).ToList();
            templates.RemoveAll(t => asyncServerTemplatesResultKinds.Contains(t.Kind) && t.Location == TemplateLocation.Server);
            // New view models are built for every returned template, so selection and defaults are
            // restored by identity matching, not by reference.
            var newValues = result.TemplateList().GetEnumerable<ITemplateInfo>().Select(ti => CreateTemplate(ti)).ToList();
            templates.AddRange(newValues);
            if (asyncServerTemplatesResultKinds.Contains(TTemplateKind.Footprint))
            {
                templates.AddRange(footprintsFromServer);
            }
            // Settings defaults are applied first with creation; the captured session defaults
            // follow without creation, so for the same kind and subkind the session choice wins.
            ApplyDefaults(defaultsFromSettings, true);
            ApplyDefaults(defaults, false);
            asyncServerTemplatesResult = null;
            ResetLoadingStatus();
        }

        private void RefreshLocalTemplates(string folderPath, TTemplateKind[] kinds = null)
        {
            SetLoadingStatus();
            asyncLocalTemplatesResultKinds = kinds ?? allKinds;
            asyncLocalTemplatesResult = templateManager.AsyncGetLocalTemplateListForEditing(new TTemplateKindSet(asyncLocalTemplatesResultKinds), folderPath, OnLocalTemplatesResult);
        }

        private void OnLocalTemplatesResult(ITemplatesAsyncResult result)
        {
            // A local load error is shown only while local templates are selected for display.
            if (!result.IsSuccess())
            {
                if (SelectedTemplateSource == TTemplateSource.Local)
                {
                    IsLoadingLocalError = true;
                }
                ResetLoadingStatus();
                return;
            }
            if (asyncLocalTemplatesResultKinds == null)
            {
                if (SelectedTemplateSource == TTemplateSource.Local)
                {
                    IsLoadingLocalError = true;
                }
                ResetLoadingStatus();
                return;
            }
            IsLoadingLocalError = false;
            // Same replace-and-reapply pattern as the server callback, limited to local entries of
            // the requested kinds.
            var defaults = templates.Where(t => t.IsDefault && asyncLocalTemplatesResultKinds.Contains(t.Kind) && t.Location == TemplateLocation.Local).ToList();
            templates.RemoveAll(t => asyncLocalTemplatesResultKinds.Contains(t.Kind) && t.Location == TemplateLocation.Local);
            var newValues = result.TemplateList().GetEnumerable<ITemplateInfo>().Select(ti => CreateTemplate(ti)).ToList();
            templates.AddRange(newValues);
            ApplyDefaults(defaultsFromSettings, true);
            ApplyDefaults(defaults, false);
            // Restored last so they override the settings defaults applied above; saved entries
            // now overridden by a server default of the same kind and subkind are dropped first.
            if (isLocalShowedAfterHide)
            {
                //if we hid and then showed local places, we need to restore local defaults, that were before hiding.
                ApplyDefaults(GetSavedBeforeHideLocalDefaults(), false);
                localDefaultsBeforeHide.Clear();
                isLocalShowedAfterHide = false;
            }
            asyncLocalTemplatesResult = null;
            ResetLoadingStatus();
        }

        private void RetreiveDefaults()
        {
            SetLoadingStatus();
            // Defaults are read through the manager's Local source.
            asyncDefaultTemplatesResult = templateManager.AsyncGetDefaultTemplateList(TTemplateSource.Local, OnDefaultsResult);
        }

        private void OnDefaultsResult(ITemplatesAsyncResult result)
        {
            if (!result.IsSuccess())
            {
                ResetLoadingStatus();
                return;
            }
            // Settings defaults replace the previous list; the defaults marked at this moment are
            // re-applied afterwards so that choices made in the session win.
            defaultsFromSettings = result.TemplateList().GetEnumerable<ITemplateInfo>().Select(ti => CreateTemplate(ti)).ToList();
            var defaults = templates.Where(t => t.IsDefault).ToList();
            ApplyDefaults(defaultsFromSettings, true);
            ApplyDefaults(defaults, false);
            asyncDefaultTemplatesResult = null;
            ResetLoadingStatus();
        }

        /// <summary>
        /// Applies each entry in order, so a later entry for the same kind and subkind overrides an
        /// earlier one. Without creation, entries with no match in the list are skipped.
        /// </summary>
        private void ApplyDefaults(List<TemplateInfoViewModel> defaultsList, bool createIfNotFound)
        {
            // Server defaults that still need a display path are grouped by vault GUID so the path
            // lookup runs once per vault.
            var errorsDictionary = new Dictionary<string, List<TemplateInfoViewModel>>();
            foreach (var def in defaultsList)
            {
                var existTemplate = GetExistingTemplate(def);
                if (existTemplate != null || createIfNotFound)
                {
                    // Unmarks every entry with the same kind and subkind, local and server alike,
                    // so at most one default per kind and subkind remains after each step.
                    foreach (var t in templates.Where(t => t.Kind == def.Kind && t.SubKind == def.SubKind))
                    {
                        t.IsDefault = false;
                    }
                    TemplateInfoViewModel newTemp = null;
                    if (existTemplate != null)
                    {
                        existTemplate.IsDefault = true;
                        newTemp = existTemplate;
                    }
                    else if (createIfNotFound)
                    {
                        def.IsDefault = true;
                        templates.Add(def);
                        newTemp = def;
                    }
                    // Only newly marked server defaults without a path get a lookup; the check
                    // also writes the status text shown while it runs.
                    if (CheckNeedToSetPath(newTemp))
                    {
                        if (errorsDictionary.TryGetValue(newTemp.VaultGUID, out var list))
                        {
                            list.Add(newTemp);
                            errorsDictionary[newTemp.VaultGUID] = list;
                        }
                        else
                        {
                            list = new List<TemplateInfoViewModel>() { newTemp };
                            errorsDictionary.Add(newTemp.VaultGUID, list);
                        }
                    }
                }
            }
            foreach (var errorDictItem in errorsDictionary)
            {
                // Each vault's group is passed to SetServerTemplatePath once.
                SetServerTemplatePath(errorDictItem.Value);
            }
            RefreshCollections();
        }

        private bool CheckNeedToSetPath(TemplateInfoViewModel template)
        {
            // Local templates, entries that already have a path, and kinds outside the defaults
            // grid need no lookup.
            if (template == null || template.Location != TemplateLocation.Server || !string.IsNullOrEmpty(template.TemplatePath) || !Consts.DefaultsGridKinds.Contains(template.Kind))
            {
                return false;
            }
            // A server default missing its vault, folder or item ID cannot be resolved, so it is
            // labelled as a wrong reference and skipped.
            if (string.IsNullOrEmpty(template.VaultGUID) || string.IsNullOrEmpty(template.FolderGUID) || string.IsNullOrEmpty(template.ItemHRID))
            {
                template.TemplatePath = WrongLinkStatus;
                return false;
            }
            template.TemplatePath = CheckingLinkStatus;
            return true;
        }

        private IEDMS_Vault GetVaultByGUID(string vaultGUID)
        {
            if (string.IsNullOrEmpty(vaultGUID))
            {
                return null;
            }
            if (!guidVaultCache.TryGetValue(vaultGUID, out var vault))
            {
                // The vault manager may be absent, in which case the lookup returns null and
                // nothing is cached.
                vault = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(vaultGUID);
                if (vault != null)
                {
                    guidVaultCache.Add(vaultGUID, vault);
                }
            }
            return vault;
        }

        /// <summary>
        /// Handles a folder listing request whose context carries the vault, the templates to
        /// resolve and the vault display name; a failed listing or any missing parameter ends the
        /// handler with nothing changed.
        /// </summary>
        private void OnFoldersResult(object result)
        {
            if(result is IULB_FoldersResult folderResult)
            {
                if (!folderResult.GetOutput().GetSuccess())
                {
                    return;
                }
                if (asyncFoldersResults.Contains(folderResult))
                {
                    asyncFoldersResults.Remove(folderResult);
                }
                var context = folderResult.GetContext();
                if (!(context.GetParameterIntf("vault") is IEDMS_Vault vault))
                {
                    return;
                }
                if (!(context.GetParameterIntf("templateList") is List<TemplateInfoViewModel> templateList))
                {
                    return;
                }
                string vaultHRID = context.GetParameter("vaultHRID", (string)null);
                if (vaultHRID == null)
                {
                    return;
                }
                // GetSubfoldersList adds each root and all its descendants to the same set, so
                // resultFolders holds the whole tree flattened.
                var folders = folderResult.GetFolders().GetEnumerable<IULB_Folder>().ToList();
                HashSet<IULB_Folder> resultFolders = new HashSet<IULB_Folder>();
                foreach (var folder in folders)
                {
                    foreach (var subFolder in GetSubfoldersList(folder, resultFolders))
                    {
                        resultFolders.Add(subFolder);
                    }
                }
                if (!vaultFoldersCache.ContainsKey(vault))
                {
                    vaultFoldersCache.Add(vault, resultFolders);
                }
                // The freshly listed folders are used, so lookups here do not read the cache.
                SetServerTemplatePath(templateList, vaultHRID, resultFolders);
            }
        }

        private void SetServerTemplatePath(List<TemplateInfoViewModel> templateList, string vaultHRID, HashSet<IULB_Folder> folders)
        {
            foreach (var template in templateList)
            {
                var folderPath = GetFolderPathByInnerGuid(template.FolderGUID, folders, string.Empty);
                // Example: folder B under folder A with item X in vault V gives "V/A/B/X"; a
                // folder GUID absent from the set gives WrongLinkStatus.
                var path = string.IsNullOrEmpty(folderPath) ? WrongLinkStatus : $"{vaultHRID}/{folderPath}{template.ItemHRID}";
                template.TemplatePath = path;
            }
            RefreshCollections();
        }

        /// <summary>
        /// Depth-first walk that adds the folder and every descendant to the given set and returns
        /// that same set.
        /// </summary>
        private HashSet<IULB_Folder> GetSubfoldersList(IULB_Folder folder, HashSet<IULB_Folder> folders)
        {
            folders.Add(folder);
            int count = folder.GetSubFolderCount();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    folders = GetSubfoldersList(folder.GetSubFolder(i), folders);
                }
            }
            return folders;
        }

        /// <summary>
        /// Walks up through parent GUIDs, prepending each folder name with a trailing slash.
        /// Example: B's parent is A and A's parent is not in the set, so the result goes "B/" then
        /// "A/B/". The walk stops at the first GUID that is not in the set.
        /// </summary>
        private string GetFolderPathByInnerGuid(string folderGUID, HashSet<IULB_Folder> folders, string lastPath)
        {
            var folder = folders.FirstOrDefault(f => f.GetGUID() == folderGUID);
            return folder != null
                ? GetFolderPathByInnerGuid(folder.GetParentFolderGUID(), folders, $"{folder.GetHRID()}/{lastPath}")
                : lastPath;
        }

        private TemplateInfoViewModel GetExistingTemplate(TemplateInfoViewModel template)
        {
            if (template == null)
            {
                return null;
            }

            // Local templates match on kind and file path, server ones on kind, vault GUID and
            // item GUID; subkind must match only for the IBIS kind.
            Func<TemplateInfoViewModel, bool> localMatchingCondition =
                t => t.Kind == template.Kind && (t.Kind != TTemplateKind.IBIS || t.SubKind == template.SubKind)
                    && t.TemplatePath == template.TemplatePath;
            Func<TemplateInfoViewModel, bool> serverMatchingCondition =
                t => t.Kind == template.Kind && (t.Kind != TTemplateKind.IBIS || t.SubKind == template.SubKind)
                    && t.VaultGUID == template.VaultGUID && t.ItemGUID == template.ItemGUID;

            Func<TemplateInfoViewModel, bool> matchingCondition =
                template.Location == TemplateLocation.Local ? localMatchingCondition : serverMatchingCondition;

            // Returns the first match in list order, or null when nothing matches.
            return templates.FirstOrDefault(matchingCondition);
        }

        /// <summary>
        /// Called after almost every change; the views are rebuilt completely and any loading
        /// progress dialog is hidden each time.
        /// </summary>
        private void RefreshCollections()
        {
            RefreshTemplatesCollectionView();
            RefreshDefaultsCollectionView();
            DialogService.HideLoadingProgressDialog();
        }

        private void RefreshTemplatesCollectionView()
        {
            var item = CurrentTemplateInfo;
            // A new view over the same list is created on each call and announced below, so
            // bindings pick up the new sort, group and filter state.
            Templates = new CollectionViewSource { Source = templates }.View;
            Templates.SortDescriptions.Clear();
            Templates.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.Location), ListSortDirection.Ascending));
            Templates.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.KindOrder), ListSortDirection.Ascending));
            Templates.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.TemplateName), ListSortDirection.Ascending));
            Templates.GroupDescriptions.Clear();
            Templates.GroupDescriptions.Add(new PropertyGroupDescription(nameof(TemplateInfoViewModel.LocationName)));
            // Server entries are always shown; local ones only when Local is the selected source.
            // Only kinds listed for the templates grid appear.
            Templates.Filter = t => t is TemplateInfoViewModel tm && Consts.TemplatesGridKinds.Contains(tm.Kind) && (tm.Location == TemplateLocation.Server || SelectedTemplateSource == TTemplateSource.Local);
            OnPropertyChanged(nameof(Templates));
            // The old selection may have been replaced by a new view model after a reload, so it
            // is matched by identity; otherwise the first visible entry is selected.
            var newCurTemp = GetExistingTemplate(item);
            CurrentTemplateInfo = newCurTemp ?? Templates.Cast<TemplateInfoViewModel>().FirstOrDefault();
        }

        private void RefreshDefaultsCollectionView()
        {
            var item = CurrentDefaultTemplate;
            Defaults = new CollectionViewSource { Source = templates }.View;
            Defaults.SortDescriptions.Clear();
            Defaults.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.Location), ListSortDirection.Ascending));
            Defaults.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.KindOrder), ListSortDirection.Ascending));
            Defaults.SortDescriptions.Add(new SortDescription(nameof(TemplateInfoViewModel.TemplateName), ListSortDirection.Ascending));
            Defaults.GroupDescriptions.Clear();
            Defaults.GroupDescriptions.Add(new PropertyGroupDescription(nameof(TemplateInfoViewModel.LocationName)));
            // Shows only entries marked default whose kind belongs to the defaults grid, with the
            // same Local-source rule for local entries.
            Defaults.Filter = t => t is TemplateInfoViewModel tm && tm.IsDefault && Consts.DefaultsGridKinds.Contains(tm.Kind) && (tm.Location == TemplateLocation.Server || SelectedTemplateSource == TTemplateSource.Local);
            OnPropertyChanged(nameof(Defaults));
            var newCurTemp = GetExistingTemplate(item);
            CurrentDefaultTemplate = newCurTemp ?? Defaults.Cast<TemplateInfoViewModel>().FirstOrDefault();
        }

        internal void OnLoaded()
        {
            // Clearing both selections makes the rebuild select the first entry of each view.
            CurrentTemplateInfo = null;
            CurrentDefaultTemplate = null;
            RefreshCollections();
        }

        internal void OnLayoutUpdated()
        {
            // IsLifecycleAvailable is an auto-property without change notification, so bindings
            // are told about it here.
            OnPropertyChanged("IsLifecycleAvailable");
        }

        internal bool GetModified()
        {
            // The conditional binds looser than ||, so a change of source or folder compared with
            // the preferences reports modified; otherwise the unsaved-defaults flag decides.
            // Without preferences the expected source is Local and the expected path null.
            return
                SelectedTemplateSource != (preferences?.GetTemplateSource() ?? TTemplateSource.Local)
                || TemplatesFolderPath != preferences?.GetTemplatePath_NotExpanded()
                ? true
                : defaultsModified;
        }

        internal void GetStateControls()
        {
            preferences?.SetTemplateSource(SelectedTemplateSource);
            preferences?.SetTemplatePath_NotExpanded(TemplatesFolderPath);
            // Local defaults hidden by a Server-only view are added so they are saved too; Union
            // drops entries that are already present.
            defaultsFromSettings = templates.Where(t => t.IsDefault).ToList().Union(GetSavedBeforeHideLocalDefaults()).ToList();
            templateManager.SetDefaultTemplateList(defaultsFromSettings.Select(t => t.GetTemplateInfo()).ToList());
            // Saved defaults also become the settings defaults used in later rebuilds, and the
            // modified flag is cleared.
            defaultsModified = false;
        }

        private List<TemplateInfoViewModel> GetSavedBeforeHideLocalDefaults()
        {
            // Saved local defaults whose kind and subkind now have a server default are dropped;
            // the stored list itself is changed and then returned.
            localDefaultsBeforeHide.RemoveAll(def =>
                templates.Any(
                    t => t.IsDefault
                        && t.Kind == def.Kind
                        && t.SubKind == def.SubKind
                        && t.Location == TemplateLocation.Server));
            return localDefaultsBeforeHide;
        }

        internal void SetStateControls()
        {
            defaultsModified = false;
            // IsConnected follows the logged-in vault, which IsCurrentTemplateInfoConnected
            // dereferences once IsConnected is true.
            loggedinVault = Utils.GetLoggedinVault();
            IsConnected = loggedinVault != null;
            // The guard keeps the source setter from refreshing here; full loads start at the end
            // of this method.
            isProgramChange = true;
            SelectedTemplateSource = preferences?.GetTemplateSource() ?? TTemplateSource.Local;
            TemplatesFolderPath = preferences?.GetTemplatePath_NotExpanded();
            isProgramChange = false;
            // Lists are cleared and pending callbacks cancelled before new loads, so results of
            // earlier requests cannot write into the fresh state.
            ClearCaches();
            ClearAsyncResults();
            // The reset re-enables the UI when the counter reaches zero, and the counter is then
            // forced to zero so the three loads below start the count fresh.
            ResetLoadingStatus();
            loadingCounter = 0;
            IsLoadingLocalError = false;
            IsLoadingServerError = false;
            IsDefaultsMode = false;

            // Lifecycle states are fetched only when the feature is available; CreateTemplate uses
            // them for state names and colors.
            IsLifecycleAvailable = Utils.IsLifecycleFeatureAvailable();
            if (IsLifecycleAvailable)
            {
                lifeCycleStates = templateManager.GetLifeCycleStates();
            }
            // Server and local lists load in parallel with the settings defaults; each callback
            // re-applies defaults, so they can finish in any order.
            RefreshServerTemplates(true);
            RefreshLocalTemplates(TemplatesFolderPath);
            RetreiveDefaults();
        }

        private void ClearCaches()
        {
            // Every list and cache is emptied, including saved hidden local defaults and footprint
            // picks.
            templates.Clear();
            localDefaultsBeforeHide.Clear();
            defaultsFromSettings.Clear();
            footprintsFromServer.Clear();
            guidVaultCache.Clear();
            vaultFoldersCache.Clear();
        }

        private void ClearAsyncResults()
        {
            // Cancelling each callback before clearing the handles stops late results from
            // changing the state that was just reset.
            foreach (var result in asyncFoldersResults)
            {
                result.CancelCallback();
            }
            asyncFoldersResults.Clear();
            if (asyncServerTemplatesResult != null)
            {
                asyncServerTemplatesResult.CancelCallback();
                asyncServerTemplatesResult = null;
            }
            if (asyncLocalTemplatesResult != null)
            {
                asyncLocalTemplatesResult.CancelCallback();
                asyncLocalTemplatesResult = null;
            }
            if (asyncDefaultTemplatesResult != null)
            {
                asyncDefaultTemplatesResult.CancelCallback();
                asyncDefaultTemplatesResult = null;
            }
        }

        /// <summary>
        /// Resets the source to Local, the folder to the default path and unmarks all defaults
        /// without reloading; the flag makes GetModified report the change.
        /// </summary>
        internal void SetDefaultState()
        {
            isProgramChange = true;
            SelectedTemplateSource = TTemplateSource.Local;
            // The guard keeps the source change from triggering a refresh, since the views are
            // rebuilt below anyway.
            TemplatesFolderPath = Utils.GetDefaultTemplatePath();
            isProgramChange = false;
            foreach (var template in templates)
            {
                template.IsDefault = false;
            }
            localDefaultsBeforeHide.Clear();
            defaultsModified = true;
            RefreshCollections();
        }
    }
}
