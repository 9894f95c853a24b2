/*
 * Builds GitDesignVault instances. The UI, file-name, dialog, credentials, settings and identity
 * services are shared by all of them, while the Git service delegate is called once per vault.
 */
using System;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Services;

namespace Melnotro.Vcs.Git.Implementation
{
    public class GitDesignVaultFactory : IGitDesignVaultFactory
    {
        /// <summary>
        /// Kept as a delegate rather than a single service, so each vault gets whatever instance
        /// the delegate returns at creation time.
        /// </summary>
        private readonly Func<IGitService> gitServiceFactory;
        private readonly IUIFactory uiFactory;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly IFileSystemDialog fileSystemDialog;
        private readonly ICredentialsService credentialsService;
        private readonly ISettingsService settingsService;
        private readonly UserIdentityService userIdentityService;

        public GitDesignVaultFactory(IUIFactory uiFactory,
                                     Func<IGitService> gitServiceFactory,
                                     IGitVcsFileNamesFactory vcsFileNamesFactory,
                                     IFileSystemDialog fileSystemDialog,
                                     ICredentialsService credentialsService,
                                     ISettingsService settingsService,
                                     UserIdentityService userIdentityService)
        {
            this.uiFactory = uiFactory;
            this.gitServiceFactory = gitServiceFactory;
            this.vcsFileNamesFactory = vcsFileNamesFactory;
            this.fileSystemDialog = fileSystemDialog;
            this.credentialsService = credentialsService;
            this.settingsService = settingsService;
            this.userIdentityService = userIdentityService;
        }

        /// <summary>
        /// Every call produces a new vault, with a fresh call to gitServiceFactory.
        /// </summary>
        public IGitDesignVault Create()
        {
            return new GitDesignVault(uiFactory, gitServiceFactory(), vcsFileNamesFactory, fileSystemDialog, credentialsService, settingsService, userIdentityService);
        }
    }
}
