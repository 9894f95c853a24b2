using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Read-only view of one board document and its project, as parsed for BOM generation.
    /// Components, variants and options come from the pcbdoc or from the command line that launched
    /// the parse. SupplierDataProvider may be null when the supplier query failed, so callers must
    /// check it before use. Call InvalidateCache after changing the repository outside VCS, because
    /// VCS-driven changes alone are detected automatically.
    /// </summary>
    public interface IBomRepository
    {
        /// <summary>
        /// Returns the project unique id stored in pcbdoc file.
        /// </summary>
        string ProjectUniqueId { get; }

        /// <summary>
        /// Returns the project name stored in pcbdoc file.
        /// </summary>
        string ProjectFileName { get; }

        /// <summary>
        /// Returns the full path of the project.
        /// </summary>
        string ProjectFullPath { get; }

        /// <summary>
        /// Returns if the project is a multiboard project.
        /// </summary>
        bool IsMultiboardProject { get; }

        /// <summary>
        /// Returns the full path and name of the document.
        /// </summary>
        string DocumentFileName { get; }

        /// <summary>
        /// Returns the full path of the document.
        /// </summary>
        string DocumentFullPath { get; }

        /// <summary>
        /// Returns document kind. It can be one of the following: SCH, PCB, DB, etc.
        /// </summary>
        string DocumentKind { get; }

        /// <summary>
        /// Returns the name of PcbDoc file.
        /// </summary>
        string PcbDocumentFileName { get; }

        /// <summary>
        /// Returns the list of components within the drawing.
        /// </summary>
        IEnumerable<IBomRepositoryComponent> Components { get; }

        /// <summary>
        /// Returns the list of variants for the document.
        /// Variations will be empty if there is no variant written to the pcbdoc.
        /// Check <see cref="IsMultiboardProject"/> property to understand if this is a single or multi board project.
        /// </summary>
        IEnumerable<string> Variants { get; }

        /// <summary>
        /// Returns the name of the current variant.
        /// </summary>
        string CurrentVariant { get; }

        /// <summary>
        /// Returns the supplier provider for this repository.
        /// Will be null if there was some error while querying Vault with BomManager.exe
        /// </summary>
        IBomSupplierDataProvider SupplierDataProvider { get; }

        /// <summary>
        /// Helper to invalidate internal cache.
        /// Bom manipulations due to VCS itself will be detected by repository and cache will be invalidated automatically.
        /// If some other implementation wants to change the repo and wants to force it to forget cached data, this helper can be used.
        /// </summary>
        void InvalidateCache();

        /// <summary>
        /// Gets a value indicating whether this instance is in compilation.
        /// </summary>
        bool InCompilation { get; }

        /// <summary>
        /// Provides an instance of an analytics monitor.
        /// </summary>
        IAnalyticsMonitor AnalyticsMonitor { get; }

        /// <summary>
        /// Gets the BOM repository options.
        /// The information if document was compiled with any particular option is stored outside of pcbdoc file. 
        /// It is provided by the CLI callwer as command line options.
        /// </summary>
        IBomRepositoryOptions Options { get; }

        /// <summary>
        /// Provides revision information about PcbDoc.
        /// </summary>
        IVcsDocumentRevisions DocumentRevisions { get; }

        /// <summary>
        /// Indicates whether this instance is designed in an environment that allows components lifecycle (Melnotro Designer or Web Designer).
        /// </summary>
        bool IsComponentsLifecycleAllowed { get; }

        /// <summary>
        /// Logs stuff.
        /// </summary>
        ILogger Logger { get; }
    }
}
