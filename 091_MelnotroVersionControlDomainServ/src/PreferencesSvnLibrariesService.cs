/*
 * Reads, defaults and saves the SVN library preferences, which are an update threshold, a working
 * folder and a cache folder. Values are copied between the shared preferences store and a plain
 * preferences object. Reading or building defaults never writes to the store; only SaveSettings
 * does.
 */
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.DomainServices
{
    public class PreferencesSvnLibrariesService : IPreferencesSvnLibrariesService
    {
        private readonly IClient client;
        private readonly IVcsPreferences vcsPreferences;

        public PreferencesSvnLibrariesService(IClient client, IVcsPreferences vcsPreferences)
        {
            this.client = client;
            this.vcsPreferences = vcsPreferences;
        }

        /// <summary>
        /// The update threshold default is the constant 10, while both folder defaults come from
        /// the store. Nothing is persisted here, so the defaults take effect only if the caller
        /// passes them to SaveSettings.
        /// </summary>
        public ISvnLibrariesPreferences GetDefaultSvnLibrariesPreferences()
        {
            return new SvnLibrariesPreferences
            {
                UpdateThreshold = 10,
                WorkingFolder = vcsPreferences.DefaultSvnDBLibRepositoryWorkingFolder(),
                CacheFolder = vcsPreferences.DefaultSvnDBLibRepositoryCacheFolder()
            };
        }

        /// <summary>
        /// Each call builds a new snapshot, so edits to the returned object do not reach the store
        /// until SaveSettings is called with it.
        /// </summary>
        public ISvnLibrariesPreferences GetSvnLibrariesPreferences()
        {
            return new SvnLibrariesPreferences
            {
                UpdateThreshold = vcsPreferences.SvnDbLibUpdateThreshold,
                WorkingFolder = vcsPreferences.SvnDbLibRepositoryWorkingFolder,
                CacheFolder = vcsPreferences.SvnDbLibRepositoryCacheFolder
            };
        }

        /// <summary>
        /// All three values are written with no checks. A null argument throws on the first
        /// assignment, before anything in the store changes.
        /// </summary>
        public void SaveSettings(ISvnLibrariesPreferences svnLibrariesPreferences)
        {
            this.vcsPreferences.SvnDbLibUpdateThreshold = svnLibrariesPreferences.UpdateThreshold;
            this.vcsPreferences.SvnDbLibRepositoryWorkingFolder = svnLibrariesPreferences.WorkingFolder;
            this.vcsPreferences.SvnDbLibRepositoryCacheFolder = svnLibrariesPreferences.CacheFolder;
        }
    }
}
