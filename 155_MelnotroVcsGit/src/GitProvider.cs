/*
 * Connects the host's abstract version control provider to Git. Each Impl override either calls an
 * IGitService, the preferences or a factory, or returns a fixed answer. Results are turned into
 * the host's conventions: an empty string or a message, an int code, or a bool. Operations that
 * need a user identity fetch it from UserIdentityService on every call instead of caching it.
 * Design vault registration and saving options go to IGitPreferences, and projects get their own
 * IGitService from the injected factory.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Services;
using Melnotro.Vcs.Common.Classes;
using DXP;

namespace Melnotro.Vcs.Git
{
    public class GitProvider : AbstractVcsProvider, IGitProvider
    {
        /// <summary>
        /// Created once in the constructor and shared by every provider-level operation below.
        /// </summary>
        private readonly IGitService gitService;
        /// <summary>
        /// Kept so that CreateProjectImpl can give each new project its own IGitService.
        /// </summary>
        private readonly Func<IGitService> gitServiceFactory;
        private readonly IFileSystemService fileSystemService;

        private readonly IUIFactory uiFactory;
        private readonly IGitDesignVaultFactory vaultFactory;
        private readonly IGitPreferences gitPreferences;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly ICredentialsService credentialsService;
        private readonly UserIdentityService userIdentityService;

        public GitProvider(IGitPreferences gitPreferences, IUIFactory uiFactory, IGitDesignVaultFactory vaultFactory,
            Func<IGitService> gitServiceFactory, IFileSystemService fileSystemService, IGitVcsFileNamesFactory vcsFileNamesFactory,
            ICredentialsService credentialsService, UserIdentityService userIdentityService)
        {
            this.uiFactory = uiFactory;
            this.vaultFactory = vaultFactory;
            this.gitPreferences = gitPreferences;
            // Calling the factory here resolves an IGitService as soon as the provider is
            // constructed.
            this.gitService = gitServiceFactory();
            this.gitServiceFactory = gitServiceFactory;
            this.fileSystemService = fileSystemService;
            this.vcsFileNamesFactory = vcsFileNamesFactory;
            this.credentialsService = credentialsService;
            this.userIdentityService = userIdentityService;
        }

        /// <summary>
        /// Browsing is not offered: it returns false and leaves repositoryAddress unchanged.
        /// </summary>
        protected override bool BrowseRepositoryImpl(ref string repositoryAddress)
        {
            return false;
        }

        protected override bool CanCreateDesignVaultImpl()
        {
            return true;
        }

        protected override bool CheckRepositoryImpl(ref string repositoryAddress)
        {
            return gitService.CheckRepository(repositoryAddress);
        }

        protected override string CommitImpl(string repositoryAddress, string localDirectory, string comment, IVcsFileNames fileNames)
        {
            // The identity is fetched on each commit, so a change to it is picked up by the next
            // call.
            var userIdentity = this.userIdentityService.GetMelnotroIdentity();

            // An empty string means success; a failed commit returns its message.
            var result = gitService.Commit(localDirectory, fileNames, comment, userIdentity, null);

            return result.IsSuccess ? string.Empty : result.Message;
        }

        protected override IVcsProject CreateProjectImpl()
        {
            // The project receives a fresh IGitService from the factory but shares the provider's
            // other services.
            return new GitVcsProject(gitPreferences, gitServiceFactory(), fileSystemService, vcsFileNamesFactory, uiFactory, credentialsService, userIdentityService);
        }

        protected override int CreateRepositoryImpl(ref string repositoryAddress)
        {
            // The result is a DialogResult cast to int: OK (1) if creation succeeds, otherwise No
            // (7).
            DialogResult result = DialogResult.No;

            // The address serves as both the repository location and the default working copy.
            var settings = new RepositorySettings
            {
                RepositoryLocation = repositoryAddress,
                DefaultWorkingCopy = repositoryAddress
            };

            var userIdentity = this.userIdentityService.GetMelnotroIdentity();

            if (gitService.Create(settings, userIdentity).IsSuccess)
            {
                result = DialogResult.OK;
            }

            return (int)result;
        }

        /// <summary>
        /// Uses the same settings as CreateRepositoryImpl but reports success as a bool instead of
        /// a dialog code.
        /// </summary>
        protected override bool CreateRepositorySilentlyImpl(ref string repositoryAddress, bool data)
        {
            var settings = new RepositorySettings
            {
                RepositoryLocation = repositoryAddress,
                DefaultWorkingCopy = repositoryAddress
            };

            var userIdentity = this.userIdentityService.GetMelnotroIdentity();

            return gitService.CreateSilently(settings, userIdentity).IsSuccess;
        }

        protected override int DownloadImpl(string repositoryAddress, string fileName, string localDirectory)
        {
            // Returns the fixed code -14 without contacting the repository; ResolveImpl and
            // ShallowCheckOutImpl return the same code.
            return -14;
        }

        protected override string ExportImpl(string repositoryAddress, string path, string localDirectory)
        {
            // Exceptions are caught so that a thrown error and a failed result both reach the host
            // as a message string; an empty string means success.
            try
            {
                var result = gitService.Export(path, localDirectory);

                return result.IsSuccess ? string.Empty : result.Message;
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        protected override bool GetAutoConnectImpl()
        {
            return false;
        }

        protected override string GetNameImpl()
        {
            return "Git";
        }

        protected override IOptionsPage GetOptionPageImpl()
        {
            // Each call builds a new options form and wraps it in a new page.
            return new OptionsPage(uiFactory.CreateOptionsForm());
        }

        protected override bool GetValidImpl()
        {
            return true;
        }

        protected override string ImportImpl(string repositoryAddress, string path, string localDirectory, string comment)
        {
            // The file list is built with ToList before the import, and an empty string is
            // returned once ImportFiles comes back. Exceptions are not caught here, unlike in
            // ExportImpl.
            this.gitService.ImportFiles(repositoryAddress, localDirectory, this.fileSystemService.GetFiles(localDirectory, true).ToList());

            return string.Empty;
        }

        protected override bool IsUnderVersionControlImpl(string directory)
        {
            return gitService.IsUnderVersionControlImpl(directory);
        }

        protected override IVcsFileNames ListRepositoryImpl(string repositoryAddress, string path, bool recursive)
        {
            // Returns a new, empty VcsFileNames whatever the arguments are.
            return new VcsFileNames();
        }

        protected override int ResolveImpl(string localDirectory, IVcsFileNames fileNames)
        {
            return -14;
        }

        protected override bool SelectModuleImpl(string auxProject, ref string module)
        {
            return false;
        }

        protected override int ShallowCheckOutImpl(string repositoryAddress, string path, string localDirectory)
        {
            return -14;
        }

        protected override int UpdateImpl(string repositoryAddress, string localDirectory)
        {
            var userIdentity = this.userIdentityService.GetMelnotroIdentity();

            // A failed pull maps to -15 and success maps to 0; the result's message is not passed
            // on.
            var result = gitService.Pull(localDirectory, userIdentity, null);

            if (!result.IsSuccess)
                return -15;

            return 0;
        }

        protected override IVcsDesignVault CreateDesignVaultImpl()
        {
            return vaultFactory.Create();
        }

        protected override IVcsDesignVault AddRegisteredDesignVaultImpl()
        {
            // Vault registration, lookup, counting and clearing all go to gitPreferences, and
            // SaveOptionsImpl persists them with SaveToIni.
            return gitPreferences.AddDesignVault();
        }

        protected override void SaveOptionsImpl()
        {
            gitPreferences.SaveToIni();
        }

        protected override IVcsDesignVault GetRegisteredDesignVaultImpl(int i)
        {
            // The index is passed through unchecked, so range handling is left to gitPreferences.
            return gitPreferences.GetDesignVault(i);
        }

        protected override int RegisteredDesignVaultCountImpl()
        {
            return gitPreferences.DesignVaultCount();
        }

        protected override void ClearRegisteredDesignVaultsImpl()
        {
            gitPreferences.ClearDesignVaults();
        }

        protected override string GetMetadataPathImpl()
        {
            // The host is given the name of Git's metadata folder.
            return ".git";
        }
    }
}
