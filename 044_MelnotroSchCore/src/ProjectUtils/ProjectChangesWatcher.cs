/*
 * Keeps a project's in-memory model in step with its documents. It owns the ProjectData, one
 * SchematicBuilder per document keyed by path without regard to case, and file watchers on the
 * project folder. Load has the schematic reader build the documents in the background, then
 * registers the builders, marks the project completed and starts watching harness files. Document
 * events (loading, opening, closing, adding, removing, renaming) and edit batches in
 * ProcessObjects update the builders and ProjectData, mostly under the project's data-access
 * writer lock. One cancellation source is shared by loading and background closes, and Dispose
 * cancels it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.ProjectUtils.DataFile;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Core.VirtualParameters;
using Melnotro.Sch.DataModel.ImportExport.EventHandlers;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.Interfaces.Design;
using NLog;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProjectChangesWatcher : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ProjectData projectData;
        private readonly Action<string, string> projectDataChangedEvent;
        private readonly IProjectInfoProvider projectInfoProvider;
        /// <summary>
        /// Built on first use, so nothing about virtual parameters is created until a document
        /// event or edit batch reaches it.
        /// </summary>
        private readonly Lazy<VirtualParametersManager> virtualParametersManager;
        private readonly ConcurrentDictionary<string, SchematicBuilder> schematicBuilders = new ConcurrentDictionary<string, SchematicBuilder>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Filled by Switch and drained one path at a time by IsDocumentRebuildNeeded.
        /// </summary>
        private readonly HashSet<string> documentPathsToRebuild = new HashSet<string>();

        /// <summary>
        /// Moves eCreated → eLoading in Load, then to eCompleted or, on cancel, eDisposed; Dispose
        /// moves eCompleted → eDisposed. Each step is taken only if the current state matches.
        /// </summary>
        private volatile ProjectState projectState;
        private Core.ProjectUtils.DataFile.ProjectFilesWatcher projectFilesWatcher;
        private FilesManager filesManager;

        private CancellationTokenSource cancellationTokenSource;
        public VirtualParametersManager VirtualParametersManager => virtualParametersManager.Value;

        public IIdGenerator IdGenerator { get; }

        public ProjectChangesWatcher(string projectPath, Core.Model.IProjectContainer projectContainer,
            Melnotro.Sch.Data.Project.Project.ProjectOptions options,
            Action<string, string> projectDataChangedEvent,
            IProjectInfoProvider projectInfoProvider,
            IIdGenerator idGenerator)
        {
            projectData = new ProjectData(idGenerator, projectContainer, projectPath, options);
            // The project type is derived from the path itself, so ChangeProjectPath has to set it
            // again.
            projectContainer.ProjectType = ProjectUtils.GetProjectType(projectPath);
            this.projectDataChangedEvent = projectDataChangedEvent;
            this.projectInfoProvider = projectInfoProvider;
            IdGenerator = idGenerator;
            projectState = ProjectState.eCreated;

            virtualParametersManager =
                new Lazy<VirtualParametersManager>(() => new VirtualParametersManager(
                    projectContainer.GetProjectAdapter,
                    projectData.GetCoreObject));

            InitProjectWatcher(projectPath);
        }

        /// <summary>
        /// Any earlier watcher is disposed before a new one is considered, so at most one runs. A
        /// path that fails ActiveWatchProjectPath leaves none running.
        /// </summary>
        private void InitProjectWatcher(string projectPath)
        {
            if (projectFilesWatcher != null)
            {
                projectFilesWatcher.Dispose();
                projectFilesWatcher = null;
            }

            if (ActiveWatchProjectPath(projectPath))
            {
                projectFilesWatcher = new Core.ProjectUtils.DataFile.ProjectFilesWatcher(this);                
                projectFilesWatcher.Start();
            }
        }

        /// <summary>
        /// Watching applies only to real project files. Free-documents projects, invalid paths and
        /// anything under the release temporary folder (matched by prefix, ignoring case) are
        /// excluded.
        /// </summary>
        private bool ActiveWatchProjectPath(string projectPath)
        {
            return !ProjectUtils.IsFreeDocumentsProject(projectPath)
                && FileHelper.IsValidPath(projectPath)
                && !projectPath.StartsWith(IoCProvider.Resolve<IGlobalSettings>().GetReleaseTemporaryFolderPath(), StringComparison.OrdinalIgnoreCase);
        }

        public ProjectData GetProjectData()
        {
            return projectData;
        }

        public IEnumerable<string> GetDocumentsPaths()
        {
            return projectData.Schematics.GetFilesPaths();
        }

        public bool Contains(string schematicPath)
        {
            return projectData.Schematics.Values.Any(sch =>
                sch.GetFilePath().Equals(schematicPath, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Applies one edit batch to its document under the writer lock. The order is: builder
        /// processing, post-processing against the sheet, virtual parameters, a project-content
        /// notice if the builder reports a possible structure change, then an optional integrity
        /// check. The finally releases the lock even when the builder is missing and the method
        /// returns early.
        /// </summary>
        public void ProcessObjects(ProcessAction process, ISchDataSheet dataSheet)
        {
            projectData.Synchronization.GetDataAccessWriterLock("ProjectChangesWatcher");
            try
            {
                var builder = GetSchematicBuilder(process.DocumentFullPath);
                if (builder == null)
                {
                    // The error is logged only when a GUI is running.
                    if (!IoCProvider.Resolve<IGlobalSettings>().IsNoGUIMode())
                        Logger.Error("(V{0}) Missing schematic builder {1}", projectData.Version, process.DocumentFullPath);
                    return;
                }

                builder.ProcessObjectsSynchronized(process);
                builder.PostProcessObjects(process, dataSheet);

                VirtualParametersManager.ProcessObjects(process);

                // The name suggests the flag is read and cleared, so each structure change raises
                // ProjectContentChanged only once.
                if (builder.TakePossibleProjectStructureChange())
                    projectData.ProjectContentChanged();

                if (DebugAdapter.Instance.IntegrityCheckersEnabled)
                    new ProjectIntegrityChecker(projectData).Check();
            }
            finally
            {
                projectData.Synchronization.ReleaseDataAccessWriterLock();
            }
        }

        /// <summary>
        /// Runs the action on the document's builder while holding the writer lock. When no builder
        /// exists, the action is skipped and the same error is logged as in ProcessObjects.
        /// </summary>
        public void ExecuteUsingSchematicBuilder(string schematicFilePath, Action<SchematicBuilder> action)
        {
            projectData.Synchronization.GetDataAccessWriterLock("ProjectChangesWatcher");
            try
            {
                var builder = GetSchematicBuilder(schematicFilePath);
                if (builder == null)
                {
                    if (!IoCProvider.Resolve<IGlobalSettings>().IsNoGUIMode())
                        Logger.Error("(V{0}) Missing schematic builder {1}", projectData.Version, schematicFilePath);
                    return;
                }

                action.Invoke(builder);
            }
            finally
            {
                projectData.Synchronization.ReleaseDataAccessWriterLock();
            }
        }

        /// <summary>
        /// A null path returns null before the dictionary is queried, since ConcurrentDictionary
        /// rejects null keys.
        /// </summary>
        public SchematicBuilder GetSchematicBuilder(string documentFullPath)
        {
            if (documentFullPath != null && schematicBuilders.TryGetValue(documentFullPath, out var schematicBuilder))
            {
                return schematicBuilder;
            }

            return null;
        }

        /// <summary>
        /// Returns an existing builder without taking the lock. Otherwise, under the writer lock,
        /// it builds one, stamps the device-sheet flag and any id mapping infos onto its schematic
        /// data, and pushes that data into ProjectData. Returns null when the path or sheet is
        /// null.
        /// </summary>
        public SchematicBuilder GetOrCreateSchematicBuilder(string documentFullPath, ISchDataSheet dataSheet, bool isDeviceSheet, SchematicDataState documentState, IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappingInfos = null)
        {
            if (documentFullPath == null || dataSheet == null)
            {
                // Placeholder {1} takes the version and {0} the path, matching the argument order.
                Logger.Error("(V{1}) Unable to get model builder for documentPath:{0}", documentFullPath, projectData.Version);
                return null;
            }

            if (schematicBuilders.TryGetValue(documentFullPath, out var schematicBuilder))
            {
                return schematicBuilder;
            }

            projectData.Synchronization.GetDataAccessWriterLock("ProjectChangesWatcher");
            try
            {
                // Looks the path up again under the lock, so if another thread registered a
                // builder in between, that builder is reused.
                schematicBuilder = GetOrCreateSchematicBuilderInternal(documentFullPath, dataSheet, documentState);
                var schData = schematicBuilder.GetSchematicData();
                schData.IsDeviceSheet = isDeviceSheet;
                if (uniqueIdMappingInfos != null)
                {
                    schData.UniqueIdMappingInfos = uniqueIdMappingInfos;
                }
                projectData.UpdateSchematic(schData);
            }
            finally
            {
                projectData.Synchronization.ReleaseDataAccessWriterLock();
            }

            return schematicBuilder;
        }

        /// <summary>
        /// Registers builders produced by loading or adding. A path that already has a builder
        /// keeps it. A builder is added only if its schematic data is the instance ProjectData
        /// currently holds for that Id, so builders for data that ProjectData no longer uses are
        /// dropped.
        /// </summary>
        private void TryAddSchematicBuilders(IEnumerable<SchematicBuilder> schematicBuildersToAdd)
        {
            projectData.Synchronization.GetDataAccessWriterLock("ProjectChangesWatcher");
            try
            {
                foreach (var schematicBuilder in schematicBuildersToAdd)
                {
                    var schematic = schematicBuilder.GetSchematicData();
                    var documentPath = schematic.GetFilePath();

                    if (schematicBuilders.ContainsKey(documentPath))
                        continue;

                    if (schematic == projectData.GetSchematic(schematic.Id))
                        schematicBuilders.TryAdd(documentPath, schematicBuilder);
                }
            }
            finally
            {
                projectData.Synchronization.ReleaseDataAccessWriterLock();
            }
        }

        /// <summary>
        /// Replaces the builder for the path unconditionally. The old entry is removed before
        /// ProjectData is updated, and the new one is added afterwards.
        /// </summary>
        private void AddOrUpdateSchematicBuilder(SchematicBuilder schematicBuilder)
        {
            projectData.Synchronization.GetDataAccessWriterLock("ProjectChangesWatcher");
            try
            {
                var schematic = schematicBuilder.GetSchematicData();
                var documentPath = schematic.GetFilePath();
                schematicBuilders.TryRemove(documentPath, out _);
                projectData.UpdateSchematic(schematic);
                schematicBuilders.TryAdd(documentPath, schematicBuilder);
            }
            finally
            {
                projectData.Synchronization.ReleaseDataAccessWriterLock();
            }
        }

        private SchematicBuilder GetOrCreateSchematicBuilderInternal(string documentFullPath, ISchDataSheet dataSheet, SchematicDataState documentState)
        {
            if (!schematicBuilders.TryGetValue(documentFullPath, out var schematicBuilder))
            {
                schematicBuilders.TryAdd(documentFullPath, schematicBuilder = SchematicBuilder.Build(documentFullPath, dataSheet, IdGenerator, documentState));
            }

            return schematicBuilder;
        }

        /// <summary>
        /// Returns the removed builder, or null if none was registered.
        /// </summary>
        private SchematicBuilder RemoveSchematicBuilder(string documentFullPath)
        {
            if (schematicBuilders.TryRemove(documentFullPath, out var schematicBuilder))
            {
                return schematicBuilder;
            }

            return null;
        }

        /// <summary>
        /// Runs the post-import repairs (hiding parameters on sheets, fixing port styles) on every
        /// registered document's sheet.
        /// </summary>
        public void RepairProjectContentAfterImport()
        {
            foreach (var schematicBuilder in schematicBuilders.Values)
            {
                var repairer = new PostImportModelRepairer(schematicBuilder.GetSchematicData().SchData);
                repairer.HideParametersOnSheet();
                repairer.FixStyleOfPorts();
            }
        }

        /// <summary>
        /// Rebuilds every registered document from its current sheet. ConcurrentDictionary
        /// enumeration tolerates RestoreDocumentContent removing and re-adding entries during the
        /// loop.
        /// </summary>
        public void RebuildProjectContent()
        {
            foreach (var pair in schematicBuilders)
            {
                var sheetData = pair.Value.GetSchematicData().SchData;
                RestoreDocumentContent(sheetData, pair.Key);
            }
        }

        /// <summary>
        /// Expects a builder to be registered for the path. The new builder is created with the old
        /// one's device flag and state, then takes over the old one's remaining state through
        /// CopyState.
        /// </summary>
        public void RestoreDocumentContent(ISchDataSheet sheetData, string documentFullPath)
        {
            var oldSchematicBuilder = RemoveSchematicBuilder(documentFullPath);
            var schematicData = oldSchematicBuilder.GetSchematicData();
            var newSchematicBuilder = GetOrCreateSchematicBuilder(documentFullPath, sheetData, schematicData.IsDeviceSheet, schematicData.State);
            newSchematicBuilder?.CopyState(oldSchematicBuilder);
        }

        /// <summary>
        /// True only when the project's schematic for the path was built on this exact sheet
        /// object.
        /// </summary>
        public bool DoesProjectContainSchematicBuiltOnThisSheet(ISchDataSheet sheet, string documentFullPath)
        {
            var schematicForDocumentFullPath = projectData.GetSchematicByPath(documentFullPath);
            return sheet == schematicForDocumentFullPath?.SchData;
        }

        #region ProjectEvents

        /// <summary>
        /// The order matters. The old builder is dropped, the unique ids held by any schematic
        /// already at this path are cleaned up, and the incoming sheet's ids are fixed. The
        /// resulting mapping infos are then passed into the new builder's schematic data.
        /// </summary>
        public void DocumentLoading(string documentPath, ISchDataSheet sheet, bool isDeviceSheet, SchematicDataState documentState)
        {
            RemoveSchematicBuilder(documentPath);
            
            var schematicByPath = projectData.GetSchematicByPath(documentPath);
            if (schematicByPath != null)
            {
                UniqueIdUtils.CleanupUniqueIds(IdGenerator, schematicByPath);
            }
            
            var uniqueIdMappingInfos = UniqueIdConsistencyStrategy.FixUniqueIds(IdGenerator, sheet);
            
            GetOrCreateSchematicBuilder(documentPath, sheet, isDeviceSheet, documentState, uniqueIdMappingInfos);
        }

        /// <summary>
        /// Opening a known document moves its schematic to eModified and tells the virtual
        /// parameters manager. Unknown paths are ignored.
        /// </summary>
        public void DocumentOpening(string documentFullPath)
        {
            var schematic = projectData.GetSchematicByPath(documentFullPath);
            if (schematic != null)
            {
                new SchematicStateProcessor(schematic).ChangeStateAndProcess(SchematicDataState.eModified);
                VirtualParametersManager.DocumentOpen(schematic);
            }
        }

        /// <summary>
        /// With no unsaved changes, the sheet already matches the file. It is detached through the
        /// load event handler and simply marked eCached. Otherwise the ids are cleaned up and the
        /// document is rebuilt from disk: on success it is marked eCached, and if the file cannot
        /// be built the schematic and its builder leave the project.
        /// </summary>
        private void DocumentClosedInternal(string documentFullPath, SchematicData schematicData,
            bool hadAnyUnsavedChanges, CancellationToken? cancellationToken = null)
        {
            if (!hadAnyUnsavedChanges && schematicData.SchData is SchDataSheet sheetData)
            {
                SchDataModel2.Instance.ProcessSheetUsingEventHandler(sheetData, null, documentFullPath,
                    projectData.ProjectFilePath, new SchDocumentDetachLoadEventHandler());
                
                new SchematicStateProcessor(schematicData).ChangeStateAndProcess(SchematicDataState.eCached);
                return;
            }

            UniqueIdUtils.CleanupUniqueIds(IdGenerator, schematicData);

            if (!LoadClosedSchematicDataFromFile(schematicData.GetFilePath(), cancellationToken))
            {
                projectData.RemoveSchematic(schematicData);
                RemoveSchematicBuilder(documentFullPath);
            }
            else
                new SchematicStateProcessor(schematicData).ChangeStateAndProcess(SchematicDataState.eCached);
        }

        /// <summary>
        /// Acts only on documents with a registered builder, and already-cached documents need no
        /// work. During import the close runs on the calling thread. Otherwise it runs as a task
        /// holding the shared token, so Dispose can cancel pending closes.
        /// </summary>
        public void DocumentClosed(string documentFullPath, bool hadAnyUnsavedChanges)
        {
            if (schematicBuilders.TryGetValue(documentFullPath, out var builder))
            {
                VirtualParametersManager.DocumentClose(documentFullPath);

                var schematicData = builder.GetSchematicData();
                if (schematicData.State == SchematicDataState.eCached)
                    return;

                if (projectData.Owner.IsImportUnderway)
                    DocumentClosedInternal(documentFullPath, schematicData, hadAnyUnsavedChanges);
                else
                {
                    var cancellationToken = CreateCancellationToken();
                    Task.Factory.StartNew(() =>
                    {
                        DocumentClosedInternal(documentFullPath, schematicData, hadAnyUnsavedChanges, cancellationToken);
                    }, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Builds the new document from its file in the given state, then marks it eCached. If the
        /// project already holds a schematic built on that same sheet, nothing happens. The builder
        /// is registered and the change event raised only when ProjectData actually adds the
        /// schematic.
        /// </summary>
        public void DocumentAdded(string documentFullPath, SchematicDataState state)
        {
            var schematicBuilder = SchematicUtils.BuildSchematic(documentFullPath, IdGenerator, state);
            if (schematicBuilder != null)
            {
                var schematicData = schematicBuilder.GetSchematicData();
                if (!DoesProjectContainSchematicBuiltOnThisSheet(schematicData.SchData, documentFullPath))
                {
                    new SchematicStateProcessor(schematicData).ChangeStateAndProcess(SchematicDataState.eCached);
                    if (projectData.AddSchematicIfNotExists(schematicData))
                    {
                        TryAddSchematicBuilders(schematicBuilder.ToSingleItemSequence());

                        projectDataChangedEvent?.Invoke(projectData.ProjectFilePath, "PCW.DocumentAdded");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the removed document's sheet, state and device flag. For a path the project
        /// doesn't know, it returns (null, eRemoved, false) and leaves the sheet cache untouched.
        /// </summary>
        public (ISchDataSheet DocumentData, SchematicDataState DocumentState, bool IsDeviceSheet) DocumentRemoved(string documentFullPath)
        {
            RemoveSchematicBuilder(documentFullPath);

            var schematic = projectData.GetSchematicByPath(documentFullPath);
            if (schematic == null)
                return (null, SchematicDataState.eRemoved, false);

            SchDataModel2.Instance.RemoveSheetFromCache(documentFullPath, projectData.ProjectFilePath);
            projectData.RemoveSchematic(schematic);
                        
            return (schematic.SchData, schematic.State, schematic.IsDeviceSheet);
        }

        /// <summary>
        /// Updates, in order, the sheet cache, the synchronization state and the schematic's path
        /// and name. It then moves the builder to the new key and raises the change event. Unknown
        /// paths are ignored.
        /// </summary>
        public void DocumentRenamed(string oldDocumentFullPath, string newDocumentFullPath)
        {
            var schematic = projectData.GetSchematicByPath(oldDocumentFullPath);
            if (schematic != null)
            {
                var projectFullPath = projectData.ProjectFilePath;

                SchDataModel2.Instance.RenameSheetInCache(oldDocumentFullPath, newDocumentFullPath, projectFullPath);

                projectData.Synchronization.DocumentRenamed(oldDocumentFullPath, newDocumentFullPath);

                projectData.UpdateSchematicPathAndName(schematic.Id, oldDocumentFullPath, newDocumentFullPath);
                
                var schematicBuilder = RemoveSchematicBuilder(oldDocumentFullPath);
                if (schematicBuilder != null)
                {
                    schematicBuilders[newDocumentFullPath] = schematicBuilder;
                }

                projectDataChangedEvent?.Invoke(projectFullPath, "PCW.DocumentRenamed");
            }
        }

        /// <summary>
        /// Yields the schematic's sheet number only when auto numbering is on, the project is not a
        /// free-documents project, and the document is a known non-device sheet. Otherwise it
        /// returns false with an empty string.
        /// </summary>
        public bool TryGetAutomaticSheetNumber(string documentFullPath, out string autoSheetNumber)
        {
            bool automaticNumberApplicable = false;
            autoSheetNumber = string.Empty;

            if (projectData.GetOptions().AutoSheetNumbering && !ProjectUtils.IsFreeDocumentsProject(projectData.ProjectFilePath))
            {
                var schematic = projectData.GetSchematicByPath(documentFullPath);
                if (schematic != null && !schematic.IsDeviceSheet)
                {
                    automaticNumberApplicable = true;
                    autoSheetNumber = schematic.GetSheetNumber();
                }
            }

            return automaticNumberApplicable;
        }

        #endregion

        /// <summary>
        /// Rebuilds a document from disk in the eCached state. On success the new builder replaces
        /// the old one and the change event is raised. On failure it returns false, logging the
        /// removal only when the failure was not caused by cancellation.
        /// </summary>
        internal bool LoadClosedSchematicDataFromFile(string documentFullPath, CancellationToken? cancellationToken = null)
        {
            var schematicBuilder = SchematicUtils.BuildSchematic(documentFullPath, IdGenerator, SchematicDataState.eCached, false, cancellationToken);
            if (schematicBuilder != null)
            {
                AddOrUpdateSchematicBuilder(schematicBuilder);

                projectDataChangedEvent?.Invoke(projectData.ProjectFilePath, "PCW.ClosedSchematic");
                return true;
            }

            if (cancellationToken == null || !cancellationToken.Value.IsCancellationRequested)
                Logger.Info("(V{1}) Closed document removed from project {0}", documentFullPath, projectData.Version);

            return false;
        }

        public bool IsLoading()
        {
            return projectState == ProjectState.eLoading;
        }

        public bool IsCompleted()
        {
            return projectState == ProjectState.eCompleted;
        }

        /// <summary>
        /// Check-and-set on the volatile field. The caller learns whether the transition took
        /// place.
        /// </summary>
        private bool UpdateProjectState(ProjectState requiredProjectState, ProjectState nextProjectState)
        {
            if (projectState == requiredProjectState)
            {
                projectState = nextProjectState;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every caller gets a token from the same source until Dispose clears it, after which the
        /// next call creates a fresh source.
        /// </summary>
        private CancellationToken CreateCancellationToken()
        {
            cancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();
            return cancellationTokenSource.Token;
        }

        /// <summary>
        /// Only the first call on a newly created watcher starts loading; later calls do nothing.
        /// The method group CreateCancellationToken is passed so the reader can fetch the shared
        /// token itself.
        /// </summary>
        public void Load(Action onComplete = null, Action onCancel = null)
        {
            if (UpdateProjectState(ProjectState.eCreated, ProjectState.eLoading))
                IoCProvider.Resolve<ISchematicReader>()
                    .LoadSchematics(projectInfoProvider, projectData, (schematicBuildersToAdd) =>
                        {
                            // Builders are registered before the state becomes eCompleted, so
                            // IsCompleted implies they are in place. File and harness watching
                            // start only after that.
                            TryAddSchematicBuilders(schematicBuildersToAdd);
                            UpdateProjectState(ProjectState.eLoading, ProjectState.eCompleted);
                            InitFilesManager();
                            RefreshHarnessDefinitions();
                            onComplete?.Invoke();
                        }, () =>
                        {
                            UpdateProjectState(ProjectState.eLoading, ProjectState.eDisposed);
                            onCancel?.Invoke();
                        }, CreateCancellationToken);
        }

        /// <summary>
        /// Watches every file under the project folder and routes ".Harness" notifications to the
        /// harness definitions. Skipped for paths that ActiveWatchProjectPath rejects.
        /// </summary>
        private void InitFilesManager()
        {
            if (ActiveWatchProjectPath(projectData.ProjectFilePath))
            {
                filesManager = new FilesManager(Path.GetDirectoryName(projectData.ProjectFilePath), "*.*");
                filesManager.RegisterObserver(".Harness", projectData.HarnessDefinitions.HandleNotification);
                filesManager.EnableFilesWatcher();
            }
        }

        /// <summary>
        /// Loads the harness definitions once, then asks to be notified of later refreshes so the
        /// project change event can be raised.
        /// </summary>
        private void RefreshHarnessDefinitions()
        {
            projectData.HarnessDefinitions.RefreshHarnessDefinitions();
            projectData.HarnessDefinitions.SetNotifyAboutRefresh(ProjectDataChangeEvent);
        }

        private void ProjectDataChangeEvent()
        {
            projectDataChangedEvent?.Invoke(projectData.ProjectFilePath, "PCW.RefreshHarness");
        }

        /// <summary>
        /// Cancels first, so loading and background closes stop before the cache entries and
        /// watchers they may use are torn down.
        /// </summary>
        public void Dispose()
        {
            cancellationTokenSource?.Cancel();

            SchDataModel2.Instance.RemoveSheetsFromCache(GetDocumentsPaths(), projectData.ProjectFilePath);
            UpdateProjectState(ProjectState.eCompleted, ProjectState.eDisposed);

            cancellationTokenSource?.Dispose();
            cancellationTokenSource = null;

            projectFilesWatcher?.Dispose();
            projectFilesWatcher = null;

            filesManager?.Dispose();
            filesManager = null;
        }

        /// <summary>
        /// Consumes the flag: true only on the first call for a path marked by Switch.
        /// </summary>
        public bool IsDocumentRebuildNeeded(string documentFullPath)
        {
            return documentPathsToRebuild.Remove(documentFullPath);
        }

        public void ChangeProjectPath(string projectPath)
        {
            projectData.SetProjectFilePath(projectPath);
            projectData.Owner.ProjectType = ProjectUtils.GetProjectType(projectPath);
            // Must run before IdGenerator.ProjectFilePath is overwritten on the next line, because
            // it uses the old path to find the cached sheets.
            SchDataModel2.Instance.RenameProjectOfSheetsInCache(GetDocumentsPaths(), IdGenerator.ProjectFilePath, projectPath);
            IdGenerator.ProjectFilePath = projectPath;
            InitProjectWatcher(projectPath);
        }

        /// <summary>
        /// Takes over the other watcher's schematic data for each of its documents, together with
        /// any builders. Documents whose builder was taken over are flagged for rebuild.
        /// </summary>
        public void Switch(ProjectChangesWatcher projectChangesWatcher)
        {
            foreach(var docPath in projectChangesWatcher.GetDocumentsPaths())
            {
                var schData = projectChangesWatcher.projectData.GetSchematicByPath(docPath);

                projectData.UpdateSchematic(schData);
                if (projectChangesWatcher.schematicBuilders.ContainsKey(docPath))
                {
                    schematicBuilders[docPath] = projectChangesWatcher.schematicBuilders[docPath];
                    documentPathsToRebuild.Add(docPath);
                }
            }
        }
    }
}
