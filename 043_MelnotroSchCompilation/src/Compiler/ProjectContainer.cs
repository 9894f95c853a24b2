/*
 * Wraps one open project and serves it to callers through IProjectContainer and IDDMProject. Most
 * remote members forward directly to ProjectAdapter. Violation queries and the compile paths first
 * wait, for up to a minute, on the watcher's project data until compilation data is ready. The
 * container also keeps two version-keyed notification queues (pre- and post-compile), plugin
 * unique-id mappings, net colours and project variants. Changing variants creates part definitions
 * and can request a background compile. Dispose writes the project structure for historic projects
 * before tearing down the watcher and the background compiler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.SchObjects;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler.PluginsUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using Melnotro.Sch.SignalCreator.Utils;
using Melnotro.TypeConversion;
using NLog;
using RT_ClientServerInterface;
using RT_Graphics;
using RT_SafeInterfaceList;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Compiler
{
    /// <summary>
    /// Groups an observer with its numeric id, the workspace object types it covers and its client.
    /// Only the field references are readonly; the ObjectTypes list itself can still be changed by
    /// whoever holds it.
    /// </summary>
    public class CompilationObserver
    {
        public readonly List<TWorkspaceObjectId> ObjectTypes;
        public readonly IDDMObserver Observer;
        public readonly TUdmClient ClientId;
        public int Id { get; }

        public CompilationObserver(int id, IDDMObserver observer, List<TWorkspaceObjectId> objectTypes, TUdmClient clientId)
        {
            Id = id;
            Observer = observer;
            ObjectTypes = objectTypes;
            ClientId = clientId;
        }
    }

    /// <summary>
    /// ProjectAdapter and ProjectWatcher are set from outside and used without null checks by most
    /// members, so they must be assigned before any remote call is made.
    /// </summary>
    public class ProjectContainer : IDisposable, IProjectContainer, IDDMProject
    {
        public ProjectChangesWatcher ProjectWatcher { get; set; }
        public ProjectAdapter ProjectAdapter { get; set; }
        public IProject OriginalProject { get; set; }

        public LibraryCache LibraryCache { get; set; }
        public IReadOnlyList<ProjectVariant> Variants { get; private set; }

        public BackgroundCompiler BackgroundCompiler { get; set; }
        public ProjectType ProjectType { get; set; }
        public ProjectState ProjectState { get; set; }
        public bool IsImportUnderway { get; set; } = false;
        /// <summary>
        /// Starts out with an empty annotation container until a caller replaces it.
        /// </summary>
        public Annotations Annotations { get; set; } = new(new AnnotationDataContainer());

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Holds unique-id mappings registered by plugins, grouped by project version until they
        /// are taken.
        /// </summary>
        private readonly CompilerPluginsDataStorage compilerPluginsDataStorage = new();
        private readonly CompileNotifications preCompileNotifications;
        private readonly CompileNotifications postCompileNotifications;
        private readonly ProjectNetColors projectNetColors = new();

        /// <summary>
        /// The same flag initialises both queues. EnableCompileNotifications can switch both on
        /// later, but nothing here switches them off.
        /// </summary>
        public ProjectContainer(bool compileNotificationsEnabled)
        {
            preCompileNotifications = new CompileNotifications(compileNotificationsEnabled);
            postCompileNotifications = new CompileNotifications(compileNotificationsEnabled);
        }

        /// <summary>
        /// WriteProjectStructure reads ProjectWatcher and ProjectAdapter, so it must run before the
        /// watcher is disposed and nulled. The background compiler is stopped before it is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            OriginalProject = null;
            WriteProjectStructure();
            ProjectWatcher?.Dispose();
            ProjectWatcher = null;

            BackgroundCompiler?.Stop();
            BackgroundCompiler?.Dispose();
            BackgroundCompiler = null;
        }

        public void EnableCompileNotifications()
        {
            preCompileNotifications.Enable();
            postCompileNotifications.Enable();
        }

        #region Remote

        public IDocument GetPhysicalDocument(int index)
        {
            return ProjectAdapter.GetPhysicalDocument(index);
        }

        public int GetPhysicalDocumentsCount()
        {
            return ProjectAdapter.GetPhysicalDocumentsCount();
        }

        /// <summary>
        /// Blocks for up to one minute waiting for the first compilation data; what happens on
        /// timeout is decided by WaitForCompilationData.
        /// </summary>
        private void EnsureFirstCompilationFinished()
        {
            ProjectWatcher.GetProjectData().Synchronization.WaitForCompilationData(TimeSpan.FromMinutes(1));
        }

        public IDocument GetTopLevelLogicalDocument()
        {
            return ProjectAdapter.GetTopLevelLogicalDocument();
        }

        public IDocument GetTopLevelPhysicalDocument()
        {
            return ProjectAdapter.GetTopLevelPhysicalDocument();
        }

        public IDocument GetDocumentFlattened()
        {
            return ProjectAdapter.GetDocumentFlattened();
        }

        public int GetViolationsCount()
        {
            // Violations come from compilation, so the count is read only after the first
            // compilation has produced data.
            EnsureFirstCompilationFinished();
            return ProjectAdapter.GetViolationsCount();
        }

        public IViolation GetViolation(int index)
        {
            EnsureFirstCompilationFinished();
            return ProjectAdapter.GetViolation(index);
        }

        public void ClearViolations()
        {
            ProjectAdapter.ClearViolations();
        }

        public IDocument GetDocumentByPath(string documentPath)
        {
            return ProjectAdapter.GetDocumentByPath(documentPath);
        }

        /// <summary>
        /// The adapter decides through shouldPopulate whether messages should be filled in.
        /// CompileInternal populates only when that flag and populateMessagesManager are both true.
        /// The returned value is the adapter's result, whatever population does.
        /// </summary>
        public bool Compile(bool populateMessagesManager)
        {
            bool shouldPopulate;
            var result = ProjectAdapter.Compile(populateMessagesManager, out shouldPopulate);
            CompileInternal(shouldPopulate, populateMessagesManager);
            return result;
        }

        public IDocument GetScrapDocument(string documentPath)
        {
            return ProjectAdapter.GetScrapDocument(documentPath);
        }

        public TFlattenMode GetHierarchyModeForCompile()
        {
            return ProjectAdapter.GetHierarchyModeForCompile();
        }

        public bool IsInCompilationState()
        {
            return ProjectAdapter.IsInCompilationState();
        }

        public bool NeedsCompile()
        {
            return ProjectAdapter.NeedsCompile();
        }

        public IDocument GetDocumentByDocumentId(string documentId)
        {
            return ProjectAdapter.GetDocumentByDocumentId(documentId);
        }

        public void SetConnectedNetsColor(INet net, uint color)
        {
            ProjectAdapter.SetConnectedNetsColor(net, color);
        }

        public void SetConnectedNetsColor(ISafeInterfaceList nets, uint color)
        {
            ProjectAdapter.SetConnectedNetsColor(nets, color);
        }

        public IDocument GetDocumentByName(string documentName)
        {
            return ProjectAdapter.GetDocumentByName(documentName);
        }

        public bool MainCompile(TCompileMode compileMode, IDocument specificDocument, bool forceCompile, bool showMessagePanel)
        {
            bool shouldPopulate;
            var result = ProjectAdapter.MainCompile(compileMode, specificDocument, forceCompile, out shouldPopulate);
            // populateMessagesManager is left at its default of true here, so for MainCompile
            // population depends only on the adapter's shouldPopulate.
            CompileInternal(shouldPopulate, showMessagePanel: showMessagePanel);
            return result;
        }

        public void SetErrorLevels(TErrorKind errorKind, TErrorLevel errorLevel)
        {
            ProjectAdapter.SetErrorLevels(errorKind, errorLevel);
        }

        public void SetErrorLevelsForConnections(TConnectionCode row, TConnectionCode column, TErrorLevel errorLevel)
        {
            ProjectAdapter.SetErrorLevelsForConnections(row, column, errorLevel);
        }

        /// <summary>
        /// Suspend and resume go through the resolved compilation controller, keyed by this
        /// project's file path.
        /// </summary>
        public bool SuspendContinuousCompilation()
        {
            return IoCProvider.Resolve<ICompilationController>().SuspendCompilation(ProjectWatcher.GetProjectData().ProjectFilePath);
        }

        public bool ResumeContinuousCompilation()
        {
            return IoCProvider.Resolve<ICompilationController>().ResumeCompilation(ProjectWatcher.GetProjectData().ProjectFilePath);
        }

        public INetInfo GetNetInfoByName(string argNetName)
        {
            return projectNetColors.GetNetInfoByName(argNetName);
        }

        public void SetNetColorByName(string argNetName, uint argColor)
        {
            projectNetColors.SetNetColorByName(argNetName, argColor);
        }

        /// <summary>
        /// Net infos are appended to the caller's list without clearing it first, so existing
        /// entries stay in place.
        /// </summary>
        public void GetAllNetInfo(ISafeInterfaceList argNetInfoList)
        {
            var netInfoCollection = projectNetColors.GetAllNetInfo();
            foreach (var netInfo in netInfoCollection)
            {
                argNetInfoList.Add_ISafeInterfaceList(netInfo);
            }
        }

        public void ClearAllNetColors()
        {
            projectNetColors.ClearAllNetColors();
        }

        public IVirtualParametersManager GetVirtualParametersManager()
        {
            return ProjectWatcher.VirtualParametersManager;
        }

        /// <summary>
        /// Rebuilt from the adapter's current project data and structure on every call; nothing is
        /// cached between calls.
        /// </summary>
        public IAutomaticSheetsNumbers GetAutomaticSheetsNumbers()
        {
            var projectData = ProjectAdapter.ProjectData;
            var projectStructure = ProjectAdapter.ProjectStructure;
            var sheetNumberingResolver = SheetNumberingResolver.CollectSheetNumbers(projectData.ProjectDocumentsOrder,
                projectData.GetSchematicIdToFilePath(), projectStructure.SchematicEntries,
                projectStructure.TopSchematicId, projectStructure.NoMainPathSchematicsIds,
                projectData.SheetNumberCanBeUpdated);
            return new AutomaticSheetsNumbers(sheetNumberingResolver.GetSheetNumbering(), sheetNumberingResolver.GetTotalSheetsNumber());
        }

        public void RegisterCompilationNotification(Action action, int projectVersion, CompileNotificationType type, ActionId actionId = ActionId.None)
        {
            Logger.Info("(V{0}) {1} notification register: {2}", projectVersion, type, actionId);
            // type must be exactly Pre or Post: a combined flag value makes
            // GetCompileNotificationsByType throw ArgumentOutOfRangeException.
            GetCompileNotificationsByType(type).Add(action, projectVersion, actionId);
        }

        public void RegisterUniqueCompilationNotification(Action action, int projectVersion, CompileNotificationType type, ActionId actionId)
        {
            Logger.Info("(V{0}) Unique {1} notification register: {2}", projectVersion, type, actionId);
            // Unique registration goes through Update rather than Add with the given actionId; how
            // an existing entry is treated is decided by CompileNotifications.
            GetCompileNotificationsByType(type).Update(action, projectVersion, actionId);
        }

        /// <summary>
        /// Here type is read as flags, so Pre|Post is true if either queue has entries for the
        /// version. The post queue is checked only when the pre check fails.
        /// </summary>
        public bool HasAnyCompilationNotification(int projectVersion, CompileNotificationType type)
        {
            return (type & CompileNotificationType.Pre) == CompileNotificationType.Pre && preCompileNotifications.HasAny(projectVersion)
                   || (type & CompileNotificationType.Post) == CompileNotificationType.Post && postCompileNotifications.HasAny(projectVersion);
        }

        /// <summary>
        /// Take runs on each selected queue while this method executes; only the joining of the
        /// results is deferred. With Pre|Post the pre-compile actions come first, then the
        /// post-compile ones.
        /// </summary>
        public IEnumerable<Action> TakeCompilationNotifications(int projectVersion, CompileNotificationType type)
        {
            IEnumerable<Action> actions = Enumerable.Empty<Action>();
            if ((type & CompileNotificationType.Pre) == CompileNotificationType.Pre)
            {
                actions = actions.Concat(preCompileNotifications.Take(projectVersion));
            }
            if ((type & CompileNotificationType.Post) == CompileNotificationType.Post)
            {
                actions = actions.Concat(postCompileNotifications.Take(projectVersion));
            }

            return actions;
        }

        public void RegisterUniqueIdMappings(IEnumerable<(int projectVersion, string logicalPath, IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappings)> uniqueIdMappings)
        {
            compilerPluginsDataStorage.AddUniqueIdMappings(uniqueIdMappings);
        }

        public IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> TakeUniqueIdMappingsMap(int projectVersion)
        {
            // Mappings are handed out per project version through the storage's take call.
            return compilerPluginsDataStorage.TakeUniqueIdMappings(projectVersion);
        }

        public void ExecuteUsingSchematicBuilder(string schematicFilePath, Action<SchematicBuilder> action)
        {
            ProjectWatcher.ExecuteUsingSchematicBuilder(schematicFilePath, action);
        }

        public IProjectAdapterExt GetProjectAdapter()
        {
            return ProjectAdapter;
        }

        /// <summary>
        /// Variants is replaced before part definitions are created for it, so NeedsVariationUpdate
        /// sees the new list on its next run.
        /// </summary>
        public void SetProjectVariants(IReadOnlyList<ProjectVariant> variants, bool requestCompilation)
        {
            Variants = variants;
            ProjectVariantUtils.CreatePartDefinitionsForVariations(variants, LibraryCache);

            if (requestCompilation)
            {
                // The string passed here tags the reason for the background compile request.
                BackgroundCompiler.RequestCompilation("PC.ProjectVariantsChanged");
            }
        }

        /// <summary>
        /// Reapplies the current variants and requests a compile only when some vault-linked
        /// replacement still has no part definition.
        /// </summary>
        public void LibrarySourceChanged()
        {
            if (NeedsVariationUpdate())
            {
                SetProjectVariants(Variants, true);
            }
        }

        /// <summary>
        /// Writes the structure only for a historic project whose watcher exists and reports
        /// completion; otherwise nothing is written.
        /// </summary>
        private void WriteProjectStructure()
        {
            if ((ProjectWatcher != null && ProjectWatcher.IsCompleted() && ProjectType == ProjectType.Historic))
            {
                var projectData = ProjectAdapter.ProjectData;
                ProjectStructureWriter.Write(ProjectAdapter.ProjectStructure, projectData.Schematics, projectData.ProjectFilePath);
            }
        }

        private void CompileInternal(bool shouldPopulate, bool populateMessagesManager = true, bool showMessagePanel = true)
        {
            var projectData = ProjectWatcher.GetProjectData();
            // Waits for compilation data before taking the lock, so population never runs against
            // a project that has not yet compiled.
            projectData.Synchronization.WaitForCompilationData(TimeSpan.FromMinutes(1));

            projectData.Synchronization.GetCompileLock("Project.Compile");
            try
            {
                // Both operands are bool, so the non-short-circuit & gives the same result as &&
                // here.
                if (shouldPopulate & populateMessagesManager)
                    ProjectAdapter.PopulateMessagesManager(showMessagePanel);
            }
            finally
            {
                // Released in finally so that an exception thrown while populating still frees the
                // compile lock.
                projectData.Synchronization.ReleaseCompileLock();
            }
        }

        #endregion

        /// <summary>
        /// Maps only the exact Pre and Post values to their queue; any other value, including
        /// Pre|Post, throws.
        /// </summary>
        private CompileNotifications GetCompileNotificationsByType(CompileNotificationType type)
        {
            switch (type)
            {
                case CompileNotificationType.Pre:
                    return preCompileNotifications;
                case CompileNotificationType.Post:
                    return postCompileNotifications;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns true at the first ReplaceComponent variation that is linked to the vault but has
        /// no part definition. A null or empty Variants list gives false.
        /// </summary>
        private bool NeedsVariationUpdate()
        {
            foreach (var variant in Variants ?? Enumerable.Empty<ProjectVariant>())
            {
                foreach (var partVariation in variant.GetVariationsByKind(TVariationKind.eSVariationKind_ReplaceComponent))
                {
                    if (partVariation.AlternateLibraryLink.IsLinkedToVault() && partVariation.PartDefinition == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
