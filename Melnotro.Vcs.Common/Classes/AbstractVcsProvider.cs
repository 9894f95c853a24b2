using RT_VcsInterfaces;

namespace Melnotro.Vcs.Common.Classes
{
    /// <summary>
    /// Base of a VCS provider: implements the host's provider interfaces by handing each call to
    /// the provider's *Impl member.
    /// </summary>
    public abstract class AbstractVcsProvider : IVcsProvider, IVcsProvider2
    {
        protected abstract bool BrowseRepositoryImpl(ref string repositoryAddress);
        protected abstract bool CanCreateDesignVaultImpl();
        protected abstract bool CheckRepositoryImpl(ref string repositoryAddress);
        protected abstract string CommitImpl(string repositoryAddress, string localDirectory, string comment, IVcsFileNames fileNames);
        protected abstract IVcsProject CreateProjectImpl();
        protected abstract int CreateRepositoryImpl(ref string repositoryAddress);
        protected abstract bool CreateRepositorySilentlyImpl(ref string repositoryAddress, bool data);
        protected abstract int DownloadImpl(string repositoryAddress, string fileName, string localDirectory);
        protected abstract string ExportImpl(string repositoryAddress, string path, string localDirectory);
        protected abstract bool GetAutoConnectImpl();
        protected abstract string GetNameImpl();
        protected abstract IOptionsPage GetOptionPageImpl();
        protected abstract bool GetValidImpl();
        protected abstract string ImportImpl(string repositoryAddress, string path, string localDirectory, string comment);
        protected abstract bool IsUnderVersionControlImpl(string directory);
        protected abstract IVcsFileNames ListRepositoryImpl(string repositoryAddress, string path, bool recursive);
        protected abstract int ResolveImpl(string localDirectory, IVcsFileNames fileNames);
        protected abstract bool SelectModuleImpl(string auxProject, ref string module);
        protected abstract int ShallowCheckOutImpl(string repositoryAddress, string path, string localDirectory);
        protected abstract int UpdateImpl(string repositoryAddress, string localDirectory);
        protected abstract IVcsDesignVault CreateDesignVaultImpl();
        protected abstract IVcsDesignVault AddRegisteredDesignVaultImpl();
        protected abstract void SaveOptionsImpl();
        protected abstract IVcsDesignVault GetRegisteredDesignVaultImpl(int i);
        protected abstract int RegisteredDesignVaultCountImpl();
        protected abstract void ClearRegisteredDesignVaultsImpl();
        protected abstract string GetMetadataPathImpl();

        /// <summary>A provider reads its options when it is created; it has nothing more to reload.</summary>
        protected virtual void ReloadOptionsImpl()
        {
        }

        public IVcsDesignVault AddRegisteredDesignVault() => Own(AddRegisteredDesignVaultImpl());
        public IVcsDesignVault CreateDesignVault() => Own(CreateDesignVaultImpl());
        public IVcsProject CreateProject() => CreateProjectImpl();
        public string GetName() => GetNameImpl();
        public bool GetValid() => GetValidImpl();
        public bool GetAutoConnect() => GetAutoConnectImpl();
        public bool IsUnderVersionControl(string argProjectPath) => IsUnderVersionControlImpl(argProjectPath);
        public void ReloadOptions() => ReloadOptionsImpl();
        public void SaveOptions() => SaveOptionsImpl();
        public int RegisteredDesignVaultCount() => RegisteredDesignVaultCountImpl();
        public IVcsDesignVault GetRegisteredDesignVault(int argIndex) => Own(GetRegisteredDesignVaultImpl(argIndex));
        public void ClearRegisteredDesignVaults() => ClearRegisteredDesignVaultsImpl();
        public IOptionsPage GetOptionPage() => GetOptionPageImpl();
        public string GetMetadataPath() => GetMetadataPathImpl();
        public IVcsFileNames ListRepository(string argRepositoryAddress, string argPath, bool argRecursive) => ListRepositoryImpl(argRepositoryAddress, argPath, argRecursive);

        public void LoadDesignVaultsFromIni(RT_ClientServerInterface.IOptionsReader argReader, string argProviderId)
        {
            ClearRegisteredDesignVaults();
            for (var i = 0; ; i++)
            {
                var vault = CreateDesignVault();
                if (!AbstractVcsPreferences.LoadDesignVault(argReader, argProviderId, i.ToString(), vault))
                {
                    return;
                }
                vault.CopyTo(AddRegisteredDesignVault());
            }
        }

        public IVcsDesignVault DesignVaultForFolder(string argFolderPath)
        {
            var folder = System.IO.Path.GetFullPath(argFolderPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            for (var i = 0; i < RegisteredDesignVaultCount(); i++)
            {
                var vault = GetRegisteredDesignVault(i);
                var workingCopy = vault.GetDefaultWorkingCopy();
                if (!string.IsNullOrEmpty(workingCopy)
                    && folder.StartsWith(System.IO.Path.GetFullPath(workingCopy).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar, System.StringComparison.OrdinalIgnoreCase))
                {
                    return vault;
                }
            }
            return null;
        }

        /// <summary>The vaults a provider hands out know it as their provider.</summary>
        private IVcsDesignVault Own(IVcsDesignVault vault)
        {
            if (vault is AbstractVcsDesignVault own)
            {
                own.Provider = this;
            }
            return vault;
        }
    }
}
