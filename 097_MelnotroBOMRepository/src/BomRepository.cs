/*
 * Builds and caches the component and variant lists of a BOM for a project, schematic or PCB. The
 * project constructor uses the project's first multi-board assembly document if one exists.
 * Otherwise it reads the flattened project document, compiling the project when needed. The
 * document constructor uses the document directly. A chosen component provider does the listing,
 * and results are cached under a lock. The cache is rebuilt when it is invalidated, when option
 * changes fire invalidation, or when the source document needs compiling or its flattened revision
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Rt_EDMS;
using RT_IntegratedLibrary;

namespace Melnotro.BOM.Repository
{
    public sealed class BomRepository : IBomRepository
    {
        /// <summary>
        /// Created on first access to ModelTypeManager; Lazy's default mode runs the loader only
        /// once even under concurrent access.
        /// </summary>
        private readonly Lazy<IModelTypeManager> modelTypeManager = new Lazy<IModelTypeManager>(EDP.Utils.LoadModelTypeManager);
        private readonly RT_Workspace.IDocument document;
        private readonly RT_Workspace.IDocument pcbDocument;
        private readonly bool useFlattenDocument;
        private readonly IBomRepositoryComponentProvider componentProvider;
        private readonly BomRepositoryOptions options = new BomRepositoryOptions();
        private readonly object cacheLock = new object();
        private List<IBomRepositoryComponent> componentsCache;
        private List<string> variantsCache;
        private bool componentsCacheValid;
        private bool variantsCacheValid;
        /// <summary>
        /// Set only while the Document getter runs Project.Compile; volatile so reads of
        /// InCompilation on other threads see the change.
        /// </summary>
        private volatile bool inCompilation;
        /// <summary>
        /// Revision ID of the flattened document seen on the last Document read. It starts empty,
        /// so any flattened document with a non-empty revision counts as changed until Document is
        /// read.
        /// </summary>
        private string flattenDocumentObjectRevisionId = string.Empty;
        private WorkspaceDocumentKeeper.DocumentHandle projectHandle;

        // Project/schematic
        public BomRepository(RT_Workspace.IProject project, RT_Workspace.IDocument pcbDocument = null)
        {
            // Without a multi-board assembly the repository works in flatten mode with kind "SCH";
            // with one, the first such document and its own project are used instead.
            var documents = project.LogicalDocuments("MultiBoardAssembly");
            var document = documents.FirstOrDefault();
            if (document is null)
            {
                Project = project;
                this.document = null;
                this.pcbDocument = pcbDocument;
                this.useFlattenDocument = true;
                DocumentKind = "SCH";
            }
            else
            {
                Project = document.DM_Project();
                this.document = document;
                this.pcbDocument = pcbDocument;
                useFlattenDocument = false;
                DocumentKind = document.DM_DocumentKind();
            }
            ProjectUniqueId = Project.GetUniqueId();
            ProjectFileName = Project.DM_ProjectFileName();
            ProjectFullPath = Project.DM_ProjectFullPath();
            // In this constructor the document file name and path are those of the project file.
            DocumentFileName = ProjectFileName;
            DocumentFullPath = ProjectFullPath;
            PcbDocumentFileName = pcbDocument?.DM_FileName();
            // The project form lists components through the multi-variant provider; the document
            // form uses the single-variant one.
            componentProvider = new MultiVariantComponentProvider(this);
            SupplierDataProvider = new SupplierDataProvider(this);
            DbLinkDataProvider = new DbLinkDataProvider(() => Project);
            DocumentRevisions = new VcsDocumentRevisions(this);
            options.PropertyChanged += Options_PropertyChanged;
        }

        // Schematic/PCB
        public BomRepository(RT_Workspace.IDocument document, RT_Workspace.IDocument pcbDocument = null)
        {
            // A null document is tolerated here: project fields stay null and DocumentKind becomes
            // "UNKNOWN".
            Project = document?.DM_Project();
            this.document = document;
            this.pcbDocument = pcbDocument;
            useFlattenDocument = false;

            ProjectUniqueId = Project?.GetUniqueId();
            ProjectFileName = Project?.DM_ProjectFileName();
            ProjectFullPath = Project?.DM_ProjectFullPath();
            DocumentFileName = document?.DM_FileName();
            DocumentFullPath = document?.DM_FullPath();
            DocumentKind = document?.DM_DocumentKind()?? "UNKNOWN";
            PcbDocumentFileName = pcbDocument?.DM_FileName();
            componentProvider = new SingleVariantComponentProvider(this);
            SupplierDataProvider = new SupplierDataProvider(this);
            DbLinkDataProvider = new DbLinkDataProvider(() => Project);
            DocumentRevisions = new VcsDocumentRevisions(this);
            options.PropertyChanged += Options_PropertyChanged;
        }

        public bool IsComponentsLifecycleAllowed
        {
            get
            {
                // No project means no lifecycle; a project without a vault allows it; otherwise
                // the vault's feature licence decides.
                if (Project == null)
                    return false;

                var vault = Project.DM_Vault();
                if (vault == null)
                    return true;

                return DXP.Utils.IsFeatureAllowed(vault, "Melnotro_AFS_Lifecycle");
            }
        }

        public string ProjectUniqueId { get; }

        public string ProjectFileName { get; }

        public string ProjectFullPath { get; }

        public bool IsMultiboardProject => Project?.DM_GetDefaultPcbType() == "MultiBoardAssembly";

        public string DocumentFileName { get; }

        public string DocumentFullPath { get; }

        public string DocumentKind { get; }

        public string PcbDocumentFileName { get; }

        public string CurrentVariant => ProjectVariant?.DM_Description() ?? "";

        public IEnumerable<IBomRepositoryComponent> Components
        {
            get
            {
                lock (cacheLock)
                {
                    // A read made while Project.Compile runs, including a re-entrant one on the
                    // same thread that the lock lets through, gets the previous list or an empty
                    // one instead of starting another build.
                    if (InCompilation) 
                        return componentsCache ?? Enumerable.Empty<IBomRepositoryComponent>();

                    if (componentsCache == null || !componentsCacheValid || NeedUpdateFromDocument)
                    {
                        // ToList materializes the provider's sequence so the cached list does not
                        // re-run the provider on each enumeration.
                        componentsCache = GetComponents().ToList();
                        componentsCacheValid = true;
                    }

                    return componentsCache;
                }
            }
        }

        public IEnumerable<string> Variants
        {
            get
            {
                lock (cacheLock)
                {
                    // Same rebuild rule as Components but without the compilation guard.
                    if (variantsCache == null || !variantsCacheValid || NeedUpdateFromDocument)
                    {
                        variantsCache = GetVariants().ToList();
                        variantsCacheValid = true;
                    }

                    return variantsCache;
                }
            }
        }

        public IBomSupplierDataProvider SupplierDataProvider { get; }

        public IBomRepositoryOptions Options => options;

        /// <summary>
        /// Only clears the validity flags; the old lists remain so the compilation guard in
        /// Components can still return them.
        /// </summary>
        public void InvalidateCache()
        {
            lock (cacheLock)
            {
                componentsCacheValid = false;
                variantsCacheValid = false;
                DocumentRevisions.Invalidate();
                DbLinkDataProvider.InvalidateCache();
            }
        }

        public bool InCompilation => inCompilation || Project.InCompilation();

        public IAnalyticsMonitor AnalyticsMonitor { get; } = new AnalyticsMonitor();

        public IVcsDocumentRevisions DocumentRevisions { get; }

        public ILogger Logger { get; } = new Logger();

        // BOM-internal members

        internal RT_Workspace.IProject Project
        {
            // The project is held as a handle in WorkspaceDocumentKeeper and resolved through it
            // on every read rather than stored directly.
            get =>  WorkspaceDocumentKeeper.SingleInstance.GetProject(projectHandle);
            private set => projectHandle = WorkspaceDocumentKeeper.SingleInstance.KeepProject(value);
        }

        internal RT_Workspace.IDocument Document
        {
            get
            {
                if (useFlattenDocument)
                {
                    var flattenDocument = Project.DM_DocumentFlattened();
                    // Compiles when no flattened document exists yet or the project is out of
                    // date, then reads it again.
                    if (flattenDocument is null || Project.NeedsCompile())
                    {
                        inCompilation = true;
                        try
                        {
                            Project.Compile();
                        }
                        finally
                        {
                            // Reset in finally so a failing Compile does not leave Components
                            // permanently returning the stale cache.
                            inCompilation = false;
                        }

                        flattenDocument = Project.DM_DocumentFlattened();
                    }

                    // Recorded so IsFlattenDocumentChanged can tell whether a later flattened
                    // document differs from the one used.
                    flattenDocumentObjectRevisionId = flattenDocument?.DM_ObjectRevisionId() ?? string.Empty;
                    return flattenDocument;
                }

                return document.Validate();
            }
        }

        internal RT_Workspace.IDocument PcbDocument => pcbDocument.Validate();

        internal IModelTypeManager ModelTypeManager => modelTypeManager.Value;

        internal RT_Workspace.IProjectVariant ProjectVariant
        {
            get
            {
                // UseCurrentVariant takes precedence; VariantName is consulted only when it is
                // false.
                if (options.UseCurrentVariant)
                    return Project?.DM_CurrentProjectVariant();

                return Project?.GetProjectVariant(options.VariantName);
            }
        }

        internal DbLinkDataProvider DbLinkDataProvider { get; }

        internal BaseRepositoryComponent CreateComponent(RT_Workspace.IComponent component, RT_Workspace.IComponent pcbComponent, int index, RT_Workspace.IComponentVariation variation = null)
        {
            // Each component is wrapped in CachedRepositoryComponent around a RepositoryComponent
            // that keeps the schematic component, its PCB match, index and variation.
            return new CachedRepositoryComponent(new RepositoryComponent(this, component, pcbComponent, index, variation));
        }

        /// <summary>
        /// In flatten mode a rebuild is needed when the project needs compiling or the flattened
        /// revision moved; otherwise when the single document needs compiling.
        /// </summary>
        private bool NeedUpdateFromDocument =>
            (useFlattenDocument && (Project.NeedsCompile() || IsFlattenDocumentChanged)) ||
             (!useFlattenDocument && document.NeedsCompile());

        private bool IsFlattenDocumentChanged =>
            !(Project.DM_DocumentFlattened()?.DM_ObjectRevisionId() ?? string.Empty).Equals(flattenDocumentObjectRevisionId, StringComparison.Ordinal);

        private IEnumerable<IBomRepositoryComponent> GetComponents()
        {
            return componentProvider.GetComponents();
        }

        /// <summary>
        /// Lazy iterator yielding each project variant's description; it yields nothing when there
        /// is no project.
        /// </summary>
        private IEnumerable<string> GetVariants()
        {
            if (Project == null)
                yield break;

            foreach (var projectVariant in Project.ProjectVariants())
            {
                yield return projectVariant.DM_Description();
            }
        }

        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any option change, such as a variant switch or parameter inclusion, marks both
            // caches stale.
            InvalidateCache();
        }
    }
}
