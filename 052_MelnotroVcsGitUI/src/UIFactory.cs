/*
 * Implements the Git integration's user prompts: message boxes, task dialogs, file and folder
 * choosers, and the vault settings, credential, repository, merge and progress dialogs. Dialogs
 * are either resolved from Contracts.IoC.Container or built directly, pre-filled from existing
 * settings, and shown modally; a declined dialog makes the method return null or false. ShowError,
 * GetAuthSettingsFromUser and AskNewCredentials wrap their work in MainThreadHelper.Invoke, while
 * the other methods touch the UI on the calling thread. The three task-dialog prompts fill a
 * TaskDialogOptions bag that TaskDialog_Show forwards to Utils.RunTaskDialog.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.FileDialogs;
using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.UI.Dialogs;
using Melnotro.Vcs.Git.UI.Properties;
using Melnotro.Vcs.Git.UI.ViewModels;
using Melnotro.Vcs.Git.UI.Views;
using DXP;
using System;
using System.Collections.Generic;
using System.Linq;
using AuthMethod = Melnotro.Vcs.Git.Contracts.AuthMethod;
using DXPOptionsForm = DXP.OptionsForm;
using Environment = System.Environment;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using OpenFolderDialog = Melnotro.Controls.Wpf.FileDialogs.FolderChooserDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Melnotro.Vcs.Git.UI
{
    public class UIFactory : IUIFactory
    {
        /// <summary>
        /// Resolves the view model from the container and pre-fills its name from the existing
        /// vault, which is null when there is none. It then shows the view model in a new
        /// CreateRepositoryDialog, and cancelling returns null. The chosen folder becomes both the
        /// repository location and the default working copy.
        /// </summary>
        public RepositorySettings CreateGitRepositoryDialog(IVcsFileNames existingVaultsNames, IGitDesignVault existingGitVault = null)
        {
            var model = Contracts.IoC.Container.Resolve<ICreateRepositoryViewModel>();
            model.VaultName = existingGitVault?.Name;

            var dialog = new CreateRepositoryDialog(new CreateRepositoryView(), model);

            var result = dialog.ShowDialog();
            if (!result)
                return null;

            return new RepositorySettings
            {
                VaultName = model.VaultName,
                RepositoryLocation = model.SelectedRepositoryFolder,
                DefaultWorkingCopy = model.SelectedRepositoryFolder
            };
        }

        /// <summary>
        /// Shows a question box with no title. Only an explicit Yes returns true, so No or any
        /// other close result counts as a refusal.
        /// </summary>
        public bool ConfirmYesNo(string message)
        {
            var result = MessageBox.Show(
                message,
                string.Empty,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Hosts the WPF GitOptionsControl inside a WpfOptionsForm and returns it as a DXP
        /// OptionsForm.
        /// </summary>
        public DXPOptionsForm CreateOptionsForm()
        {
            var options = new WpfOptionsForm();
            options.SetView(new GitOptionsControl());

            return options;
        }

        /// <summary>
        /// The dialog and its view share one view model. The view is built by the factory delegate,
        /// so the dialog controls when it is created, and anything set on the view model reaches
        /// whichever view the delegate builds.
        /// </summary>
        public IProgressDialog CreateProgressDialog()
        {
            var vm = new ProgressMonitorViewModel();
            return new ProgressDialog(() => new ProgressMonitorView(vm), vm);
        }

        /// <summary>
        /// With no existing vault, every null-conditional yields null and the dialog opens blank;
        /// otherwise it is pre-filled with the vault's name, address, working copy and auth.
        /// Cancelling returns null. Both the SSH and the basic auth settings are read back whatever
        /// method was chosen, and Auth records which one was selected.
        /// </summary>
        public VaultSettings ShowVaultSettings(IVcsFileNames existingVaultsNames, IGitDesignVault existingGitVault = null)
        {
            var dialog = CreateVaultSettingsDialog(existingVaultsNames, existingGitVault?.Name,
                existingGitVault?.RepositoryAddress, existingGitVault?.DefaultWorkingCopy, existingGitVault?.Auth);

            if (!dialog.ShowDialog())
                return null;

            var settings = new VaultSettings
            {
                Name = dialog.VaultName,
                RemotePath = dialog.RemotePath,
                Auth = dialog.AuthMethod,
                WorkingCopyPath = dialog.WorkingCopyPath,
                SshAuth = dialog.GetSshAuthSettings(),
                BasicAuth = dialog.GetBasicAuthSettings()
            };

            return settings;
        }

        /// <summary>
        /// selectedFolder is both the chooser's starting folder and its out target, so the caller's
        /// variable takes whatever value the chooser writes back. The return value is the chooser's
        /// own result.
        /// </summary>
        public bool ShowFolderBrowserDialog(ref string selectedFolder)
        {
            return OpenFolderDialog.Show(
                Resources.Git_BrowseForFolderDescription,
                selectedFolder,
                out selectedFolder);
        }

        /// <summary>
        /// Allows only one existing file. Returns its path on OK and null on any other result. The
        /// using block disposes the WinForms dialog after it closes.
        /// </summary>
        public string ShowFileBrowserDialog(string selectedFile)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                FileName = selectedFile,
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false
            })
            {
                return openFileDialog.ShowDialog() == DialogResult.OK
                    ? openFileDialog.FileName
                    : null;
            }
        }

        /// <summary>
        /// Runs on the main thread through MainThreadHelper. A null title becomes an empty caption,
        /// and the Hand icon marks the box as an error.
        /// </summary>
        public void ShowError(string message, string title = null)
        {
            MainThreadHelper.Invoke(() => { MessageBox.Show(message, title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Hand); });
        }

        /// <summary>
        /// Reuses the vault settings dialog to ask again for authentication only: the name,
        /// repository address and working copy fields are pre-filled but locked. The dialog is
        /// built and shown inside MainThreadHelper.Invoke, whose return value carries the result
        /// back. Cancelling yields default(AuthSettings), which is a null reference.
        /// </summary>
        public AuthSettings GetAuthSettingsFromUser(string remoteAddress, AuthSettings existingSettings, string workingCopyPath)
        {
            return MainThreadHelper.Invoke(() =>
            {
                var dialog = CreateVaultSettingsDialog(null, null, remoteAddress,
                    workingCopyPath, existingSettings);

                dialog.IsNameEnabled = false;
                dialog.AllowChangeRepositoryAddress = false;
                dialog.AllowChangeWorkingCopyPath = false;

                bool result = dialog.ShowDialog();
                if (!result)
                    return default(AuthSettings);

                return new AuthSettings
                {
                    Method = dialog.AuthMethod,
                    BasicSettings = dialog.GetBasicAuthSettings(),
                    SshSettings = dialog.GetSshAuthSettings()
                };
            });
        }

        /// <summary>
        /// Shows the credential dialog on the main thread. Unlike GetAuthSettingsFromUser, the
        /// result carries only the method and the basic settings, leaving SshSettings unset.
        /// Cancelling yields null.
        /// </summary>
        public AuthSettings AskNewCredentials(string serverName, string remoteAddress, AuthSettings existingSettings)
        {
            return MainThreadHelper.Invoke(() =>
            {
                var dialog = CreateAskCredentialsDialog(serverName, remoteAddress, existingSettings);

                bool result = dialog.ShowDialog();
                if (!result)
                    return default(AuthSettings);

                return new AuthSettings
                {
                    Method = dialog.AuthMethod,
                    BasicSettings = dialog.GetBasicAuthSettings()
                };
            });
        }

        /// <summary>
        /// Shown directly on the calling thread, unlike ShowError. ShowWarning below differs from
        /// this method only in its icon.
        /// </summary>
        public void ShowMessage(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        public void ShowWarning(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Hands the conflicted files to the merge dialog resolved from the container and returns
        /// whatever collection its ShowDialog gives back.
        /// </summary>
        public IEnumerable<ConflictFile> GetConflictStrategyByUser(IEnumerable<ConflictFile> conflictedFiles)
        {
            var dialog = Contracts.IoC.Container.Resolve<IMergeDialog>();
            return dialog.ShowDialog(conflictedFiles);
        }

        /// <summary>
        /// The resource text is formatted with the conflict count and Environment.NewLine as its
        /// two arguments. The method returns true only when the first button
        /// (Git_ConflictedStartResolve) is chosen; Cancel or any other result gives false.
        /// </summary>
        public bool AskConflictResolveByUser(int conflicts)
        {
            var config = new TaskDialogOptions
            {
                Title = Resources.Git_ProjectConflicts,
                MainInstruction = string.Format(Resources.Git_ConflictedContent, conflicts, Environment.NewLine),
                MainIcon = TaskDialogIcon.Warning,
                VerificationByDefault = false,
                CommandButtons = new[]
                {
                    Resources.Git_ConflictedStartResolve,
                    Resources.UIFactory_GetPushAdditialAction_Cancel
                },
                DefaultButtonIndex = 0,
                AllowDialogCancellation = false
            };

            return TaskDialog_Show(config) == TaskDialogResult.CommandButton1;
        }

        /// <summary>
        /// True means the first button (update whole project) was chosen. False covers Cancel and
        /// any other result.
        /// </summary>
        public bool GetPushAdditialAction()
        {
            var config = new TaskDialogOptions
            {
                Title = Resources.UIFactory_GetPushAdditialAction_Push_was_rejected,
                MainInstruction = Resources.UIFactory_GetPushAdditialAction_Pull_latest_changes_from_remote_repository,
                MainIcon = TaskDialogIcon.Information,
                VerificationByDefault = false,
                CommandButtons = new[]
                {
                    Resources.UIFactory_GetPushAdditialAction_Update_Whole_Project,
                    Resources.UIFactory_GetPushAdditialAction_Cancel
                },
                DefaultButtonIndex = 0,
                AllowDialogCancellation = false,
                ExpandToFooter = false,
            };

            return TaskDialog_Show(config) == TaskDialogResult.CommandButton1;
        }

        /// <summary>
        /// Each of the three buttons joins a label and its description with a newline and maps by
        /// position to a callback: button 1 runs useAllLocalChanges, button 2 runs
        /// useAllRemoteChanges, and button 3 runs resolvePerFile. The callback runs before the
        /// method returns true. Any other result runs no callback and returns false.
        /// </summary>
        public bool AskMoreConflictResolveByUser(int count, Action useAllLocalChanges, Action useAllRemoteChanges, Action resolvePerFile)
        {
            var config = new TaskDialogOptions
            {
                Title = Resources.Git_ProjectConflicts,
                MainInstruction = string.Format(Resources.Git_MoreConflictsExists, Environment.NewLine),
                MainIcon = TaskDialogIcon.Warning,
                VerificationByDefault = false,
                CommandButtons = new[]
                {
                    Resources.Git_MoreConflictsUseLocal + "\n" + Resources.Git_MoreConflictsUseLocalDesc,
                    Resources.Git_MoreConflictsUseServer + "\n" + Resources.Git_MoreConflictsUseServerDesc,
                    Resources.Git_MoreConflictsUseAdvance + "\n" + Resources.Git_MoreConflictsUseAdvanceDesc,
                },
                DefaultButtonIndex = 0,
                AllowDialogCancellation = false,
                ExpandToFooter = false,
            };

            var result = TaskDialog_Show(config);

            if (result == TaskDialogResult.CommandButton1)
            {
                useAllLocalChanges();
                return true;
            }

            if (result == TaskDialogResult.CommandButton2)
            {
                useAllRemoteChanges();
                return true;
            }

            if (result == TaskDialogResult.CommandButton3)
            {
                resolvePerFile();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps the options onto Utils.RunTaskDialog. It passes the title, the instruction, the
        /// button labels as a list, the icon cast back from object to TaskDialogIcon, and
        /// AllowDialogCancellation negated, so the false used by every caller here passes true.
        /// </summary>
        private TaskDialogResult TaskDialog_Show(TaskDialogOptions config)
        {
            return Utils.RunTaskDialog(config.Title, config.MainInstruction,
                config.CommandButtons.ToList(),
                (TaskDialogIcon)config.MainIcon, !config.AllowDialogCancellation
            );
        }

        /// <summary>
        /// Resolves the dialog from the container and copies name, address and working copy
        /// straight in, nulls included. Auth fields are set only when authSettings is non-null;
        /// otherwise the dialog keeps its own defaults.
        /// </summary>
        IVaultSettingsDialog CreateVaultSettingsDialog(IVcsFileNames existingVaultsNames, string name, string repositoryAddress, string workingCopyPath, AuthSettings authSettings)
        {
            var dialog = Contracts.IoC.Container.Resolve<IVaultSettingsDialog>();
            dialog.VaultName = name;
            dialog.RemotePath = repositoryAddress;
            dialog.WorkingCopyPath = workingCopyPath;

            if (authSettings != null)
            {
                dialog.AuthMethod = authSettings.Method;
                dialog.SetSslAuthSettings(authSettings.SshSettings);
                dialog.SetBasicAuthSettings(authSettings.BasicSettings);
            }

            return dialog;
        }

        /// <summary>
        /// ShowServerName is true only for basic auth. With null settings it is false and the
        /// method falls back to SSH. Basic settings are copied into the dialog only when the method
        /// is Basic.
        /// </summary>
        IUserCredentialDialog CreateAskCredentialsDialog(string serverName, string repositoryAddress, AuthSettings authSettings)
        {
            var dialog = Contracts.IoC.Container.Resolve<IUserCredentialDialog>();
            dialog.ServerName = serverName;
            dialog.RemoteAddress = repositoryAddress;
            dialog.ShowServerName = authSettings?.Method == AuthMethod.Basic;
            dialog.AuthMethod = authSettings?.Method ?? AuthMethod.SSH;

            if (authSettings != null && authSettings.Method == AuthMethod.Basic)
                dialog.SetBasicAuthSettings(authSettings.BasicSettings);

            return dialog;
        }
    }

    /// <summary>
    /// Property bag for the task-dialog prompts in UIFactory. MainIcon is typed object but must
    /// hold a TaskDialogIcon, or the cast in TaskDialog_Show fails.
    /// </summary>
    public class TaskDialogOptions
    {
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public object MainIcon { get; set; }
        public string Content { get; set; }
        public bool VerificationByDefault { get; set; }
        public string[] CommandButtons { get; set; }
        public int DefaultButtonIndex { get; set; }
        public bool AllowDialogCancellation { get; set; }
        public bool ExpandToFooter { get; set; }
        public string ExpandedInfo { get; set; }
        public string FooterText { get; set; }
    }
}
