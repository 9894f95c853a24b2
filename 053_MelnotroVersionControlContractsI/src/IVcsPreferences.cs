using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Preferences and options for version control.
    /// </summary>
    /// <remarks>
    /// Create instance of VcsPreferences.
    /// </remarks>
    public interface IVcsPreferences
    {
        /// <summary>
        /// Import the options from Melnotro.ini file. This must be done before any provider options are requested.
        /// </summary>
        void ImportFromIni();

        /// <summary>
        /// Exports the options to Melnotro.ini file.
        /// </summary>
        void ExportToIni();

        // Enabled 
        bool GetProviderEnabled(TProviderType providerType);
        /// <summary>
        /// Enablement is stored per provider type, so each of SVN and Git can be switched
        /// independently.
        /// </summary>
        void SetProviderEnabled(TProviderType type, bool value);

        // Pugring
        int StartPurgingAfter { get; set; }

        //general
        string GlobalRepositoryPath { get; set; }
        /// <summary>
        /// When set, autosaved files are included when adding to version control.
        /// </summary>
        bool AddAutoSaves { get; set; }

        // SVN DbLib
        string DefaultSvnDBLibRepositoryWorkingFolder();
        /// <summary>
        /// The plain property holds the expanded path; the NotExpanded variant keeps the stored
        /// form before expansion, such as unresolved variables.
        /// </summary>
        string SvnDbLibRepositoryWorkingFolder { get; set; }
        string SvnDbLibRepositoryWorkingFolderNotExpanded { get; set; }
        /// <summary>
        /// Fallback used when no cache folder has been configured.
        /// </summary>
        string DefaultSvnDBLibRepositoryCacheFolder();
        string SvnDbLibRepositoryCacheFolder { get; set; }
        string SvnDbLibRepositoryCacheFolderNotExpanded { get; set; }
        /// <summary>
        /// Threshold that decides when the database library working folder is updated.
        /// </summary>
        int SvnDbLibUpdateThreshold { get; set; }
        IVcsProject SVNDbLibWorkingFolderVCSProject { get; set; }

        // Methods
        bool IsVcsEnabled();
        /// <summary>
        /// Returns the SVN provider specifically, for SVN-only features such as database libraries.
        /// </summary>
        ISVNVcsProvider GetSvnProvider();

        // Misc
        bool GetHideNotInProject();
        /// <summary>
        /// Persists the hide-not-in-project filter used by the file and folder views.
        /// </summary>
        void SetHideNotInProject(bool value);
    }
}
