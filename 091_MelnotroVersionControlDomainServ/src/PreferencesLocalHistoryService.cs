/*
 * Reads and writes local history preferences by forwarding them to the workspace's local history
 * manager, and mirrors the purge delay and repository path into IVcsPreferences. The manager is
 * fetched once in the constructor and reused for every later call.
 */
using System.IO;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using rt_basic;

namespace Melnotro.VersionControl.DomainServices
{
    public class PreferencesLocalHistoryService : IPreferencesLocalHistoryService
    {
        private readonly IClient client;
        private readonly IVcsPreferences vcsPreferences;
        private readonly ILocalHistoryManager localHistoryManager;

        public PreferencesLocalHistoryService(IClient client, IDXPWorkSpace workSpace, IVcsPreferences vcsPreferences)
        {
            this.client = client;
            this.localHistoryManager = workSpace.DM_LocalHistoryManager();
            this.vcsPreferences = vcsPreferences;
        }

        /// <summary>
        /// The manager receives each value first. vcsPreferences.GlobalRepositoryPath is read back
        /// from the manager afterwards, so it holds what the manager stored, such as the expanded
        /// path or an empty string.
        /// </summary>
        public void SaveSettings(ILocalHistoryPreferences localHistory)
        {
            vcsPreferences.StartPurgingAfter = localHistory.NumberOfDays;
            localHistoryManager.SetStartPurgingAfter(localHistory.NumberOfDays);
            if (localHistory.UseGlobalRepository)
            {
                // Environment variables in the entered path are expanded before it is stored.
                localHistoryManager.SetGlobalRepositoryPath(this.client.GetClientAPI().GetExpandedEnvironmentPath(localHistory.GlobalRepositoryPath));
            }
            else
            {
                // An empty path is how a disabled global repository is stored;
                // GetLocalHistoryPreferences reads it back as UseGlobalRepository false.
                localHistoryManager.SetGlobalRepositoryPath(string.Empty);
            }

            localHistoryManager.SetAddAutoSaves(localHistory.AddAutoSaves);
            vcsPreferences.GlobalRepositoryPath = localHistoryManager.GetGlobalRepositoryPath();
        }

        public ILocalHistoryPreferences GetLocalHistoryPreferences()
        {
            // When no global path is set, GlobalRepositoryPath still returns the default folder,
            // while UseGlobalRepository is false.
            return new LocalHistoryPreferences
            {
                AddAutoSaves = this.localHistoryManager.GetAddAutoSaves(),
                UseGlobalRepository = !string.IsNullOrEmpty(this.localHistoryManager.GetGlobalRepositoryPath()),
                NumberOfDays = this.localHistoryManager.GetStartPurgingAfter(),
                GlobalRepositoryPath = GetRepositoryPath()
            };
        }

        /// <summary>
        /// Defaults are auto saves off, no global repository, purging after 7 days, and the
        /// Repository folder under application data as the suggested path.
        /// </summary>
        public ILocalHistoryPreferences GetDefaultLocalHistoryPreferences()
        {
            return new LocalHistoryPreferences
            {
                AddAutoSaves = false,
                UseGlobalRepository = false,
                NumberOfDays = 7,
                GlobalRepositoryPath = GetRepositoryPath(true)
            };
        }

        /// <summary>
        /// With isDefault the manager is not consulted; otherwise an empty stored path falls back
        /// to the default folder.
        /// </summary>
        private string GetRepositoryPath(bool isDefault = false)
        {
            if (isDefault)
            {
                return this.GetDefaultRepositoryPath();
            }

            var path = this.localHistoryManager.GetGlobalRepositoryPath();
            if (string.IsNullOrEmpty(path))
            {
                path = this.GetDefaultRepositoryPath();
            }

            return path;
        }

        /// <summary>
        /// Builds the Repository sub-folder under the application data special folder.
        /// </summary>
        private string GetDefaultRepositoryPath()
        {
            var repositoryFolder = @"Repository";
            return Path.Combine(this.client.GetClientAPI().SpecialFolder_MelnotroApplicationData(), repositoryFolder);
        }
    }
}
