/*
 * Moves version control preferences between the host's options storage and the in-memory provider
 * and preference objects. OptionsFormDataManagerBase finds where the settings are. It picks its
 * INI file by name out of a list of settings files, writes into the client's export preferences
 * folder, or opens a registry-backed reader for an earlier install's settings. It then hands a
 * reader or writer to abstract or virtual hooks. Each subclass fills those hooks for one area:
 * design vaults per provider, local history setup, SVN database library folders, and which
 * providers are enabled. VersionControlOptionsFormDataManager also passes each load and save on to
 * the data manager of every loaded provider's option page, along with the same settings file list.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using RT_VcsInterfaces;
using rt_basic;

namespace Melnotro.VersionControl.DomainServices
{
    /// <summary>
    /// Reads and writes the design vaults registered with each loaded provider, keyed by the
    /// provider id from the provider definitions.
    /// </summary>
    internal class DesignRepositoriesOptionsFormDataManager : OptionsFormDataManagerBase, IDesignRepositoriesOptionsFormDataManager
    {
        private const string FileNameDesignVaults = "DataManagement_DesignVaults.ini";
        private const string SectionDesignVaults = "DesignVaults";

        private readonly IVcsProviderManager providerManager;
        private readonly IProviderDefinitions providerDefinitions;

        public DesignRepositoriesOptionsFormDataManager(
            IClient client, 
            IFileSystemService fileSystemService, 
            IVcsProviderManager providerManager,
            IProviderDefinitions providerDefinitions) : 
                    base(client, fileSystemService, FileNameDesignVaults)
        {
            this.providerManager = providerManager;
            this.providerDefinitions = providerDefinitions;
        }

        #region OptionsFormDataManagerBase methods
        protected override IOptionsReader GetOptionsReader(string path)
        {
            // Replaces the base INI reader with the two-argument GetOptionsReader form. It passes
            // "#" first and the file path without a prefix, whereas the registry readers put "#"
            // in front of the path.
            return this.OptionsManager.GetOptionsReader("#", path);
        }

        protected override void LoadSettings(IOptionsReader optionsReader, IStrings settingsFiles)
        {
            // ProviderType_None entries are skipped, and so is any type with no loaded provider.
            // Each loaded provider reads its own vaults from the reader under its id, and
            // SaveOptions is called on it right after that load.
            var providersMetadata = this.providerDefinitions.ProvidersMetadata.Where(x => x.ProviderType != TProviderType.ProviderType_None);
            foreach (var metadata in providersMetadata)
            {
                var vcsProviderId = metadata.Id;
                var vcsProvider = this.providerManager.GetProviderByType(metadata.ProviderType);
                if (vcsProvider != null)
                {
                    vcsProvider.LoadDesignVaultsFromIni(optionsReader, vcsProviderId);
                    vcsProvider.SaveOptions();
                }
            }
        }

        protected override void SaveSettings(IOptionsWriter optionsWriter, IStrings settingsFiles)
        {
            optionsWriter.WriteInteger("VCS_Global", "Providers_Count", this.providerManager.Count);

            foreach (var vcsProvider in this.providerManager.LoadedProviders)
            {
                // Vault indices restart at 0 for each provider and are passed to SaveToIni as
                // strings. Two providers with two vaults each both write indices "0" and "1", and
                // the provider id tells them apart.
                for (var design = 0; design < vcsProvider.RegisteredDesignVaultCount(); design++)
                {
                    var designVault = vcsProvider.GetRegisteredDesignVault(design);

                    var vcsProviderType = designVault.GetProviderType();
                    var vcsProviderId = String.Empty;

                    // Only Melnotro, Alfresco and SVN vaults get an id. Any other type leaves
                    // vcsProviderId empty, and that vault is not written.
                    switch (vcsProviderType)
                    {
                            case TProviderType.ProviderType_Melnotro:
                            case TProviderType.ProviderType_Alfresco:
                            case TProviderType.ProviderType_SVN:
                                vcsProviderId = this.providerDefinitions.GetProviderByType(vcsProviderType).Id;
                                break;
                    }

                    if (!String.IsNullOrEmpty(vcsProviderId))
                    {
                        designVault.SaveToIni(optionsWriter, vcsProviderId, design.ToString());
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Saves and restores three local history settings held by the workspace's local history
    /// manager, and copies two of them into the version control preferences.
    /// </summary>
    public class LocalHistoryOptionsFormDataManager : OptionsFormDataManagerBase, ILocalHistoryOptionsFormDataManager
    {
        private const string FileNameLocalHistorySetup = "VersionControl_LocalHistorySetup.ini";
        private const string SectionLocalHistorySetup = "LocalHistorySetup";
		private const string SectionLocalHistory = "LocalHistory";
		private const string IdentAddAutoSaves = "AddAutoSaves";
		private const string IdentStartPurgingAfter = "StartPurgingAfter";
		private const string IdentGlobalRepositoryPath = "GlobalRepositoryPath";

		private readonly IVcsPreferences vcsPreferences;
		private readonly ILocalHistoryManager localHistoryManager;

		public LocalHistoryOptionsFormDataManager(
			IClient client,
            IFileSystemService fileSystemService, 
			IVcsPreferences vcsPreferences,
		    IDXPWorkSpace workSpace
			) : base(client, fileSystemService, FileNameLocalHistorySetup)
		{
			this.vcsPreferences = vcsPreferences;
			// The manager is fetched from the workspace once here and reused by every load and
			// save.
			this.localHistoryManager = workSpace.DM_LocalHistoryManager();
		}

		#region OptionsFormDataManagerBase methods

        /// <summary>
        /// The global repository path is stored in contracted form through the client API, and Load
        /// expands it again when reading it back.
        /// </summary>
        protected override void SaveSettings(IOptionsWriter optionsWriter, IStrings settingsFiles)
        {
            optionsWriter.WriteBoolean(SectionLocalHistorySetup, IdentAddAutoSaves, this.localHistoryManager.GetAddAutoSaves());
            optionsWriter.WriteInteger(SectionLocalHistorySetup, IdentStartPurgingAfter, this.localHistoryManager.GetStartPurgingAfter());
            optionsWriter.WriteString(SectionLocalHistorySetup, IdentGlobalRepositoryPath, this.GetContractedEnvironmentPath(this.localHistoryManager.GetGlobalRepositoryPath()));
        }

        /// <summary>
        /// The exported file uses the LocalHistorySetup section. Settings from an earlier version
        /// or from pre-R10 registry preferences are read from the LocalHistory section instead, and
        /// all three paths go through Load.
        /// </summary>
        protected override void LoadSettings(IOptionsReader optionsReader, IStrings settingsFiles)
		{
			Load(optionsReader, SectionLocalHistorySetup);
		}

		protected override void LoadPreviousSettings(IOptionsReader optionsReader, int previousVersionIndex)
		{ 
			Load(optionsReader, SectionLocalHistory);
		}

		protected override void LoadPreR10DXPSettings(IOptionsReader optionsReader, string registryPath, string extractedPath)
		{
			Load(optionsReader, SectionLocalHistory);
		}

		/// <summary>
		/// Every read falls back to the manager's current value, so a missing key leaves that
		/// setting unchanged. For the path, that default is the current path, which then goes
		/// through expansion like any value read from the source.
		/// </summary>
		private void Load(IOptionsReader optionsReader, string section)
		{
			this.localHistoryManager.SetAddAutoSaves(optionsReader.ReadBoolean(section, IdentAddAutoSaves, this.localHistoryManager.GetAddAutoSaves()));
			this.localHistoryManager.SetStartPurgingAfter(optionsReader.ReadInteger(section, IdentStartPurgingAfter, this.localHistoryManager.GetStartPurgingAfter()));
            this.localHistoryManager.SetGlobalRepositoryPath(this.GetExpandedEnvironmentPath(optionsReader.ReadString(section, IdentGlobalRepositoryPath, this.localHistoryManager.GetGlobalRepositoryPath())));

			// These are copied after the manager has been updated, so the preferences take the
			// loaded values; AddAutoSaves is not copied.
			this.vcsPreferences.StartPurgingAfter = this.localHistoryManager.GetStartPurgingAfter();
			this.vcsPreferences.GlobalRepositoryPath = this.localHistoryManager.GetGlobalRepositoryPath();
		}
		#endregion
	}

    /// <summary>
    /// Options that are saved in ini file
    /// </summary>
    public abstract class OptionsFormDataManagerBase
    {
        /// <summary>
        /// Used to get the options manager and for every client API call: path contraction and
        /// expansion, the export folder, and registry keys of earlier versions.
        /// </summary>
        private readonly IClient client;

        private readonly IFileSystemService fileSystemService;

        /// <summary>
        /// Both the name searched for in a settings file list and the name of the file written into
        /// the export folder.
        /// </summary>
        private readonly string iniFileName;

        /// <summary>
        /// Taken from the client in the constructor; it stays null when client is null.
        /// </summary>
        protected IOptionsManager OptionsManager { get; set; }

        public OptionsFormDataManagerBase(
            IClient client,
            IFileSystemService fileSystemService,
            string iniFileName)
        {
            this.client = client;
            this.fileSystemService = fileSystemService;
            this.OptionsManager = client?.GetOptionsManager();
            this.iniFileName = iniFileName;
        }

		/// <summary>
		/// Loads only when settingsFiles holds an entry whose file name matches iniFileName and
		/// that entry is a rooted path to an existing file. Otherwise it returns without touching
		/// any settings.
		/// </summary>
		public void LoadSettingsFromFiles(
            [In, MarshalAs(UnmanagedType.Interface)] IStrings settingsFiles,
            [In, MarshalAs(UnmanagedType.BStr)] string documentsInstallPath)
		{
		    string settingsFilePath;
            if (!this.TryGetFilePathByFileName(settingsFiles, out settingsFilePath))
		    {
		        return;
		    }

            if (!this.fileSystemService.IsFileExists(settingsFilePath))
			{
				return;
			}

			var settingsReader = this.GetOptionsReader(settingsFilePath);
			this.LoadSettings(settingsReader, settingsFiles);
		}

        /// <summary>
        /// The target location comes from the client's export preferences folder, not from
        /// settingsFiles. The written path is appended to settingsFiles only if a file exists there
        /// afterwards.
        /// </summary>
        public void SaveSettingsToFiles([In, MarshalAs(UnmanagedType.Interface)] IStrings settingsFiles)
        {
            var settingsFilePath = this.GetIniFilePath();

            var settingsWriter = this.GetOptionsWriter(settingsFilePath);
            this.SaveSettings(settingsWriter, settingsFiles);

            if (this.fileSystemService.IsFileExists(settingsFilePath))
            {
                settingsFiles.Add(settingsFilePath);
            }
        }

        /// <summary>
        /// An empty registry key for the requested version counts as no earlier settings, and
        /// nothing is loaded.
        /// </summary>
        public void LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
		{
			var settingsFilePath = this.GetPrevSettingsPrefKeyRegRelPath(argPreviousVersionIndex);

			if (string.IsNullOrEmpty(settingsFilePath))
			{
				return;
			}

			var settingsReader = this.GetRegistryOptionsReader(settingsFilePath);
			this.LoadPreviousSettings(settingsReader, argPreviousVersionIndex);
		}

		/// <summary>
		/// Unlike the previous-version path, registryPath gets no Preferences suffix; only the
		/// VersionControl subkey is appended when the reader is built.
		/// </summary>
		public void LoadSettingsFromPreR10DXPPrefs(
            [In, MarshalAs(UnmanagedType.BStr)] string registryPath, 
            [In, MarshalAs(UnmanagedType.BStr)] string extractedPath)
		{
			
			if (string.IsNullOrEmpty(registryPath))
			{
				return;
			}

			var settingsReader = this.GetRegistryOptionsReader(registryPath);
			this.LoadPreR10DXPSettings(settingsReader, registryPath, extractedPath);
		}

        protected virtual IOptionsReader GetOptionsReader(string path)
		{
			return this.OptionsManager.GetOptionsReader_FromIniFile(path);
		}

        protected virtual IOptionsWriter GetOptionsWriter(string path)
		{
		    return OptionsManager.GetOptionsWriter_ForIniFile(path);
		}

		/// <summary>
		/// By default this uses the same LoadSettings as file loading, with settingsFiles null, so
		/// subclasses that keep this default must not depend on that list.
		/// </summary>
		protected virtual void LoadPreviousSettings(IOptionsReader optionsReader, int previousVersionIndex)
		{
			this.LoadSettings(optionsReader, null);
		}

		protected virtual void LoadPreR10DXPSettings(IOptionsReader optionsReader, string registryPath, string extractedPath)
		{
			this.LoadSettings(optionsReader, null);
		}

        protected abstract void SaveSettings(IOptionsWriter optionsWriter, IStrings settingsFiles);

        protected abstract void LoadSettings(IOptionsReader optionsReader, IStrings settingsFiles);

        protected string GetContractedEnvironmentPath(string path)
	    {
	        return client.GetClientAPI().GetContractedEnvironmentPath(path);
        }

        protected string GetExpandedEnvironmentPath(string path)
	    {
	        return client.GetClientAPI().GetExpandedEnvironmentPath(path);
        }

        /// <summary>
        /// Appends "\Preferences\" to the key the client reports for that version. An empty key
        /// yields an empty string, which LoadSettingsFromPreviousVersion treats as nothing to load.
        /// </summary>
        private string GetPrevSettingsPrefKeyRegRelPath(int argPreviousVersionIndex)
        {
            var absFolderPath = this.client.GetClientAPI().GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(argPreviousVersionIndex);
            if (!string.IsNullOrEmpty(absFolderPath))
            {
                return absFolderPath + "\\Preferences\\";
            }
            return string.Empty;
        }

        private string GetIniFilePath()
        {
            var createdFolderPath = client.GetClientAPI().SpecialFolder_ExportPreferences();
            return Path.Combine(createdFolderPath, this.iniFileName);
        }

        /// <summary>
        /// Compares only the file name part of each entry with iniFileName through
        /// FileHelpers.IsSameFile, so the folder does not matter. The first match wins, and path is
        /// null when nothing matches.
        /// </summary>
        private bool TryGetFilePathByFileName(IStrings settingsFiles, out string path)
        {
            var filePaths = Enumerable
                .Range(0, settingsFiles.GetCount())
                .Select(i => settingsFiles.GetItem(i));

            path = filePaths.FirstOrDefault(
                filePath => FileHelpers.IsSameFile(Path.GetFileName(filePath), this.iniFileName));
            return path != null;
        }

        /// <summary>
        /// For example, base "K\Preferences\" combines to "K\Preferences\VersionControl" and is
        /// passed to the reader as "#K\Preferences\VersionControl".
        /// </summary>
        private IOptionsReader GetRegistryOptionsReader(string basePath)
        {
            var registryPath = Path.Combine(basePath, "VersionControl");
            return this.OptionsManager.GetOptionsReader("#", "#" + registryPath);
        }
    }

    /// <summary>
    /// Saves and restores the SVN database library folders and update threshold held in the version
    /// control preferences.
    /// </summary>
    internal class SvnLibrariesOptionsFormDataManager : OptionsFormDataManagerBase, ISvnLibrariesOptionsFormDataManager
	{
		private const string FileNameSVNDbLibSetup = "VersionControl_SVNDbLibSetup.ini";
		private const string SectionSVNDbLibSetup = "SVNDbLibSetup";
		private const string SectionDefaultSVNDbLibSetup = "SVNDbLib";
		private const string IdentRepositoryWorkingFolder = "WorkingFolder";
		private const string IdentUpdateThreshold = "UpdateThreshold";

		private const string RepositoryWorkingFolder = "RepositoryWorkingFolder";
		private const string RepositoryCacheFolder = "RepositoryCacheFolder";

		private readonly IVcsPreferences vcsPreferences;

		public SvnLibrariesOptionsFormDataManager(
			IClient client, 
            IFileSystemService fileSystemService, 
			IVcsPreferences vcsPreferences
			) : base(client, fileSystemService, FileNameSVNDbLibSetup)
		{
			this.vcsPreferences = vcsPreferences;
		}

		#region OptionsFormDataManagerBase methods
        /// <summary>
        /// Writes four keys to the SVNDbLibSetup section. The not-expanded working folder goes
        /// under WorkingFolder, and the working folder, update threshold and cache folder go under
        /// their own keys.
        /// </summary>
        protected override void SaveSettings(IOptionsWriter optionsWriter, IStrings settingsFiles)
        {

            optionsWriter.WriteString(SectionSVNDbLibSetup, IdentRepositoryWorkingFolder, this.vcsPreferences.SvnDbLibRepositoryWorkingFolderNotExpanded);
            optionsWriter.WriteInteger(SectionSVNDbLibSetup, IdentUpdateThreshold, this.vcsPreferences.SvnDbLibUpdateThreshold);
            optionsWriter.WriteString(SectionSVNDbLibSetup, RepositoryWorkingFolder, this.vcsPreferences.SvnDbLibRepositoryWorkingFolder);
            optionsWriter.WriteString(SectionSVNDbLibSetup, RepositoryCacheFolder, this.vcsPreferences.SvnDbLibRepositoryCacheFolder);
        }

        protected override void LoadSettings(IOptionsReader optionsReader, IStrings settingsFiles)
		{
			this.Load(optionsReader, SectionSVNDbLibSetup);
		}

		/// <summary>
		/// Settings from an earlier version or from pre-R10 registry preferences live in the
		/// SVNDbLib section, not in SVNDbLibSetup.
		/// </summary>
		protected override void LoadPreviousSettings(IOptionsReader optionsReader, int previousVersionIndex)
		{
			this.Load(optionsReader, SectionDefaultSVNDbLibSetup);
		}

		protected override void LoadPreR10DXPSettings(IOptionsReader optionsReader, string registryPath, string extractedPath)
		{
			this.Load(optionsReader, SectionDefaultSVNDbLibSetup);
		}

		/// <summary>
		/// Each read defaults to the preference's current value, so a key missing from the source
		/// leaves that preference as it is.
		/// </summary>
		private void Load(IOptionsReader optionsReader, string section)
		{
			this.vcsPreferences.SvnDbLibRepositoryWorkingFolderNotExpanded = optionsReader.ReadString(section, IdentRepositoryWorkingFolder, this.vcsPreferences.SvnDbLibRepositoryWorkingFolderNotExpanded);
			this.vcsPreferences.SvnDbLibUpdateThreshold = optionsReader.ReadInteger(section, IdentUpdateThreshold, this.vcsPreferences.SvnDbLibUpdateThreshold);
			this.vcsPreferences.SvnDbLibRepositoryWorkingFolder = optionsReader.ReadString(section, RepositoryWorkingFolder, this.vcsPreferences.SvnDbLibRepositoryWorkingFolder);
			this.vcsPreferences.SvnDbLibRepositoryCacheFolder = optionsReader.ReadString(section, RepositoryCacheFolder, this.vcsPreferences.SvnDbLibRepositoryCacheFolder);
		}

		#endregion
	}

	/// <summary>
	/// Handles which providers are enabled and hands each provider's own settings to the data
	/// manager on that provider's option page.
	/// </summary>
	internal class VersionControlOptionsFormDataManager : OptionsFormDataManagerBase, IVersionControlOptionsFormDataManager
	{
		private const string FileNameVcsProviders = "DataManagement_VersionControl.ini";
		private const string SectionVcsProviders = "Providers";

		private readonly IVcsProviderManager providerManager;
		private readonly IProviderDefinitions providerDefinitions;
		private readonly IVcsPreferences vcsPreferences;

		public VersionControlOptionsFormDataManager(
			IClient client, 
            IFileSystemService fileSystemService, 
			IVcsProviderManager providerManager, 
			IProviderDefinitions providerDefinitions,
			IVcsPreferences vcsPreferences) : base(client, fileSystemService, FileNameVcsProviders)
		{
			this.providerManager = providerManager;
			this.providerDefinitions = providerDefinitions;
			this.vcsPreferences = vcsPreferences;
		}



		#region OptionsFormDataManagerBase methods
        /// <summary>
        /// The same settingsFiles list goes to each provider's manager, which finds its own INI
        /// entry in it by file name. The documents install path passed is empty.
        /// </summary>
        protected override void LoadSettings(IOptionsReader optionsReader, IStrings settingsFiles)
		{
			this.Load(optionsReader, x => x.LoadSettingsFromFiles(settingsFiles, String.Empty));
		}

        protected override void LoadPreviousSettings(IOptionsReader optionsReader, int previousVersionIndex)
		{
			Load(optionsReader, x => x.LoadSettingsFromPreviousVersion(previousVersionIndex));
		}

		protected override void LoadPreR10DXPSettings(IOptionsReader optionsReader, string registryPath, string extractedPath)
		{
			this.Load(optionsReader, x => x.LoadSettingsFromPreR10DXPPrefs(registryPath, extractedPath));
		}

		/// <summary>
		/// Enabled flags are written under the Providers section, keyed by provider id, for every
		/// provider type except None, whether loaded or not. Each loaded provider's option page
		/// manager then saves its own file into the list. As a result, settingsFiles gains the
		/// providers' files before this manager's own file, which the base class adds afterwards.
		/// </summary>
		protected override void SaveSettings(IOptionsWriter optionsWriter, IStrings settingsFiles)
		{
			// Write enabled access 
			var providersMetadata = this.providerDefinitions.ProvidersMetadata.Where(x => x.ProviderType != TProviderType.ProviderType_None);
			foreach (var metadata in providersMetadata)
			{
				optionsWriter.WriteBoolean(SectionVcsProviders, metadata.Id, this.vcsPreferences.GetProviderEnabled(metadata.ProviderType));

				// The null-conditional chain skips types that have no loaded provider, no option
				// page or no data manager.
				var optionFormDataManager = this.providerManager.GetProviderByType(metadata.ProviderType)?.GetOptionPage()?.OptionsFormDataManager();
                optionFormDataManager?.SaveSettingsToFiles(settingsFiles);
			}
		}

		/// <summary>
		/// For every provider type except None, the enabled flag is read, defaulting to the current
		/// value, and applied. The callback runs only for providers whose option page supplies a
		/// data manager, so a provider's own settings load after its enabled flag is set.
		/// </summary>
		private void Load(
			IOptionsReader optionsReader, 
			Action<IOptionsFormDataManager> loadProviderSettingsCallback)
		{
			var providersMetadata = this.providerDefinitions.ProvidersMetadata.Where(x => x.ProviderType != TProviderType.ProviderType_None);
			foreach (var metadata in providersMetadata)
			{
				var enabled = optionsReader.ReadBoolean(SectionVcsProviders, metadata.Id, this.vcsPreferences.GetProviderEnabled(metadata.ProviderType));
				this.vcsPreferences.SetProviderEnabled(metadata.ProviderType, enabled);

				var optionFormDataManager = this.providerManager.GetProviderByType(metadata.ProviderType)?.GetOptionPage()?.OptionsFormDataManager();
				if (optionFormDataManager != null)
				{
					loadProviderSettingsCallback(optionFormDataManager);
				}
			}
		}

		#endregion
	}
}
