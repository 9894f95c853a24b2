using System;
using System.IO;
using Melnotro.Vcs.Common.Interfaces;
using RT_VcsInterfaces;

namespace Melnotro.Vcs.Common.Classes
{
    /// <summary>
    /// Base of a VCS provider's design vault (a repository the user registered): its name,
    /// address, default working copy, kind and activation, and the host's vault interfaces. An
    /// address that is a local path (or a file URI) makes a local repository, any other a remote.
    /// </summary>
    public abstract class AbstractVcsDesignVault : IVcsDesignVault, ISupportService
    {
        private readonly TProviderType providerType;
        private string defaultWorkingCopy;

        protected AbstractVcsDesignVault(TProviderType providerType)
        {
            this.providerType = providerType;
        }

        public string Name { get; set; }

        public string RepositoryAddress { get; set; }

        public string DefaultWorkingCopy
        {
            get => GetDefaultWorkingCopy();
            set => defaultWorkingCopy = value;
        }

        public TCreateKind CreateKind { get; set; }

        public bool Activated { get; set; } = true;

        /// <summary>The provider that handed the vault out.</summary>
        public IVcsProvider Provider { get; set; }

        protected abstract string ImportImpl(IVcsProject vcsProject, string path, string localPath, IVcsFileNames fileNames, string comment);
        protected abstract void InitializeImpl(IVcsProject vcsProject, string path, string localPath);
        protected abstract bool RunPropertiesFormImpl(IVcsFileNames existingNames, bool createNew);
        protected abstract string StatusImpl();
        protected abstract string CommitCreationImpl();

        /// <summary>The working copy set for the vault, else the user's designs folder.</summary>
        protected virtual string GetDefaultWorkingCopyImpl()
        {
            return !string.IsNullOrEmpty(defaultWorkingCopy) ? defaultWorkingCopy : DXP.GlobalVars.ClientApi?.SpecialFolder_MyDesigns() ?? string.Empty;
        }

        protected virtual bool SupportsServiceImpl(string argServiceName)
        {
            return string.Equals("VcsDesignVault", argServiceName, StringComparison.OrdinalIgnoreCase);
        }

        protected TRepositoryType GetRepositoryTypeImpl()
        {
            var address = GetRepositoryAddressOnly();
            Uri uri;
            var local = string.IsNullOrEmpty(address) || (Uri.TryCreate(address, UriKind.Absolute, out uri) ? uri.IsFile : Path.IsPathRooted(address));
            return local ? TRepositoryType.eRepositoryLocal : TRepositoryType.eRepositoryRemote;
        }

        protected TCreateKind GetCreateKindKindImpl() => CreateKind;

        /// <summary>The address without trailing separators.</summary>
        public string GetRepositoryAddressOnly() => RepositoryAddress?.TrimEnd('/', '\\') ?? string.Empty;

        public void SetDefaultWorkingCopy(string path) => defaultWorkingCopy = path;

        public string GetDefaultWorkingCopy() => GetDefaultWorkingCopyImpl();

        public string GetName() => Name ?? string.Empty;

        public void SetName(string argNewName) => Name = argNewName;

        public string GetRepositoryAddress() => RepositoryAddress ?? string.Empty;

        public TProviderType GetProviderType() => providerType;

        public TProviderType Internal_GetProviderType() => providerType;

        public TRepositoryType GetRepositoryType() => GetRepositoryTypeImpl();

        public int Internal_GetRepositoryType() => (int)(GetRepositoryTypeImpl() == TRepositoryType.eRepositoryLocal ? ERepositoryType.Local : ERepositoryType.Remote);

        public TCreateKind GetCreateKindKind() => GetCreateKindKindImpl();

        public IVcsProvider GetProvider() => Provider;

        public bool GetActivated() => Activated;

        public string Status() => StatusImpl();

        public string CommitCreation() => CommitCreationImpl();

        public bool RunPropertiesForm(IVcsFileNames argNames, bool argCreateNew) => RunPropertiesFormImpl(argNames, argCreateNew);

        public string Import(IVcsProject argVcsProject, string argPath, string argLocalPath, IVcsFileNames argFileNames, string argComment) => ImportImpl(argVcsProject, argPath, argLocalPath, argFileNames, argComment);

        public void Initialize(IVcsProject argVcsProject, string argPath, string argLocalPath) => InitializeImpl(argVcsProject, argPath, argLocalPath);

        /// <summary>Copies the settings into another vault (all of them into a vault of this kind).</summary>
        public void CopyTo(IVcsDesignVault argDv)
        {
            argDv.SetName(GetName());
            if (argDv is AbstractVcsDesignVault target)
            {
                target.RepositoryAddress = RepositoryAddress;
                target.defaultWorkingCopy = defaultWorkingCopy;
                target.CreateKind = CreateKind;
                target.Activated = Activated;
                target.Provider = Provider;
            }
        }

        public void SaveToIni(RT_ClientServerInterface.IOptionsWriter argWriter, string argProviderId, string argIndex) => AbstractVcsPreferences.SaveDesignVault(argWriter, argProviderId, argIndex, this);

        bool ISupportService.SupportsService(string argServiceName) => SupportsServiceImpl(argServiceName);
    }
}
