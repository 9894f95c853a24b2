/*
 * Holds the version-control preferences, reading them from the "VersionControl" options section in
 * ImportFromIni and writing them back in ExportToIni. Enabled providers are kept in a list that
 * LoadProviders rebuilds and SetProviderEnabled changes. Paths for the SVN database library are
 * stored expanded and written in contracted environment form. The VCS project for that library's
 * working folder is created lazily from an SVN provider and cleared whenever the working folder
 * may have changed. HideProjectFilesNotInProject goes straight to the options store on each get
 * and set instead of using only the cached field.
 */
using System;
using System.Collections.Generic;
using RT_ClientServerInterface;
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices
{
    [Component(ComponentType = typeof(IVcsPreferences), IsDefault = true)]
    public class VcsPreferences : IVcsPreferences
    {
        private string focusedDesignVaultName;

        /// <summary>
        /// Created on first read when an SVN provider can be found, and loaded from the working
        /// folder with a trailing slash when that folder is set. If no provider is found it stays
        /// null, and the next read tries again.
        /// </summary>
        public RT_VcsInterfaces.IVcsProject SVNDbLibWorkingFolderVCSProject
        {
            get
            {
                if (defaultSvnDBLibVcsProject == null)
                {
                    var svnProvider = GetSvnProvider();
                    if (svnProvider != null)
                    {
                        defaultSvnDBLibVcsProject = svnProvider.CreateProject();
                        if (!string.IsNullOrEmpty(SvnDbLibRepositoryWorkingFolder))
                            defaultSvnDBLibVcsProject.LoadFromFile(SvnDbLibRepositoryWorkingFolder.WithSlash());
                    }
                }

                return defaultSvnDBLibVcsProject;
            }
            set => defaultSvnDBLibVcsProject = value;
        }

        public string SvnDbLibRepositoryWorkingFolder
        {
            get => svnDbLibRepositoryWorkingFolder;
            // Clears the cached project so the next read of SVNDbLibWorkingFolderVCSProject loads
            // it from the new folder.
            set
            {
                svnDbLibRepositoryWorkingFolder = value;
                UpdateSvnDbLibWorkingFolderVcsProject();
            }
        }

        public string SvnDbLibRepositoryCacheFolder { get => svnDbLibRepositoryCacheFolder;
            set => svnDbLibRepositoryCacheFolder = value;
        }

        public int SvnDbLibUpdateThreshold { get; set; }

        public string DefaultSvnDBLibRepositoryWorkingFolder()
        {
            return Path.Combine(client.GetClientAPI().SpecialFolder_MyDesigns(), "SVNDBlib Working Folder");
        }

        /// <summary>
        /// Reads give the stored path with environment parts contracted, and writes expand them.
        /// This setter writes the field directly and does not clear the cached project.
        /// </summary>
        public string SvnDbLibRepositoryWorkingFolderNotExpanded
        {
            get => client.GetClientAPI().GetContractedEnvironmentPath(svnDbLibRepositoryWorkingFolder);
            set => svnDbLibRepositoryWorkingFolder = client.GetClientAPI().GetExpandedEnvironmentPath(value);
        }

        /// <summary>
        /// Resolves to the per-user local application data folder with Melnotro\SVNDBlib Cache
        /// below it.
        /// </summary>
        public string DefaultSvnDBLibRepositoryCacheFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Melnotro", "SVNDBlib Cache");
        }

        public string SvnDbLibRepositoryCacheFolderNotExpanded
        {
            get => client.GetClientAPI().GetContractedEnvironmentPath(svnDbLibRepositoryCacheFolder);
            set => svnDbLibRepositoryCacheFolder = client.GetClientAPI().GetExpandedEnvironmentPath(value);
        }

        public int StartPurgingAfter { get; set; }
        public string GlobalRepositoryPath { get; set; }
        public bool AddAutoSaves { get; set; }

        public bool HideProjectFilesNotInProject
        {
            get { return GetHideNotInProject(); }
            set { SetHideNotInProject(value); }
        }

        /// <summary>
        /// Holds the provider types that are switched on; GetProviderEnabled, IsVcsEnabled and
        /// ExportToIni all read from it.
        /// </summary>
        private List<TProviderType> enabledProviders = new List<TProviderType>();
        private readonly IClient client;
        private readonly IProviderDefinitions providerDefinitions;
        private readonly IVcsProviderManager providerManager;

        /// <summary>
        /// These storage manager values and focusedDesignVaultName are only filled by ImportFromIni
        /// and written by ExportToIni.
        /// </summary>
        private int storageManagerFolderViewWidth;
        private int storageManagerBotPanelHeight;
        private int storageManagerBotPanelSplit;
        private RT_VcsInterfaces.IVcsProject defaultSvnDBLibVcsProject;
        private bool storageManagerClassicView;
        private bool hideNotInProject;
        private IProviderLoader providerLoader;
        private string svnDbLibRepositoryWorkingFolder;
        private string svnDbLibRepositoryCacheFolder;
        private const string VcsSvnDllName = "Vcs_SVN.dll";


        public VcsPreferences(IClient client, IProviderDefinitions providerDefinitions, IVcsProviderManager providerManager, IProviderLoader providerLoader)
        {
            this.client = client;
            this.providerDefinitions = providerDefinitions;
            this.providerManager = providerManager;
            this.providerLoader = providerLoader;
        }

        /// <summary>
        /// Clears the Providers section, then writes one boolean for each provider type except
        /// pvtNull, keyed by that provider's metadata Id. Folder paths are written in contracted
        /// form, so they reload on a machine where the environment values differ.
        /// </summary>
        public void ExportToIni()
        {
            var writer = client.GetOptionsManager().GetOptionsWriter("VersionControl");
            
            writer.EraseSection("Providers");
            foreach (TProviderType provider in Enum.GetValues(typeof(TProviderType)))
            {
                if (provider != TProviderType.pvtNull)
                {
                    writer.WriteBoolean("Providers", providerDefinitions.GetProviderByType(provider).Id, enabledProviders.Contains(provider));
                }
            }
            writer.WriteString("DesignVaults", DesignVaultsFocusedName, focusedDesignVaultName);

            writer.WriteInteger("LocalHistory", "StartPurgingAfter", StartPurgingAfter);
            writer.WriteString("LocalHistory", "GlobalRepositoryPath", GlobalRepositoryPath);
            writer.WriteBoolean("LocalHistory", "AddAutoSaves", AddAutoSaves);

            writer.WriteInteger("StorageManager", "StorageManagerFolderViewWidth", storageManagerFolderViewWidth);
            writer.WriteInteger("StorageManager", "StorageManagerBotPanelHeight", storageManagerBotPanelHeight);
            writer.WriteInteger("StorageManager", "StorageManagerBotPanelSplit", storageManagerBotPanelSplit);
            writer.WriteBoolean("StorageManager", "StorageManagerClassicView",storageManagerClassicView);
            writer.WriteBoolean("StorageManager", "HideNotInProject", hideNotInProject);

            writer.WriteString("SVNDbLib", "WorkingFolder", SvnDbLibRepositoryWorkingFolderNotExpanded);
            writer.WriteString("SVNDbLib", "CacheFolder", SvnDbLibRepositoryCacheFolderNotExpanded);
            writer.WriteInteger("SVNDbLib", "UpdateThreshold", SvnDbLibUpdateThreshold);
        }

        private const string DesignVaultsFocusedName = "FocusedName";
        /// <summary>
        /// The reader comes through a null-conditional call, but the reads below use it without a
        /// null check. LoadProviders rebuilds the list before LoadPreS09VersionProvider runs, so
        /// the legacy setting can only add to it.
        /// </summary>
        public void ImportFromIni()
        {
            var optionsReader = client.GetOptionsManager()?.GetOptionsReader("VersionControl", string.Empty);
            LoadProviders(optionsReader);
            LoadPreS09VersionProvider(optionsReader);

            focusedDesignVaultName = optionsReader.ReadString("DesignVaults", DesignVaultsFocusedName, string.Empty);

            // The defaults apply when a key is missing: 7 for purging, 250, 120 and 400 for the
            // panel sizes, true for hiding files not in the project, and 10 for the update
            // threshold.
            StartPurgingAfter = optionsReader.ReadInteger("LocalHistory", "StartPurgingAfter", 7);
            GlobalRepositoryPath = optionsReader.ReadString("LocalHistory", "GlobalRepositoryPath", string.Empty);
            AddAutoSaves = optionsReader.ReadBoolean("LocalHistory", "AddAutoSaves", false);

            storageManagerFolderViewWidth = optionsReader.ReadInteger("StorageManager", "StorageManagerFolderViewWidth", 250);
            storageManagerBotPanelHeight = optionsReader.ReadInteger("StorageManager", "StorageManagerBotPanelHeight", 120);
            storageManagerBotPanelSplit = optionsReader.ReadInteger("StorageManager", "StorageManagerBotPanelSplit", 400);
            storageManagerClassicView = optionsReader.ReadBoolean("StorageManager", "StorageManagerClassicView", false);
            hideNotInProject = optionsReader.ReadBoolean( "StorageManager", "HideNotInProject", true);


            SvnDbLibRepositoryWorkingFolderNotExpanded = optionsReader.ReadString("SVNDbLib", "WorkingFolder", DefaultSvnDBLibRepositoryWorkingFolder());
            SvnDbLibRepositoryCacheFolderNotExpanded = optionsReader.ReadString("SVNDbLib", "CacheFolder", DefaultSvnDBLibRepositoryCacheFolder());
            SvnDbLibUpdateThreshold = optionsReader.ReadInteger("SVNDbLib", "UpdateThreshold", 10);
            // The NotExpanded setters above write the folder field without clearing the cached
            // project, so it is cleared here.
            UpdateSvnDbLibWorkingFolderVcsProject();
        }

        public bool GetProviderEnabled(TProviderType providerType)
        {
            return enabledProviders.Contains(providerType);
        }

        /// <summary>
        /// Turning on pvtVault also requires the network activity monitor to allow VCS access in
        /// preferences; otherwise the call turns it off. A type is added only when it is not
        /// already in the list.
        /// </summary>
        public void SetProviderEnabled(TProviderType type, bool value)
        {
            if (type == TProviderType.pvtVault)
            {
                value &= client.GetClientAPI().GetNetworkActivityMonitor().AllowedInPreferences(RT_NetworkActivityMonitor.Common.TAllowedNetworkArea.ana_VCS, true);
            }
            if (enabledProviders.Contains(type))
            {
                if (!value)
                    enabledProviders.Remove(type);
            }
            else if (value)
            {
                enabledProviders.Add(type);
            }
        }

        /// <summary>
        /// Reads the option store each time with a default of true, so it reflects a value written
        /// by SetHideNotInProject even before an export.
        /// </summary>
        public bool GetHideNotInProject()
        {
            var optionsReader = client.GetOptionsManager()?.GetOptionsReader("VersionControl", string.Empty);
            return optionsReader.ReadBoolean("StorageManager", "HideNotInProject", true);
        }

        public void SetHideNotInProject(bool value)
        {
            // Writes the option at once and keeps the field in step, so a later ExportToIni writes
            // the same value.
            var optionsWriter = client.GetOptionsManager()?.GetOptionsWriter("VersionControl");
            optionsWriter.WriteBoolean("StorageManager", "HideNotInProject", value);
            hideNotInProject = value;
        }

        /// <summary>
        /// True only when the manager has loaded providers and at least one of them has an enabled
        /// type.
        /// </summary>
        public bool IsVcsEnabled()
        {
            return providerManager.Providers != null && providerManager.Providers.Any(x => enabledProviders.Contains(x.Metadata.ProviderType));
        }

        /// <summary>
        /// Tries the pvtOpenSource provider first, then pvtSubversion, and last loads Vcs_SVN.dll
        /// from the system folder. It returns null when the loaded provider is missing or is not an
        /// SVN provider.
        /// </summary>
        public RT_VcsInterfaces.ISVNVcsProvider GetSvnProvider()
        {
            if (providerManager.GetProviderByType(TProviderType.pvtOpenSource) is ISVNVcsProvider result1)
                return result1;

            if (providerManager.GetProviderByType(TProviderType.pvtSubversion) is ISVNVcsProvider result2)
                return result2;

            var providerFromFile = Path.Combine(client.GetClientAPI().SpecialFolder_MelnotroSystem(), VcsSvnDllName);
            return providerLoader.LoadProviderFromFile(providerFromFile)?.VcsProvider as ISVNVcsProvider;
        }

        private void LoadProviders(IOptionsReader optionsReader)
        {
            enabledProviders.Clear();
            foreach (TProviderType provider in Enum.GetValues(typeof(TProviderType)))
            {
                if (provider != TProviderType.pvtNull)
                {
                    ProviderMetadata metadata = providerDefinitions.GetProviderByType(provider);
                    // A missing key falls back to the provider's EnabledByDefault flag, or to the
                    // product info listing it as a supported VCS provider.
                    if (optionsReader.ReadBoolean("Providers", metadata.Id, metadata.EnabledByDefault || IsSupportVcsProvider(metadata.Id)))
                    {
                        enabledProviders.Add(provider);
                    }
                }
            }
        }

        private void LoadPreS09VersionProvider(IOptionsReader reader)
        {
            int providerType = reader.ReadInteger("Providers", "ProviderType", 0);
            // Accepts a stored number only from above pvtNull up to pvtOpenSource. The default of
            // 0 and out-of-range values leave the list unchanged.
            if (providerType >= (uint)TProviderType.pvtNull && providerType <= (uint)TProviderType.pvtOpenSource && providerType != (uint)TProviderType.pvtNull)
            {
                enabledProviders.Add((TProviderType)providerType);
            }
        }

        private bool IsSupportVcsProvider(string providerName)
        {
            var b = false;
            var productInfo = client.ProductInfo();
            // The product info value is parsed as a boolean. A null product info, a missing value
            // or text that does not parse leaves the result false.
            bool.TryParse(productInfo?.GetValue("SupportedVCSProviders", providerName), out b);
            return b;
        }

        private void UpdateSvnDbLibWorkingFolderVcsProject()
        {
            defaultSvnDBLibVcsProject = null;
        }

    }
}
