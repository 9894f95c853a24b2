/*
 * Migrates source component libraries into a server vault. Libraries are loaded from files,
 * processed in staged async steps, checked into violation lists and then handed to a Migrator,
 * which reports progress through events. LibraryList holds the loaded roots. Splitting replaces a
 * root by its children in a cached process list, which GetLibraryListToProcess rebuilds after
 * every ResetLibraryListToProcess. Refresh does nothing until InitializeLibraryMigratorAsync has
 * completed, and Validate marks entities to release only when no error violation remains.
 * MigrateAsync takes only libraries whose CanBeReleased is true, and settings round-trip through
 * versioned JSON configuration files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.SupplyChain.Views;
using Melnotro.Dxp.Interfaces;
using static Basic.DotNetHelpers;
using DXP;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ComponentTemplateManager;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using Melnotro.Dxp.Classes;
using LibraryMigrator.Engine.ComponentDuplicates;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.ImportExport.Services;
using LibraryMigrator.Engine.ImportExport.StoreData;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ModelManager;
using LibraryMigrator.Engine.ModelManager.Types;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Engine.Violations;
using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using Rt_EDMS;
using TEDMS_VaultFlag = Rt_EDMS.TEDMS_VaultFlag;

namespace LibraryMigrator.Engine
{
    public partial class LibraryMigratorService : ILibraryMigratorService, IDisposable
    {
        /// <summary>
        /// Structure version written into exported configuration files. On import only the major
        /// part is checked, and any value from 1 through ConfigStructureMajorVersion is accepted.
        /// The minor part is written but never compared.
        /// </summary>
        private const int ConfigStructureMajorVersion = 2;
        private const int ConfigStructureMinorVersion = 1;
        /// <summary>
        /// Feature keys passed to CommonHelper.TrackFeature by the Track* methods when MigrateAsync
        /// starts. A key can be sent many times in one run, once for each library, mapping or
        /// changed setting that qualifies.
        /// </summary>
        private const string FeatureNameAdvancedSettingChanged = "AdvancedSettingChanged";
        private const string FeatureNameComponentCount = "ComponentCount";
        private const string FeatureNameConfigurationUsed = "ConfigurationUsed";
        private const string FeatureNameCustomLibraryGrouping = "CustomLibraryGrouping";
        private const string FeatureNameCustomPartChoiceMapping = "CustomPartChoiceMapping";
        private const string FeatureNameSourceLibraryType = "SourceLibraryType";
        private const string FeatureNameSubLibraryCount = "SubLibraryCount";
        private const string FeatureNameTemplateParameterMapping = "TemplateParameterMapping";

        /// <summary>
        /// These three stores are created with the service and shared by every Library it builds.
        /// Removing or merging a library must also purge that library's entries here, as
        /// RemoveLibrary and MergeLibraries do.
        /// </summary>
        private readonly LibraryModelManager modelManager = new LibraryModelManager();
        private readonly LibraryComponentTemplateManager componentTemplateManager = new LibraryComponentTemplateManager();
        private readonly VaultSettingsStorage vaultSettingsStorage = new VaultSettingsStorage();

        /// <summary>
        /// Collaborators passed through to every Library built in CreateLibraryList.
        /// serverDataProvider also answers the login, vault, folder and validation queries used
        /// throughout this class.
        /// </summary>
        private readonly IServerDataProvider serverDataProvider;
        private readonly IMigrationDirectoryService directoryService;
        private readonly ParameterValueConvertor parameterValueConvertor;
        private readonly ServerParameterFactory serverParameterFactory;
        /// <summary>
        /// Created lazily by GetLoadContext and reused for every file loaded, so PCB libraries
        /// registered earlier stay known to later loads. Dispose clears it.
        /// </summary>
        private ILibraryLoadContext loadContext;
        /// <summary>
        /// Cache of the flattened list of libraries to process. Null means stale, and
        /// GetLibraryListToProcess rebuilds it on the next access, so any change to skip or split
        /// state must be followed by ResetLibraryListToProcess.
        /// </summary>
        private List<ILibrary> libraryListToProcess;

        /// <summary>
        /// Assigned during InitializeAsync and stays null when the supply chain entry or its part
        /// manager is missing. CheckMigratePartChoiceAvailabilityViolation then adds an Info
        /// violation saying part choices will not be migrated.
        /// </summary>
        private IPartProvider partProvider;
        /// <summary>
        /// Non-null only while MigrateAsync is running, which is why StopMigration does nothing at
        /// other times.
        /// </summary>
        private Migrator migrator;
        /// <summary>
        /// Full server path of the preferred folder, resolved at initialization and handed to every
        /// Library created afterwards. It is empty when no folder GUID was given, and libraries
        /// created before initialization receive the field's null default.
        /// </summary>
        private string preferredFolderPath;
        /// <summary>
        /// Set only as the last step of InitializeAsync, so an exception or cancellation part way
        /// leaves it false and the next call starts initialization again.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// One-shot request set by AddLibrary when a PCB library file is added.
        /// FixMissedFootprintsIssues clears it on entry, so relinking is tried once per such
        /// addition, at the next Refresh or Validate.
        /// </summary>
        private bool canTryToFixMissedFootprintsIssues;
        /// <summary>
        /// The list given to the ProcessLibrariesAsync run in progress, null outside a run.
        /// SplitLibraries uses its nullness to tell a standalone call from one made inside a run.
        /// </summary>
        private List<ILibrary> processingLibraries;
        /// <summary>
        /// Cancellation flag polled before and inside every processing stage.
        /// CancelProcessLibraries sets it and each ProcessLibrariesAsync run resets it at the
        /// start.
        /// </summary>
        private bool isCanceledProcessLibraries;

        public ILibraryModelManager ModelManager => this.modelManager;
        public ILibraryComponentTemplateManager ComponentTemplateManager => this.componentTemplateManager;
        /// <summary>
        /// Holds root libraries only; children made by splitting are reached through
        /// ChildLibraryList and are not stored here.
        /// </summary>
        public List<ILibrary> LibraryList { get; }
        /// <summary>
        /// Violations not tied to a library or component. Validate clears and refills this list on
        /// each call.
        /// </summary>
        public List<ViolationGeneralBase> ViolationList { get; }
        public List<ReportData> Report { get; }
        /// <summary>
        /// Both become true as soon as one library is loaded. ImportConfiguration does not read
        /// CanImportConfiguration and instead requires a server login.
        /// </summary>
        public bool CanExportConfiguration => this.LibraryList.Any();
        public bool CanImportConfiguration => this.LibraryList.Any();

        /// <summary>
        /// Stores the collaborators and creates empty lists. No server work is done until
        /// InitializeLibraryMigratorAsync.
        /// </summary>
        public LibraryMigratorService(IServerDataProvider serverDataProvider, IMigrationDirectoryService directoryService, ParameterValueConvertor parameterValueConvertor, ServerParameterFactory serverParameterFactory)
        {
            this.isInitialized = false;

            this.serverDataProvider = serverDataProvider;
            this.directoryService = directoryService;
            this.parameterValueConvertor = parameterValueConvertor;
            this.serverParameterFactory = serverParameterFactory;

            this.LibraryList = new List<ILibrary>();
            this.ViolationList = new List<ViolationGeneralBase>();
            this.Report = new List<ReportData>();
        }

        /// <summary>
        /// ProcessProgressEvent handlers may set Cancel on the arguments to stop initialization or
        /// a processing stage. The migration events are relayed from the Migrator through the
        /// Handle* methods.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProcessProgressEvent;
        public event EventHandler<EntityMigrationProgressEventArgs> EntityMigrationProgressEvent;
        public event EventHandler<BeginMigrationEventArgs> BeginMigrationEvent;
        public event EventHandler<EndMigrationEventArgs> EndMigrationEvent;
        public event EventHandler<UpdateMigrationProgressEventArgs> UpdateMigrationProgressEvent;
        public event EventHandler<EventArgs> ConfigurationImportedEvent;

        public bool CheckLoginToServer()
        {
            return this.serverDataProvider.CheckLoginToServer();
        }

        /// <summary>
        /// Returns true at once when already initialized. If a progress handler cancels, it returns
        /// false without doing any work. Otherwise it awaits InitializeAsync, and exceptions from
        /// that call reach the caller.
        /// </summary>
        public async Task<bool> InitializeLibraryMigratorAsync(string preferredFolderGuid)
        {
            if (this.isInitialized)
            {
                return true;
            }

            if (!this.ThrowProcessEventAndCheckCancel("Initializing library migrator..."))
            {
                return false;
            }

            await this.InitializeAsync(preferredFolderGuid);
            return true;
        }

        /// <summary>
        /// Does nothing when no library is loaded. FileMode.Create truncates an existing file, and
        /// any I/O or serialization error is shown in an error dialog instead of being thrown.
        /// </summary>
        public void ExportConfiguration(string filePath)
        {
            if (!this.CanExportConfiguration)
            {
                return;
            }

            try
            {
                using (var fs = new FileStream(filePath, FileMode.Create))
                {
                    this.WriteConfiguration(fs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.ShowError("Export configuration error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Requires a login. The whole file is read into memory and parsed twice: first as
        /// version-only data, so an unsupported file fails before the full model is read, then as
        /// the complete configuration. The success dialog and ConfigurationImportedEvent follow
        /// only when a stored root matched a loaded library. Every exception, including one from
        /// the version check, ends in an error dialog.
        /// </summary>
        public void ImportConfiguration(string filePath)
        {
            if (!this.serverDataProvider.CheckLoginToServer())
            {
                return;
            }

            try
            {
                bool isApplied;

                using (var fs = new FileStream(filePath, FileMode.Open))
                {
                    // A single Read may return fewer bytes than requested, so a short read is
                    // treated as an error rather than parsing a cut-off document.
                    var bytes = new byte[fs.Length];
                    var readCount = fs.Read(bytes, 0, bytes.Length);
                    if (readCount != bytes.Length)
                    {
                        throw new Exception("Read stream error");
                    }

                    // Throws before ReadAndApplyConfiguration runs when the major version is
                    // outside the accepted range, so no settings are changed.
                    this.ReadAndCheckConfigurationVersion(bytes);
                    this.ReadAndApplyConfiguration(bytes, out isApplied);
                }

                if (isApplied)
                {
                    this.DoConfigurationImported(EventArgs.Empty);
                    MessageBox.ShowInfo("Configuration imported successfully", "Information");
                }
                else
                {
                    MessageBox.ShowWarning("Configuration does not match source library", "Warning");
                }
            }
            catch (Exception ex)
            {
                MessageBox.ShowError("Import configuration error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Reloads server-side lookup lists and lets each library resolve its settings against them
        /// again. It returns silently before initialization or without a login, and errors are
        /// shown in a dialog.
        /// </summary>
        public void Refresh()
        {
            if (!this.isInitialized || !this.serverDataProvider.CheckLoginToServer())
            {
                return;
            }

            try
            {
                using (new WaitCursor())
                {
                    this.RefreshComponentTypeTagList();

                    // Roots and their children are refreshed together, because split children hold
                    // their own settings that refer to the reloaded naming schemes, lifecycle
                    // definitions and templates.
                    var totalLibraryList = this.CollectTotalLibraryList(this.LibraryList);
                    this.RefreshRevisionNamingSchemeList(totalLibraryList);
                    this.RefreshLifeCycleDefinitionList(totalLibraryList);
                    this.RefreshComponentTemplateList(totalLibraryList);

                    // Consumes the pending footprint relinking request if AddLibrary set one;
                    // otherwise it returns at once.
                    this.FixMissedFootprintsIssues();
                }
            }
            catch (Exception ex)
            {
                MessageBox.ShowError("Refresh data error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Returns null for an empty path, a missing file, an unsupported extension, a file already
        /// loaded (FilePath compared with IsSameText) or a library whose kind is rejected. On
        /// success the new roots are appended and returned: one per sub-library for an integrated
        /// library, otherwise exactly one.
        /// </summary>
        public List<ILibrary> AddLibrary(string libraryFilePath)
        {
            if (string.IsNullOrEmpty(libraryFilePath)
                || !File.Exists(libraryFilePath)
                || !CommonHelper.IsSupportedLibraryFile(libraryFilePath)
                || this.IsLibraryLoaded(libraryFilePath))
            {
                return null;
            }

            var library = this.LoadLibrary(libraryFilePath);
            if (library == null || !this.IsSupportedLibrary(library))
            {
                return null;
            }

            var libraryList = this.CreateLibraryList(library);
            this.LibraryList.AddRange(libraryList);

            // New roots change what must be processed, so the cached process list is dropped.
            this.ResetLibraryListToProcess();

            // A newly added footprint library may provide footprints that other libraries could
            // not find, so relinking is requested for the next Refresh or Validate.
            if (CommonHelper.IsPcbLibraryFile(libraryFilePath))
            {
                this.canTryToFixMissedFootprintsIssues = true;
            }

            return libraryList;
        }

        /// <summary>
        /// Ignores null and anything not in LibraryList, so only roots can be removed. Children are
        /// purged first from the vault settings index, template references, model manager and
        /// template manager, then the root itself. The process cache is then dropped and model
        /// flags are recomputed over what remains.
        /// </summary>
        public void RemoveLibrary(ILibrary library)
        {
            if (library == null || !this.LibraryList.Contains(library))
            {
                return;
            }

            foreach (var childLibrary in library.ChildLibraryList)
            {
                this.vaultSettingsStorage.RemoveLibraryIndex(childLibrary.Name);

                // Any loaded root whose template setting names this library by readable name falls
                // back to MatchComponentType, so no setting points at a removed library.
                this.RemoveReferenceToLibraryComponentTemplate(childLibrary);
                this.modelManager.RemoveSourceLibrary(childLibrary as Library);
                this.componentTemplateManager.RemoveLibraryTemplates(childLibrary as Library);
            }

            this.RemoveReferenceToLibraryComponentTemplate(library);
            this.modelManager.RemoveSourceLibrary(library as Library);
            this.componentTemplateManager.RemoveLibraryTemplates(library as Library);

            this.LibraryList.Remove(library);

            this.ResetLibraryListToProcess();
            this.UpdateModelsAttributes();
        }

        public List<ILibrary> GetLibraryListToProcess()
        {
            if (this.libraryListToProcess == null)
            {
                this.libraryListToProcess = this.CollectProcessLibraryList(this.LibraryList);
            }

            return this.libraryListToProcess;
        }

        /// <summary>
        /// Splits each non-null Normal library whose IsSplitted is false and loads vault settings
        /// for the new children by name. Each child then rebuilds its naming templates from stored
        /// settings when an index exists, and takes a first backup of its settings. A standalone
        /// call resets the cancel flag first, so an earlier cancelled run cannot block it. Inside
        /// ProcessLibrariesAsync the flag is honoured and checked after every costly step.
        /// </summary>
        public void SplitLibraries(List<ILibrary> libraryList)
        {
            if (this.processingLibraries == null)
            {
                this.isCanceledProcessLibraries = false;
            }

            if (this.isCanceledProcessLibraries || !this.serverDataProvider.CheckLoginToServer())
            {
                return;
            }

            // Libraries whose IsSplitted is already true are passed over; UpdateLibrariesSplitting
            // and the configuration import call MergeLibraries first.
            var splittedList = libraryList.Where(i => i != null && i.Kind == TLibraryKind.Normal && !i.Settings.IsSplitted).ToList();
            if (!splittedList.Any())
            {
                return;
            }

            splittedList.ForEach(i => ((Library)i).Split());

            // Settings for all new children are loaded in one call before the loop, so each
            // GetLibraryIndex below can find them.
            var splittedChildNameList = splittedList.SelectMany(i => i.ChildLibraryList.Select(j => j.Name)).ToList();
            this.vaultSettingsStorage.LoadSettings(splittedChildNameList);

            if (this.isCanceledProcessLibraries)
            {
                return;
            }

            foreach (var parent in splittedList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return;
                }

                foreach (var child in parent.ChildLibraryList)
                {
                    if (this.isCanceledProcessLibraries)
                    {
                        return;
                    }

                    var settingsIndex = this.vaultSettingsStorage.GetLibraryIndex(child.Name);
                    // -1 means no stored settings exist for this child name, and its defaults are
                    // kept.
                    if (settingsIndex != -1)
                    {
                        child.Settings.RecreateEntityNamingTemplateList(this.serverDataProvider.GetFeatureAllowance(), settingsIndex, child.Settings.EntityTypeSettingList);
                    }

                    // Only the first backup is ever taken, so later splits keep that snapshot.
                    if (!child.Settings.IsBackupCreated)
                    {
                        child.Settings.CreateBackup();
                    }
                }

                // Libraries that named the split parent as their template source are reset to
                // MatchComponentType.
                this.RemoveReferenceToLibraryComponentTemplate(parent);
            }

            this.ResetLibraryListToProcess();
        }

        /// <summary>
        /// Reverses SplitLibraries. For each non-null library, its children are purged from the
        /// vault settings index, template references, model manager and template manager before
        /// Merge runs, so none of their registrations outlive them. Unlike SplitLibraries, no login
        /// check is made here.
        /// </summary>
        public void MergeLibraries(List<ILibrary> libraryList)
        {
            // Deferred query that is enumerated twice; Any only tests whether a non-null entry
            // exists.
            var mergeList = libraryList.Where(i => i != null);
            if (!mergeList.Any())
            {
                return;
            }

            foreach (var parent in mergeList)
            {
                foreach (var child in parent.ChildLibraryList)
                {
                    this.vaultSettingsStorage.RemoveLibraryIndex(child.Name);

                    this.RemoveReferenceToLibraryComponentTemplate(child);
                    this.modelManager.RemoveSourceLibrary(child as Library);
                    this.componentTemplateManager.RemoveLibraryTemplates(child as Library);
                }

                ((Library)parent).Merge();
            }

            this.ResetLibraryListToProcess();
        }

        /// <summary>
        /// Requires a login. It merges, then splits the same libraries so they get fresh children
        /// under their current splitting settings. Every child then prepares its content and model
        /// flags are recomputed.
        /// </summary>
        public void UpdateLibrariesSplitting(List<ILibrary> libraryList)
        {
            if (!this.serverDataProvider.CheckLoginToServer())
            {
                return;
            }

            this.MergeLibraries(libraryList);
            this.SplitLibraries(libraryList);

            libraryList.ForEach(i => i.ChildLibraryList.ForEach(j => j.PrepareContent()));

            this.UpdateModelsAttributes();
        }

        /// <summary>
        /// Skipping changes which libraries are flattened into the process list, so the cache is
        /// dropped and model flags are recomputed. A null library is ignored.
        /// </summary>
        public void SetSkipLibraryState(ILibrary library, bool value)
        {
            if (library == null)
            {
                return;
            }

            library.Settings.IsSkipped = value;

            this.ResetLibraryListToProcess();
            this.UpdateModelsAttributes();
        }

        /// <summary>
        /// Runs the loading pipeline in this order: vault settings, components, models, parameters,
        /// splitting, then content preparation over the flattened process list. Each stage returns
        /// false on cancellation or when a progress handler cancels, and the run stops at the first
        /// false. It returns false without a login. Otherwise the result is false if cancellation
        /// was requested at any point, even after the last stage completed.
        /// </summary>
        public async Task<bool> ProcessLibrariesAsync(List<ILibrary> libraryList)
        {
            this.isCanceledProcessLibraries = false;
            // Published so CancelProcessLibraries can reach these libraries while the run is in
            // progress.
            this.processingLibraries = libraryList;

            try
            {
                if (!this.serverDataProvider.CheckLoginToServer())
                {
                    return false;
                }

                if (!await this.LoadSettingsFromServerAsync(libraryList))
                {
                    return false;
                }

                if (!await this.LoadLibrariesComponentListAsync(libraryList))
                {
                    return false;
                }

                if (!await this.LoadLibrariesComponentModelListAsync(libraryList))
                {
                    return false;
                }

                if (!await this.LoadLibrariesParametersAsync(libraryList))
                {
                    return false;
                }

                if (!await this.SplitLibraryListAsync(libraryList))
                {
                    return false;
                }

                // Content is prepared on the flattened list because the previous stage may have
                // replaced roots by their children; skipped libraries are left out.
                var processLibraryList = this.CollectProcessLibraryList(libraryList);
                if (!await this.PrepareLibrariesContentAsync(processLibraryList))
                {
                    return false;
                }
            }
            finally
            {
                // Cleared on every path, exceptions included, so a later CancelProcessLibraries
                // only sets the flag.
                this.processingLibraries = null;
            }

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// May be called while ProcessLibrariesAsync is awaiting. Besides setting the polled flag,
        /// it asks each library of the current run to cancel its own work.
        /// </summary>
        public void CancelProcessLibraries()
        {
            this.isCanceledProcessLibraries = true;

            if (this.processingLibraries != null)
            {
                this.processingLibraries.ForEach(i => i.CancelProcessing());
            }
        }

        /// <summary>
        /// Requires a login. Old violations are cleared, components are linked to templates again
        /// and pending footprint relinking runs before any check, so checks see current links.
        /// General, library, template and component checks follow, then model flags are recomputed.
        /// Returns false when an error remains or nothing can be released, and only on success
        /// marks entities for release.
        /// </summary>
        public bool Validate()
        {
            if (!this.serverDataProvider.CheckLoginToServer())
            {
                return false;
            }

            using (new WaitCursor())
            {
                var libraryList = this.GetLibraryListToProcess();

                this.ClearViolations(libraryList);
                // Links must exist before CheckComponentTemplatesViolations and
                // CheckComponentTemplateHasErrorsViolations, which read component.Template.
                this.UpdateComponentTemplateLinks(libraryList);

                // Runs before the model checks, so footprints found in a newly added PCB library
                // are not reported as missing.
                this.FixMissedFootprintsIssues();

                this.CheckGeneralViolations(libraryList);
                this.CheckLibrariesViolations(libraryList);
                this.CheckComponentTemplatesViolations(libraryList);
                this.CheckComponentsViolations(libraryList);
                this.UpdateModelsAttributes();

                if (!this.GetCheckViolationResult(libraryList))
                {
                    return false;
                }

                // Reached only when the checks passed; resets release flags and lets each process
                // library mark what it will release.
                this.MarkEntitiesToRelease();

                return true;
            }
        }

        /// <summary>
        /// Unlike the other entry points, this throws InvalidOperationException when there is no
        /// login or no process library has CanBeReleased. The report is cleared, vault settings for
        /// the chosen library names are saved and features are tracked before RunAsync, so these
        /// happen even if the run later fails. Migrator callbacks fill Report and relay the
        /// migration events.
        /// </summary>
        public async Task<bool> MigrateAsync()
        {
            if (!this.serverDataProvider.CheckLoginToServer())
            {
                throw new InvalidOperationException("Not logged into server.");
            }

            this.Report.Clear();

            var libraryList = this.GetLibraryListToProcess().Where(i => i.CanBeReleased).ToList();
            if (!libraryList.Any())
            {
                throw new InvalidOperationException("No libraries to migrate.");
            }

            // The migrator receives the same model and template manager instances whose entities
            // Validate marked for release.
            this.migrator = new Migrator(
                libraryList,
                this.modelManager,
                this.componentTemplateManager,
                this.serverDataProvider,
                this.partProvider,
                this.HandleUpdateReport,
                this.HandleEntityMigrationProgress,
                this.HandleBeginMigration,
                this.HandleEndMigration,
                this.HandleUpdateMigrationProgress);

            try
            {
                var libraryNameList = libraryList.Select(i => i.Name).ToList();
                this.vaultSettingsStorage.SaveSettings(libraryNameList);

                this.TrackFeatures(libraryList);

                return await this.migrator.RunAsync();
            }
            finally
            {
                // Cleared even when RunAsync throws, so StopMigration does nothing once the run
                // has ended.
                this.migrator = null;
            }
        }

        public void StopMigration()
        {
            this.migrator?.Stop();
        }

        /// <summary>
        /// Recomputes three derived flags on every model. All are reset first, multiple-relink
        /// marking then runs over releasable components, and each process library marks its
        /// required and replaced models. Callers invoke this after anything that changes the
        /// process list.
        /// </summary>
        public void UpdateModelsAttributes()
        {
            this.modelManager.GetModelList(ModelLibraryType.Undefined).ForEach(i =>
            {
                i.IsMultipleRelinked = false;
                i.IsRequired = false;
                i.IsReplaced = false;
            });

            this.MarkMultipleRelinkedModels();

            this.GetLibraryListToProcess().ForEach(i => ((Library)i).MarkRequiredAndReplacedModels());
        }

        /// <summary>
        /// Lets the user pick a PCB library for one missing footprint of a component. Nothing
        /// changes when the footprint is not missing, the dialog is cancelled, or the chosen file
        /// is not an existing PCB library. When more than one footprint is missing in the process
        /// list, the user can apply the choice to all of them.
        /// </summary>
        public void ChooseFootprintModelLocation(ServerComponent component, string footprintName)
        {
            if (component == null
                || string.IsNullOrEmpty(footprintName))
            {
                return;
            }

            // Takes the first footprint model with this name that the component cannot find yet;
            // if the footprint is already found, the method returns.
            var footprintModel = component.ComponentData.Models.FirstOrDefault(i => i.Type == ModelType.Footprint && i.Name.IsSameText(footprintName) && !component.IsModelExists(i));
            if (footprintModel == null)
            {
                return;
            }

            var filePathList = new string[] { };
            // Only the first selected path is used, even if several are returned.
            if (!CommonHelper.TryToChooseLibrary(new[] { ".PcbLib" }, false, this.GetDefaultLibrariesPath(), out filePathList)
                || !filePathList.Any())
            {
                return;
            }

            var footprintLibraryPath = filePathList[0];
            if (!CommonHelper.IsPcbLibraryFile(footprintLibraryPath)
                || !File.Exists(footprintLibraryPath))
            {
                return;
            }

            var isApplyToAll = false;

            // Counts models, not components, so one component with two missing footprints already
            // leads to the question.
            if (this.IsMultipleAbsentFootprintModelCase())
            {
                var footprintLibraryName = Path.GetFileNameWithoutExtension(footprintLibraryPath);
                if (!this.AskToChooseNewLocationForAllMissedFootprints(footprintLibraryName, footprintName, out isApplyToAll))
                {
                    return;
                }
            }

            List<Tuple<ServerComponent, ComponentModel>> modelInfoList;
            if (!isApplyToAll)
            {
                modelInfoList = new List<Tuple<ServerComponent, ComponentModel>>();
                modelInfoList.Add(new Tuple<ServerComponent, ComponentModel>(component, footprintModel));
            }
            else
            {
                modelInfoList = this.GetAbsentFootprintModelInfoList();
            }

            // One model is created per distinct name, ignoring case, even when several components
            // refer to the same footprint.
            var modelNameList = modelInfoList.Select(i => i.Item2.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            this.modelManager.CreateModelList(footprintLibraryPath, modelNameList);

            // Each component relinks its footprint to the chosen library, then model violations
            // are rechecked once per affected component.
            modelInfoList.ForEach(i => i.Item1.Library.PrepareContentComponentFootprint(i.Item1, i.Item2.Name, footprintLibraryPath));
            modelInfoList.Select(i => i.Item1).Distinct().ToList().ForEach(i => this.RecheckComponentModelsViolations(i));
        }

        /// <summary>
        /// Counts components, not models: the inner break stops at the first missing footprint, so
        /// a component with three missing footprints adds 1.
        /// </summary>
        public int GetComponentCountWithMissedFootprintModels()
        {
            var result = 0;

            foreach (var library in this.GetLibraryListToProcess())
            {
                foreach (var component in library.ComponentList)
                {
                    foreach (var model in component.ComponentData.Models)
                    {
                        if (model.Type == ModelType.Footprint && !component.IsModelExists(model))
                        {
                            result++;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Drops the process cache and clears every library; LibraryList is emptied even if a Clear
        /// throws. The shared managers and the load context are then finalized.
        /// </summary>
        public void Dispose()
        {
            this.ResetLibraryListToProcess();
            this.ClearLibraries();

            this.modelManager.FinalizeData();
            this.componentTemplateManager.Clear();
            this.loadContext?.Clear();

            CommonHelper.CleanupUnusedObjects();
        }

        /// <summary>
        /// Library-level features are tracked once per root, so a library split into five children
        /// reports one SourceLibraryType. Setting-level features are tracked for each migrated
        /// library, child or not.
        /// </summary>
        private void TrackFeatures(List<ILibrary> libraryList)
        {
            var rootLibraryList = this.GetRootLibraryList(libraryList);
            this.TrackBaseLibraryFeatures(rootLibraryList);
            this.TrackCustomLibraryGroupingFeature(rootLibraryList);

            foreach (var library in libraryList)
            {
                this.TrackConfigurationUsedFeature(library);
                this.TrackTemplateParameterMappingFeature(library);
                this.TrackCustomPartChoiceMappingFeature(library);
                this.TrackAdvancedSettingsChangedFeature(library);
            }
        }

        /// <summary>
        /// ComponentCount uses the root's ComponentDataCount. SubLibraryCount is sent only for
        /// roots that are split.
        /// </summary>
        private void TrackBaseLibraryFeatures(List<ILibrary> libraryList)
        {
            foreach (var library in libraryList)
            {
                CommonHelper.TrackFeature(FeatureNameSourceLibraryType, library.ReadableType);
                CommonHelper.TrackFeature(FeatureNameComponentCount, library.ComponentDataCount);

                if (library.Settings.IsSplitted)
                {
                    CommonHelper.TrackFeature(FeatureNameSubLibraryCount, library.ChildLibraryList.Count);
                }
            }
        }

        /// <summary>
        /// For each split root, reports which grouping options are active as one pipe-joined value;
        /// both options give CustomDesignatorMapping|ParameterGrouping. A designator mapping counts
        /// only with a non-empty list, a parameter grouping only with a parameter name, and roots
        /// with neither send nothing.
        /// </summary>
        private void TrackCustomLibraryGroupingFeature(List<ILibrary> libraryList)
        {
            foreach (var library in libraryList)
            {
                if (!library.Settings.IsSplitted)
                {
                    continue;
                }

                var flags = new StringBuilder();
                if (library.Settings.Splitting.IsCustomDesignatorMapping
                    && library.Settings.Splitting.CustomDesignatorMappingList.Any())
                {
                    flags.Append("CustomDesignatorMapping");
                }

                if (library.Settings.Splitting.IsParameterGrouping
                    && !string.IsNullOrEmpty(library.Settings.Splitting.GroupParameterName))
                {
                    if (flags.Length > 0)
                    {
                        flags.Append("|");
                    }

                    flags.Append("ParameterGrouping");
                }

                if (flags.Length > 0)
                {
                    CommonHelper.TrackFeature(FeatureNameCustomLibraryGrouping, flags.ToString());
                }
            }
        }

        /// <summary>
        /// Sends Yes or No per library, depending on whether its settings came from an imported
        /// configuration.
        /// </summary>
        private void TrackConfigurationUsedFeature(ILibrary library)
        {
            var featureValue = library.Settings.ConfigurationUsed ? "Yes" : "No";

            CommonHelper.TrackFeature(FeatureNameConfigurationUsed, featureValue);
        }

        /// <summary>
        /// Only complete, imported template-sourced mappings are reported, one value per mapping in
        /// the form ServerParameter|SourceParameter|Type.
        /// </summary>
        private void TrackTemplateParameterMappingFeature(ILibrary library)
        {
            var templateMappingList = library.ParameterMappingList
                .Where(i => i.Source == DataSource.ComponentTemplate)
                .Where(i => i.IsImported)
                .Where(i => !string.IsNullOrEmpty(i.ServerParameter))
                .Where(i => !string.IsNullOrEmpty(i.SourceParameter))
                .Where(i => !string.IsNullOrEmpty(i.Type))
                .ToList();

            templateMappingList.ForEach(i => CommonHelper.TrackFeature(FeatureNameTemplateParameterMapping, i.ServerParameter + "|" + i.SourceParameter + "|" + i.Type));
        }

        /// <summary>
        /// Each custom part choice mapping with both field names is reported as
        /// NameFieldName|PartNumberFieldName.
        /// </summary>
        private void TrackCustomPartChoiceMappingFeature(ILibrary library)
        {
            var partChoiceMappingList = library.PartChoiceMappingList
                .Where(i => i.IsCustom)
                .Where(i => !string.IsNullOrEmpty(i.NameFieldName))
                .Where(i => !string.IsNullOrEmpty(i.PartNumberFieldName))
                .ToList();

            partChoiceMappingList.ForEach(i => CommonHelper.TrackFeature(FeatureNameCustomPartChoiceMapping, i.NameFieldName + "|" + i.PartNumberFieldName));
        }

        /// <summary>
        /// Sends one AdvancedSettingChanged value per setting modified by the user. Component and
        /// template entity settings are checked for folder path, naming scheme, revision naming
        /// scheme and lifecycle definition. Symbol, footprint and simulation settings are checked
        /// for IsIncluded as well, and a missing entity setting is passed over.
        /// </summary>
        private void TrackAdvancedSettingsChangedFeature(ILibrary library)
        {
            var settings = library.Settings;

            if (settings.IncludeDatasheets.IsModifiedByUser)
            {
                CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, nameof(library.Settings.IncludeDatasheets));
            }

            var componentEntitySetting = settings.GetEntityTypeSetting(EntityType.Component);
            if (componentEntitySetting != null)
            {
                if (componentEntitySetting.FolderPath.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentFolderPath");
                }

                if (componentEntitySetting.NamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentNamingScheme");
                }

                if (componentEntitySetting.RevisionNamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentRevisionNamingScheme");
                }

                if (componentEntitySetting.LifeCycleDefinition.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentLifeCycleDefinition");
                }
            }

            var templateEntitySetting = settings.GetEntityTypeSetting(EntityType.Template);
            if (templateEntitySetting != null)
            {
                if (templateEntitySetting.FolderPath.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentTemplateFolderPath");
                }

                if (templateEntitySetting.NamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentTemplateNamingScheme");
                }

                if (templateEntitySetting.RevisionNamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentTemplateRevisionNamingScheme");
                }

                if (templateEntitySetting.LifeCycleDefinition.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "ComponentTemplateLifeCycleDefinition");
                }
            }

            var symbolEntitySetting = settings.GetEntityTypeSetting(EntityType.Symbol);
            if (symbolEntitySetting != null)
            {
                if (symbolEntitySetting.IsIncluded.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SymbolIsIncluded");
                }

                if (symbolEntitySetting.FolderPath.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SymbolFolderPath");
                }

                if (symbolEntitySetting.NamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SymbolNamingScheme");
                }

                if (symbolEntitySetting.RevisionNamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SymbolRevisionNamingScheme");
                }

                if (symbolEntitySetting.LifeCycleDefinition.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SymbolLifeCycleDefinition");
                }
            }

            var footprintEntitySetting = settings.GetEntityTypeSetting(EntityType.Footprint);
            if (footprintEntitySetting != null)
            {
                if (footprintEntitySetting.IsIncluded.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "FootprintIsIncluded");
                }

                if (footprintEntitySetting.FolderPath.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "FootprintFolderPath");
                }

                if (footprintEntitySetting.NamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "FootprintNamingScheme");
                }

                if (footprintEntitySetting.RevisionNamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "FootprintRevisionNamingScheme");
                }

                if (footprintEntitySetting.LifeCycleDefinition.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "FootprintLifeCycleDefinition");
                }
            }

            var simulationEntitySetting = settings.GetEntityTypeSetting(EntityType.Simulation);
            if (simulationEntitySetting != null)
            {
                if (simulationEntitySetting.IsIncluded.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SimulationIsIncluded");
                }

                if (simulationEntitySetting.FolderPath.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SimulationFolderPath");
                }

                if (simulationEntitySetting.NamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SimulationNamingScheme");
                }

                if (simulationEntitySetting.RevisionNamingScheme.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SimulationRevisionNamingScheme");
                }

                if (simulationEntitySetting.LifeCycleDefinition.IsModifiedByUser)
                {
                    CommonHelper.TrackFeature(FeatureNameAdvancedSettingChanged, "SimulationLifeCycleDefinition");
                }
            }
        }

        /// <summary>
        /// Maps each library to the root in LibraryList whose children contain it, or to itself
        /// when no root does. The result keeps first-seen order without duplicates: children A1 and
        /// A2 of A plus root B give [A, B].
        /// </summary>
        private List<ILibrary> GetRootLibraryList(List<ILibrary> libraryList)
        {
            var rootLibraryList = new List<ILibrary>();
            foreach (var library in libraryList)
            {
                var parentLibrary = this.LibraryList.FirstOrDefault(i => i.ChildLibraryList.Contains(library)) ?? library;
                if (!rootLibraryList.Contains(parentLibrary))
                {
                    rootLibraryList.Add(parentLibrary);
                }
            }

            return rootLibraryList;
        }

        /// <summary>
        /// Invokes handlers synchronously on the calling thread; nothing here is awaited despite
        /// the name.
        /// </summary>
        private void DoProcessProgressAsync(ProgressEventArgs args)
        {
            this.ProcessProgressEvent?.Invoke(this, args);
        }

        private void DoEntityMigrationProgress(EntityMigrationProgressEventArgs args)
        {
            this.EntityMigrationProgressEvent?.Invoke(this, args);
        }

        private void DoBeginMigration(BeginMigrationEventArgs args)
        {
            this.BeginMigrationEvent?.Invoke(this, args);
        }

        private void DoEndMigration(EndMigrationEventArgs args)
        {
            this.EndMigrationEvent?.Invoke(this, args);
        }

        private void DoUpdateMigrationProgress(UpdateMigrationProgressEventArgs args)
        {
            this.UpdateMigrationProgressEvent?.Invoke(this, args);
        }

        private void DoConfigurationImported(EventArgs args)
        {
            this.ConfigurationImportedEvent?.Invoke(this, args);
        }

        /// <summary>
        /// Raises a progress event with the stage text and returns false when a handler set Cancel,
        /// which callers treat as a request to stop.
        /// </summary>
        private bool ThrowProcessEventAndCheckCancel(string stage)
        {
            var args = new ProgressEventArgs(stage);
            this.DoProcessProgressAsync(args);
            return !args.Cancel;
        }

        /// <summary>
        /// Starts the client servers, gets the part provider, then sets up data that depends on it.
        /// Each step runs through DispatchHelper.RunPostponedToUpdateUI and is awaited before the
        /// next, which keeps this order. The part provider is read before
        /// serverDataProvider.Initialize, which receives it. Lifecycle, revision scheme, type tag
        /// and folder lists are reloaded by awaited async calls before template, manufacturer and
        /// preferred-folder data.
        /// </summary>
        private async Task InitializeAsync(string preferredFolderGuid)
        {
            await DispatchHelper.RunPostponedToUpdateUI(() => { GlobalVars.Client.StartServer("UnifiedComponent"); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { GlobalVars.Client.StartServer("SCH"); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { GlobalVars.Client.StartServer("PCB"); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { GlobalVars.Client.StartServer("SIM"); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { GlobalVars.Client.StartServer("Melnotro.Edp.SupplyChain"); });

            // The null-conditional chain leaves partProvider null when the supply chain entry or
            // its part manager is missing.
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.partProvider = SupplyChainEntry.Instance?.PartManager?.GetMelreRen(); });

            await DispatchHelper.RunPostponedToUpdateUI(() => { ServerHelper.ReloadVaultSettings(); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.serverDataProvider.Initialize(this.partProvider); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.modelManager.InitializeData(); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.vaultSettingsStorage.Initialize(); });

            await this.serverDataProvider.GetLifeCycleDefinitionManager().ReloadDataAsync(this.serverDataProvider.Vault);
            await this.serverDataProvider.GetRevisionNamingSchemeManager().ReloadDataAsync(this.serverDataProvider.Vault);
            await this.serverDataProvider.ReloadComponentTypeTagListAsync();
            await this.serverDataProvider.ReloadFolderListAsync();

            await DispatchHelper.RunPostponedToUpdateUI(() => { this.serverDataProvider.ReloadComponentTemplateInfoList(); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.serverDataProvider.ReloadAssociatedComponentTemplateList(); });
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.serverDataProvider.ReloadManufacturerInfoList(); });
            // Runs after ReloadFolderListAsync has completed.
            await DispatchHelper.RunPostponedToUpdateUI(() => { this.InitializePreferredFolderPath(preferredFolderGuid); });

            this.isInitialized = true;
        }

        /// <summary>
        /// A null or empty GUID leaves the path empty without asking the server.
        /// </summary>
        private void InitializePreferredFolderPath(string preferredFolderGuid)
        {
            this.preferredFolderPath = string.Empty;
            if (!string.IsNullOrEmpty(preferredFolderGuid))
            {
                this.preferredFolderPath = this.serverDataProvider.GetFolderFullPath(preferredFolderGuid);
            }
        }

        private void RefreshComponentTypeTagList()
        {
            this.serverDataProvider.ReloadComponentTypeTagList();
        }

        /// <summary>
        /// Each Refresh* helper reloads server data first, then lets every given library resolve
        /// its setting against the new data.
        /// </summary>
        private void RefreshComponentTemplateList(List<ILibrary> libraryList)
        {
            this.serverDataProvider.ReloadComponentTemplateInfoList();
            libraryList.ForEach(i => i.RefreshComponentTemplate());
        }

        private void RefreshRevisionNamingSchemeList(List<ILibrary> libraryList)
        {
            this.serverDataProvider.GetRevisionNamingSchemeManager().ReloadData(this.serverDataProvider.Vault);
            libraryList.ForEach(i => i.RefreshRevisionNamingScheme());
        }

        private void RefreshLifeCycleDefinitionList(List<ILibrary> libraryList)
        {
            this.serverDataProvider.GetLifeCycleDefinitionManager().ReloadData(this.serverDataProvider.Vault);
            libraryList.ForEach(i => i.RefreshLifeCycleDefinition());
        }

        /// <summary>
        /// PCB library files are registered with the shared context before loading, so the context
        /// knows them for this load and later ones.
        /// </summary>
        private ILibraryData LoadLibrary(string libraryFilePath)
        {
            var loadContext = this.GetLoadContext();
            if (CommonHelper.IsPcbLibraryFile(libraryFilePath))
            {
                loadContext.RegisterLibrary(libraryFilePath);
            }

            return CommonHelper.GetLibraryDataReader().LoadLibraryWithContext(libraryFilePath, loadContext);
        }

        /// <summary>
        /// Schematic, Xsilib and integrated libraries are accepted. A Pcblib is accepted only when
        /// its path also passes IsPcbLibraryFile, and every other kind is rejected.
        /// </summary>
        private bool IsSupportedLibrary(ILibraryData library)
        {
            switch (library.Kind())
            {
                case TLibraryType.Schlib:
                case TLibraryType.Xsilib:
                case TLibraryType.Intlib:
                {
                    return true;
                }

                case TLibraryType.Pcblib:
                {
                    return CommonHelper.IsPcbLibraryFile(library.FilePath());
                }

                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// An integrated library yields one Library per sub-library, counted through the interface
        /// list adapter. Other kinds yield one Library with no sub-library data. All of them
        /// receive the shared managers and the preferred folder path.
        /// </summary>
        private List<ILibrary> CreateLibraryList(ILibraryData libraryData)
        {
            var libraryList = new List<ILibrary>();

            if (libraryData.Kind() == TLibraryType.Intlib)
            {
                var subLibraryDataList = libraryData.SubLibraryList();
                var adapter = Factory.CreateInterfaceListAdapter(subLibraryDataList);
                for (var i = 0; i < adapter.GetCount(); ++i)
                {
                    var library = new Library(libraryData, subLibraryDataList.GetSubLibraryData(i), this.serverDataProvider, this.directoryService, this.modelManager, this.componentTemplateManager, this.parameterValueConvertor, this.serverParameterFactory, this.preferredFolderPath, null, null, false, null, false);
                    libraryList.Add(library);
                }
            }
            else
            {
                var library = new Library(libraryData, null, this.serverDataProvider, this.directoryService, this.modelManager, this.componentTemplateManager, this.parameterValueConvertor, this.serverParameterFactory, this.preferredFolderPath, null, null, false, null, false);
                libraryList.Add(library);
            }

            return libraryList;
        }

        private bool IsLibraryLoaded(string filePath)
        {
            return this.LibraryList.Any(i => i.FilePath.IsSameText(filePath));
        }

        /// <summary>
        /// Callers must invoke this after changing skip or split state, so GetLibraryListToProcess
        /// rebuilds the list.
        /// </summary>
        public void ResetLibraryListToProcess()
        {
            this.libraryListToProcess = null;
        }

        /// <summary>
        /// The finally block empties LibraryList even when a library's Clear throws.
        /// </summary>
        private void ClearLibraries()
        {
            try
            {
                this.LibraryList.ForEach(i => i.Clear());
            }
            finally
            {
                this.LibraryList.Clear();
            }
        }

        /// <summary>
        /// Recursive flattening: a skipped library is dropped with its whole subtree, a split
        /// library is replaced by its non-skipped children, and any other library is added as is.
        /// Split A with children A1 and skipped A2, plus plain B, gives [A1, B].
        /// </summary>
        private void AddLibraryToProcessList(ILibrary library, List<ILibrary> list)
        {
            if (library.Settings.IsSkipped)
            {
                return;
            }

            if (library.Settings.IsSplitted)
            {
                library.ChildLibraryList.ForEach(i => this.AddLibraryToProcessList(i, list));
            }
            else
            {
                list.Add(library);
            }
        }

        private List<ILibrary> CollectProcessLibraryList(List<ILibrary> libraryList)
        {
            var resultList = new List<ILibrary>();
            libraryList.ForEach(i => this.AddLibraryToProcessList(i, resultList));

            return resultList;
        }

        /// <summary>
        /// Unlike CollectProcessLibraryList, this keeps roots, children and skipped libraries
        /// alike, one level deep.
        /// </summary>
        private List<ILibrary> CollectTotalLibraryList(List<ILibrary> libraryList)
        {
            var resultList = new List<ILibrary>();
            libraryList.ForEach(i =>
            {
                resultList.Add(i);
                resultList.AddRange(i.ChildLibraryList);
            });

            return resultList;
        }

        /// <summary>
        /// Loads vault settings for all libraries in one dispatched call. Returns false when
        /// cancelled before or during the call.
        /// </summary>
        private async Task<bool> LoadSettingsFromServerAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            if (!this.ThrowProcessEventAndCheckCancel("Updating settings..."))
            {
                return false;
            }

            await DispatchHelper.RunPostponedToUpdateUI(() =>
            {
                var libraryNameList = libraryList.Select(i => i.Name).ToList();
                this.vaultSettingsStorage.LoadSettings(libraryNameList);
            });

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Component data is loaded one library at a time, with a progress message and a
        /// cancellation check before each.
        /// </summary>
        private async Task<bool> LoadLibrariesComponentListAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            foreach (var library in libraryList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                if (!this.ThrowProcessEventAndCheckCancel("Loading " + library.Name + " library components..."))
                {
                    return false;
                }

                await DispatchHelper.RunPostponedToUpdateUI(() => library.LoadComponentDataList());
            }

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Models are loaded through each library's own async LoadModels, not through the
        /// dispatcher helper.
        /// </summary>
        private async Task<bool> LoadLibrariesComponentModelListAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            foreach (var library in libraryList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                if (!this.ThrowProcessEventAndCheckCancel("Loading " + library.Name + " library component models..."))
                {
                    return false;
                }

                await library.LoadModels();
            }

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Two dispatched steps per library. The first loads parameter names and updates settings.
        /// The second rebuilds naming templates from stored vault settings (index -1 means none)
        /// and takes a first backup. The cancel flag is also checked inside each step and between
        /// them, so a cancel stops before the next piece of work.
        /// </summary>
        private async Task<bool> LoadLibrariesParametersAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            foreach (var library in libraryList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                if (!this.ThrowProcessEventAndCheckCancel("Loading " + library.Name + " library parameters..."))
                {
                    return false;
                }

                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    library.LoadParameterNameList();

                    if (this.isCanceledProcessLibraries)
                    {
                        return;
                    }

                    library.UpdateSettings();
                });

                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    var settingsIndex = this.vaultSettingsStorage.GetLibraryIndex(library.Name);
                    if (settingsIndex != -1)
                    {
                        // Passes null where SplitLibraries passes the child's current entity type
                        // settings.
                        library.Settings.RecreateEntityNamingTemplateList(this.serverDataProvider.GetFeatureAllowance(), settingsIndex, null);
                    }

                    if (this.isCanceledProcessLibraries)
                    {
                        return;
                    }

                    if (!library.Settings.IsBackupCreated)
                    {
                        library.Settings.CreateBackup();
                    }
                });
            }

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Splits one library per dispatched call, so progress and cancellation are handled between
        /// libraries. processingLibraries is set during the run, so SplitLibraries honours the
        /// cancel flag here.
        /// </summary>
        private async Task<bool> SplitLibraryListAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            foreach (var library in libraryList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                if (!this.ThrowProcessEventAndCheckCancel("Splitting " + library.Name + " library..."))
                {
                    return false;
                }

                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    var libraries = new List<ILibrary> { library };
                    this.SplitLibraries(libraries);
                });
            }

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Prepares content library by library. Model flags are recomputed once after the loop; an
        /// early return on cancel skips that step.
        /// </summary>
        private async Task<bool> PrepareLibrariesContentAsync(List<ILibrary> libraryList)
        {
            if (this.isCanceledProcessLibraries)
            {
                return false;
            }

            foreach (var library in libraryList)
            {
                if (this.isCanceledProcessLibraries)
                {
                    return false;
                }

                if (!this.ThrowProcessEventAndCheckCancel("Preparing " + library.Name + " library content to migrate..."))
                {
                    return false;
                }

                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    if (this.isCanceledProcessLibraries)
                    {
                        return;
                    }

                    library.PrepareContent();
                });
            }

            this.UpdateModelsAttributes();

            return !this.isCanceledProcessLibraries;
        }

        /// <summary>
        /// Scans roots only. Each root whose template source is Library and whose LibraryName
        /// matches this library's readable name gets a new MatchComponentType setting.
        /// </summary>
        private void RemoveReferenceToLibraryComponentTemplate(ILibrary library)
        {
            this.LibraryList.Where(i => i.Settings.ComponentTemplate.Action == ComponentTemplateAction.Library
                && i.Settings.ComponentTemplate.LibraryName.IsSameText(library.ReadableName))
                .ToList()
                .ForEach(i => i.Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.MatchComponentType));
        }

        /// <summary>
        /// Collects the top folder of every component, template and model folder path through
        /// GetRootFolder. Returns false as soon as one of them is not found in the vault by
        /// FolderByHRID.
        /// </summary>
        private bool IsAllTopLevelFoldersExists(List<ILibrary> libraryList)
        {
            var topFolderNameList = new List<string>();

            this.GetComponentFolderPaths(libraryList).ForEach(componentFolder => topFolderNameList.Add(componentFolder.GetRootFolder()));

            this.componentTemplateManager.TemplateList.Select(i => i.FolderPath).Distinct().Where(i => !string.IsNullOrEmpty(i)).ToList()
                .ForEach(templateFolder => topFolderNameList.Add(templateFolder.GetRootFolder()));

            this.modelManager.GetModelList(ModelLibraryType.Undefined).Select(i => i.FolderPath).Distinct().Where(i => !string.IsNullOrEmpty(i)).ToList()
                .ForEach(modelFolder => topFolderNameList.Add(modelFolder.GetRootFolder()));

            var topFolderNameListDistinct = topFolderNameList.Distinct();
            foreach (var topFolderName in topFolderNameListDistinct)
            {
                var vaultFolder = this.serverDataProvider.Vault.FolderByHRID(topFolderName, string.Empty);
                if (vaultFolder == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Distinct component folder paths across all given libraries, made distinct per library
        /// and again overall.
        /// </summary>
        public List<string> GetComponentFolderPaths(List<ILibrary> libraryList)
        {
            var totalFolderPathList = new List<string>();

            foreach (var library in libraryList)
            {
                totalFolderPathList.AddRange(library.ComponentList.Select(i => i.FolderPath).Distinct().ToList());
            }

            return totalFolderPathList.Distinct().ToList();
        }

        /// <summary>
        /// Returns false when no library can be released, or when an Error violation sits in the
        /// general list, any template, any given library or any of its components. Warning and Info
        /// violations never block the result.
        /// </summary>
        private bool GetCheckViolationResult(List<ILibrary> libraryList)
        {
            if (!libraryList.Any(i => i.CanBeReleased))
            {
                return false;
            }

            if (this.ViolationList.Any(i => i.Level == ViolationLevel.Error))
            {
                return false;
            }

            foreach (var template in this.componentTemplateManager.TemplateList)
            {
                if (template.ViolationList.Any(i => i.Level == ViolationLevel.Error))
                {
                    return false;
                }
            }

            foreach (var library in libraryList)
            {
                if (library.ViolationList.Any(i => i.Level == ViolationLevel.Error))
                {
                    return false;
                }

                foreach (var component in library.ComponentList)
                {
                    if (component.ViolationList.Any(i => i.Level == ViolationLevel.Error))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// General checks add to ViolationList rather than to a library.
        /// </summary>
        private void CheckGeneralViolations(List<ILibrary> libraryList)
        {
            this.CheckMigratePartChoiceAvailabilityViolation(libraryList);
            this.CheckTopLevelFolderCreationAccessRightViolation(libraryList);
            this.CheckModifyFolderAccessRightViolations(libraryList);
        }

        /// <summary>
        /// Only runs on when some top-level folder is missing, since creating it then needs this
        /// right. A failed operations query adds its message as an error. A further error is added
        /// when the operation with the fixed GUID is absent or lacks create permission.
        /// </summary>
        private void CheckTopLevelFolderCreationAccessRightViolation(List<ILibrary> libraryList)
        {
            if (this.IsAllTopLevelFoldersExists(libraryList))
            {
                return;
            }

            var operationsResult = this.serverDataProvider.Vault.GetOperations(string.Empty, string.Empty, false, new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), null, null);
            if (!operationsResult.GetResult().GetSuccess())
            {
                var errorText = "Check 'Top Level Folder Creation' access right error: " + operationsResult.GetResult().GetMessage();
                this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Error));
            }

            IULB_Operation topLevelFolderCreationOperation = operationsResult.GetOperationByGUID("00867B2F-6342-4343-B53C-BBB144DDD628");
            if (topLevelFolderCreationOperation == null || !topLevelFolderCreationOperation.GetCanCreate())
            {
                var errorText = "You do not have access right to create top level folder";
                this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Error));
            }
        }

        /// <summary>
        /// Only applies when some library has part choice mappings. Both conditions add Info
        /// violations, which inform without making Validate fail.
        /// </summary>
        private void CheckMigratePartChoiceAvailabilityViolation(List<ILibrary> libraryList)
        {
            if (!libraryList.Any(i => i.Settings.PartChoiceMappingList.Any()))
            {
                return;
            }

            if (!ServerHelper.IsMigratePartChoicesSupports(this.serverDataProvider.Vault))
            {
                var errorText = "PartCatalog2 not supported. Part choices will not be migrated.";
                this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Info));
            }

            if (this.partProvider == null)
            {
                var errorText = "Melnotro Parts Provider not available. Part choices will not be migrated.";
                this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Info));
            }
        }

        /// <summary>
        /// Gathers distinct non-empty folder paths of models, templates and components, and for
        /// each finds the deepest folder that already exists. That folder needs both create and
        /// update rights, or an error naming its path is added. When no part of a path exists,
        /// nothing is added.
        /// </summary>
        private void CheckModifyFolderAccessRightViolations(List<ILibrary> libraryList)
        {
            var folderPathList = new List<string>();

            var modelFolderPathList = this.modelManager.GetModelList(ModelLibraryType.Undefined).Select(i => i.FolderPath).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
            folderPathList.AddRange(modelFolderPathList);

            var templateFolderPathList = this.componentTemplateManager.TemplateList.Select(t => t.FolderPath).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
            folderPathList.AddRange(templateFolderPathList);

            foreach (var library in libraryList)
            {
                var componentFolderPathList = library.ComponentList.Select(i => i.FolderPath).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
                folderPathList.AddRange(componentFolderPathList);
            }

            folderPathList = folderPathList.Distinct().ToList();
            foreach (var folderPath in folderPathList)
            {
                var lastExistsFolder = ServerHelper.GetLastExistsFolder(this.serverDataProvider.Vault, folderPath, out var lastExistsFolderPath);
                if (lastExistsFolder != null)
                {
                    if (!lastExistsFolder.GetCanCreate() || !lastExistsFolder.GetCanUpdate())
                    {
                        var errorText = "You do not have access right to modify folder " + lastExistsFolderPath + ".";
                        this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Error));
                    }
                }
            }
        }

        private void CheckLibrariesViolations(List<ILibrary> libraryList)
        {
            this.CheckLibrariesSettingsViolations(libraryList);
        }

        /// <summary>
        /// Adds general errors when vault validation data for revision naming schemes or lifecycle
        /// definitions fails and the feature is allowed. Each library then gets checks on its
        /// template setting, parameter and part choice mappings, datasheet lifecycle and revision
        /// naming, and each used entity type's naming scheme, folder path, lifecycle definition and
        /// revision naming scheme.
        /// </summary>
        private void CheckLibrariesSettingsViolations(List<ILibrary> libraryList)
        {
            string validationText;

            var featureAllowance = this.serverDataProvider.GetFeatureAllowance();

            // A false result while the feature is allowed turns the returned text into a general
            // error.
            var isInvalidRevisionNamingSchemeValidationData = this.serverDataProvider.GetRevisionNamingSchemeManager().ReloadValidationData(this.serverDataProvider.Vault, out validationText);
            if (!isInvalidRevisionNamingSchemeValidationData && featureAllowance.RevisionNamingSchemes)
            {
                this.ViolationList.Add(new ViolationGeneralCustom(validationText, ViolationLevel.Error));
            }

            var isInvalidLifeCycleDefinitionValidationData = this.serverDataProvider.GetLifeCycleDefinitionManager().ReloadValidationData(this.serverDataProvider.Vault, out validationText);
            if (!isInvalidLifeCycleDefinitionValidationData && featureAllowance.Lifecycle)
            {
                this.ViolationList.Add(new ViolationGeneralCustom(validationText, ViolationLevel.Error));
            }

            foreach (var library in libraryList)
            {
                if (featureAllowance.ComponentTemplates)
                {
                    // Both template checks run only when component templates are allowed; the
                    // circular one is a separate violation from the value check.
                    if (!this.CheckComponentTemplateValid(library, libraryList))
                    {
                        validationText = "Component template value in library " + library.Name + " is incorrect.";
                        library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                    }

                    if (!this.CheckComponentTemplateCircularReference(library, libraryList))
                    {
                        validationText = "Component template circular reference detected.";
                        library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                    }
                }

                foreach (var parameterMapping in library.Settings.ParameterMappingList)
                {
                    if (!this.IsValidParameterMapping(parameterMapping, out validationText))
                    {
                        library.ViolationList.Add(new ViolationLibraryParameterMappingIsInvalid(validationText, library));
                    }
                }

                // GetConfiguredViolationLevel returns null when the library has no entry for the
                // kind. Null is not equal to None, so the check still runs and the violation gets
                // a null level.
                var partChoiceMappingViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.PartChoiceMappingIsInvalid);
                if (partChoiceMappingViolationLevel != ViolationLevel.None)
                {
                    foreach (var partChoiceMapping in library.Settings.PartChoiceMappingList)
                    {
                        if (!this.IsValidPartChoiceMapping(partChoiceMapping, out validationText))
                        {
                            library.ViolationList.Add(new ViolationLibraryPartChoiceMappingIsInvalid(validationText, library, partChoiceMappingViolationLevel));
                        }
                    }
                }

                // Datasheet checks apply only to Normal libraries that include datasheets and have
                // datasheet mappings. The same fixed GUID string is used for both lookup and
                // validation.
                if (library.Kind == TLibraryKind.Normal
                    && library.Settings.IncludeDatasheets.Value
                    && library.Settings.DatasheetMappingList.Any())
                {
                    if (featureAllowance.Lifecycle)
                    {
                        var datasheetLifeCycleDefinition = this.serverDataProvider.GetLifeCycleDefinitionManager().FindFirstLifeCycleDefinition("E7A7EE4E-DBDC-4997-A540-238752C22516");
                        if (datasheetLifeCycleDefinition == null)
                        {
                            validationText = "Lifecycle Definition to migrate " + library.Name + " library datasheets is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                        else if (!this.serverDataProvider.GetLifeCycleDefinitionManager().ValidateLifeCycleDefinition("E7A7EE4E-DBDC-4997-A540-238752C22516", datasheetLifeCycleDefinition.Guid))
                        {
                            validationText = "Lifecycle Definition " + datasheetLifeCycleDefinition.DisplayValue + " for Datasheet entity settings in library " + library.Name + " is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                    }

                    if (featureAllowance.RevisionNamingSchemes)
                    {
                        var datasheetRevisionNamingScheme = this.serverDataProvider.GetRevisionNamingSchemeManager().FindFirstRevisionNamingScheme("E7A7EE4E-DBDC-4997-A540-238752C22516");
                        if (datasheetRevisionNamingScheme == null)
                        {
                            validationText = "Revision Naming Scheme to migrate " + library.Name + " library datasheets is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                        else if (!this.serverDataProvider.GetRevisionNamingSchemeManager().ValidateRevisionNamingScheme("E7A7EE4E-DBDC-4997-A540-238752C22516", datasheetRevisionNamingScheme.Guid))
                        {
                            validationText = "Revision Naming Scheme " + datasheetRevisionNamingScheme.DisplayValue + " for Datasheet entity settings in library " + library.Name + " is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                    }
                }

                foreach (var entitySetting in library.Settings.EntityTypeSettingList)
                {
                    // Entity types the library does not use are passed over, so an unused setting
                    // with an empty folder raises nothing.
                    if (!library.IsUsedEntityType(entitySetting.EntityType))
                    {
                        continue;
                    }

                    // An empty naming scheme is an error only when revision naming schemes are
                    // allowed. An empty folder path below is an error in every case.
                    if (featureAllowance.RevisionNamingSchemes
                        && string.IsNullOrEmpty(entitySetting.NamingScheme?.Value))
                    {
                        validationText = entitySetting.EntityName + " entity settings in library " + library.Name + " have empty naming scheme.";
                        library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                    }

                    if (string.IsNullOrEmpty(entitySetting.FolderPath?.Value))
                    {
                        validationText = entitySetting.EntityName + " entity settings in library " + library.Name + " have empty folder path.";
                        library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                    }

                    if (featureAllowance.Lifecycle)
                    {
                        if (entitySetting.LifeCycleDefinition?.Value == null)
                        {
                            validationText = entitySetting.EntityName + " entity settings in library " + library.Name + " have empty Lifecycle Definition.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                        else if (!this.serverDataProvider.GetLifeCycleDefinitionManager().ValidateLifeCycleDefinition(entitySetting.EntityContentTypeGuid, entitySetting.LifeCycleDefinition.Value.Guid))
                        {
                            validationText = "Lifecycle Definition " + entitySetting.LifeCycleDefinition.Value.DisplayValue + " for " + entitySetting.EntityName + " entity settings in library " + library.Name + " is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                    }

                    if (featureAllowance.RevisionNamingSchemes)
                    {
                        if (entitySetting.RevisionNamingScheme?.Value == null)
                        {
                            validationText = entitySetting.EntityName + " entity settings in library " + library.Name + " have empty Revision Naming Scheme.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                        else if (!this.serverDataProvider.GetRevisionNamingSchemeManager().ValidateRevisionNamingScheme(entitySetting.EntityContentTypeGuid, entitySetting.RevisionNamingScheme.Value.Guid))
                        {
                            validationText = "Revision Naming Scheme " + entitySetting.RevisionNamingScheme.Value.DisplayValue + " for " + entitySetting.EntityName + " entity settings in library " + library.Name + " is not found.";
                            library.ViolationList.Add(new ViolationLibrarySettings(validationText, library));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the fields in order and reports only the first problem: server parameter, then
        /// source parameter, then type.
        /// </summary>
        private bool IsValidParameterMapping(ParameterMapping parameterMapping, out string errorText)
        {
            if (string.IsNullOrEmpty(parameterMapping.ServerParameter))
            {
                errorText = "Parameter cannot be empty";
                return false;
            }

            if (string.IsNullOrEmpty(parameterMapping.SourceParameter))
            {
                errorText = "Source Library Parameter for '" + parameterMapping.ServerParameter + "' cannot be empty";
                return false;
            }

            if (string.IsNullOrEmpty(parameterMapping.Type))
            {
                errorText = "Type of '" + parameterMapping.ServerParameter + "' cannot be empty";
                return false;
            }

            errorText = string.Empty;
            return true;
        }

        /// <summary>
        /// Only a half-filled mapping is invalid; both names empty or both set pass. A part number
        /// field without a name field gives "Manufacturer parameter not selected".
        /// </summary>
        private bool IsValidPartChoiceMapping(PartChoiceMapping partChoiceMapping, out string errorText)
        {
            if (string.IsNullOrEmpty(partChoiceMapping.NameFieldName) && !string.IsNullOrEmpty(partChoiceMapping.PartNumberFieldName))
            {
                errorText = "Manufacturer parameter not selected";
                return false;
            }

            if (string.IsNullOrEmpty(partChoiceMapping.PartNumberFieldName) && !string.IsNullOrEmpty(partChoiceMapping.NameFieldName))
            {
                errorText = "Part Number parameter not selected";
                return false;
            }

            errorText = string.Empty;
            return true;
        }

        /// <summary>
        /// Does nothing when component templates are not allowed. Otherwise each library's priority
        /// templates get the duplicate and library checks.
        /// </summary>
        private void CheckComponentTemplatesViolations(List<ILibrary> libraryList)
        {
            if (!this.serverDataProvider.GetFeatureAllowance().ComponentTemplates)
            {
                return;
            }

            foreach (var library in libraryList)
            {
                foreach (var componentTemplate in this.componentTemplateManager.GetPrioritySourceLibraryTemplateList(library as Library))
                {
                    this.CheckComponentTemplateDuplicatesViolations(componentTemplate, library);
                    this.CheckComponentTemplateLibraryViolations(componentTemplate, library);
                }
            }
        }

        /// <summary>
        /// Applies to new templates (IsExistent false) with a component type in Normal libraries.
        /// When the server already associates a template with that type name, the template gets a
        /// duplicate violation naming the server template, at the configured level.
        /// </summary>
        private void CheckComponentTemplateDuplicatesViolations(ComponentTemplate componentTemplate, ILibrary library)
        {
            if (library.Kind != TLibraryKind.Normal
                || componentTemplate.IsExistent
                || string.IsNullOrEmpty(componentTemplate.ComponentTypeName))
            {
                return;
            }

            var duplicatesViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.IsDuplicated);
            if (duplicatesViolationLevel == ViolationLevel.None)
            {
                return;
            }

            var templateRevisionGuid = this.serverDataProvider.GetAssociatedComponentTemplateRevisionGuid(componentTemplate.ComponentTypeName);
            if (!string.IsNullOrEmpty(templateRevisionGuid))
            {
                var templateInfo = this.serverDataProvider.GetComponentTemplateInfoByRevisionGuid(templateRevisionGuid, out _);
                if (templateInfo != null)
                {
                    componentTemplate.ViolationList.Add(new ViolationComponentTemplateIsDuplicated(componentTemplate, library, templateInfo.Name, duplicatesViolationLevel));
                }
            }
        }

        /// <summary>
        /// Flags a new template whose source library cannot be released while another source
        /// library of the same template can.
        /// </summary>
        private void CheckComponentTemplateLibraryViolations(ComponentTemplate componentTemplate, ILibrary library)
        {
            if (library.Kind != TLibraryKind.Normal || library.CanBeReleased || componentTemplate.IsExistent)
            {
                return;
            }

            if (componentTemplate.SourceLibraryList.Any(i => i != library && i.CanBeReleased))
            {
                var errorText = "Component template " + componentTemplate.Name + " used in different libraries but source library " + library.Name + " has errors and cannot be released";
                componentTemplate.ViolationList.Add(new ViolationComponentTemplatePriorityLibraryHasErrors(errorText, componentTemplate));
            }
        }

        /// <summary>
        /// Per-component checks run only for components that are not skipped. The HRID check fills
        /// a dictionary keyed by upper-cased ID, and its values, one component per distinct ID, go
        /// to CheckServerItemsViolations. Duplicate and template-not-found checks then run over
        /// whole libraries.
        /// </summary>
        private void CheckComponentsViolations(List<ILibrary> libraryList)
        {
            var featureAllowance = this.serverDataProvider.GetFeatureAllowance();

            var totalComponentHridList = new Dictionary<string, ServerComponent>();
            foreach (var library in libraryList)
            {
                foreach (var component in library.ComponentList.Where(i => !i.IsSkipped).ToList())
                {
                    if (featureAllowance.ComponentTemplates)
                    {
                        this.CheckComponentTemplateHasErrorsViolations(library, component);
                    }

                    this.CheckComponentHRIDViolations(component, totalComponentHridList);
                    this.CheckComponentModelsViolations(component);
                    this.CheckComponentDatasheetsViolations(library, component);
                    this.CheckComponentTypeViolations(library, component);
                    this.CheckComponentParametersViolations(library, component);
                    this.CheckComponentPinMappingsViolations(library, component);
                    this.CheckComponentSimulationViolations(library, component);
                }
            }

            var totalComponentList = totalComponentHridList.Values.ToList();
            this.CheckServerItemsViolations(this.serverDataProvider.Vault, totalComponentList);

            this.CheckComponentDuplicatesViolations(libraryList);

            if (featureAllowance.ComponentTemplates)
            {
                this.CheckComponentsTemplateNotFoundViolations(libraryList);
            }
        }

        /// <summary>
        /// Builds search parameters only for Normal libraries that have non-skipped components and
        /// at least one enabled duplicate check; the search by parameter also needs a
        /// ComponentUniqueField value. Local duplicates are always searched. Server duplicates are
        /// searched only when the vault reports RestSearchSupport, and a failed server search adds
        /// a general error.
        /// </summary>
        private void CheckComponentDuplicatesViolations(List<ILibrary> libraryList)
        {
            var duplicateSearchParamsList = new List<ComponentDuplicateSearchParams>();
            var totalComponentList = new List<ServerComponent>();

            foreach (var library in libraryList)
            {
                if (library.Kind == TLibraryKind.Normal)
                {
                    var componentList = library.ComponentList.Where(i => !i.IsSkipped).ToList();
                    if (componentList.Any())
                    {
                        totalComponentList.AddRange(componentList);

                        var parameterName = library.Settings.ComponentUniqueField?.Value;
                        var isSearchByParameter = !string.IsNullOrEmpty(parameterName) && this.GetConfiguredViolationLevel(library, ViolationKind.ComponentIsDuplicatedByParameter) != ViolationLevel.None;
                        var isSearchByPartNumber = this.GetConfiguredViolationLevel(library, ViolationKind.ComponentIsDuplicatedByPartNumber) != ViolationLevel.None;
                        if (isSearchByParameter || isSearchByPartNumber)
                        {
                            var searchParams = new ComponentDuplicateSearchParams(componentList, isSearchByParameter, parameterName, isSearchByPartNumber);
                            duplicateSearchParamsList.Add(searchParams);
                        }
                    }
                }
            }

            if (!duplicateSearchParamsList.Any())
            {
                return;
            }

            // The local search gets every collected component, including those of libraries whose
            // checks are disabled.
            var localDuplicateInfoList = new LocalComponentDuplicatesSearchService(this.serverDataProvider).Search(duplicateSearchParamsList, totalComponentList);
            var serverDuplicateInfoList = new Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>>();

            if (this.serverDataProvider.Vault.IsFeatureSupported("RestSearchSupport"))
            {
                var serverComponentDuplicatesSearchService = new ServerComponentDuplicatesSearchService(this.serverDataProvider);
                if (!serverComponentDuplicatesSearchService.Search(duplicateSearchParamsList, out serverDuplicateInfoList, out var errorText))
                {
                    this.ViolationList.Add(new ViolationGeneralCustom(errorText, ViolationLevel.Error));
                }
            }

            this.CreateComponentsDuplicateViolations(localDuplicateInfoList, serverDuplicateInfoList);
        }

        /// <summary>
        /// A component whose template cannot be released gets one violation, whose text joins the
        /// template's Error and Warning descriptions with "; ".
        /// </summary>
        private void CheckComponentTemplateHasErrorsViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal || component.Template == null)
            {
                return;
            }

            if (!component.Template.CanBeReleased)
            {
                var templateErrorTextList = component.Template.ViolationList.Where(i => i.Level == ViolationLevel.Error || i.Level == ViolationLevel.Warning).Select(i => i.Description).ToArray();
                var errorText = string.Join("; ", templateErrorTextList);
                component.ViolationList.Add(new ViolationComponentTemplateHasErrors(errorText, component));
            }
        }

        /// <summary>
        /// Auto-ID components are ignored, and an empty ID is its own violation. IDs are compared
        /// upper-cased, so "r1" and "R1" collide. The first component keeps the slot and each later
        /// one gets a duplicate violation pointing at it.
        /// </summary>
        private void CheckComponentHRIDViolations(ServerComponent component, Dictionary<string, ServerComponent> totalComponentHridList)
        {
            if (component.IsAutoID)
            {
                return;
            }

            if (string.IsNullOrEmpty(component.ID))
            {
                component.ViolationList.Add(new ViolationComponentHRIDIsEmpty(component));
                return;
            }

            var componentID = component.ID.ToUpper();

            if (!totalComponentHridList.ContainsKey(componentID))
            {
                totalComponentHridList.Add(componentID, component);
            }
            else
            {
                var parentComponent = totalComponentHridList[componentID];
                component.ViolationList.Add(new ViolationComponentHRIDIsDuplicated(component, parentComponent));
            }
        }

        /// <summary>
        /// Simulation files are checked only when IsVFSFile is false and a path is given. Each
        /// missing symbol or footprint gets a violation, and a missing footprint is marked required
        /// only for Schlib libraries. A component with no symbol or footprint model at all gets a
        /// symbol-not-found violation for integrated libraries and a has-no-models violation
        /// otherwise.
        /// </summary>
        private void CheckComponentModelsViolations(ServerComponent component)
        {
            var isSymbolFootprintModelFound = false;

            foreach (var model in component.ComponentData.Models)
            {
                if (model.Type == ModelType.Simulation)
                {
                    if (!model.IsVFSFile && !string.IsNullOrEmpty(model.FilePath) && !File.Exists(model.FilePath))
                    {
                        component.ViolationList.Add(new ViolationComponentSimulationFileNotFound(model.FilePath, component));
                    }
                }
                else if (model.Type == ModelType.Symbol || model.Type == ModelType.Footprint)
                {
                    isSymbolFootprintModelFound = true;

                    if (!component.IsModelExists(model))
                    {
                        if (model.Type == ModelType.Symbol)
                        {
                            component.ViolationList.Add(new ViolationComponentSymbolNotFound(model.Name, model.DisplayFilePath, component));
                        }
                        else if (model.Type == ModelType.Footprint)
                        {
                            var isRequired = component.Library.Type == TLibraryType.Schlib;
                            component.ViolationList.Add(new ViolationComponentFootprintNotFound(model.Name, model.DisplayFilePath, isRequired, component));
                        }
                    }
                }
            }

            if (!isSymbolFootprintModelFound)
            {
                if (component.Library.Type == TLibraryType.Intlib)
                {
                    component.ViolationList.Add(new ViolationComponentSymbolNotFound(component.ComponentData.SymbolName, component.ComponentData.SymbolPath, component));
                }
                else
                {
                    component.ViolationList.Add(new ViolationComponentHasNoModels(component));
                }
            }
        }

        /// <summary>
        /// Removes exactly the four violation types CheckComponentModelsViolations can add, so
        /// running it again does not duplicate them.
        /// </summary>
        private void RecheckComponentModelsViolations(ServerComponent component)
        {
            component.ViolationList.Where(i => this.IsComponentModelViolation(i)).ToList().ForEach(i => component.ViolationList.Remove(i));

            this.CheckComponentModelsViolations(component);
        }

        /// <summary>
        /// In Normal libraries, adds one violation per absent datasheet URL unless the level is
        /// configured as None.
        /// </summary>
        private void CheckComponentDatasheetsViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal)
            {
                return;
            }

            var datasheetViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.DatasheetNotFound);
            if (datasheetViolationLevel == ViolationLevel.None)
            {
                return;
            }

            foreach (var datasheet in component.Datasheets.Where(i => i.IsAbsent))
            {
                component.ViolationList.Add(new ViolationComponentDatasheetNotFound(datasheet.URL, component));
            }
        }

        private void CheckComponentTypeViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal)
            {
                return;
            }

            var componentTypeViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.TypeIsUndefined);
            if (componentTypeViolationLevel == ViolationLevel.None)
            {
                return;
            }

            // An empty type name or the literal "None" counts as undefined.
            if (string.IsNullOrEmpty(component.ComponentTypeName) || component.ComponentTypeName.IsSameText("None"))
            {
                component.ViolationList.Add(new ViolationComponentTypeIsUndefined(component, componentTypeViolationLevel));
            }
        }

        /// <summary>
        /// An invalid value is reported when the empty-value check is enabled or the parameter is
        /// required; required parameters pass a null level. A valid but empty value is reported
        /// only for required parameters.
        /// </summary>
        private void CheckComponentParametersViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal)
            {
                return;
            }

            var emptyParameterValueViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.ParameterValueIsEmpty);
            var isEmptyParameterValueViolationConfigured = emptyParameterValueViolationLevel != ViolationLevel.None;

            foreach (var parameter in component.Parameters)
            {
                if (parameter.IsInvalidValue)
                {
                    if (isEmptyParameterValueViolationConfigured || parameter.IsRequired)
                    {
                        component.ViolationList.Add(new ViolationComponentParameterValueIsInvalid(parameter, component, parameter.IsRequired ? default(ViolationLevel?) : emptyParameterValueViolationLevel));
                    }
                }
                else if (parameter.IsRequired && string.IsNullOrEmpty(parameter.DisplayValue))
                {
                    component.ViolationList.Add(new ViolationComponentRequiredParameterValueIsEmpty(parameter, component));
                }
            }
        }

        /// <summary>
        /// In Normal libraries, a component with a configured pin mapping gets a violation at the
        /// configured level.
        /// </summary>
        private void CheckComponentPinMappingsViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal)
            {
                return;
            }

            var pinMappingViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.PinMappingNotSupported);
            if (pinMappingViolationLevel == ViolationLevel.None)
            {
                return;
            }

            if (component.HasConfiguredPinMapping)
            {
                component.ViolationList.Add(new ViolationComponentPinMappingNotSupported(component, pinMappingViolationLevel));
            }
        }

        /// <summary>
        /// Non-empty simulation parameter text is reported as skipped, at the configured level.
        /// </summary>
        private void CheckComponentSimulationViolations(ILibrary library, ServerComponent component)
        {
            if (library.Kind != TLibraryKind.Normal)
            {
                return;
            }

            var simulationViolationLevel = this.GetConfiguredViolationLevel(library, ViolationKind.SimulationParametersSkipped);
            if (simulationViolationLevel == ViolationLevel.None)
            {
                return;
            }

            var simulationParameterText = component.ComponentData.SimulationParameters;
            if (!string.IsNullOrEmpty(simulationParameterText))
            {
                component.ViolationList.Add(new ViolationComponentSimulationParametersSkipped(simulationParameterText, component, simulationViolationLevel));
            }
        }

        /// <summary>
        /// When the library's template search data applies, each component left without a template
        /// by UpdateComponentTemplateLinks gets a violation. The expected name is the component
        /// type for MatchComponentType and empty for other actions.
        /// </summary>
        private void CheckComponentsTemplateNotFoundViolations(List<ILibrary> libraryList)
        {
            foreach (var library in libraryList.Where(i => i.Kind == TLibraryKind.Normal))
            {
                if ((library as Library).GetSearchComponentTemplateData(libraryList, out var templatePropertyList, out var action))
                {
                    foreach (var component in library.ComponentList.Where(i => i.Template == null))
                    {
                        string templateName = (action == ComponentTemplateAction.MatchComponentType) ? component.ComponentTypeName : string.Empty;
                        component.ViolationList.Add(new ViolationComponentTemplateNotFound(templateName, component));
                    }
                }
            }
        }

        /// <summary>
        /// New and MatchComponentType always pass. Library needs a given library with that readable
        /// name, and ServerTemplate needs cached template info with matching item and revision
        /// GUIDs. Any other action fails.
        /// </summary>
        private bool CheckComponentTemplateValid(ILibrary library, List<ILibrary> libraryList)
        {
            var settings = library.Settings.ComponentTemplate;
            switch (settings.Action)
            {
                case ComponentTemplateAction.New:
                case ComponentTemplateAction.MatchComponentType:
                {
                    return true;
                }

                case ComponentTemplateAction.Library:
                {
                    return libraryList.Any(i => i.ReadableName.IsSameText(settings.LibraryName));
                }

                case ComponentTemplateAction.ServerTemplate:
                {
                    return this.FindComponentTemplateCacheItem(settings.ItemGuid, settings.RevisionGuid) != null;
                }

                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Follows Library-action template references from one library to the next. Returns false
        /// when a library is met twice, as in A to B to A. A non-Library action, or a name not
        /// found in the list, ends the chain and returns true.
        /// </summary>
        private bool CheckComponentTemplateCircularReference(ILibrary library, List<ILibrary> libraryList)
        {
            if (library.Settings.ComponentTemplate.Action != ComponentTemplateAction.Library)
            {
                return true;
            }

            var foundLibraryList = new List<ILibrary>();

            var testLibrary = library;
            while (testLibrary != null)
            {
                if (testLibrary.Settings.ComponentTemplate.Action != ComponentTemplateAction.Library)
                {
                    return true;
                }

                if (foundLibraryList.Contains(testLibrary))
                {
                    return false;
                }

                foundLibraryList.Add(testLibrary);
                testLibrary = testLibrary.Settings.ComponentTemplate.Action == ComponentTemplateAction.Library ? libraryList.FirstOrDefault(i => i.ReadableName.IsSameText(testLibrary.Settings.ComponentTemplate.LibraryName)) : null;
            }

            return true;
        }

        /// <summary>
        /// Takes the union of components from both result maps. Each component gets at most one
        /// by-parameter and one by-part-choice violation, each combining local and server matches
        /// at the configured level of the component's library.
        /// </summary>
        private void CreateComponentsDuplicateViolations(Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>> localDuplicateInfoList, Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>> serverDuplicateInfoList)
        {
            var totalComponentList = new List<ServerComponent>();

            totalComponentList.AddRange(localDuplicateInfoList.Keys);
            totalComponentList.AddRange(serverDuplicateInfoList.Keys);

            foreach (var component in totalComponentList.Distinct().ToList())
            {
                var localList = localDuplicateInfoList.ContainsKey(component) ? localDuplicateInfoList[component] : Enumerable.Empty<ComponentDuplicateInfoBase>();
                var serverList = serverDuplicateInfoList.ContainsKey(component) ? serverDuplicateInfoList[component] : Enumerable.Empty<ComponentDuplicateInfoBase>();

                var localParameterDuplicateInfoList = localList.Where(i => i is ComponentDuplicateInfoByParameter).Select(i => i as ComponentDuplicateInfoByParameter);
                var serverParameterDuplicateInfoList = serverList.Where(i => i is ComponentDuplicateInfoByParameter).Select(i => i as ComponentDuplicateInfoByParameter);
                if (localParameterDuplicateInfoList.Any() || serverParameterDuplicateInfoList.Any())
                {
                    var componentDuplicateByParameterViolationLevel = this.GetConfiguredViolationLevel(component.Library, ViolationKind.ComponentIsDuplicatedByParameter);
                    component.ViolationList.Add(new ViolationComponentIsDuplicatedByParameter(localParameterDuplicateInfoList, serverParameterDuplicateInfoList, component, componentDuplicateByParameterViolationLevel));
                }

                var localPartChoiceDuplicateInfoList = localList.Where(i => i is ComponentDuplicateInfoByPartChoice).Select(i => i as ComponentDuplicateInfoByPartChoice);
                var serverPartChoiceDuplicateInfoList = serverList.Where(i => i is ComponentDuplicateInfoByPartChoice).Select(i => i as ComponentDuplicateInfoByPartChoice);
                if (localPartChoiceDuplicateInfoList.Any() || serverPartChoiceDuplicateInfoList.Any())
                {
                    var componentDuplicateByParameterViolationLevel = this.GetConfiguredViolationLevel(component.Library, ViolationKind.ComponentIsDuplicatedByPartNumber);
                    component.ViolationList.Add(new ViolationComponentIsDuplicatedByPartChoice(localPartChoiceDuplicateInfoList, serverPartChoiceDuplicateInfoList, component, componentDuplicateByParameterViolationLevel));
                }
            }
        }

        /// <summary>
        /// Violation types that RecheckComponentModelsViolations removes before checking again.
        /// </summary>
        private bool IsComponentModelViolation(ViolationComponentBase violation)
        {
            return violation is ViolationComponentHasNoModels
                || violation is ViolationComponentSymbolNotFound
                || violation is ViolationComponentFootprintNotFound
                || violation is ViolationComponentSimulationFileNotFound;
        }

        /// <summary>
        /// Looks up template info in the provider's cached list by item and revision GUID.
        /// </summary>
        private ComponentTemplateInfo FindComponentTemplateCacheItem(string itemGuid, string revisionGuid)
        {
            return this.serverDataProvider.GetComponentTemplateInfoList().FirstOrDefault(i => i.ItemGuid.IsSameText(itemGuid) && i.RevisionGuid.IsSameText(revisionGuid));
        }

        /// <summary>
        /// Ignores null data and entries already present, so Report holds each ReportData once.
        /// </summary>
        private void HandleUpdateReport(object sender, UpdateReportEventArgs args)
        {
            if (args.Data != null && !this.Report.Contains(args.Data))
            {
                this.Report.Add(args.Data);
            }
        }

        private void HandleEntityMigrationProgress(object sender, EntityMigrationProgressEventArgs args)
        {
            this.DoEntityMigrationProgress(args);
        }

        private void HandleBeginMigration(object sender, BeginMigrationEventArgs args)
        {
            this.DoBeginMigration(args);
        }

        private void HandleEndMigration(object sender, EndMigrationEventArgs args)
        {
            this.DoEndMigration(args);
        }

        private void HandleUpdateMigrationProgress(object sender, UpdateMigrationProgressEventArgs args)
        {
            this.DoUpdateMigrationProgress(args);
        }

        /// <summary>
        /// Clears general and template violations, but only the violations of the given libraries.
        /// </summary>
        private void ClearViolations(List<ILibrary> libraryList)
        {
            this.ViolationList.Clear();
            this.componentTemplateManager.TemplateList.ForEach(i => i.ViolationList.Clear());
            libraryList.ForEach(i => i.ClearViolations());
        }

        /// <summary>
        /// Returns the level configured for the kind in the library's settings, or null when there
        /// is no entry; callers compare it with ViolationLevel.None.
        /// </summary>
        private ViolationLevel? GetConfiguredViolationLevel(ILibrary library, ViolationKind kind)
        {
            return library.Settings.ViolationList.FirstOrDefault(i => i.Kind == kind)?.Level;
        }

        /// <summary>
        /// Rebuilds template links from scratch for Normal libraries. With MatchComponentType a
        /// template matches when its type name equals the component's, or when it has no type name
        /// and the component's type is "None". With any other action the first template in the list
        /// is linked to every component, and components without a match keep a null template.
        /// </summary>
        private void UpdateComponentTemplateLinks(List<ILibrary> libraryList)
        {
            foreach (var library in libraryList.Where(i => i.Kind == TLibraryKind.Normal))
            {
                library.ComponentList.ForEach(i => i.Template = null);

                if ((library as Library).GetSearchComponentTemplateData(libraryList, out var templateList, out var action))
                {
                    foreach (var component in library.ComponentList)
                    {
                        var foundTemplate = templateList.FirstOrDefault(i =>
                        {
                            if (action == ComponentTemplateAction.MatchComponentType)
                            {
                                // && binds tighter than ||, so this tests two separate
                                // alternatives.
                                if (!string.IsNullOrEmpty(i.ComponentTypeName) && i.ComponentTypeName.IsSameText(component.ComponentTypeName)
                                    || string.IsNullOrEmpty(i.ComponentTypeName) && component.ComponentTypeName.IsSameText("None"))
                                {
                                    return true;
                                }

                                return false;
                            }

                            return true;
                        });

                        if (foundTemplate != null)
                        {
                            component.Template = foundTemplate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each releasable component of the Normal process libraries adds its models to a set and a
        /// list. A model that occurs more than once in the combined list, for example once in the
        /// set and once in the list, is marked IsMultipleRelinked.
        /// </summary>
        private void MarkMultipleRelinkedModels()
        {
            var singleRelinkedList = new HashSet<LibraryModel>(); // to support unique
            var multipleRelinkedList = new List<LibraryModel>(); // to support duplicates

            var libraryList = this.GetLibraryListToProcess().Where(i => i.Kind == TLibraryKind.Normal);
            foreach (var component in libraryList.SelectMany(i => i.ComponentList.Where(j => j.CanBeReleased)))
            {
                component.AddModelsToInfoList(singleRelinkedList, multipleRelinkedList);
            }

            var totalList = new List<LibraryModel>();
            totalList.AddRange(singleRelinkedList);
            totalList.AddRange(multipleRelinkedList);

            foreach (var keypair in totalList.GroupBy(i => i).Where(i => i.Count() > 1))
            {
                keypair.Key.IsMultipleRelinked = true;
            }
        }

        /// <summary>
        /// Release flags are reset on every model and template first, so marks from an earlier
        /// validation do not linger; then each process library marks what it needs.
        /// </summary>
        private void MarkEntitiesToRelease()
        {
            this.modelManager.GetModelList(ModelLibraryType.Undefined).ForEach(i =>
            {
                i.IsMustBeReleased = false;
                i.IsMigrated = false;
            });

            this.componentTemplateManager.TemplateList.ForEach(i =>
            {
                i.IsMustBeReleased = false;
                i.IsMigrated = false;
            });

            this.GetLibraryListToProcess().ForEach(i => (i as Library)?.MarkMustBeReleasedEntities());
        }

        /// <summary>
        /// Writes indented UTF-8 JSON without closing the stream, which ExportConfiguration
        /// disposes.
        /// </summary>
        private void WriteConfiguration(Stream stream)
        {
            using (var writer = JsonReaderWriterFactory.CreateJsonWriter(stream, Encoding.UTF8, false, true, "  "))
            {
                var configurationStoreData = this.PrepareConfigurationDataToExport();
                var serializer = new DataContractJsonSerializer(typeof(ConfigurationStoreData));
                serializer.WriteObject(writer, configurationStoreData);
                writer.Flush();
            }
        }

        /// <summary>
        /// Reads only the version block and throws when it is missing or its major part is outside
        /// the accepted range.
        /// </summary>
        private void ReadAndCheckConfigurationVersion(byte[] data)
        {
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(data, 0, data.Length, Encoding.UTF8, XmlDictionaryReaderQuotas.Max, null))
            {
                var serializer = new DataContractJsonSerializer(typeof(ConfigurationVersionStoreData));
                var configurationStoreData = serializer.ReadObject(reader) as ConfigurationVersionStoreData;
                this.CheckVersion(configurationStoreData);
            }
        }

        /// <summary>
        /// Reads the full configuration; isApplied reports whether any stored root matched a loaded
        /// library.
        /// </summary>
        private void ReadAndApplyConfiguration(byte[] data, out bool isApplied)
        {
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(data, 0, data.Length, Encoding.UTF8, XmlDictionaryReaderQuotas.Max, null))
            {
                var serializer = new DataContractJsonSerializer(typeof(ConfigurationStoreData));
                var configurationStoreData = serializer.ReadObject(reader) as ConfigurationStoreData;
                this.AnalizeImportedConfigurationData(configurationStoreData, out isApplied);
            }
        }

        private ConfigurationStoreData PrepareConfigurationDataToExport()
        {
            return new ConfigurationStoreData()
            {
                Version = this.ExportVersion(),
                LibraryList = this.ExportLibraryListConfiguration()
            };
        }

        private VersionStoreData ExportVersion()
        {
            return new VersionStoreData()
            {
                Major = ConfigStructureMajorVersion,
                Minor = ConfigStructureMinorVersion
            };
        }

        /// <summary>
        /// Writes each root followed by its children. A root has an empty SubLibraryName, and a
        /// child stores the root's FilePath and TableName plus its own ReadableName, which is how
        /// the import tells them apart.
        /// </summary>
        private List<LibraryStoreData> ExportLibraryListConfiguration()
        {
            var libraryList = new List<LibraryStoreData>();
            foreach (var library in this.LibraryList)
            {
                var libraryData = new LibraryStoreData()
                {
                    FilePath = library.FilePath,
                    TableName = library.TableName,
                    SubLibraryName = string.Empty,
                    Settings = ExportService.ExportLibrarySettings(library.Settings)
                };
                libraryList.Add(libraryData);

                foreach (var child in library.ChildLibraryList)
                {
                    var childData = new LibraryStoreData()
                    {
                        FilePath = library.FilePath,
                        TableName = library.TableName,
                        SubLibraryName = child.ReadableName,
                        Settings = ExportService.ExportLibrarySettings(child.Settings)
                    };
                    libraryList.Add(childData);
                }
            }

            return libraryList;
        }

        /// <summary>
        /// Major 1 or 2 passes and 0 or 3 throws; the minor part is not read.
        /// </summary>
        private void CheckVersion(ConfigurationVersionStoreData data)
        {
            if (data == null)
            {
                throw new Exception("Read version data error");
            }

            if (data.Version == null)
            {
                throw new Exception("Version data is absent");
            }

            if (data.Version.Major <= 0 || data.Version.Major > ConfigStructureMajorVersion)
            {
                throw new Exception("File version not supported");
            }
        }

        /// <summary>
        /// Entries with an empty SubLibraryName are roots and the rest are children; entries with
        /// an empty file path are ignored. Each root is matched to a loaded library by file path
        /// and table name, its settings are imported, and it is merged and split again under them.
        /// Each resulting child takes settings from the entry with the same path, table and
        /// readable name, is adjusted to the feature allowance and prepared.
        /// </summary>
        private void AnalizeImportedConfigurationData(ConfigurationStoreData data, out bool isApplied)
        {
            if (data == null)
            {
                throw new Exception("Read data error");
            }

            isApplied = false;

            var parentLibraryDataList = data.LibraryList.Where(i => !string.IsNullOrEmpty(i.FilePath) && string.IsNullOrEmpty(i.SubLibraryName));
            var mergedLibraryDataList = data.LibraryList.Where(i => !string.IsNullOrEmpty(i.FilePath) && !string.IsNullOrEmpty(i.SubLibraryName));

            foreach (var parentLibraryData in parentLibraryDataList)
            {
                var parentLibrary = this.LibraryList.FirstOrDefault(i => i.FilePath.IsSameText(parentLibraryData.FilePath) && i.TableName.IsSameText(parentLibraryData.TableName));
                if (parentLibrary != null)
                {
                    var importService = new ImportService(this.directoryService);
                    importService.ImportLibrarySettings(parentLibraryData.Settings, parentLibrary.Settings, parentLibrary.ParameterNameList, this.serverDataProvider.GetRevisionNamingSchemeManager(), this.serverDataProvider.GetLifeCycleDefinitionManager());

                    isApplied = true;

                    var libraryList = new List<ILibrary> { parentLibrary };
                    // Merging and splitting after the import rebuilds children from the imported
                    // splitting settings before their own entries are applied.
                    this.MergeLibraries(libraryList);
                    this.SplitLibraries(libraryList);

                    foreach (var childLibrary in parentLibrary.ChildLibraryList)
                    {
                        var subLibraryData = mergedLibraryDataList.FirstOrDefault(i => i.FilePath.IsSameText(childLibrary.FilePath) && i.TableName.IsSameText(childLibrary.TableName) && i.SubLibraryName.IsSameText(childLibrary.ReadableName));
                        if (subLibraryData != null)
                        {
                            importService.ImportLibrarySettings(subLibraryData.Settings, childLibrary.Settings, childLibrary.ParameterNameList, this.serverDataProvider.GetRevisionNamingSchemeManager(), this.serverDataProvider.GetLifeCycleDefinitionManager());
                            isApplied = true;
                        }

                        // Runs for every child, even one with no stored entry.
                        childLibrary.FixSettingsAccordingToFeaturesAllowance();
                        childLibrary.PrepareContent();
                    }
                }
            }

            this.ResetLibraryListToProcess();
            this.UpdateModelsAttributes();
        }

        /// <summary>
        /// Creates the load context on first use and returns the same one afterwards.
        /// </summary>
        private ILibraryLoadContext GetLoadContext()
        {
            if (this.loadContext == null)
            {
                var reader = CommonHelper.GetLibraryDataReader();
                this.loadContext = reader.CreateLibraryLoadContext();
            }

            return this.loadContext;
        }

        /// <summary>
        /// One entry per missing footprint model, so a component can appear several times.
        /// </summary>
        private List<Tuple<ServerComponent, ComponentModel>> GetAbsentFootprintModelInfoList()
        {
            var resultList = new List<Tuple<ServerComponent, ComponentModel>>();
            foreach (var library in this.GetLibraryListToProcess())
            {
                foreach (var component in library.ComponentList)
                {
                    foreach (var model in component.ComponentData.Models)
                    {
                        if (model.Type == ModelType.Footprint && !component.IsModelExists(model))
                        {
                            resultList.Add(new Tuple<ServerComponent, ComponentModel>(component, model));
                        }
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Returns true at the second missing footprint model found in the process list, without
        /// scanning the rest.
        /// </summary>
        private bool IsMultipleAbsentFootprintModelCase()
        {
            var isFound = false;

            foreach (var library in this.GetLibraryListToProcess())
            {
                foreach (var component in library.ComponentList)
                {
                    foreach (var model in component.ComponentData.Models)
                    {
                        if (model.Type == ModelType.Footprint && !component.IsModelExists(model))
                        {
                            if (isFound)
                            {
                                return true;
                            }

                            isFound = true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first button applies the library to this footprint only and the second to all
        /// missing footprints. Cancel returns false, and applyToAll is true only for the second
        /// button.
        /// </summary>
        private bool AskToChooseNewLocationForAllMissedFootprints(string libraryName, string footprintName, out bool applyToAll)
        {
            var mainInstruction = "Apply PcbLib Selection";
            var content = "Selected library can be used as a source library to fix missing footprint issues";
            var expandedText = "Choose when it should be used:";
            var buttonCaptionList = new List<string>();

            buttonCaptionList.Add("Use " + libraryName + " as a source for current case\nUse this library for " + footprintName + " only");
            buttonCaptionList.Add("Use " + libraryName + " as a source for all cases\nLibrary will be used for all missing footprints");

            var result = DXP.Utils.RunTaskDialog(mainInstruction, content, expandedText, buttonCaptionList, TaskDialogIcon.Warning, TaskDialogCommonButtons.Cancel);
            applyToAll = result == TaskDialogResult.CommandButton2;

            return result != TaskDialogResult.Cancel;
        }

        /// <summary>
        /// Reads the installation path from the integrated library server options; empty when the
        /// options reader is unavailable or the value is missing.
        /// </summary>
        private string GetDefaultLibrariesPath()
        {
            var optionsReader = DXP.Utils.ServerOptionsReader("IntegratedLibrary");
            if (optionsReader == null)
            {
                return string.Empty;
            }

            return optionsReader.ReadString("Add Remove", "InstalledRelativePath", string.Empty);
        }

        /// <summary>
        /// Consumes the one-shot request. Loaded PCB library paths are tried in order: missing
        /// footprints that can be found there get models created and are relinked. When relinking
        /// succeeds, the footprint-not-found violation with the same name and location is removed
        /// and the entry is dropped, so later libraries see only what remains.
        /// </summary>
        private void FixMissedFootprintsIssues()
        {
            if (!this.canTryToFixMissedFootprintsIssues)
            {
                return;
            }

            this.canTryToFixMissedFootprintsIssues = false;

            var pcbLibraryPathList = this.LibraryList.Select(i => i.FilePath).Where(i => CommonHelper.IsPcbLibraryFile(i)).ToList();
            if (!pcbLibraryPathList.Any())
            {
                return;
            }

            var modelInfoList = this.GetAbsentFootprintModelInfoList();
            if (!modelInfoList.Any())
            {
                return;
            }

            foreach (var pcbLibraryPath in pcbLibraryPathList)
            {
                // Stops early once every missing footprint has been relinked.
                if (!modelInfoList.Any())
                {
                    break;
                }

                var footprintModelList = modelInfoList.Where(i => i.Item2.CanBeLocatedInLibrary(pcbLibraryPath)).ToList();
                if (footprintModelList.Any())
                {
                    var footprintNameList = footprintModelList.Select(i => i.Item2.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                    this.modelManager.CreateModelList(pcbLibraryPath, footprintNameList);

                    footprintModelList.ForEach(i =>
                    {
                        if (i.Item1.Library.PrepareContentComponentFootprint(i.Item1, i.Item2.Name, pcbLibraryPath))
                        {
                            var violation = i.Item1.ViolationList.FirstOrDefault(j => j is ViolationComponentFootprintNotFound footprintViolation && footprintViolation.Name.IsSameText(i.Item2.Name) && footprintViolation.Location.IsSameText(i.Item2.DisplayFilePath));
                            if (violation != null)
                            {
                                i.Item1.ViolationList.Remove(violation);
                            }

                            modelInfoList.Remove(i);
                        }
                    });
                }
            }
        }
    }
}
