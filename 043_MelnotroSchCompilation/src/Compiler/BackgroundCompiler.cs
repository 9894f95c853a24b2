/*
 * Runs project compilation on a dedicated long-running task that wakes when a compilation is
 * requested and rebuilds the compiled model from a copy of the project. RequestCompilation sets a
 * shared event. The loop in Start waits for it, skips while compilation is suspended or documents
 * are still loading, then calls CompileIfNeeded, which compares adapter and project versions
 * before calling CompileInternal. CompileInternal copies the project, runs the pre-compiler
 * plugins, builds a new ProjectAdapter, publishes it to the ProjectContainer, then optionally
 * starts ERC and notifications. A shared counter lets a later compilation mark earlier ones as
 * stale. Instances come only from Create, so the container already holds an adapter.
 */
namespace Melnotro.Sch.Compilation.Compiler
{
    using Melnotro.Sch.Base.Settings;
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.Compilation.Adapters;
    using Melnotro.Sch.Compilation.Compiler.Plugins;
    using Melnotro.Sch.Compilation.Compiler.Settings;
    using Melnotro.Sch.Compilation.Model;
    using Melnotro.Sch.Core.Debug;
    using Melnotro.Sch.Core.ProjectUtils;
    using Melnotro.Sch.Core.Verification;
    using Melnotro.Sch.Interfaces.Core;
    using Melnotro.Sch.Interfaces.Editor;
    using NLog;
    using RT_Workspace;
    using Melnotro.Sch.SignalCreator.Project;
    using Melnotro.Sch.SignalCreator.ProjectUtils;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Melnotro.Sch.Interfaces.Compilation;
    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.Core.Model;

    public class BackgroundCompiler : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Cancelled by Stop; the loop in Start checks it at least every 100 ms.
        /// </summary>
        private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();

        /// <summary>
        /// Manual-reset, so several RequestCompilation calls made before the loop wakes collapse
        /// into a single compilation. It stays set until the loop resets it just before compiling.
        /// </summary>
        private readonly ManualResetEvent compilationRequest = new ManualResetEvent(false);

        private readonly ProjectData projectData;

        private readonly ProjectContainer projectContainer;

        private readonly ICompilationController compilerController;

        /// <summary>
        /// Incremented at the start of every CompileInternal. A compilation whose id no longer
        /// matches knows a newer one has started, and it skips ERC and notifications. Read and
        /// written only through Interlocked, because CompileIfNeeded is public and can run on
        /// threads other than the loop.
        /// </summary>
        private long projectCompilationId;

        /// <summary>
        /// Executed in list order on every compilation, all writing into one shared PluginsResult
        /// whose variants and annotations feed the compiled data.
        /// </summary>
        private readonly IReadOnlyList<ICompilerPlugin> preCompilerPlugins = new List<ICompilerPlugin>
                                                                            {
                                                                                new UniqueIdsRepairerPlugin(),
                                                                                new SheetNumberingUpdaterPlugin(),
                                                                                new ProjectStructureChangesNotifierPlugin(),
                                                                            };

        private BackgroundCompiler(ProjectData projectData, ProjectContainer projectContainer, ICompilationController compilerController)
        {
            this.projectData = projectData;
            this.projectContainer = projectContainer;
            this.compilerController = compilerController;
        }

        public static BackgroundCompiler Create(ProjectData projectData, ICompilationController compilerController)
        {
            // The owner must be a ProjectContainer; any other owner makes this cast throw
            // InvalidCastException.
            var projectContainer = (ProjectContainer)projectData.Owner;
            // Seeds the container with an adapter built from a copy at Version 0. CompileInternal
            // therefore always has a previous structure to diff against, and IsCompilationNeeded
            // reports true for any project version above 0. An adapter that already exists is
            // reused as is.
            if (projectContainer.ProjectAdapter is null)
            {
                var internalProjectData = ProjectUtils.CreateProjectCopy(projectData, new ProjectCopyOptions());

                var flattenMode = internalProjectData.GetOptions().HierarchyMode;
                var projectStructure = new ProjectStructureBuilder(internalProjectData.Schematics).Build(flattenMode);
                var hierarchies = HierarchyBuilder.Build(internalProjectData, projectStructure);
                var compilationSettings = new CompilationSettings(IoCProvider.Resolve<IGlobalSettings>());
                projectContainer.ProjectAdapter = new ProjectAdapter(new CompiledData(internalProjectData, projectStructure, hierarchies, projectContainer.Variants, projectContainer.Annotations, compilationSettings)) { Version = 0 };
            }

            return new BackgroundCompiler(projectData, projectContainer, compilerController);
        }

