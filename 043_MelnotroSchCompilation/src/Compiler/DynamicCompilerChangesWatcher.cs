/*
 * Receives editor notifications about schematic objects, documents, projects and libraries, and
 * routes each one to a per-project ProjectChangesWatcher held in a ProjectContainer. Containers
 * are built lazily, one per project path compared without case, in a concurrent map that also
 * holds a "Free Documents" pseudo-project for documents outside any project. Object edits are
 * gathered into one ProcessAction bound to a project and document. The batch is flushed to the
 * watcher when that context changes or ProcessEnd is called, which can trigger a document rebuild
 * and a request to the project's BackgroundCompiler. Project loading moves shared documents out of
 * the free-documents container before it starts the compiler. Sheet loading runs on a pool thread
 * behind a per-document loading lock, and other steps wait on that lock for up to a minute.
 */
using Melnotro.Sch.Data.Project.Project;

using Melnotro.Sch.Base;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;

using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Utils;

using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;

using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;

using RT_SchDataModel;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Core;
using Melnotro.Sch.Interfaces.Verification;

using DMObjectInteraction.Interfaces;
using RT_Workspace;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Compilation.Compiler
{
    public class DynamicCompilerChangesWatcher : ISchDynamicCompilatorExt, ISchDynamicCompilator
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// processingTime runs from the first handler call after a reset until the next reset, so
        /// it measures the whole operation. processingTimeDdm is started on entry to each handler
        /// and stopped by PauseTimer, so it adds up only the time spent inside the handlers.
        /// ProcessEnd logs both values.
        /// </summary>
        private readonly Stopwatch processingTime = new Stopwatch();
        private readonly Stopwatch processingTimeDdm = new Stopwatch();

        /// <summary>
        /// The Lazy wrapper lets concurrent GetOrAdd callers for one path share a single container
        /// build. An entry whose IsValueCreated is false has not been built yet, and most lookups
        /// below skip such entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, Lazy<ProjectContainer>> projects =
            new ConcurrentDictionary<string, Lazy<ProjectContainer>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Original projects are kept apart from the containers, so an IProject that
        /// SetOriginalProject receives before a container exists is still attached when the factory
        /// builds that container.
        /// </summary>
        private readonly ConcurrentDictionary<string, IProject> originalProjects =
            new ConcurrentDictionary<string, IProject>(StringComparer.OrdinalIgnoreCase);

        private readonly IDMObjectHelper idmObjectHelper = new DMObjectHelperAdapter();

        /// <summary>
        /// Holds the pending batch of object edits for one project and document.
        /// ProcessAction.Empty means nothing is pending. It is reset after every flush, even a
        /// failed one, and is dropped without a flush when an import finishes.
        /// </summary>
        private ProcessAction process = ProcessAction.Empty;

        /// <summary>
        /// Starts at the same pseudo-project name that Init registers. ProjectActivate overwrites
        /// it, and GetActiveProject maps it to a real key when one exists.
        /// </summary>
        private string activeProjectPath = "Free Documents";
        private string activeDocumentPath = string.Empty;

        /// <summary>
        /// The flag is sticky. Each flush ORs the watcher's verdict into it and any flush failure
        /// sets it. Only ProcessInternal clears it, at the moment it runs a rebuild.
        /// </summary>
        private bool documentRebuildNeeded;
        /// <summary>
        /// Passed to each new container's constructor. Once GUIShowed sets it, containers built
        /// later get true even when no-GUI mode is off.
        /// </summary>
        private bool isGUIShown = false;

        /// <summary>
        /// The free-documents pseudo-project gets a provider for a single document, and any other
        /// path is treated as a project file on disk.
        /// </summary>
        private IProjectInfoProvider CreateProjectInfo(string projectPath)
        {
            if (ProjectUtils.IsFreeDocumentsProject(projectPath))
            {
                return new ProjectInfoProviderForOneDocument(projectPath);
            }

            return new FileProjectInfoProvider(projectPath);
        }

        public void Init()
        {
            // Because options are passed, the factory skips reading a project file, and this
            // container starts with no variants and an empty sheet-id map. LoadProjectContent also
            // skips free documents, so this container never leaves the eOpen state.
            GetOrAddProjectWatcher("Free Documents", ProjectOptions.CreateDefaultProjectOptions(), startLoading: false);
        }

        /// <summary>
        /// When the active project is the pseudo-project, this returns whichever key the concurrent
        /// dictionary enumerates first. That order is not defined and can be the "Free Documents"
        /// key itself.
        /// </summary>
        public string GetActiveProject()
        {
            if (ProjectUtils.IsFreeDocumentsProject(activeProjectPath) && projects.Count > 0)
            {
                return projects.Keys.First();
            }
            return activeProjectPath;
        }

        public string GetActiveDocument()
        {
            return activeDocumentPath;
        }

        /// <summary>
        /// Never forces a build. It returns null for a null path, an unknown path, or a container
        /// whose Lazy has not run yet.
        /// </summary>
        private ProjectContainer GetProject(string projectPath)
        {
            if (projectPath == null)
            {
                return null;
            }

            projects.TryGetValue(projectPath, out var value);
            return value != null && value.IsValueCreated ? value.Value : null;
        }

        private ProjectChangesWatcher GetOrAddProject(string projectFullPath)
        {
            // The pseudo-project gets null here, so GetDDMProject and GetViolationManager return
            // null for free documents.
            return ProjectUtils.IsFreeDocumentsProject(projectFullPath) ? null : GetOrAddProjectWatcher(projectFullPath);
        }
        public ProjectChangesWatcher GetProjectWatcher(string projectPath)
        {
            return GetProject(projectPath)?.ProjectWatcher;
        }

        /// <summary>
        /// Returns the watcher of the container for the path, building the container on first use.
        /// A null or empty path throws ArgumentException. Content loading starts only when
        /// startLoading is true or delayed project loading is switched off.
        /// </summary>
        public ProjectChangesWatcher GetOrAddProjectWatcher(string projectPath, ProjectOptions options = null, bool startLoading = false)
        {
            if (string.IsNullOrEmpty(projectPath))
            {
                throw new ArgumentException("The Project Path can't be empty or null");
            }

            var globalSettings = IoCProvider.Resolve<IGlobalSettings>();

            // The factory runs once per key, and again only after a failed run. The options closure
            // is used only by the call that actually creates the container, so options passed on
            // later calls are ignored.
            var lazyContainer = projects.GetOrAdd(projectPath, projectPath2 => new Lazy<ProjectContainer>(() =>
            {
                List<ProjectVariant> projectVariants;
                Dictionary<string, string> sheetIdsMap;

                // With no options given, everything is read from the project file. Schematic
                // unique ids are registered in SchDataModel, and the file's variants and sheet-id
                // mappings are used. The sheet-id mappings seed the IdGenerator below, so sheets
                // keep the ids stored in the project.
                if (options == null)
                {
                    var prjPcb = PrjPcbReader.Create(projectPath2).Read();
                    options = prjPcb.GetProjectOptions();

                    InitUniqueIds(options.GetDocumentsOptions());

                    projectVariants = prjPcb.GetProjectVariants().Select(variant => new ProjectVariant(variant)).ToList();
                    sheetIdsMap = prjPcb.GetUniqueIdsMappings();
                }
                else
                {
                    sheetIdsMap = new Dictionary<string, string>();
                    projectVariants = new List<ProjectVariant>();
                }

                // The constructor flag is true when the GUI has already been shown or the
                // application runs without a GUI.
                var project = new ProjectContainer(isGUIShown || globalSettings.IsNoGUIMode())
                {
                    LibraryCache = new LibraryCache(projectPath2, options),
                    ProjectState = ProjectState.eOpen
                };

                project.SetProjectVariants(projectVariants, false);
                project.ProjectWatcher = new ProjectChangesWatcher(
                    projectPath2,
                    project,
                    options,
                    ProjectDataChanged,
                    CreateProjectInfo(projectPath2),
                    new IdGenerator(sheetIdsMap)
                    {
                        ProjectFilePath = projectPath2
                    });

                // This covers the case where SetOriginalProject ran before the container existed.
                if (originalProjects.TryGetValue(projectPath2, out var orgProject))
                {
                    project.OriginalProject = orgProject;
                }

                return project;
            }));

            ProjectContainer projectContainer;
            try
            {
                // A Lazy built with the default thread-safety mode caches a thrown exception, so
                // the entry is removed below. Removing the exact key-value pair deletes the entry
                // only while the path still maps to this same Lazy instance.
                projectContainer = lazyContainer.Value;
            }
            catch
            {
                // A failed creation is not kept under the path, so a later call builds it again.
                ((ICollection<KeyValuePair<string, Lazy<ProjectContainer>>>)projects).Remove(new KeyValuePair<string, Lazy<ProjectContainer>>(projectPath, lazyContainer));
                throw;
            }

            // Asking again is cheap, because LoadProjectContent acts only on a container that is
            // still eOpen.
            if (startLoading || !globalSettings.IsDelayProjectLoad())
            {
                LoadProjectContent(projectContainer);
            }

            return projectContainer.ProjectWatcher;
        }

        /// <summary>
        /// Loading moves a container from eOpen to eLoading. The success callback sets eLoaded and
        /// the failure callback sets it back to eOpen, so a later call can try again. The lock on
        /// the container stops two callers from both seeing eOpen and starting two loads.
        /// </summary>
        private void LoadProjectContent(ProjectContainer projectContainer)
        {
            lock (projectContainer)
            {
                if (projectContainer.ProjectState == ProjectState.eOpen)
                {
                    var projectWatcher = projectContainer.ProjectWatcher;
                    string projectFilePath = projectWatcher.GetProjectData().ProjectFilePath;

                    if (!ProjectUtils.IsFreeDocumentsProject(projectFilePath))
                    {
                        projectContainer.ProjectState = ProjectState.eLoading;
                        Logger.Info("Start Load Project Data {0}", projectFilePath);
                        DebugAdapter.Instance.Access?.ProgressStart(ProgressType.ProjectLoading);

                        // The annotations file sits next to the project file with its extension
                        // replaced, so Board.PrjPcb becomes Board.Annotation.
                        String annotationFileName = Path.ChangeExtension(projectFilePath, ".Annotation");
                        projectContainer.Annotations = ProjectUtils.ReadAnnotationFileData(annotationFileName);

                        // On success, shared documents move out of the free-documents container
                        // first. The compiler starts only after that, so its first compilation
                        // request covers the moved sheets, and eLoaded is set last.
                        projectWatcher.Load(() =>
                        {
                            Switch(projectWatcher, GetProjectWatcher("Free Documents"));
                            DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.ProjectLoading);
                            InitializeCompiler(projectContainer);
                            projectContainer.ProjectState = ProjectState.eLoaded;
                        },
                        () =>
                        {
                            DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.ProjectLoading);
                            projectContainer.ProjectState = ProjectState.eOpen;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Creates and starts the compiler and stores it on the container, where GetCompilerWorker
        /// finds it through ProjectData.Owner. Until this runs, RequestCompilation finds no
        /// compiler for the project and requests nothing.
        /// </summary>
        private void InitializeCompiler(ProjectContainer projectContainer)
        {
            var compiler = BackgroundCompiler.Create(
                projectContainer.ProjectWatcher.GetProjectData(),
                IoCProvider.Resolve<ICompilationController>());
            compiler.Start();
            projectContainer.BackgroundCompiler = compiler;

            RequestCompilation(projectContainer.ProjectWatcher, "DCCW.ProjectLoaded");
        }

        private void InitUniqueIds(ICollection<DocumentOptions> documents)
        {
            // Only schematic documents that carry a non-empty unique id are registered. Other
            // documents and sheets without an id are skipped.
            foreach (var docOption in documents.Where(doc => doc.DocumentFullPath.IsSchematicDocument()))
            {
                var schUniqueId = docOption.DocumentUniqueId;
                if (!string.IsNullOrEmpty(schUniqueId))
                {
                    SchDataModel.Instance.TryAddSheetUniqueId(docOption.DocumentFullPath, schUniqueId);                    
                }
            }
        }

        /// <summary>
        /// Moves each document that is open as a free document but also belongs to the loaded
        /// project. The sheet already loaded in the free container is handed to the project, which
        /// drops its own entry and takes this sheet with its device-sheet flag and state. The
        /// sheet's id generator is switched to the project's, and the sheet cache records the sheet
        /// under the project path.
        /// </summary>
        private void Switch(ProjectChangesWatcher project, ProjectChangesWatcher freeProject)
        {
            foreach (var docPath in freeProject.GetDocumentsPaths())
            {
                // document is removed from projects if its currently opened in both projects
                if (project.Contains(docPath))
                {
                    var removedDoc = freeProject.DocumentRemoved(docPath);

                    if (removedDoc.DocumentData is SchDataSheet doc)
                    {                   
                        doc.SetUniqueIdGenerator(project.IdGenerator);

                        project.DocumentRemoved(docPath);
                        project.DocumentLoading(docPath, removedDoc.DocumentData, removedDoc.IsDeviceSheet, removedDoc.DocumentState);

                        SchDataModel2.Instance.AddOrUpdateSheetInCache(docPath, project.GetProjectData().ProjectFilePath, doc);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first built container whose data has a schematic at the path. If several do,
        /// which one wins depends on the dictionary's enumeration order.
        /// </summary>
        private ProjectChangesWatcher FindProjectWatcher(string documentFullPath)
        {
            foreach (var project in projects.Values)
            {
                if (project.IsValueCreated)
                {
                    if (project.Value.ProjectWatcher.GetProjectData().GetSchematicByPath(documentFullPath) != null)
                    {
                        return project.Value.ProjectWatcher;
                    }
                }
            }
            return null;
        }

        private TimeSpan GetElapsedProcessingTime()
        {
            return processingTime.Elapsed;
        }

        private void ResetProcessingTime()
        {
            processingTime.Reset();
            processingTimeDdm.Reset();
        }

        private void StartTimerIfNeeded()
        {
            if (!processingTime.IsRunning)
            {
                processingTime.Start();
            }

            // This timer is started on every call, while the full timer starts only when it is
            // stopped. PauseTimer then stops only this one.
            processingTimeDdm.Start();
        }

        private void PauseTimer()
        {
            processingTimeDdm.Stop();
        }

        public void AddObject(ISchDataObject argObject, string projectFullPath, string documentFullPath)
        {
            StartTimerIfNeeded();
            // A failure recorded by the compiler is rethrown, wrapped, before the edit is applied.
            // This happens before the project path is normalised or a batch is touched.
            CompilationExceptionHandling();

            projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);

            // Unique ids are fixed against the project's generator before batching. This creates
            // the project container when it is missing, even if ManageProcess then declines to
            // batch the edit.
            UniqueIdConsistencyStrategy.FixUniqueIds(
                GetOrAddProjectWatcher(projectFullPath).IdGenerator,
                argObject,
                true);

            // Only edits on schematic documents are batched, and edits that arrive while the
            // project is importing are skipped.
            if (ManageProcess(projectFullPath, documentFullPath))
            {
                process.AddObject(argObject);
            }

            PauseTimer();
        }

        public void UpdateObject(ISchDataObject argObject, string projectFullPath, string documentFullPath)
        {
            StartTimerIfNeeded();
            CompilationExceptionHandling();

            projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);

            if (ManageProcess(projectFullPath, documentFullPath))
            {
                process.UpdateObject(argObject);
                // An object carrying a previous unique id forces an immediate flush of the batch.
                // Its previous id is then cleared.
                EndProcessIfNeeded(argObject);
            }

            (argObject?.GetOwner() as ISchVirtualParametersContainer)?.RePositionVirtualParameters();

            PauseTimer();
        }

        public void RemoveObject(ISchDataObject argObject, string projectFullPath, string documentFullPath)
        {
            StartTimerIfNeeded();
            CompilationExceptionHandling();

            projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);

            if (ManageProcess(projectFullPath, documentFullPath))
            {
                process.DeleteObject(argObject);
            }

            PauseTimer();
        }

        /// <summary>
        /// Asks the compiler service for a stored exception. If one exists, it is thrown as a new
        /// Exception with the same message and the stored one as inner exception.
        /// </summary>
        private void CompilationExceptionHandling()
        {
            var ex = IoCProvider.Resolve<ISchCompilatorExt>().GetException();
            if (ex != null)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns true when the edit belongs in the batch. A non-null result from SetContext
        /// replaces the current batch. The old batch is first flushed as a multi-step action, so it
        /// requests no compilation, and progress reporting restarts for the new batch. A null
        /// result keeps adding to the current batch.
        /// </summary>
        private bool ManageProcess(string projectFullPath, string documentFullPath)
        {
            if (documentFullPath != null && 
                documentFullPath.IsSchematicDocument() &&
                IsImportUnderway(projectFullPath) == false)
            {
                var newProcess = process.SetContext(projectFullPath, documentFullPath);
                if (newProcess != null)
                {
                    ProcessObjectsEnd(multiProcessAction: true);
                    process = newProcess;
                    ProcessObjectsStart();
                }
                return true;
            }
            return false;
        }

        private bool IsImportUnderway(string projectFullPath)
        {
            // Unknown or unbuilt projects count as not importing.
            return GetProject(projectFullPath)?.IsImportUnderway == true;
        }

        private void EndProcessIfNeeded(ISchDataObject schDataObject)
        {
            if (schDataObject is IKeepPreviousUniqueId object2 && !string.IsNullOrEmpty(object2.GetUniqueIdPrevious()))
            {
                ProcessObjectsEnd(false);
                object2.ResetUniqueIdPrevious();
            }
        }

        /// <summary>
        /// Starts a new operation. Both timers are cleared, so the times that ProcessEnd logs cover
        /// only the edits since this call.
        /// </summary>
        public void ProcessStart()
        {
            Logger.Trace("Process Start");
            ResetProcessingTime();
            ProcessObjectsStart();
        }

        private void ProcessObjectsStart()
        {
            DebugAdapter.Instance.Access?.ProgressStart(ProgressType.ProjectLoading);
        }

        /// <summary>
        /// The timer is started before the flush, so the flush time counts in both logged
        /// durations.
        /// </summary>
        public void ProcessEnd()
        {
            Logger.Trace("(V{0}) Process End", TryGetProjectVersion(process.ProjectPath));

            StartTimerIfNeeded();
            ProcessObjectsEnd(false);
            Logger.Info("Operation took: {0} ms (Full:{1} ms)", (int)processingTimeDdm.ElapsedMilliseconds, (int)GetElapsedProcessingTime().TotalMilliseconds);
            DebugAdapter.Instance.Access?.ProcessingTime(processingTimeDdm.Elapsed);
        }

        private void ProcessObjectsEnd(bool multiProcessAction)
        {
            // Progress reporting ends even when the batch is empty.
            DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.ProjectLoading);

            if (process.IsEmpty())
            {
                return;
            }

            try
            {
                var projectWatcher = GetOrAddProjectWatcher(process.ProjectPath);
                // Sheet loading runs on a pool thread, so this waits up to one minute for that
                // document's loading lock. The result of the wait is not checked, so the flush
                // goes on after a timeout.
                projectWatcher.GetProjectData().Synchronization.WaitForDocumentLoading(process.DocumentFullPath, TimeSpan.FromMinutes(1));

                documentRebuildNeeded |= projectWatcher.IsDocumentRebuildNeeded(process.DocumentFullPath);
                ProcessInternal(projectWatcher, multiProcessAction);
            }
            catch (Exception e)
            {
                Logger.Fatal("ProcessEnd " + process.ProjectPath + " " + process.DocumentFullPath, e);
                documentRebuildNeeded = true;
                throw;
            }
            finally
            {
                // The batch is cleared whether the flush succeeds or fails, so the same edits are
                // never applied twice.
                process = ProcessAction.Empty;
            }
        }

        private void ProcessInternal(ProjectChangesWatcher projectWatcher, bool multiAction)
        {
            // The id generator is told that the operation has ended before the batched objects are
            // handed to the watcher.
            projectWatcher.IdGenerator.ProcessEnd();

            var documentFullPath = process.DocumentFullPath;
            var projectData = projectWatcher.GetProjectData();
            var sheetData = projectData.GetSchematicByPath(documentFullPath).SchData;

            projectWatcher.ProcessObjects(process, sheetData);

            // In the rebuild path, compilation is requested even for a multi-step flush, because
            // the document content was restored from the sheet.
            if (documentRebuildNeeded)
            {
                documentRebuildNeeded = false;
                RebuildSchematicModel(projectData.ProjectFilePath, sheetData, documentFullPath);
                RequestCompilation(projectWatcher, "Action.ProcessEnd");
            }
            else
            {
                // Only updated wires mark the project data as changed here. Other edits rely on
                // the compilation request below.
                if (process.Updated.Any(obj => obj is ISchDataWire))
                {
                    projectData.ProjectDataChanged();
                }

                // When ManageProcess flushes because the context changed, no compilation or model
                // check runs. A plain ProcessEnd or a flush for a changed unique id does both.
                if (!multiAction)
                {
                    RequestCompilation(projectWatcher, "Action.ProcessEnd");

                    DebugAdapter.Instance.Access?.VerifyModel(projectWatcher, documentFullPath, activeDocumentPath);
                }
            }
        }

        /// <summary>
        /// Also handed to every ProjectChangesWatcher as its data-changed callback. Unknown or
        /// unbuilt projects are ignored.
        /// </summary>
        public void ProjectDataChanged(string projectFullPath, string info)
        {
            var projectWatcher = GetProjectWatcher(projectFullPath);
            if (projectWatcher != null)
            {
                projectWatcher.GetProjectData().ProjectDataChanged();
                RequestCompilation(projectWatcher, info);
            }
        }

        private void RequestCompilation(ProjectChangesWatcher projectWatcher, string info)
        {
            // Nothing is requested until the watcher reports completion. A missing compiler is
            // logged and skipped.
            if (projectWatcher.IsCompleted())
            {
                GetCompilerWorker(projectWatcher.GetProjectData())?.RequestCompilation(info);
            }
        }

        private BackgroundCompiler GetCompilerWorker(ProjectData projectData)
        {
            if (projectData.Owner is ProjectContainer projectContainer)
            {
                return projectContainer.BackgroundCompiler;
            }

            Logger.Error("BackgroundCompiler not initialized: " + projectData.ProjectFilePath);
            return null;
        }

        /// <summary>
        /// Runs on a pool thread started by DocumentLoading. The returned Task is not kept, so an
        /// exception rethrown here does not reach the caller of DocumentLoading.
        /// </summary>
        private void DocumentLoadingInternal(ISchDataSheet sheet, string projectFullPath, string documentFullPath, bool isDeviceSheet, SchematicDataState documentState, ProjectChangesWatcher projectWatcher)
        {
            Logger.Info("(V{3}) DocumentLoading: documentFullPath: {0}, projectFullPath: {1}, isDeviceSheet: {2}", documentFullPath, projectFullPath, isDeviceSheet, TryGetProjectVersion(projectFullPath));

            var watch = new Stopwatch();
            watch.Start();

            try
            {
                (sheet as SchDataSheet)?.SetUniqueIdGenerator(projectWatcher.IdGenerator);
                try
                {
                    projectWatcher.DocumentLoading(documentFullPath, sheet, isDeviceSheet, documentState);
                }
                finally
                {
                    // The lock is released even when loading fails, so ProcessObjectsEnd and
                    // DocumentNameChanging stop waiting at once instead of after their one-minute
                    // timeout.
                    projectWatcher.GetProjectData().Synchronization.ReleaseDocumentLoadingLock(documentFullPath);
                }

                // just in case (when object notifications are related to DM_View not just DM_Sheet)
                RequestCompilation(projectWatcher, "DCCW.DocumentLoading (delayed)");
            }
            catch (Exception e)
            {
                Logger.Fatal("Delayed DocumentLoading " + projectFullPath + " " + documentFullPath, e);
                throw;
            }

            Logger.Info("(V{1}) DocumentLoading finished: ({0:g})", watch.Elapsed, TryGetProjectVersion(projectFullPath));
        }

        /// <summary>
        /// An empty document path is allowed only for free documents, and any other project throws.
        /// The sheet cache is updated when the project holds no schematic built on this sheet. The
        /// cast expects a SchDataSheet.
        /// </summary>
        public void DocumentLoading(ISchDataSheet sheet, string projectFullPath, string documentFullPath, bool isDeviceSheet, SchematicDataState documentState)
        {
            projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);

            try
            {
                if (string.IsNullOrEmpty(documentFullPath))
                {
                    if (!ProjectUtils.IsFreeDocumentsProject(projectFullPath))
                    {
                        Logger.Error("Document Path is null");
                        throw new ArgumentException("The document has null path for project: " + projectFullPath);
                    }
                    documentFullPath = string.Empty;
                }

                var projectWatcher = GetOrAddProjectWatcher(projectFullPath);
                if (!projectWatcher.DoesProjectContainSchematicBuiltOnThisSheet(sheet, documentFullPath))
                {
                    SchDataModel2.Instance.AddOrUpdateSheetInCache(documentFullPath, projectFullPath, (SchDataSheet)sheet);
                }

                // The loading lock is set on the calling thread before the task is queued. Any
                // flush or rename that follows this call therefore waits for the background load
                // instead of seeing the document as not loading.
                projectWatcher.GetProjectData().Synchronization.SetDocumentLoadingLock(documentFullPath);
                Task.Factory.StartNew(() => DocumentLoadingInternal(sheet, projectFullPath, documentFullPath, isDeviceSheet, documentState, projectWatcher));
            }
            catch (Exception ex)
            {
                Logger.Fatal("DocumentLoading " + projectFullPath + " " + documentFullPath, ex);
                throw;
            }
        }

        /// <summary>
        /// Only schematic documents outside the revisions temporary folder pass, and only for a PCB
        /// project file or the free-documents pseudo-project. The sheet is then loaded with the
        /// Modified state.
        /// </summary>
        public void DocumentLoading(ISchDataSheet sheet, string projectFullPath, string documentFullPath, bool isDeviceSheet)
        {
            if (documentFullPath.IsSchematicDocument() 
                && !documentFullPath.StartsWith(IoCProvider.Resolve<IGlobalSettings>().GetRevisionsTemporaryFolderPath(), StringComparison.OrdinalIgnoreCase))
            {
                projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);

                if (projectFullPath.IsPcbProjectFile() || ProjectUtils.IsFreeDocumentsProject(projectFullPath))
                {
                    DocumentLoading(sheet, projectFullPath, documentFullPath, isDeviceSheet, SchematicDataState.Modified);
                }
            }
        }

        public void DocumentOpening(string projectFullPath, string documentFullPath)
        {
            Logger.Trace("(V{2}) DocumentOpening: documentFullPath: {0}, projectFullPath: {1}", documentFullPath, projectFullPath, TryGetProjectVersion(projectFullPath));

            try
            {
                // Opening a document for a project that is not known yet builds that project's
                // container first.
                GetOrAddProjectWatcher(projectFullPath).DocumentOpening(documentFullPath);
            }
            catch (Exception ex)
            {
                Logger.Fatal("DocumentOpening " + projectFullPath + " " + documentFullPath, ex);
                throw;
            }
        }

        public void DocumentClosed(string projectFullPath, string documentFullPath, bool hadAnyUnsavedChanges)
        {
            Logger.Trace("(V{3}) DocumentClosed: documentFullPath: {0}, projectFullPath: {1}, hadAnyUnsavedChanges: {2}", documentFullPath, projectFullPath, hadAnyUnsavedChanges, TryGetProjectVersion(projectFullPath));

            try
            {
                // Closing also goes through GetOrAddProjectWatcher, so a container is built for
                // the project if it is missing.
                GetOrAddProjectWatcher(projectFullPath).DocumentClosed(documentFullPath, hadAnyUnsavedChanges);
            }
            catch (Exception ex)
            {
                Logger.Fatal("DocumentClosed " + projectFullPath + " " + documentFullPath, ex);
                throw;
            }
        }

        public void DocumentAdded(string projectFullPath, string documentFullPath, SchematicDataState state)
        {
            Logger.Trace("(V{2}) DocumentAdded: documentFullPath: {0}, projectFullPath: {1}", documentFullPath, projectFullPath, TryGetProjectVersion(projectFullPath));

            try
            {
                GetOrAddProjectWatcher(projectFullPath).DocumentAdded(documentFullPath, state);
            }
            catch (Exception ex)
            {
                Logger.Fatal("DocumentAdded " + projectFullPath + " " + documentFullPath, ex);
                throw;
            }
        }

        /// <summary>
        /// Looks only at built containers and builds none. A document that no container holds is
        /// ignored.
        /// </summary>
        public void DocumentRemoved(string documentFullPath)
        {
            Logger.Trace("DocumentRemoved: documentFullPath: {0}", documentFullPath);

            FindProjectWatcher(documentFullPath)?.DocumentRemoved(documentFullPath);
        }

        /// <summary>
        /// The container for the project must already be built. GetProject returns null for an
        /// unknown or unbuilt project.
        /// </summary>
        public void LibraryAdded(string projectFullPath, string libraryFullPath)
        {
            GetProject(projectFullPath).LibraryCache.AddLibrary(libraryFullPath);
        }

        /// <summary>
        /// The same precondition applies as for LibraryAdded.
        /// </summary>
        public void LibraryRemoved(string projectFullPath, string libraryFullPath)
        {
            GetProject(projectFullPath).LibraryCache.RemoveLibrary(libraryFullPath);
        }

        /// <summary>
        /// Returns 0 when there is no built container, so log lines for unknown projects show V0.
        /// </summary>
        private int TryGetProjectVersion(string projectFullPath)
        {
            return GetProject(projectFullPath)?.ProjectWatcher?.GetProjectData().Version ?? 0;
        }

        /// <summary>
        /// Returns the removed sheet with its state and device-sheet flag. Switch uses this to hand
        /// a sheet over to another watcher.
        /// </summary>
        public (ISchDataSheet DocumentData, SchematicDataState DocumentState, bool IsDeviceSheet) DocumentRemoved(string projectFullPath, string documentFullPath)
        {
            Logger.Trace("(V{2}) DocumentRemoved: documentFullPath: {0}, projectFullPath: {1}", documentFullPath, projectFullPath, TryGetProjectVersion(projectFullPath));

            return GetOrAddProjectWatcher(projectFullPath).DocumentRemoved(documentFullPath);
        }

        public void DocumentNameChanging(string projectFullPath, string oldDocumentFullPath, string newDocumentFullPath)
        {
            Logger.Trace("(V{3}) DocumentNameChanging: oldDocumentFullPath: {0}, newDocumentFullPath: {1}, projectFullPath: {2}", oldDocumentFullPath, newDocumentFullPath, projectFullPath, TryGetProjectVersion(projectFullPath));

            // The active document path follows the rename when it belongs to the active project. A
            // null new path becomes empty.
            if (activeProjectPath.Equals(projectFullPath) && activeDocumentPath.Equals(oldDocumentFullPath))
            {
                activeDocumentPath = newDocumentFullPath ?? string.Empty;
            }

            var projectWatcher = GetOrAddProjectWatcher(projectFullPath);
            // The rename waits up to one minute for a pending background load of the old path, so
            // the load does not finish under a name the watcher no longer uses.
            projectWatcher.GetProjectData().Synchronization.WaitForDocumentLoading(oldDocumentFullPath, TimeSpan.FromMinutes(1));
            projectWatcher.DocumentRenamed(oldDocumentFullPath, newDocumentFullPath);
        }

        /// <summary>
        /// The container moves to the new key. Any container already stored under the new path is
        /// disposed first. Nothing happens when the old path is unknown.
        /// </summary>
        public void ProjectNameChanging(string oldProjectFullPath, string newProjectFullPath)
        {
            Logger.Trace("(V{2}) ProjectNameChanging: oldProjectFullPath: {0}, newProjectFullPath: {1}", oldProjectFullPath, newProjectFullPath, TryGetProjectVersion(oldProjectFullPath));

            if (projects.TryRemove(oldProjectFullPath, out var project))
            {
                if (projects.TryRemove(newProjectFullPath, out var existProject))
                {
                    existProject.Value.Dispose();
                }

                projects[newProjectFullPath] = project;
                project.Value.ProjectWatcher.ChangeProjectPath(newProjectFullPath);
            }
        }

        public void ProjectOpening(string projectFullPath)
        {
            Logger.Trace("ProjectOpening: projectFullPath: {0}", projectFullPath);
            // Builds the container and may start loading it, depending on the delayed-load
            // setting.
            GetOrAddProjectWatcher(projectFullPath);
        }

        public void ProjectClosed(string projectFullPath)
        {
            Logger.Trace("(V{1}) ProjectClosed: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));
            RemoveProject(projectFullPath);
        }

        /// <summary>
        /// The free-documents container is never removed. When the active project is removed,
        /// activation moves to the path that ManageProjectPath gives for null.
        /// </summary>
        private void RemoveProject(string projectPath)
        {
            Logger.Info("Remove " + projectPath);
            if (!ProjectUtils.IsFreeDocumentsProject(projectPath))
            {
                if (string.Equals(activeProjectPath, projectPath, StringComparison.OrdinalIgnoreCase))
                {
                    ProjectActivate(null);
                }

                originalProjects.TryRemove(projectPath, out var orgProject);

                if (projects.TryRemove(projectPath, out var projectContainer) && projectContainer.IsValueCreated)
                {
                    // The container is marked eClosed before disposal, so LoadProjectContent,
                    // which acts only on eOpen, will not start loading it. Containers that were
                    // never built are just dropped.
                    projectContainer.Value.ProjectState = ProjectState.eClosed;
                    projectContainer.Value.Dispose();
                }
            }
        }

        public void ProjectCompiled(string projectFullPath)
        {
            Logger.Trace("(V{1}) ProjectCompiled: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));
        }

        /// <summary>
        /// The violation manager of the active project is told about the change, and that lookup
        /// builds the project container if it is missing.
        /// </summary>
        public void DocumentActivate(string documentFullPath)
        {
            activeDocumentPath = documentFullPath ?? string.Empty;
            GetViolationManager(activeProjectPath)?.CurrentDocumentChanged();
        }

        public void ProjectActivate(string projectFullPath)
        {
            // Activation always starts content loading, whatever the delayed-load setting says.
            activeProjectPath = ProjectUtils.ManageProjectPath(projectFullPath);
            GetOrAddProjectWatcher(activeProjectPath, startLoading : true);
        }

        /// <summary>
        /// Only a built container is marked. While the flag is set, ManageProcess skips edits and
        /// ProjectDocumentsOrderChanged returns early.
        /// </summary>
        public void ProjectImportStarted(string projectFullPath)
        {
            Logger.Trace("(V{1}) ProjectImportStarted: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));

            var projectContainer = GetProject(projectFullPath);
            if (projectContainer != null)
            {
                projectContainer.IsImportUnderway = true;
            }
        }

        public void ProjectImportFinished(string projectFullPath)
        {
            Logger.Trace("(V{1}) ProjectImportFinished: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));
            // Edits batched before the import ends are dropped without a flush. Repair and rebuild
            // below then bring the project content up to date.
            process = ProcessAction.Empty;

            var projectContainer = GetProject(projectFullPath);
            if (projectContainer != null)
            {
                projectContainer.IsImportUnderway = false;
                var projectWatcher = projectContainer.ProjectWatcher;

                projectWatcher.RepairProjectContentAfterImport();
                projectWatcher.RebuildProjectContent();

                RequestCompilation(projectWatcher, "Project import finished");
            }
        }

        private ProjectData FindDocumentOwner(string documentFullPath)
        {
            var fileName = Path.GetFileName(documentFullPath);
            // Any extension that contains "lib" in any case counts as a library. For example,
            // Parts.SchLib has the extension .SchLib and is looked up in each project's library
            // cache by file name. The cached path must then equal the full path, without case.
            var isLibraryDocument = Path.GetExtension(fileName).IndexOf("lib", StringComparison.OrdinalIgnoreCase) != -1;

            foreach (var container in projects.Values)
            {
                if (container.IsValueCreated)
                {
                    ProjectData projectData = container.Value.ProjectWatcher.GetProjectData();

                    if (isLibraryDocument && container.Value.LibraryCache.TryGetLibraryPath(fileName, out var path)
                        && path.Equals(documentFullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        return projectData;
                    }

                    // With a zero timeout, this checks the document's loading state without
                    // blocking. It comes before the schematic lookup, so a document whose sheet is
                    // still loading can be matched to its project.
                    if (projectData.Synchronization.WaitForDocumentLoading(documentFullPath, TimeSpan.Zero))
                    {
                        return projectData;
                    }
                    if (projectData.GetSchematicByPath(documentFullPath) != null)
                    {
                        return projectData;
                    }
                }
            }
            return null;
        }

        public string GetOwnerProjectPath(string documentFullPath)
        {
            if (string.IsNullOrEmpty(documentFullPath))
            {
                return null;
            }

            var owner = FindDocumentOwner(documentFullPath)?.ProjectFilePath;
            if (string.IsNullOrEmpty(owner))
            {
                // When no built container claims the document, the host's own project lookup is
                // run on the main context.
                owner = ContextSwitcher.MainContextSync(() => EdpExtenstions.GetProjectByDocumentPath(documentFullPath)?.DM_ProjectFullPath());
            }
            return owner;
        }

        /// <summary>
        /// Returns the container as the IDDMProject and builds its ProjectAdapter once, on first
        /// request. The adapter is built from a flattened copy of the project data with its
        /// structure, hierarchies, variants, annotations and compilation settings, and its Version
        /// is set to 0. Free documents and unbuilt projects give null.
        /// </summary>
        public IDDMProject GetDDMProject(string projectFullPath)
        {
            Logger.Trace("(V{1}) GetDDMProject: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));

            var projectData = GetOrAddProject(projectFullPath)?.GetProjectData();
            if (projectData != null)
            {
                var projectContainer = (ProjectContainer)projectData.Owner;
                if (projectContainer.ProjectAdapter == null)
                {
                    var flattenProjectData = ProjectUtils.CreateProjectCopy(projectData, new ProjectCopyOptions());
                    var hierarchyMode = flattenProjectData.GetOptions().HierarchyMode;
                    var projectStructure = new ProjectStructureBuilder(flattenProjectData.Schematics).Build(hierarchyMode);
                    var hierarchies = HierarchyBuilder.Build(flattenProjectData, projectStructure);

                    var settings = new CompilationSettings(IoCProvider.Resolve<IGlobalSettings>());
                    projectContainer.ProjectAdapter = new ProjectAdapter(new CompiledData(
                        flattenProjectData, projectStructure, hierarchies, projectContainer.Variants, projectContainer.Annotations, settings))
                    {
                        Version = 0
                    };
                }
                return projectData.Owner;
            }
            return null;
        }

        public IViolationManager GetViolationManager(string projectFullPath)
        {
            Logger.Trace("(V{1}) GetViolationManager: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));

            if (GetOrAddProject(projectFullPath)?.GetProjectData().Owner is ProjectContainer projectContainer)
            {
                // Null until the project's adapter has been built, for example by GetDDMProject.
                return projectContainer.ProjectAdapter?.ViolationManager;
            }
            return null;
        }

        public bool IsCrossRefAddedToProject(string projectFullPath)
        {
            Logger.Trace("(V{1}) IsCrossRefAddedToProject: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));

            var projectData = GetProjectWatcher(projectFullPath)?.GetProjectData();
            return projectData != null && ProjectUtils.IsCrossRefAddedToProject(projectData);
        }

        /// <summary>
        /// The builder for the document is looked up first in the given project, or in the active
        /// one when none is given. Then every built container is searched. When no builder is
        /// found, an EngineObjectsCommandManager is returned, and otherwise a routing or
        /// non-routing manager wraps the builder.
        /// </summary>
        public ISchCommandManager CreateCommandManager(string projectPath, string documentFullPath, bool withRouting)
        {
            if (string.IsNullOrEmpty(projectPath))
            {
                projectPath = GetActiveProject();
            }

            var builder = GetProjectWatcher(projectPath)?.GetSchematicBuilder(documentFullPath);
            if (builder == null)
            {
                foreach (var container in projects.Values)
                {
                    if (container.IsValueCreated)
                    {
                        builder = container.Value.ProjectWatcher.GetSchematicBuilder(documentFullPath);
                        if (builder != null)
                        {
                            break;
                        }
                    }
                }
            }

            if (builder == null)
            {
                return new EngineObjectsCommandManager();
            }

            if (withRouting)
            {
                return new CommandManagerWithRouting(builder, new SchDataModelUpdater());
            }
            else
            {
                return new CommandManagerWithoutRouting(builder, new SchDataModelUpdater());
            }
        }

        public void SetOriginalProject(string projectFullPath, IProject orgProject)
        {
            Logger.Trace("(V{1}) SetOriginalProject: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));

            // Stored for containers built later and also applied to a container that is already
            // built.
            originalProjects[projectFullPath] = orgProject;
            var projectContainer = GetProject(projectFullPath);
            if (projectContainer != null)
            {
                projectContainer.OriginalProject = orgProject;
            }
        }

        public object GetIDMObjectHelper()
        {
            Logger.Trace("GetIDMObjectHelper");
            return idmObjectHelper;
        }

        /// <summary>
        /// Project options are collected again, and variants are reloaded from the original
        /// project, which must already be set. The project is then marked changed and compilation
        /// is requested.
        /// </summary>
        public void ProjectSettingsChanged(string projectFullPath)
        {
            Logger.Trace("(V{1}) ProjectSettingsChanged: projectFullPath: {0}", projectFullPath, TryGetProjectVersion(projectFullPath));
            var projectWatcher1 = GetProjectWatcher(projectFullPath);
            if (projectWatcher1 != null)
            {
                var projectData = projectWatcher1.GetProjectData();

                projectData.CollectProjectOptions();
                var projectContainer = projectData.Owner;

                var projectVariants = projectContainer.OriginalProject.GetProjectVariants();
                projectContainer.SetProjectVariants(projectVariants, requestCompilation: false);

                ProjectDataChanged(projectFullPath, "DCCW.ProjectSettingsChanged");
            }
        }

        public void ProjectDocumentsOrderChanged(string projectFullPath)
        {

            Logger.Trace("ProjectDocumentsOrderChanged: projectFullPath: {0}", projectFullPath);

            ProjectContainer project = GetProject(projectFullPath);

            // Order changes are ignored while an import is running. The import-finished rebuild
            // brings the content up to date instead.
            if (project?.IsImportUnderway == true)
            {
                return;
            }

            var projectWatcher = GetOrAddProjectWatcher(projectFullPath);
            if (projectWatcher != null)
            {
                ProjectData projectData = projectWatcher.GetProjectData();
                IProject originalProject = projectData.Owner.OriginalProject;

                if (originalProject != null)
                {
                    projectData.UpdateProjectDocumentsOrder(CollectProjectDocumentsPositionsMap(originalProject));
                    ProjectDataChanged(projectFullPath, "DCCW.ProjectDocumentsOrderChanged");                    
                }
            }
        }

        /// <summary>
        /// Maps each schematic path, without case, to its index in the original project's logical
        /// document list. Indices keep the gaps left by other documents. For example, A.SchDoc,
        /// B.PcbDoc and C.SchDoc give A.SchDoc to 0 and C.SchDoc to 2.
        /// </summary>
        private IReadOnlyDictionary<string, int> CollectProjectDocumentsPositionsMap(IProject originalProject)
        {
            Dictionary<string, int> documentsOrderMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            int numberOfDocuments = originalProject.DM_LogicalDocumentCount();
            for (int i = 0; i < numberOfDocuments; ++i)
            {
                // Each COM document is wrapped and released when its iteration ends.
                using (var document = new ComWrapperExt<IDocument>(originalProject.DM_LogicalDocuments(i), originalProject))
                {
                    var documentPath = document.Value.DM_FullPath();
                    if (documentPath.IsSchematicDocument())
                    {
                        documentsOrderMap[documentPath] = i;
                    }
                }
            }
            return documentsOrderMap;
        }

        /// <summary>
        /// Every built project except the pseudo-project is marked changed and recompiled.
        /// </summary>
        public void DeviceSheetsReadOnlyStateChanged()
        {
            Logger.Trace("DeviceSheetsReadOnlyStateChanged");
            foreach (var projectEntry in projects)
            {
                if (projectEntry.Value.IsValueCreated
                    && !ProjectUtils.IsFreeDocumentsProject(projectEntry.Key))
                {
                    ProjectDataChanged(projectEntry.Key, "DCCW.DeviceSheetsReadOnlyStateChanged");
                }
            }
        }

        /// <summary>
        /// Each built container refreshes its library data. Unbuilt entries are skipped.
        /// </summary>
        public void LibrarySourceChanged()
        {
            foreach (var projectEntry in projects)
            {
                if (projectEntry.Value.IsValueCreated)
                {
                    projectEntry.Value.Value.LibrarySourceChanged();
                }
            }
        }

        /// <summary>
        /// The out value is empty and the result is false when the project has no built container.
        /// </summary>
        public bool TryGetAutomaticSheetNumber(string projectFullPath, string documentFullPath, out string autoSheetNumber)
        {
            Logger.Trace("TryGetAutomaticSheetNumber: documentFullPath: {0}, projectFullPath: {1}", documentFullPath, projectFullPath);

            autoSheetNumber = string.Empty;

            ProjectChangesWatcher projectWatcher = GetProjectWatcher(projectFullPath);
            if (projectWatcher != null)
            {
                return projectWatcher.TryGetAutomaticSheetNumber(documentFullPath, out autoSheetNumber);
            }

            return false;
        }

        /// <summary>
        /// Logged at Error level so each rebuild shows up in logs filtered to errors. The watcher
        /// restores the document from the given sheet data.
        /// </summary>
        private void RebuildSchematicModel(string projectFullPath, ISchDataSheet sheetData, string documentFullPath)
        { 
            Logger.Error("Rebuild of schematic model ({0}) is starting", sheetData.GetUniqueId());
            GetOrAddProjectWatcher(projectFullPath).RestoreDocumentContent(sheetData, documentFullPath);
        }

        public IEnumerable<string> GetProjects()
        {
            // The keys include containers that are not built yet and the "Free Documents" entry.
            return projects.Keys;
        }

        public void ApplicationShutDown()
        {
            // Removing entries while enumerating a concurrent dictionary is allowed. RemoveProject
            // skips the pseudo-project, so that entry stays.
            foreach (var projectEntry in projects)
            {
                RemoveProject(projectEntry.Key);
            }
        }

        /// <summary>
        /// Reading Value here builds any container that was not built yet. Each container then
        /// enables compile notifications and receives a notification of type None carrying its
        /// current data version.
        /// </summary>
        public void GUIShowed()
        {
            isGUIShown = true;

            var compilationController = IoCProvider.Resolve<ICompilationController>();
            foreach (var project in projects.Values.Select(project => project.Value))
            {
                project.EnableCompileNotifications();

                var projectData = project.ProjectWatcher.GetProjectData();
                CompileNotificationsSender.Send(project, projectData.ProjectFilePath, projectData.Version, CompileNotificationType.None, compilationController);
            }
        }

        public void LogProjects()
        {
            foreach (var projectEntry in projects)
            {
                if (projectEntry.Value.IsValueCreated)
                {
                    Logger.Debug(projectEntry.Key);

                    var projectContainer = projectEntry.Value.Value;

                    var list = projectContainer.ProjectWatcher.GetProjectData().Schematics.Values.ToList();
                    // A file whose schematic builder exists is marked with (MB) next to its name
                    // and state.
                    string files = string.Join(", ", list.Select(sch => string.Format("{0} ({1}) {2}", sch.GetName(), sch.State, projectContainer.ProjectWatcher.GetSchematicBuilder(sch.GetFilePath()) != null ? " (MB)" : string.Empty)));

                    Logger.Debug(string.Format("\t {0} sch: {1}", list.Count, files));
                }
            }
        }
    }
}
