using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
// using Melnotro.VersionControl.Contracts.Interfaces.Strategies; -- declared nowhere and nothing of it is used
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using Melnotro.VersionControl.InversionOfControl;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices
{
    /// <summary>
    /// The VCS command service.
    /// </summary>
    public partial class VcsCommandService : IVcsCommandService
    {
        #region Private fields
        /// <summary>
        /// The project command handler.
        /// </summary>
        private readonly IVcsProjectCommandHandler projectCommandHandler;
    
        /// <summary>
        /// The document command handler.
        /// </summary>
        private readonly IVcsDocumentCommandHandler documentCommandHandler;
        
        /// <summary>
        /// The directory command handler.
        /// </summary>
        private readonly IVcsDirectoryCommandHandler directoryCommandHandler;

        /// <summary>
        /// The SVN database library command handler.
        /// </summary>
        private readonly IVcsSvnDbLibCommandHandler svnDbLibCommandHandler;
        
        /// <summary>
        /// The parser.
        /// </summary>
        private IParameterParser parameterParser;

        /// <summary>
        /// The file System service.
        /// </summary>
        private readonly IFileSystemService fileSystemService;

        /// <summary>
        /// The ui service.
        /// </summary>
        private readonly IUIService uiService;
            
        /// <summary>
        /// The background service.
        /// </summary>
        private readonly IVcsBackgroundService backgroundService;

        /// <summary>
        /// The VCS folder service.
        /// </summary>
        private readonly IVcsFolderService vcsFolderService;

        /// <summary>
        /// The repository service
        /// </summary>
        private IPreferencesRepositoryService repositoryService;

        /// <summary>
        /// The version control client.
        /// </summary>
        private readonly IClient client;

        /// <summary>
        /// The VCS project service.
        /// </summary>
        private readonly IVcsProjectService vcsProjectService;

        /// <summary>
        /// The DXP work space.
        /// </summary>
        private readonly IDXPWorkSpace workSpace;

        /// <summary>
        /// can add for file extension statuses.
        /// </summary>
        private TVCSStatus[] canAddStatuses;

        /// <summary>
        /// can lock for file extension statuses.
        /// </summary>
        private TVCSStatus[] canLockStatuses;

        /// <summary>
        /// The modified statuses.
        /// </summary>
        private TVCSStatus[] modifiedStatuses;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the project command handler.
        /// </summary>
        public IVcsProjectCommandHandler ProjectCommandHandler
        {
            get { return this.projectCommandHandler; }
        }

        /// <summary>
        /// Gets the document command handler.
        /// </summary>
        public IVcsDocumentCommandHandler DocumentCommandHandler
        {
            get { return this.documentCommandHandler; }
        }

        /// <summary>
        /// Gets the directory command handler.
        /// </summary>
        public IVcsDirectoryCommandHandler DirectoryCommandHandler
        {
            get { return this.directoryCommandHandler; }
        }

        /// <summary>
        /// Gets the SVN database library command handler.
        /// </summary>
        public IVcsSvnDbLibCommandHandler SvnDbLibCommandHandler
        {
            get { return this.svnDbLibCommandHandler; }
        }

        /// <summary>
        /// Gets or sets the storage manager command.
        /// </summary>
        public IStorageManagerCommandProxy StorageManagerCommandProxy { get; set; }

        /// <summary>
        /// Gets the Parameter parser.
        /// </summary>
        private IParameterParser ParameterParser
        {
            // Resolved on first use and cached, since the parser is not passed to the constructor.
            get { return this.parameterParser ?? (this.parameterParser = Container.Resolve<IParameterParser>()); }
        }
        #endregion

        #region IVcsCommandService Member
        /// <summary>
        /// Execute Check Out.
        /// </summary>
        public void ExecuteCheckOutCommand()
        {
            this.ProjectCommandHandler.CheckoutProject();
        }

        /// <summary>
        /// Execute Compare Files.
        /// </summary>
        public void ExecuteCompareFilesCommand()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Execute Compare History.
        /// </summary>
        /// <param name="arg">The arg string.</param>
        public void ExecuteCompareHistoryCommand(StringBuilder arg)
        {
            this.StorageManagerCommandProxy.CompareHistory(UseCopperCompareMode(arg));
        }

        /// <summary>
        /// Execute Compare revisions.
        /// </summary>
        /// <param name="arg">The arg string.</param>
        public void ExecuteCompareRevisionsCommand(StringBuilder arg)
        {
            this.StorageManagerCommandProxy.CompareRevisions(UseCopperCompareMode(arg));
        }

        /// <summary>
        /// Executes the copy command.
        /// </summary>
        public void ExecuteCopyCommand()
        {
            this.StorageManagerCommandProxy.Copy();
        }

        /// <summary>
        /// Executes the delete command.
        /// </summary>
        public void ExecuteDeleteCommand()
        {
            IVcsFileNames target = this.StorageManagerCommandProxy.GetSelectedObjects();
            this.DocumentCommandHandler.Delete(vcsProjectService.GetCurrentVcsProject(), target);
        }

        /// <summary>
        /// Executes the delete folder command.
        /// </summary>
        public void ExecuteDeleteFolderCommand()
        {
            this.StorageManagerCommandProxy.DeleteFolder();
        }


        /// <summary>
        /// Executes the purge History command.
        /// </summary>
        public void ExecutePurgeHistoryCommand()
        {
            this.StorageManagerCommandProxy.PurgeHistory();
        }

        /// <summary>
        /// Executes the delete version command.
        /// </summary>
        public void ExecuteDeleteVersionCommand()
        {
            this.StorageManagerCommandProxy.DeleteVersion();
        }

        /// <summary>
        /// Executes the hide not in project command.
        /// </summary>
        public void ExecuteHideNotInProjectCommand()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Executes the label version command.
        /// </summary>
        public void ExecuteLabelVersionCommand()
        {
            this.StorageManagerCommandProxy.LabelVersion();
        }

        /// <summary>
        /// Executes the local revert.
        /// </summary>
        public void ExecuteLocalRevertCommand()
        {
            this.StorageManagerCommandProxy.LocalRevert();
        }

        /// <summary>
        /// Executes the revert to revision URL.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <exception cref="System.ArgumentException">ProjectGUID parameter is not provider or the syntax is incorrect.
        /// or
        /// VcsRevision parameter is not provider or the syntax is incorrect.</exception>
        /// <exception cref="System.InvalidOperationException">There are more then one ({0}) open with ManagedGUID {1}</exception>
        /// <exception cref="System.NotSupportedException">VCS doesn't support IVcsProject2 interface with RevertToRevision method</exception>
        public void ExecuteRevertToRevisionUrlCommand(StringBuilder args)
        {
            // Both ProjectGUID and VcsRevision are required; a missing one throws before any
            // project lookup or prompt.
            var parameters = this.ParameterParser.ParseUrlParameters(args.ToString());
            
            string managedGuid;
            if (!parameters.TryGetValue("ProjectGUID", out managedGuid))
            {
                throw new ArgumentException("ProjectGUID parameter is not provider or the syntax is incorrect.");
            }
            
            string revision;
            if (!parameters.TryGetValue("VcsRevision", out revision))
            {
                throw new ArgumentException("VcsRevision parameter is not provider or the syntax is incorrect.");
            }

            // The GUID must match exactly one open project, since the revert applies to one
            // project; zero matches and several matches throw different exceptions.
            var openedProjects = this.vcsProjectService.GetOpenProjectsByManagedGuid(managedGuid).ToList();
            if (openedProjects.Count == 0)
            {
                throw new ArgumentException("Can not find open project with ManagedGUID " + managedGuid);
            }

            if (openedProjects.Count > 1)
            {
                throw new InvalidOperationException(string.Format(
                    "There are more then one ({0}) open with ManagedGUID {1}", openedProjects.Count, managedGuid));
            }
            
            // Revert to revision is only on IVcsProject2, so VCS projects without it are rejected
            // before the user is asked.
            var vcsProject2 = openedProjects[0].DM_GetVCSProject() as IVcsProject2;
            if (vcsProject2 == null)
            {
                throw new NotSupportedException("VCS doesn't support IVcsProject2 interface with RevertToRevision method");
            }

            // The user is asked after all checks pass, because the revert discards local changes;
            // answering no returns without changes.
            if (!DXP.Utils.ConfirmNoYes("All local modification will be discarded. Revert project to specified revision?"))
            {
                return;
            }

            this.ProjectCommandHandler.RevertToRevision(vcsProject2, revision);
        }

        /// <summary>
        /// The execute new folder.
        /// </summary>
        public void ExecuteNewFolderCommand()
        {
            this.StorageManagerCommandProxy.CreateNewFolder();
        }

        /// <summary>
        /// Executes the open command with the specified document path.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void ExecuteOpenCommand(StringBuilder args)
        {
            this.StorageManagerCommandProxy.OpenObjects(args);
        }

        /// <summary>
        /// Execute Open Revision.
        /// </summary>
        public void ExecuteOpenRevisionCommand()
        {
            this.StorageManagerCommandProxy.OpenRevision();
        }

        /// <summary>
        /// Execute Open Version.
        /// </summary>
        public void ExecuteOpenVersionCommand()
        {
            this.StorageManagerCommandProxy.OpenVersion();
        }

        /// <summary>
        /// Executes the paste command.
        /// </summary>
        public void ExecutePasteCommand()
        {
            this.StorageManagerCommandProxy.Paste();
        }

        /// <summary>
        /// Executes the refresh command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void ExecuteRefreshCommand(StringBuilder args)
        {
            // A RefreshVCS action first refreshes the directory tree of the focused folder, only
            // when exactly one folder is focused; the storage manager refresh always runs after
            // it.
            if (this.IsRefreshVcs(args))
            {
                IVcsFileNames target = this.StorageManagerCommandProxy.GetFocusedFolder();
                if (target.GetCount() == 1)
                {
                    DirectoryCommandHandler.RefreshDirectoryTree(target.GetItems(0));
                }
            }

            this.StorageManagerCommandProxy.Refresh(true);
        }

        /// <summary>
        /// Executes the rename command.
        /// </summary>
        public void ExecuteRenameCommand()
        {
            string targetItem;
            if (CanRename(this.StorageManagerCommandProxy.GetFocusedFile(), out targetItem))
            {
                this.StorageManagerCommandProxy.StartEditingFile(targetItem);
            }
        }

        /// <summary>
        /// Executes the Rename Folder command.
        /// </summary>
        public void ExecuteRenameFolderCommand()
        {
            string targetItem;

            if (CanRename(this.StorageManagerCommandProxy.GetFocusedFolder(), out targetItem))
            {
                this.StorageManagerCommandProxy.StartEditingFolder(targetItem);
            }
        }

        /// <summary>
        /// Executes the show autobackups.
        /// </summary>
        public void ExecuteShowAutobackupsCommand()
        {
            // Flips the storage manager's autobackup visibility; the command state reports it as
            // the checked mark.
            this.StorageManagerCommandProxy.ShowAutobackups = !this.StorageManagerCommandProxy.ShowAutobackups;
        }

        /// <summary>
        /// Executes the show explorer command.
        /// </summary>
        public void ExecuteShowExplorerCommand()
        {
            this.StorageManagerCommandProxy.OpenStorageManager();
        }

        /// <summary>
        /// Executes the show history command.
        /// </summary>
        public void ExecuteShowHistoryCommand()
        {
            if (client.ProductInfo().SupportsUIFeature("LocalHistory", true))
            {
                this.uiService.ShowLocalHistoryDialog();
            }
        }

        /// <summary>
        /// Executes the toggle explorer view command.
        /// </summary>
        public void ExecuteToggleExplorerViewCommand()
        {
            this.StorageManagerCommandProxy.IsClassicView = !StorageManagerCommandProxy.IsClassicView;
        }

        /// <summary>
        /// Executes the Version control commands with specified VCS Data object
        /// </summary>
        /// <param name="commandData">The VCS command object.</param>
        public void ExecuteVcsCommand(IVcsCommandData commandData)
        {
            // Database library working-folder checkout is handled before the command switch, and
            // the panel refreshes only when that checkout reports success.
            if (commandData.IsCheckoutSVNDBLIBWorkingFolders)
            {
                var svnDatabaseLibDocument = commandData.View?.GetOwnerDocument() as IDXPSVNDatabaseLibDocument;

                if (svnDatabaseLibDocument != null)
                {
                    if (this.SvnDbLibCommandHandler.CheckoutSVNDBLIBWorkingFolders(svnDatabaseLibDocument))
                    {
                        this.uiService.RefreshStorageManagerPanel();
                    }
                }

                return;
            }

            switch (commandData.Command)
            {
                // VCS_NONE returns early so the panel is not refreshed; every other command,
                // handled or not, refreshes it below.
                case TVcsCommand.VCS_NONE:
                    return;

                case TVcsCommand.VCS_ADD_FILE:
                    this.ExecuteAddCommand(commandData);
                    break;

                case TVcsCommand.VCS_ADD_PROJECT:
                    this.ExecuteAddProjectCommand(commandData);
                    break;

                case TVcsCommand.VCS_LOCK:
                    this.ExecuteLockCommand(commandData);
                    break;

                case TVcsCommand.VCS_UNLOCK:
                    this.ExecuteUnlockCommand(commandData);
                    break;

                case TVcsCommand.VCS_CHECKIN:
                    this.ExecuteCheckInCommand(commandData);
                    break;

                case TVcsCommand.VCS_CHECKIN_PROJECT:
                    this.ExecuteCheckInProjectCommand(commandData);
                    break;

                case TVcsCommand.VCS_REMOVE_FILE:
                    this.ExecuteRemoveCommand(commandData);
                    break;

                case TVcsCommand.VCS_HISTORY:
                    this.ExecuteHistoryCommand(commandData);
                    break;

                case TVcsCommand.VCS_DIFFERENCES:
                    this.ExecuteDifferencesCommand(commandData);
                    break;

                case TVcsCommand.VCS_PROPERTIES:
                    this.ExecutePropertiesCommand(commandData);
                    break;

                case TVcsCommand.VCS_CLEANUP:
                    this.ExecuteCleanUpCommand(commandData);
                    break;

                case TVcsCommand.VCS_COMMIT_PROJECT:
                    this.ExecuteCommitProjectCommand(commandData);
                    break;

                case TVcsCommand.VCS_COMMIT:
                    this.ExecuteCommitCommand(commandData);
                    break;

                case TVcsCommand.VCS_RESOLVE_CONFLICTS:
                    this.ExecuteResolveConflictsCommand(commandData);
                    break;

                case TVcsCommand.VCS_REVERT:
                    this.ExecuteRevertCommand(commandData);
                    break;

                case TVcsCommand.VCS_UPDATE_PROJECT:
                    this.ExecuteUpdateProjectCommand(commandData);
                    break;

                case TVcsCommand.VCS_UPDATE:
                    this.ExecuteUpdateCommand(commandData);
                    break;

                case TVcsCommand.VCS_COMPARE_HEAD:
                    this.ExecuteCompareHeadCommand(commandData);
                    break;

                case TVcsCommand.VCS_REFRESH_PROJECT:
                    this.ExecuteRefreshProjectCommand(commandData);
                    break;

                case TVcsCommand.VCS_PUSH_TO_REMOTE:
                    this.ExecutePushCommand(commandData);
                    break;
            }

            uiService.RefreshStorageManagerPanel();
        }

        /// <summary>
        /// Executes the push command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecutePushCommand(IVcsCommandData commandData)
        {
            // Project-level commands take the project path from the first file name; the list must
            // not be empty.
            string projectPath = commandData.FileNames.GetItems(0);
            this.ProjectCommandHandler.Push(commandData.VcsProject, projectPath);
        }

        /// <summary>
        /// Executes the differences command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteDifferencesCommand(IVcsCommandData commandData)
        {
            string fileName = commandData.FileNames.GetItems(0);
            this.DocumentCommandHandler.Differences(commandData.VcsProject, fileName);
        }

        /// <summary>
        /// Executes the history command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteHistoryCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.History(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the properties command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecutePropertiesCommand(IVcsCommandData commandData)
        {
            string fileName = commandData.FileNames.GetItems(0);
            this.DocumentCommandHandler.Properties(commandData.VcsProject, fileName);
        }

        /// <summary>
        /// Executes the check in project command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCheckInProjectCommand(IVcsCommandData commandData)
        {
            string projectPath = commandData.FileNames.GetItems(0);
            this.ProjectCommandHandler.CheckInProject(commandData.VcsProject, projectPath, commandData.FileNames);
        }

        /// <summary>
        /// Executes the check in command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCheckInCommand(IVcsCommandData commandData)
        {
            // Check in passes an empty comment; add below does the same with a false final flag.
            this.DocumentCommandHandler.CheckIn(commandData.VcsProject, commandData.FileNames, string.Empty, true);
        }

        /// <summary>
        /// Executes the compare with head command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCompareHeadCommand(IVcsCommandData commandData)
        {
            string fileName = commandData.FileNames.GetItems(0);
            this.DocumentCommandHandler.CompareWithHead(commandData.VcsProject, fileName, commandData.IsCopperCompareMode);
        }

        /// <summary>
        /// Executes the resolve conflicts command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteResolveConflictsCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.Resolve(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the clean up command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCleanUpCommand(IVcsCommandData commandData)
        {
            this.DirectoryCommandHandler.CleanUp(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the commit project command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCommitProjectCommand(IVcsCommandData commandData)
        {
            string projectPath = commandData.FileNames.GetItems(0);
            // May be null when the project is missing or not versioned; the trailing true here is
            // false in the public CommitProject overload below.
            IVcsFileNames unknownfiles = this.GetProjectUnversionedFiles(commandData.VcsProject, projectPath);
            this.ProjectCommandHandler.CommitProject(commandData.VcsProject, projectPath, unknownfiles, true);
        }

        /// <summary>
        /// Executes the update project command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteUpdateProjectCommand(IVcsCommandData commandData)
        {
            string projectPath = commandData.FileNames.GetItems(0);
            this.ProjectCommandHandler.UpdateProject(commandData.VcsProject, projectPath, commandData.FileNames);
        }

        /// <summary>
        /// Executes the update command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteUpdateCommand(IVcsCommandData commandData)
        {
            this.ProjectCommandHandler.Update(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the remove command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteRemoveCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.Remove(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the commit command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteCommitCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.Commit(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the add command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteAddCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.Add(commandData.VcsProject, commandData.FileNames, string.Empty, false);
        }

        /// <summary>
        /// Executes the add project command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteAddProjectCommand(IVcsCommandData commandData)
        {
            string projectPath = commandData.FileNames.GetItems(0);
            // No parent project is passed, so the project is added at the top level.
            this.ProjectCommandHandler.AddProjectToVCS(commandData.VcsProject, null, projectPath, string.Empty);
        }

        /// <summary>
        /// Executes the refresh project command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteRefreshProjectCommand(IVcsCommandData commandData)
        {
            string projectPath = commandData.FileNames.GetItems(0);
            this.ProjectCommandHandler.RefreshProject(commandData.VcsProject, projectPath);
        }

        /// <summary>
        /// Executes the lock command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteLockCommand(IVcsCommandData commandData)
        {
            this.ProjectCommandHandler.Lock(commandData.VcsProject, commandData.FileNames, string.Empty);
        }

        /// <summary>
        /// Executes the unlock command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteUnlockCommand(IVcsCommandData commandData)
        {
            this.ProjectCommandHandler.Unlock(commandData.VcsProject, commandData.FileNames);
        }

        /// <summary>
        /// Executes the revert command.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        private void ExecuteRevertCommand(IVcsCommandData commandData)
        {
            this.DocumentCommandHandler.Revert(commandData.VcsProject, commandData.FileNames, false);
        }

        /// <summary>
        /// Gets the state of the CheckOut command.
        /// </summary>
        /// <returns>The state of the CheckOut command.</returns>
        public ICommandState GetCheckOutCommandState()
        {
            // Checkout is shown only when version control is on, the client is not limited to
            // managed projects, and some active repository uses the VCS_CREATE_SET_VAULT kind.
            bool applicable = this.IsVersionControlSupported() && !this.IsOnlyManagedProjectsSupported() && this.HasActiveUnmanagedRepositories();

            return new CommandState
            {
                Enabled = applicable,
                Visible = applicable
            };
        }

        /// <summary>
        /// Gets the state of the CompareFiles command.
        /// </summary>
        /// <returns>The state of the CompareFiles command</returns>
        public ICommandState GetCompareFilesCommandState()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the state of the Compare History command.
        /// </summary>
        /// <param name="arg">The arg string.</param>
        /// <returns>The state of the Compare History command.</returns>
        public ICommandState GetCompareHistoryCommandState(StringBuilder arg)
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanCompareHistory(),
                Visible = this.StorageManagerCommandProxy.CompareHistoryCommandVisible(UseCopperCompareMode(arg))
            };
        }

        /// <summary>
        /// Gets the state of the Compare Revisions command.
        /// </summary>
        /// <param name="arg">The arg string.</param>
        /// <returns>
        /// The state of the Compare History command.
        /// </returns>
        public ICommandState GetCompareRevisionsCommandState(StringBuilder arg)
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanCompareRevisions(),
                Visible = this.StorageManagerCommandProxy.CompareRevisionsCommandVisible(UseCopperCompareMode(arg))
            };
        }


        /// <summary>
        /// Gets the state of the Copy command.
        /// </summary>
        /// <returns>The state of the Copy command.</returns>
        public ICommandState GetCopyCommandState()
        {
            var applicable = this.StorageManagerCommandProxy.CanCopy();

            return new CommandState
            {
                Enabled = applicable,
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the delete command.
        /// </summary>
        /// <returns>The state of the delete command.</returns>
        public ICommandState GetDeleteCommandState()
        {
            var state = new CommandState { Visible = true, Enabled = false };

            IVcsFileNames selectedObjects = this.StorageManagerCommandProxy.GetSelectedObjects();

            int count = selectedObjects.GetCount();

            if (count < 1)
            {
                return state;
            }

            // Delete is disabled when any selected item has VCS_ADDEDUSER status or is the current
            // project file; an empty selection leaves it disabled.
            state.Enabled = !Enumerable.Range(0, count)
                .Select(selectedObjects.GetItems)
                .Any(f => 
                    backgroundService.BackgroundGetStatus(DXP.Utils.GetProjectOfDocument(f, false)?.DM_GetVCSProject() as IVcsProject, f).GetValues().Contains(TVCSStatus.VCS_ADDEDUSER)
                    || FileHelpers.IsSameFile(f, this.vcsProjectService.GetCurrentDxpProjectFilePath())
                );

            return state;
        }

        /// <summary>
        /// Gets the state of the delete folder command.
        /// </summary>
        /// <returns>The state of the delete folder command.</returns>
        public ICommandState GetDeleteFolderCommandState()
        {
            return new CommandState
            {
                Visible = true,
                Enabled = this.StorageManagerCommandProxy.CanDeleteFolder()
            };
        }

        
        /// <summary>
        /// Gets the state of the purge Hhstory command.
        /// </summary>
        /// <returns>The state of the purge History command.</returns>
        public ICommandState GetPurgeHistoryCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanPurgeHistory(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the delete version command.
        /// </summary>
        /// <returns>The state of the delete version command.</returns>
        public ICommandState GetDeleteVersionCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanDeleteVersion(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the hide not in project command.
        /// </summary>
        /// <returns>The state of the hide not in project command.</returns>
        public ICommandState GetHideNotInProjectCommandState()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the state of the label version command.
        /// </summary>
        /// <returns>The state of the label version command.</returns>
        public ICommandState GetLabelVersionCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanLabelVersion(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the local revert command.
        /// </summary>
        /// <returns>The state of the local revert command.</returns>
        public ICommandState GetLocalRevertCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanLocalRevert(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the new folder command.
        /// </summary>
        /// <returns>The state of the new folder command.</returns>
        public ICommandState GetNewFolderCommandState()
        {
            return new CommandState
            {
                Visible = true,
                Enabled = this.StorageManagerCommandProxy.CanCreateNewFolder()
            };
        }


        /// <summary>
        /// Gets the state of the open command.
        /// </summary>
        /// <returns>The state of the open command.</returns>
        public ICommandState GetOpenCommandState()
        {
            return new CommandState
            {
                Visible = true,
                Enabled = this.StorageManagerCommandProxy.GetSelectedObjects().GetCount() > 0
            };
        }

        /// <summary>
        /// Gets the state of the Open Revision command.
        /// </summary>
        /// <returns>The state of the Open Revision command.</returns>
        public ICommandState GetOpenRevisionCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanOpenRevision(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the Open Version command.
        /// </summary>
        /// <returns>The state of the Open Version command.</returns>
        public ICommandState GetOpenVersionCommandState()
        {
            return new CommandState
            {
                Enabled = this.StorageManagerCommandProxy.CanOpenVersion(),
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the paste command.
        /// </summary>
        /// <returns>The state of the paste command.</returns>
        public ICommandState GetPasteCommandState()
        {
            bool isEnabled = this.StorageManagerCommandProxy.CanPaste();

            return new CommandState
            {
                Enabled = isEnabled,
                Visible = true
            };
        }

        /// <summary>
        /// Gets the state of the refresh command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The state of the refresh command.</returns>
        public ICommandState GetRefreshCommandState(StringBuilder args)
        {
            // Starts hidden and disabled, so a client without version control never shows refresh.
            var state = new CommandState { Visible = false, Enabled = false };

            if (!IsVersionControlSupported())
            {
                return state;
            }

            var isCachingAllowed = false;
            var currentWorkspaceProject = workSpace?.DM_FocusedProject()?.DM_GetVCSProject() as IVcsProject;

            if (currentWorkspaceProject != null)
            {
                isCachingAllowed = currentWorkspaceProject.GetCanCache();
            }

            // Projects that allow caching hide the plain refresh; with no focused VCS project
            // caching counts as not allowed.
            state.Enabled = !isCachingAllowed;
            state.Visible = !isCachingAllowed;

            // A RefreshVCS action gets the opposite state, so exactly one of the two refresh
            // entries is shown for a given project.
            if (this.IsRefreshVcs(args))
            {
                state.Enabled = !state.Enabled;
                state.Visible = !state.Visible;
            }

            return state;
        }

        /// <summary>
        /// Gets the state of the Rename command.
        /// </summary>
        /// <returns>the state of the Rename command.</returns>
        public ICommandState GetRenameCommandState()
        {
            IVcsFileNames selected = this.StorageManagerCommandProxy.GetSelectedObjects();
            int count = selected.GetCount();
            // The current project file cannot be renamed through this command even when it is the
            // only selection.
            var isKnonwnProjectSelected = Enumerable.Range(0, count).Select(selected.GetItems)
                .Any(f => FileHelpers.IsSameFile(f, vcsProjectService.GetCurrentDxpProjectFilePath()));

            string targetItem;

            var state = new CommandState
            {
                Enabled = CanRename(this.StorageManagerCommandProxy.GetFocusedFile(), out targetItem) &&
                          !isKnonwnProjectSelected && this.StorageManagerCommandProxy.CanRenameFile(),
                Visible = true
            };

            return state;
        }

        public ICommandState GetRenameFolderCommandState()
        {
            string targetItem;

            var state = new CommandState
            {
                Enabled = CanRename(this.StorageManagerCommandProxy.GetFocusedFolder(), out targetItem) &&
                          this.StorageManagerCommandProxy.CanRenameFolder(),
                Visible = true
            };

            return state;
        }

        /// <summary>
        /// Gets the state of the show autobackups command.
        /// </summary>
        /// <returns>The state of the show autobackups command.</returns>
        public ICommandState GetShowAutobackupsCommandState()
        {
            return new CommandState
            {
                Enabled = true,
                Visible = true,
                IsChecked = this.StorageManagerCommandProxy.ShowAutobackups
            };
        }

        /// <summary>
        /// Gets the state of the show explorer command.
        /// </summary>
        /// <returns>The state of the show explorer command.</returns>
        public ICommandState GetShowExplorerCommandState()
        {
            // Explorer and history share the LocalHistory feature, which is assumed on when the
            // product has no such flag.
            var localHistoryAvailable = client.ProductInfo().SupportsUIFeature("LocalHistory", true);

            var state = new CommandState
            {
                Visible = localHistoryAvailable,
                Enabled = localHistoryAvailable
            };

            return state;
        }

        /// <summary>
        /// Gets the state of the history command.
        /// </summary>
        /// <returns>The state of the history command.</returns>
        public ICommandState GetShowHistoryCommandState()
        {
            var localHistoryAvailable = client.ProductInfo().SupportsUIFeature("LocalHistory", true);

            var state = new CommandState
            {
                Visible = localHistoryAvailable,
                Enabled = localHistoryAvailable
            };

            return state;
        }


        /// <summary>
        /// Gets the state of the toggle explorer view command.
        /// </summary>
        /// <returns>The state of the toggle explorer view command.</returns>
        public ICommandState GetToggleExplorerViewCommandState()
        {
            // Without the LocalHistory feature no state object is returned at all, so callers must
            // handle null.
            if (!client.ProductInfo().SupportsUIFeature("LocalHistory", true))
            {
                return null;
            }
            
            // The caption names the view the toggle switches to, not the current one.
            var title = this.StorageManagerCommandProxy.IsClassicView
                ? "Switch to Combined View"
                : "Switch to Classic View";

            var state = new CommandState
            {
                Visible = true,
                Enabled = true,
                Caption = new StringBuilder(title)
            };

            return state;
        }

        /// <summary>
        /// Creates the project.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        public IVcsProject CreateProject(IVcsProvider provider, IDXPProject project)
        {
            return this.projectCommandHandler.CreateProject(provider, project);
        }

        /// <summary>
        /// Call this when one of the services (for example localization) has been reinitialized with a new one.
        /// This will rebuild commands instances in order to use new services.
        /// </summary>
        public void ReinitializeProjectCommands()
        {
            this.projectCommandHandler.Reinitialize();
        }

        /// <summary>
        /// Called when a project has been opened.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="projectFullPath">The project full path.</param>
        /// <param name="isInitialOpen">Indicates whether the open action has been called during the main window opening.</param>
        public void OpenProject(IVcsProject project, string projectFullPath, bool isInitialOpen)
        {
            this.projectCommandHandler.OpenProject(project, projectFullPath, isInitialOpen);
        }

        /// <summary>
        /// Returns the state of the specified command.
        /// </summary>
        /// <returns>The state of the specified command.</returns>
        public ICommandState GetVersionControlState(IVcsCommandData commandData)
        {
            // The state comes from the container, so its initial Enabled and Visible values are
            // whatever that registration provides.
            var state = Container.Resolve<ICommandState>();
                
            // If client is not supporting VCS actions.
            if (commandData == null || !this.IsSupportedByClient())
            {
                state.Enabled = false;
                state.Visible = false;

                return state;
            }

            this.SetVersionControlState(commandData, state);

            return state;
        }

        /// <summary>
        /// Commit the files.
        /// </summary>
        /// <param name="argVCSProject">The Argument VCS project.</param>
        /// <param name="argProject">The argument project.</param>
        public void CommitProject(IVcsProject argVCSProject, string argProject)
        {
            IVcsFileNames unknownfiles = this.GetProjectUnversionedFiles(argVCSProject, argProject);
            this.ProjectCommandHandler.CommitProject(argVCSProject, argProject, unknownfiles, false);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets the command state with specified parameters.
        /// </summary>
        /// <param name="commandData">  The command data.</param>
        /// <param name="state">        The state.</param>
        private void SetVersionControlState(IVcsCommandData commandData, ICommandState state)
        {
            // Only an explicit false from DM_IsActive hides the command; a null project or
            // document (null result) falls through to the checks below.
            if (commandData.VcsProject?.GetProject()?.DM_IsActive() == false)
            {
                state.Visible = false;
                state.Enabled = false;
                return;
            }

            // A database library working-folder checkout is decided only by its own handler; with
            // no such owner document the state keeps whatever the container gave it.
            if (commandData.IsCheckoutSVNDBLIBWorkingFolders)
            {
                var svnDatabaseLibDocument = commandData.View?.GetOwnerDocument() as IDXPSVNDatabaseLibDocument;

                if (svnDatabaseLibDocument != null)
                {
                    this.SvnDbLibCommandHandler.SetCheckoutSVNDBLIBWorkingFoldersState(svnDatabaseLibDocument, state);
                }

                return;
            }

            if (commandData.FileNames != null)
            {
                for (int i = 0, count = commandData.FileNames.GetCount(); i < count; i++)
                {
                    string fileName = commandData.FileNames.GetItems(i);

                    // One missing, unsupported or file-less document hides and disables the
                    // command for the whole selection, so the loop stops at the first such file.
                    if (!this.fileSystemService.IsFileExists(fileName) ||
                        !this.IsCommandSupported(commandData, fileName) ||
                        this.IsDocumentFilesLessEditing(fileName))
                    {
                        state.Visible = false;
                        state.Enabled = false;
                        return;
                    }

                    // Each file overwrites the state, so after the loop the result reflects the
                    // last file checked, not a combination of all of them.
                    this.SetStatePerCommand(fileName, commandData, state);
                }
            }
        }

        /// <summary>
        /// Sets the state per command.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetStatePerCommand(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            switch (commandData.Command)
            {
                case TVcsCommand.VCS_ADD_TO_IGNORE_LIST:
                    {
                        this.SetAddFolderState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_ADD_FILE:
                    {
                        this.SetAddState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_ADD_PROJECT:
                    {
                        this.SetAddProjectState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_LOCK:
                    {
                        this.SetLockState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_UNLOCK:
                    {
                        this.SetUnlockState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_CHECKIN:
                    {
                        this.SetCheckInState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_CHECKIN_PROJECT:
                    {
                        this.SetCheckInProjectState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_GET_MAX:
                case TVcsCommand.VCS_REMOVE_FILE:
                case TVcsCommand.VCS_REMOVE_MEMBER:
                case TVcsCommand.VCS_RESTORE:
                    {
                        this.SetSyncRunGetRemoveState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_HISTORY:
                case TVcsCommand.VCS_DIFFERENCES:
                case TVcsCommand.VCS_PROPERTIES:
                    {
                        this.SetHistoryDiffPropsState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_BRINGTODATE:
                    {
                        this.SetBringToDateState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_CLEANUP:
                    {
                        this.SetCleanUpState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_COMMIT_PROJECT:
                    {
                        this.SetCommitProjectState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_COMMIT:
                case TVcsCommand.VCS_REVERT:
                    {
                        this.SetCommitRevertState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_RESOLVE_CONFLICTS:
                    {
                        this.SetResolveConflictsState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_UPDATE_PROJECT:
                    {
                        this.SetUpdateProjectState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_UPDATE:
                    {
                        this.SetUpdateState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_COMPARE_HEAD:
                    {
                        this.SetCompareHeadState(fileName, commandData, state);
                        break;
                    }

                case TVcsCommand.VCS_PUSH_TO_REMOTE:
                    this.SetPushState(fileName, commandData, state);
                    break;

                default:
                    {
                        // Commands without a specific rule are shown and enabled once the file
                        // exists and the project supports the command.
                        state.Enabled = true;
                        state.Visible = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the push project command state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetPushState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            // The non-Git branch hides the command, but the ahead check below still runs and can
            // make it visible and enabled again.
            if (commandData.VcsProject?.ProviderType() != TProviderType.VCS_PROVIDER_GIT)
            {
                state.Enabled = false;
                state.Visible = false;
            }

            // The ahead count becomes the caption, so with 3 local commits not yet pushed the menu
            // reads "Push (3)"; at zero the state is left as the caller set it.
            int ahead = this.ProjectCommandHandler.GetAheadCount(commandData.VcsProject);

            if (ahead > 0)
            {
                state.Visible = true;
                state.Enabled = true;
                state.Caption = new StringBuilder($"Push ({ahead})");
            }
        }

        /// <summary>
        /// Sets the compare head command state.
        /// </summary>
        /// <param name="fileName">  The file name.</param>
        /// <param name="commandData">  The Command data.</param>
        /// <param name="state"> The state.</param>
        private void SetCompareHeadState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;
            var revisions = this.backgroundService.BackgroundGetRevisions(commandData.VcsProject, fileName);

            // Enabled only when the file is under version control (VCS_OK) and the background
            // service reports at least one revision to compare against; a null revision list
            // counts as none.
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            && statuses.Contains(TVCSStatus.VCS_OK)
                            && revisions != null
                            && revisions.GetCount() > 0;
            // Visibility ignores the file status: in normal mode the command is always visible,
            // and in copper compare mode it is visible only for documents of the product's PCB
            // kind, compared ignoring case.
            state.Visible = !commandData.IsCopperCompareMode || this.IsPCBCopperCompareApplicable(fileName);
        }

        private bool IsPCBCopperCompareApplicable(string fileName)
        {
            // Copper compare is offered only for documents of the product's PCB kind, compared
            // ignoring case.
            return string.Equals(client.GetDocumentKindFromDocumentPath(fileName),
                client.ProductInfo().GetPCBDocumentKind(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sets the resolve conflicts state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetResolveConflictsState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // Resolve needs the file to need a patch from the repository and also carry a local
            // modification status, so both changes are present.
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            && statuses.Contains(TVCSStatus.VCS_NEEDSPATCH)
                            && this.modifiedStatuses.Intersect(statuses).Any();
            state.Visible = true;
        }

        /// <summary>
        /// Sets the commit project state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetCommitProjectState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            // Commit project is enabled by unversioned files beside the project or by any modified
            // status among the project file and its documents.
            state.Enabled =
                this.IsProjectContainsUnversionedFiles(commandData.VcsProject, fileName) ||
                this.modifiedStatuses
                    .Intersect(this.GetCollectiveProjectStatuses(commandData.VcsProject, fileName))
                    .Any();
            state.Visible = true;
        }

        /// <summary>
        /// Detects sub-project of project with unversioned files.
        /// </summary>
        /// <param name="vcsProject">The VCS project.</param>
        /// <param name="projectPath">The project path.</param>
        /// <returns>Returns <c>true</c> if project contains unknown files.</returns>
        private bool IsProjectContainsUnversionedFiles(IVcsProject vcsProject, string projectPath)
        {
            IDXPProject project = vcsProject?.GetProject();
            if (project == null)
            {
                return false;
            }

            TVCSStatus[] projectStatuses;
            // Projects not themselves under version control (no VCS_OK) are never reported as
            // holding unversioned files.
            if (!this.TryGetProjectStatuses(vcsProject, projectPath, out projectStatuses)
                || !projectStatuses.Contains(TVCSStatus.VCS_OK))
            {
                return false;
            }

            // The non-short-circuit | runs both scans even when logical documents already found an
            // unversioned file; the result equals ||.
            return Enumerable.Range(0, project.DM_LogicalDocumentCount()).Select(project.DM_LogicalDocuments)
                    .Any(document => IsInnerDocumentContainsUnversionedFiles(vcsProject, document)) |
                Enumerable.Range(0, project.DM_GeneratedDocumentCount()).Select(project.DM_GeneratedDocuments)
                    .Any(document => IsInnerDocumentContainsUnversionedFiles(vcsProject, document));
        }

        /// <summary>
        /// Gets the inner documents content changed.
        /// </summary>
        /// <param name="vcsProject">The VCS project.</param>
        /// <param name="document">The document.</param>
        /// <returns>Gets the content changed.</returns>
        private bool IsInnerDocumentContainsUnversionedFiles(IVcsProject vcsProject, IDXPDocument document)
        {
            string path = document.DM_FullPath();

            TVCSStatus[] documentStatuses;

            // A document counts as unversioned when it has no status or no VCS_OK, but only if
            // some parent folder on disk is itself under version control.
            return (!this.TryGetProjectStatuses(vcsProject, path, out documentStatuses)
                || !documentStatuses.Contains(TVCSStatus.VCS_OK))
                    && this.HasControlledParentFolder(vcsProject, path);
        }

        private IVcsFileNames GetProjectUnversionedFiles(IVcsProject vcsProject, string projectPath)
        {
            var project = vcsProject?.GetProject();
            if (project == null)
            {
                return null;
            }

            TVCSStatus[] projectStatuses;
            // Returns null, not an empty list, when the project is missing or not versioned;
            // callers pass that null on to CommitProject.
            if (!this.TryGetProjectStatuses(vcsProject, projectPath, out projectStatuses)
                || !projectStatuses.Contains(TVCSStatus.VCS_OK))
            {
                return null;
            }

            var unversionedDocumentsInLogicalDocuments = Enumerable.Range(0, project.DM_LogicalDocumentCount())
                .Select(project.DM_LogicalDocuments)
                .Select(document => GetInnerDocumentUnversionedFiles(vcsProject, document));
            var unversionedDocumentsInGeneratedDocuments = Enumerable.Range(0, project.DM_GeneratedDocumentCount())
                .Select(project.DM_GeneratedDocuments)
                .Select(document => GetInnerDocumentUnversionedFiles(vcsProject, document));

            var result = Container.Resolve<IVcsFileNames>();

            // OfType drops the null entries returned for documents that are versioned or outside a
            // controlled folder.
            foreach (var unversionedFileName in unversionedDocumentsInLogicalDocuments.OfType<IVcsFileNames>())
            {
                result.AddStrings(unversionedFileName);
            }

            foreach (var unversionedFileName in unversionedDocumentsInGeneratedDocuments.OfType<IVcsFileNames>())
            {
                result.AddStrings(unversionedFileName);
            }

            return result;
        }

        private IVcsFileNames GetInnerDocumentUnversionedFiles(IVcsProject vcsProject, IDXPDocument document)
        {
            var path = document.DM_FullPath();

            TVCSStatus[] documentStatuses;
            // A failed lookup is treated like an unversioned document and falls through to the
            // parent folder check.
            if (this.TryGetProjectStatuses(vcsProject, path, out documentStatuses))
            {
                if (documentStatuses.Contains(TVCSStatus.VCS_OK))
                {
                    return null;
                }
            }

            if (this.HasControlledParentFolder(vcsProject, path))
            {
                // The document is not created by VCS, but its’ parent folder is controlled by VCS - should be added to version control.
                var unversionedFileName = Container.Resolve<IVcsFileNames>();
                unversionedFileName.Add(document.DM_FullPath());

                return unversionedFileName;
            }

            return null;
        }


        /// <summary>
        /// Sets the update state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetUpdateState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            && statuses.Contains(TVCSStatus.VCS_NEEDSPATCH);
            state.Visible = true;
        }

        /// <summary>
        /// Sets update for a whole project command state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetUpdateProjectState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            // Update project is enabled when the project file or any of its documents needs a
            // patch.
            state.Enabled = this.GetCollectiveProjectStatuses(commandData.VcsProject, fileName)
                .Contains(TVCSStatus.VCS_NEEDSPATCH);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the commit revert state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetCommitRevertState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            state.Enabled =
                this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                this.modifiedStatuses.Intersect(statuses).Any();
            state.Visible = true;
        }

        /// <summary>
        /// Sets the clean up state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetCleanUpState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                            statuses.Contains(TVCSStatus.VCS_LOCKEDBRANCH);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the bring to date state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetBringToDateState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                            statuses.Contains(TVCSStatus.VCS_OK);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the sync run get remove state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetSyncRunGetRemoveState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // All over an empty intersection is true, so a file with none of the canAddStatuses
            // counts as allowed; the same holds for canLockStatuses in SetLockState.
            state.Enabled =
                this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                this.canAddStatuses.Intersect(statuses).All(status => status == TVCSStatus.VCS_OK);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the history diff property state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetHistoryDiffPropsState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // History, differences and properties act on one file, so a selection of two or more
            // disables them.
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            && commandData.FileNames.GetCount() < 2
                            && statuses.Contains(TVCSStatus.VCS_OK);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the add project state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetAddProjectState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;
            string projectLocation;
            // A project is addable only when the repository does not already locate it, and it has
            // no status or none of its statuses is in canAddStatuses.
            state.Enabled = !(this.TryGetProjectLocationInRepository(commandData.VcsProject, fileName, out projectLocation))
                            && (
                                !this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) ||
                                !this.canAddStatuses.Intersect(statuses).Any()
                               );
            state.Visible = true;
        }

        /// <summary>
        /// Sets the lock state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetLockState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // Lock is enabled when the file has statuses and every one that is also in
            // canLockStatuses equals VCS_OK.
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                            (this.canLockStatuses.Intersect(statuses).All(status => status == TVCSStatus.VCS_OK));
            state.Visible = true;
        }

        /// <summary>
        /// Sets the check in state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetCheckInState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // Check in requires a lock held by this user (VCS_LOCKEDUSER).
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses) &&
                            statuses.Contains(TVCSStatus.VCS_LOCKEDUSER);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the state of the check in project.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetCheckInProjectState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            // Check in project is enabled when the project file or any of its documents is locked
            // by this user.
            state.Enabled = this.GetCollectiveProjectStatuses(commandData.VcsProject, fileName)
                .Contains(TVCSStatus.VCS_LOCKEDUSER);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the unlock state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetUnlockState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // Unlock is enabled by a lock held by this user (VCS_LOCKEDUSER).
            state.Enabled = this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            && statuses.Contains(TVCSStatus.VCS_LOCKEDUSER);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the add folder to ignore list state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetAddFolderState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            string projectLocation;

            state.Enabled =
                this.TryGetProjectLocationInRepository(commandData.VcsProject, fileName, out projectLocation)
                && !this.HasControlledParentFolder(commandData.VcsProject, fileName);
            state.Visible = true;
        }

        /// <summary>
        /// Sets the add state.
        /// </summary>
        /// <param name="fileName">    The file name.</param>
        /// <param name="commandData"> The command data.</param>
        /// <param name="state">       The state.</param>
        private void SetAddState(string fileName, IVcsCommandData commandData, ICommandState state)
        {
            TVCSStatus[] statuses;

            // Add is enabled when the status lookup fails or none of the file's statuses is in
            // canAddStatuses.
            state.Enabled = !this.TryGetProjectStatuses(commandData.VcsProject, fileName, out statuses)
                            || !this.canAddStatuses.Intersect(statuses).Any();
            state.Visible = true;
        }

        /// <summary>
        /// Determines whether [is command supported] [the specified command].
        /// </summary>
        /// <param name="commandData">The command data.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>
        ///   <c>true</c> if [is command supported] [the specified command]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsCommandSupported(IVcsCommandData commandData, string fileName)
        {
            // Add file, add project and add to ignore list stay supported with no VCS project,
            // since they are the way an item first enters version control.
            return (commandData.VcsProject != null && commandData.VcsProject.SupportsCommand(commandData.Command, fileName))
                   || (commandData.Command == TVcsCommand.VCS_ADD_FILE || commandData.Command == TVcsCommand.VCS_ADD_PROJECT
                   || commandData.Command == TVcsCommand.VCS_ADD_TO_IGNORE_LIST);
        }

        /// <summary>
        /// Determines whether Version Control Plug-in is supported by the client.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if Version Control Plug-in is supported by the client; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSupportedByClient()
        {
            var productInfo = Container.Resolve<IClient>().ProductInfo();

            // A null product info means unsupported; otherwise any one of the three features is
            // enough.
            return productInfo != null && (this.IsVersionControlSupported()
                                           || productInfo.SupportsUIFeature("SVNLibraries", true)
                                           || productInfo.SupportsUIFeature("CloudVCSLibraries", true));
        }

        /// <summary>
        /// Try get project location in repository.
        /// </summary>
        /// <param name="vcsProject">The VCS project.</param>
        /// <param name="projectPath">The project path.</param>
        /// <param name="repositoryPath">The location status set.</param>
        private bool TryGetProjectLocationInRepository(IVcsProject vcsProject, string projectPath, out string repositoryPath)
        {
            try
            {
                // Same pattern: no project, an empty path, an exception or an empty repository
                // path all give false and a null out value.
                if (vcsProject != null && !string.IsNullOrEmpty(projectPath))
                {
                    repositoryPath = this.backgroundService.GetLocationInRepository(vcsProject, projectPath);
                    return !string.IsNullOrEmpty(repositoryPath);
                }
            }
            catch (Exception)
            {
            }

            repositoryPath = null;
            return false;
        }

        /// <summary>
        /// Try Get projects status.
        /// </summary>
        /// <param name="vcsProject">The VCS project.</param>
        /// <param name="projectPath">The project path.</param>
        /// <param name="statuses">The status set.</param>
        private bool TryGetProjectStatuses(IVcsProject vcsProject, string projectPath, out TVCSStatus[] statuses)
        {
            try
            {
                // A null project or empty path yields false with null statuses; any exception from
                // the background service is also swallowed and reported as false.
                if (vcsProject != null && !string.IsNullOrEmpty(projectPath))
                {
                    statuses = this.backgroundService.BackgroundGetStatus(vcsProject, projectPath).GetValues();
                    // An empty status array counts as failure, so callers can use
                    // statuses.Contains only after a true result.
                    return statuses != null && statuses.Any();
                }
            }
            catch (Exception)
            {
            }

            statuses = null;
            return false;
        }

        /// <summary>
        /// Gets the combined statuses of all specified project modules and documents + specified file status.
        /// </summary>
        /// <param name="vcsProject">The VCS project.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>Returns combined statuses for specified project and its content.</returns>
        private List<TVCSStatus> GetCollectiveProjectStatuses(IVcsProject vcsProject, string fileName)
        {
            // Passing true to GetProjectOfDocument lets this resolve the owning project from any
            // document path; with no project the result is an empty list, which disables every
            // command that uses it.
            var dxpProject = DXP.Utils.GetProjectOfDocument(fileName, true);

            var totalStatuses = new List<TVCSStatus>();

            if (dxpProject == null)
            {
                return totalStatuses;
            }

            // collect the statuses of the project file and of all its logical and generated documents:

            var projectStatuses =
                this.backgroundService.BackgroundGetStatus(vcsProject, dxpProject.DM_ProjectFullPath());

            // The project file status is read without the try wrapper, so a failure here
            // propagates instead of being skipped like the document statuses below.
            totalStatuses.AddRange(projectStatuses.GetValues());

            int logicalDocumentCount = dxpProject.DM_LogicalDocumentCount();

            for (int i = 0; i < logicalDocumentCount; i++)
            {
                TVCSStatus[] projectItemStatuses;

                if (this.TryGetProjectStatuses(vcsProject, dxpProject.DM_LogicalDocuments(i).DM_FullPath(),
                    out projectItemStatuses))
                {
                    totalStatuses.AddRange(projectItemStatuses);
                }
            }

            int generatedDocumentCount = dxpProject.DM_GeneratedDocumentCount();

            for (int i = 0; i < generatedDocumentCount; i++)
            {
                TVCSStatus[] projectItemStatuses;

                if (this.TryGetProjectStatuses(vcsProject, dxpProject.DM_GeneratedDocuments(i).DM_FullPath(),
                    out projectItemStatuses))
                {
                    totalStatuses.AddRange(projectItemStatuses);
                }
            }

            return totalStatuses;
        }

        private bool HasControlledParentFolder(IVcsProject project, string fileName)
        {
            if (project == null)
            {
                return false;
            }

            // Walks up from the file's folder while each folder exists on disk; the first
            // versioned ancestor (VCS_OK) ends the walk with true.
            for (string file = Path.GetDirectoryName(fileName);
                 this.fileSystemService.IsDirectoryExists(file);
                 file = this.fileSystemService.GetParentFolder(file))
            {
                TVCSStatus[] projectStatuses;
                if (this.TryGetProjectStatuses(project, file, out projectStatuses))
                {
                    if (projectStatuses.Contains(TVCSStatus.VCS_OK))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool UseCopperCompareMode(StringBuilder arg)
        {
            string mode;
            if (!this.ParameterParser.TryGetParameterValue(arg.ToString(), "Mode", out mode))
            {
                return false;
            }
            // The mode value is compared case-sensitively, unlike the action check above; a
            // missing Mode parameter means normal compare.
            return mode.Equals("PCBCopper");
        }

        /// <summary>
        /// Determines whether Refresh Command is triggered by user action or by storage manager panel itself.
        /// </summary>
        /// <param name="args">the arguments.</param>
        /// <returns>
        ///   <c>true</c> if is Refresh trigger; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRefreshVcs(StringBuilder args)
        {
            string action;
            
            return this.ParameterParser.TryGetParameterValue(args.ToString(), "Action", out action)
                   && "RefreshVCS".Equals(action, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Determines whether the VersionControl UI feature is supported or not.
        /// </summary>
        /// <param name="defaultValue">Output on versions without corresponding feature flag.</param>
        /// <returns>Returns <c>true</c> if the VersionControl command is supported by client.</returns>
        private bool IsVersionControlSupported(bool defaultValue = true)
        {
            return client.ProductInfo().SupportsUIFeature("VersionControl", defaultValue);
        }

        /// <summary>
        /// Determines whether OnlyManagedProjects UI feature is supported or not.
        /// </summary>
        /// <param name="defaultValue">Output on versions without corresponding feature flag.</param>
        /// <returns>Returns <c>true</c> if the command is supported by client.</returns>
        private bool IsOnlyManagedProjectsSupported(bool defaultValue = false)
        {
            return client.ProductInfo().SupportsUIFeature("OnlyManagedProjects", defaultValue);
        }

        /// <summary>
        /// Determines whether there is repository that is active but source control system was not managed yet.
        /// </summary>
        /// <returns>Returns <c>true</c> if there are such repositories</returns>
        private bool HasActiveUnmanagedRepositories()
        {
            // The repository service is not assigned anywhere in this class, so it must be set
            // before checkout state is asked for.
            return repositoryService.GetRepositories().Any(repo => repo.CreateKind == TCreateKind.VCS_CREATE_SET_VAULT
                                                                   && repo.IsActivated);
        }

        private bool IsDocumentFilesLessEditing(string fileName)
        {
            // File-less documents are edited without a file on disk, so version control commands
            // are hidden for them.
            return DXP.Edms.IsDocumentFileLessEditing(fileName);
        }

        private bool CanRename(IVcsFileNames target, out string targetItem)
        {
            targetItem = null;
            // Rename needs exactly one focused item; for null, empty or multiple targets,
            // targetItem stays null.
            var canRename = target != null && target.GetCount() == 1;

            if (canRename)
            {
                targetItem = target.GetItems(0);
            }

            return canRename;
        }
        #endregion
    }
}