        public void Start()
        {
            Logger.Debug("(V{1}) Background compiler starting... ({0})", this.projectData.ProjectFilePath, this.projectData.Version);
            var token = this.tokenSource.Token;
            // LongRunning gives the loop its own thread instead of holding a pool thread for the
            // compiler's lifetime.
            Task.Factory.StartNew(
            () =>
                {
                    Logger.Debug("(V{1}) Background compiler started ({0})", this.projectData.ProjectFilePath, this.projectData.Version);
                    while (true)
                    {
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        // The 100 ms timeout keeps cancellation responsive when no request
                        // arrives.
                        if (!this.compilationRequest.WaitOne(100))
                        {
                            continue;
                        }

                        // The event stays set, so the request is retried on a later pass once
                        // compilation is resumed.
                        if (this.compilerController.IsSuspended(this.projectData.ProjectFilePath))
                        {
                            continue;
                        }

                        // This path also leaves the event set; a true result sends the loop back
                        // round before compiling.
                        if (this.projectData.Synchronization.WaitForAllDocumentsLoad(token))
                        {
                            continue;
                        }

                        // Resetting before compiling means a request that arrives during
                        // compilation sets the event again and triggers another pass instead of
                        // being lost.
                        this.compilationRequest.Reset();
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        Logger.Debug("(V{0}) Background compilation {1}", this.projectData.Version, this.projectData.ProjectFilePath);
                        this.CompileIfNeeded(true, true);
                    }

                    Logger.Debug("(V{1}) Background compiler stopped ({0})", this.projectData.ProjectFilePath, this.projectData.Version);
                },
             token,
             TaskCreationOptions.LongRunning,
             TaskScheduler.Default);
        }

