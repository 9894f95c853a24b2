/*
 * Turns the version-control operations' requests for user input into dialog sessions and returns
 * what was entered. Each method resolves a dialog from the container, configures it, and shows it
 * modally. A cancelled or unanswered dialog becomes a null result. Confirmed input is packed into
 * data objects such as add-files, commit, import and checkout data. Plain confirmations and errors
 * go through the injected dialog manager instead of a resolved dialog.
 */
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Melnotro.VersionControl.DomainServices
{
    public class UIService : IUIService
    {
        private readonly IFileSystemService fileSystemService;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IUIDialogManager dialogManager;

        public UIService(IFileSystemService fileSystemService, IVcsProjectService vcsProjectService, IUIDialogManager dialogManager)
        {
            this.fileSystemService = fileSystemService;
            this.vcsProjectService = vcsProjectService;
            this.dialogManager = dialogManager;
        }

        /// <summary>
        /// Shows the add or commit file selection for a single project file. The only folder
        /// offered is the one containing the project file. The comment section is always hidden,
        /// but the comment argument still pre-fills the dialog's comment, which is read back into
        /// the result.
        /// </summary>
        public VcsAddFilesData CollectProjectFiles(string projectPath, bool isKeepCheckOutVisible, DialogType type, TProviderType providerType, bool hideNotInProject = false, string comment = "", bool showUI = true)
        {
            // The using block disposes the dialog only after the selected files and options have
            // been read into the result.
            using (IAddProjectToVcsDialog dlg = Container.Resolve<IAddProjectToVcsDialog>())
            {
                dlg.IsShowCommentSection = false;
                dlg.IsShowCheckOutSection = isKeepCheckOutVisible;
                dlg.HideProjectFilesNotInProject = hideNotInProject;
                dlg.DialogType = type;
                // Push is offered only for git providers. The result's Push flag copies this
                // availability, not a separate user choice.
                dlg.IsPushAvailable = providerType == TProviderType.git;
                dlg.ProjectFullPath = projectPath;
                // Example: for "C:\Work\Board\Board.PrjPcb" the single entry has ProjectFolder
                // "C:\Work\Board".
                dlg.ProjectFolders = new ReadOnlyCollection<IVcsProjectInfo>(new[]
                {
                                    new VcsProjectInfo { ProjectFullPath = projectPath, ProjectFolder = Path.GetDirectoryName(projectPath) }
                                });
                dlg.Comment = comment;

                // When showUI is false the dialog is never displayed. The result then holds
                // whatever files and options the dialog selects by default after this
                // configuration.
                if (showUI)
                {
                    // GetValueOrDefault turns a null dialog result into false, so closing the
                    // dialog without an answer counts as a cancel and returns null.
                    if (!dlg.ShowUserDialog().GetValueOrDefault())
                    {
                        return null;
                    }
                }
                return new VcsAddFilesData(dlg.GetSelectedFiles(), dlg.Comment, dlg.IsKeepCheckedOut) { Push = dlg.IsPushAvailable, Commit = dlg.IsCommitAvailable };
            }
        }

        /// <summary>
        /// Unlike CollectProjectFiles, the comment section is shown and the folders come from the
        /// project service's root folders, so a project spread over several roots lists them all.
        /// </summary>
        public VcsAddFilesData GetCommitProjectData(TProviderType type, string projectPath, bool isKeepCheckOutVisible = false)
        {
            using (IAddProjectToVcsDialog dlg = Container.Resolve<IAddProjectToVcsDialog>())
            {

                dlg.IsShowCommentSection = true;
                dlg.IsShowCheckOutSection = isKeepCheckOutVisible;
                dlg.ProjectFullPath = projectPath;
                dlg.DialogType = DialogType.Commit;
                dlg.IsPushAvailable = type == TProviderType.git;
                dlg.ProjectFolders = this.vcsProjectService.GetProjectRootFolders(projectPath);
                if (!dlg.ShowUserDialog().GetValueOrDefault())
                {
                    return null;
                }

                return new VcsAddFilesData(dlg.GetSelectedFiles(), dlg.Comment, dlg.IsKeepCheckedOut) { Push = dlg.IsPushAvailable, Commit = dlg.IsCommitAvailable };
            }
        }

        /// <summary>
        /// Returns the purge options exactly as the dialog holds them, or null when the user does
        /// not confirm.
        /// </summary>
        public PurgeHistoryData GetPurgeHistoryConfirmationData()
        {
            var purgeDlg = Container.Resolve<IPurgeHistoryConfirmationDialog>();
            if (!purgeDlg.ShowUserDialog().GetValueOrDefault())
            {
                return null;
            }

            return purgeDlg.PurgeData;
        }

        /// <summary>
        /// The user may choose any vault and path here. A confirmed dialog can still yield null
        /// when no vault was selected; see ValidateAndCreateImportData.
        /// </summary>
        public VcsImportData GetImportData(string projectName)
        {
            IImportToVcsDialog dlg = Container.Resolve<IImportToVcsDialog>();
            dlg.ProjectName = projectName;
            if (!dlg.ShowUserDialog().GetValueOrDefault())
            {
                return null;
            }
            // GetNativeRepository unwraps the selected repository wrapper into the vault object
            // that the import data carries.
            var vault = dlg.SelectedDesignVault?.GetNativeRepository();
            return ValidateAndCreateImportData(vault, dlg.GetSelectedPath());
        }

        /// <summary>
        /// The given vault is preselected and locked, so the user can only choose the path. The
        /// project name shown is the file name taken from projectPath.
        /// </summary>
        public VcsImportData GetImportData(IVcsDesignVault designVault, string projectPath)
        {
            var dlg = Container.Resolve<IImportToVcsDialog>();
            dlg.ProjectName = this.fileSystemService.GetFileName(projectPath);
            dlg.SetSelectedRepository(new Repository(designVault));
            dlg.AllowChangeVault = false;
            // The project folder is created in the dialog before it is shown, so the path the user
            // starts from already includes it.
            dlg.CreateProjectFolder();

            if (!dlg.ShowUserDialog().GetValueOrDefault())
            {
                return null;
            }

            var vault = dlg.SelectedDesignVault?.GetNativeRepository();
            return ValidateAndCreateImportData(vault, dlg.GetSelectedPath());
        }

        /// <summary>
        /// When no vault is given, null is returned as for a cancelled dialog. The selected path
        /// is trimmed of surrounding whitespace.
        /// </summary>
        private VcsImportData ValidateAndCreateImportData(IVcsDesignVault vault, string selectedPath)
        {
            // A null vault maps to null, the same result as a cancelled dialog, so callers cannot
            // tell the two apart.
            if (vault == null)
            {
                return null;
            }

            var providerType = vault.GetProviderType();

            return new VcsImportData(vault, selectedPath.Trim());
        }

        /// <summary>
        /// Uses a No/Yes confirmation with an empty title, the same call as
        /// GetUserYesNoConfirmation.
        /// </summary>
        public bool GetUserConfirmation(string message)
        {
            return dialogManager.ConfirmNoYes(message, string.Empty);
        }
        public void ShowError(string message, string title)
        {
             dialogManager.ShowError(message, title);
        }

        public void RefreshStorageManagerPanel()
        {
        }

        /// <summary>
        /// Only the edited comment is carried into the result. The keep-checked-out flag controls
        /// only what the dialog displays.
        /// </summary>
        public VcsCommitDocumentData GetCommitDocumentData(string comment, bool isKeepCheckOutVisible = false)
        {
            IEditCommentDialog dlg = Container.Resolve<IEditCommentDialog>();
            dlg.IsKeepCheckedOutVisible = isKeepCheckOutVisible;
            if (!dlg.ShowUserDialog().GetValueOrDefault())
            {
                return null;
            }

            return new VcsCommitDocumentData(dlg.Comment);
        }

        public void ShowLocalHistoryDialog()
        {
            var dlg = Container.Resolve<ILocalHistoryDialog>();
            dlg.Show();
        }

        /// <summary>
        /// newLabel is overwritten with the dialog's value whether the user confirmed or cancelled.
        /// The return value is the only sign of which happened.
        /// </summary>
        public bool GetQueryLabelConfirmation(string message, ref string newLabel)
        {
            IQueryLabelDialog dlg = Container.Resolve<IQueryLabelDialog>();
            dlg.NewLabel = newLabel;
            bool res = dlg.ShowUserDialog().GetValueOrDefault();
            newLabel = dlg.NewLabel;
            return res;
        }

        /// <summary>
        /// The return value of ShowUserDialog is ignored. Whatever the dialog's Result holds after
        /// closing is returned, including when the dialog was dismissed without a choice.
        /// </summary>
        public MultipleChoiceResult GetYesAllNoChoiceResult(string message)
        {
            IYesAllNoDialog dialog = Container.Resolve<IYesAllNoDialog>();
            dialog.Title = Properties.Resource.DialogCaption_ServerModuleName;
            dialog.Message = message;
            dialog.ShowUserDialog();

            return dialog.Result;
        }

        /// <summary>
        /// A confirmed dialog with no vault selected still returns data, with Vault set to null.
        /// This differs from the import methods, which return null in that case.
        /// </summary>
        public VcsCheckoutData CollectCheckoutData()
        {
            var dlg = Container.Resolve<ICheckoutDialog>();
            if (!dlg.ShowUserDialog().GetValueOrDefault())
            {
                return null;
            }
            var vault = dlg.SelectedDesignVault?.GetNativeRepository();
            var checkoutPath = dlg.GetCheckoutPath();
            var pathWithinVault = dlg.GetPathWithinVault();
            return new VcsCheckoutData()
            {
                Vault = vault,
                CheckoutPath = checkoutPath.Trim(),
                PathWithinVault = pathWithinVault?.Trim()
            };
        }

        public bool GetUserYesNoConfirmation(string message)
        {
            return dialogManager.ConfirmNoYes(message, string.Empty);
        }

        /// <summary>
        /// Uses the OK/Cancel variant with an empty title. The boolean reports whether the user
        /// chose OK.
        /// </summary>
        public bool GetUserOKCancelConfirmation(string message)
        {
            return dialogManager.ConfirmOKCancel(message, string.Empty);
        }
    }
}
