/*
 * Gathers the dialogs and prompts the Git integration opens: vault and repository setup,
 * credential prompts, progress dialogs, file and folder browsing, messages and conflict questions.
 * Setup and credential methods return settings objects, and yes-no questions return bool.
 */
using System;
using System.Collections.Generic;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using DXP;

namespace Melnotro.Vcs.Git.Contracts.Interfaces
{
    public interface IUIFactory
    {
        OptionsForm CreateOptionsForm();
        VaultSettings ShowVaultSettings(IVcsFileNames existingVaultsNames, IGitDesignVault existingGitVault = null);
        bool ConfirmYesNo(string message);
        IProgressDialog CreateProgressDialog();
        /// <summary>
        /// The ref parameter lets the method read the current selectedFolder and replace it.
        /// </summary>
        bool ShowFolderBrowserDialog(ref string selectedFolder);
        String ShowFileBrowserDialog(String selectedFile);
        RepositorySettings CreateGitRepositoryDialog(IVcsFileNames existingVaultsNames, IGitDesignVault existingGitVault = null);
        void ShowError(string message, string title = null);
        AuthSettings GetAuthSettingsFromUser(string remoteAddress, AuthSettings existingSettings, string workingCopyPath);
        AuthSettings AskNewCredentials(string serverName, string remoteAddress, AuthSettings existingSettings);
        void ShowMessage(string message);
        void ShowWarning(string message);
        IEnumerable<ConflictFile> GetConflictStrategyByUser(IEnumerable<ConflictFile> conflictedFiles);
        bool AskConflictResolveByUser(int numberConflicts);
        bool GetPushAdditialAction();
        /// <summary>
        /// Takes one callback per strategy (all local, all remote or per file) besides returning a
        /// bool.
        /// </summary>
        bool AskMoreConflictResolveByUser(int count, Action useAllLocalChanges, Action useAllRemoteChanges, Action resolvePerFile);
    }
}