        /// <summary>
        /// Compiles project if compilation is needed - project wasn't already compiled.
        /// </summary>
        public void CompileIfNeeded(bool runErc, bool issueNotifications)
        {
            // Stays empty if IsCompilationNeeded throws, so the final log line then shows no
            // DONE/SKIPPED marker.
            var info = string.Empty;
            try
            {
                var compilationNeeded = this.IsCompilationNeeded();
                info = (compilationNeeded ? "DONE" : "SKIPPED") + " ";
                if (compilationNeeded)
                {
                    this.CompileInternal(runErc, issueNotifications);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and handed to the unhandled-exception consumer rather than
                // rethrown, so the background loop keeps running after a failed compilation.
                Logger.Fatal("(V{1}) Background compilation problem:{0}", ex, this.projectData.Version);
                IoCProvider.Resolve<IUnhandledExceptionConsumer>().Process(ex);
            }

            // Reports whether the adapter currently in the container has a flattened document.
            // That adapter may be an older one if this compilation failed or was skipped.
            Logger.Info("(V{3}) Compilation request completed: {0} - {1}, Compiled: {2}", info, this.projectData.ProjectFilePath, this.projectContainer.ProjectAdapter?.GetDocumentFlattened() != null, this.projectData.Version);
        }

        private void CompileInternal(bool runErc, bool issueNotifications)
        {
            // Taking a new id here marks any compilation already in progress as stale.
            var currentProjectCompilationId = Interlocked.Increment(ref this.projectCompilationId);
            var internalProjectData = ProjectUtils.CreateProjectCopy(this.projectData, new ProjectCopyOptions());
            var projectVariants = this.projectData.Owner.Variants;
            var annotations = this.projectData.Owner.Annotations;
            var newProjectCompilationId = Interlocked.Read(ref this.projectCompilationId);
            // Another call started while the project was being copied, so this one gives up and
            // the newer one compiles the later state. Example: two calls take ids 4 and 5; call 4
            // reads 5 here and returns.
            if (currentProjectCompilationId != newProjectCompilationId)
            {
                Logger.Info("(V{1}) Background compilation (cancelled) {0}", internalProjectData.ProjectFilePath, internalProjectData.Version);
                return;
            }

            this.SendPreCompileExtraNotifications(internalProjectData.ProjectFilePath, internalProjectData.Version);
            // The lock is taken on the copy's Synchronization and released in the finally block,
            // even if building throws.
            internalProjectData.Synchronization.GetCompileLock("DM_Compile");

            ProjectAdapter projectAdapter = null;
            try
            {
                var allSchematics = internalProjectData.Schematics;
                var flattenMode = internalProjectData.GetOptions().HierarchyMode;
                var projectStructure = new ProjectStructureBuilder(allSchematics).Build(flattenMode);
                var hierarchies = HierarchyBuilder.Build(internalProjectData, projectStructure);
                // Diffs the new structure against the one held by the adapter currently published,
                // which Create guarantees is non-null.
                var projectStructuresDiffs = ProjectStructuresComparator.Compare(projectStructure, this.projectContainer.ProjectAdapter.ProjectStructure, allSchematics, this.projectContainer.ProjectAdapter.Schematics);

                this.RunPlugins(internalProjectData, projectStructure, hierarchies, projectVariants, annotations, projectStructuresDiffs, out var pluginsResult);
                var compilationSettings = new CompilationSettings(IoCProvider.Resolve<IGlobalSettings>());
                var compiledData = ProjectCompiler.CreateCompiledData(internalProjectData, projectStructure, hierarchies, pluginsResult.ProjectVariants, pluginsResult.Annotations, compilationSettings);

                projectAdapter = new ProjectAdapter(compiledData) { Version = internalProjectData.Version };
                projectAdapter.DoCompile();
                // Published before ERC runs, so readers see the new compiled data even when ERC is
                // skipped.
                this.projectContainer.ProjectAdapter = projectAdapter;

                ////run erc only if this is last compile thread. 
                ////The exception is for projects which are not flattened or if hierarchical document can't be flatten
                newProjectCompilationId = Interlocked.Read(ref this.projectCompilationId);
                if (runErc && currentProjectCompilationId == newProjectCompilationId && projectAdapter.IsFlattened())
                {
                    IoCProvider.Resolve<IProjectValidator>().Start(internalProjectData, compiledData, projectAdapter.ViolationManager);
                }
            }
            finally
            {
                // CompilationDataReady is signalled only for a flattened adapter. When building
                // throws, projectAdapter stays null and only the lock is released.
                if (projectAdapter?.IsFlattened() == true)
                {
                    internalProjectData.Synchronization.CompilationDataReady();
                }

                internalProjectData.Synchronization.ReleaseCompileLock();
            }

            newProjectCompilationId = Interlocked.Read(ref this.projectCompilationId);
            // Stale compilations skip notification processing and leave it to the newest one.
            // projectAdapter is non-null here, because any exception in the try block has already
            // propagated.
            if (issueNotifications && currentProjectCompilationId == newProjectCompilationId)
            {
                projectAdapter.NotificationProcess();
            }

            // Sent by stale compilations too, but only when nothing above threw.
            this.SendPostCompileExtraNotifications(internalProjectData.ProjectFilePath, internalProjectData.Version);
        }

        private void RunPlugins(ProjectData project, ProjectStructure projectStructure, ProjectHierarchies hierarchies, IReadOnlyList<ProjectVariant> projectVariants, Annotations annotations, ProjectStructuresDifferences projectStructuresDiffs, out PluginsResult pluginsResult)
        {
            pluginsResult = new PluginsResult();
            var pluginsInput = new PluginsInput(project, projectStructure, hierarchies, projectVariants, annotations, projectStructuresDiffs);
            foreach (var plugin in this.preCompilerPlugins)
            {
                plugin.Execute(pluginsInput, pluginsResult);
            }
        }

        private void SendPreCompileExtraNotifications(string projectPath, int projectVersion)
        {
            CompileNotificationsSender.Send(this.projectContainer, projectPath, projectVersion, CompileNotificationType.DoPreCompile, this.compilerController);
        }

        private void SendPostCompileExtraNotifications(string projectPath, int projectVersion)
        {
            CompileNotificationsSender.Send(this.projectContainer, projectPath, projectVersion, CompileNotificationType.DoPostCompile, this.compilerController);
        }

        private bool IsCompilationNeeded()
        {
            // With compilation disabled for debugging, an already flattened adapter is kept.
            // Otherwise the version check below still decides.
            if (DebugAdapter.Instance.CompilationDisabled)
            {
                var projectAdapter = this.projectContainer.ProjectAdapter;
                if (projectAdapter is not null && projectAdapter.IsFlattened())
                {
                    return false;
                }
            }

            // A null adapter makes the lifted comparison false, so nothing compiles. Example:
            // adapter V3 with project V5 compiles; adapter V5 with project V5 is skipped.
            return this.projectContainer.ProjectAdapter?.Version < this.projectData.Version;
        }

        public void RequestCompilation(string info)
        {
            Logger.Info("(V{0}) Compilation requested ({1}): {2}", this.projectData.Version, this.projectData.ProjectFilePath, info);
            // Only signals the loop. The work happens later on the background thread, and only if
            // the version check finds the project newer.
            this.compilationRequest.Set();
        }

        public void Stop()
        {
            // The loop exits on its next check; a compilation already in progress is not
            // interrupted.
            this.tokenSource.Cancel();
        }

        public void Dispose()
        {
            this.tokenSource?.Dispose();
            this.compilationRequest?.Dispose();
        }
    }
}
