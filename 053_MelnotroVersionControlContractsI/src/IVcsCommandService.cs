/*
 * Declares the entry point for version control menu commands. It exposes four command handlers
 * (project, document, directory and SVN database library) and a storage manager proxy that, unlike
 * the handlers, can also be set. Most commands come as a Get...CommandState method that returns
 * the command's ICommandState and a matching Execute...Command method that runs it.
 * GetVersionControlState and ExecuteVcsCommand instead take everything in one IVcsCommandData.
 */
using System.Text;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsCommandService
    {
        IVcsProjectCommandHandler ProjectCommandHandler { get; }
        IVcsDocumentCommandHandler DocumentCommandHandler { get; }
        IVcsDirectoryCommandHandler DirectoryCommandHandler { get; }
        IVcsSvnDbLibCommandHandler SvnDbLibCommandHandler { get; }
        /// <summary>
        /// Only this member has a setter; the four handlers above are read-only.
        /// </summary>
        IStorageManagerCommandProxy StorageManagerCommandProxy { get; set; }

        /// <summary>
        /// Same signature as IVcsProjectCommandHandler.CreateProject, as is OpenProject below.
        /// </summary>
        RT_VcsInterfaces.IVcsProject CreateProject(RT_VcsInterfaces.IVcsProvider provider, RT_ClientServerInterface.IDXPProject project);
        void OpenProject(RT_VcsInterfaces.IVcsProject project, string projectFullPath, bool isInitialOpen);
        void ReinitializeProjectCommands();
        ICommandState GetVersionControlState(IVcsCommandData commandData);
        ICommandState GetCheckOutCommandState();
        ICommandState GetOpenCommandState();
        ICommandState GetDeleteCommandState();
        ICommandState GetRenameCommandState();
        ICommandState GetCopyCommandState();
        ICommandState GetPasteCommandState();
        ICommandState GetDeleteFolderCommandState();
        ICommandState GetRenameFolderCommandState();
        /// <summary>
        /// The compare-history, refresh and compare-revisions state methods take a StringBuilder of
        /// command arguments, matching the StringBuilder passed to their Execute methods.
        /// GetOpenCommandState takes none, although ExecuteOpenCommand does.
        /// </summary>
        ICommandState GetCompareHistoryCommandState(StringBuilder args);
        ICommandState GetShowExplorerCommandState();
        ICommandState GetShowHistoryCommandState();
        ICommandState GetRefreshCommandState(StringBuilder args);
        ICommandState GetNewFolderCommandState();
        ICommandState GetLocalRevertCommandState();
        ICommandState GetShowAutobackupsCommandState();
        ICommandState GetToggleExplorerViewCommandState();
        ICommandState GetLabelVersionCommandState();
        ICommandState GetDeleteVersionCommandState();
        ICommandState GetOpenVersionCommandState();
        ICommandState GetCompareRevisionsCommandState(StringBuilder args);
        ICommandState GetOpenRevisionCommandState();
        ICommandState GetPurgeHistoryCommandState();
        ICommandState GetHideNotInProjectCommandState();
        ICommandState GetCompareFilesCommandState();
        void ExecuteCheckOutCommand();
        void ExecuteOpenCommand(StringBuilder args);
        void ExecuteDeleteCommand();
        void ExecuteRenameCommand();
        void ExecuteCopyCommand();
        void ExecutePasteCommand();
        void ExecuteDeleteFolderCommand();
        void ExecuteRenameFolderCommand();
        void ExecuteCompareHistoryCommand(StringBuilder arg);
        void ExecuteShowExplorerCommand();
        void ExecuteShowHistoryCommand();
        void ExecuteRefreshCommand(StringBuilder args);
        void ExecuteNewFolderCommand();
        void ExecuteLocalRevertCommand();
        /// <summary>
        /// Has no matching Get...CommandState method in this interface.
        /// </summary>
        void ExecuteRevertToRevisionUrlCommand(StringBuilder args);
        void ExecuteShowAutobackupsCommand();
        void ExecuteToggleExplorerViewCommand();
        void ExecuteLabelVersionCommand();
        void ExecuteDeleteVersionCommand();
        void ExecuteOpenVersionCommand();
        void ExecuteCompareRevisionsCommand(StringBuilder arg);
        void ExecuteOpenRevisionCommand();
        void ExecutePurgeHistoryCommand();
        void ExecuteHideNotInProjectCommand();
        void ExecuteCompareFilesCommand();
        /// <summary>
        /// Unlike the parameterless Execute methods, takes the command, project, file names and
        /// view explicitly in one IVcsCommandData.
        /// </summary>
        void ExecuteVcsCommand(IVcsCommandData commandData);
        /// <summary>
        /// Takes only the project and a project string, whereas
        /// IVcsProjectCommandHandler.CommitProject also takes file names and a checkProjectModified
        /// flag.
        /// </summary>
        void CommitProject(RT_VcsInterfaces.IVcsProject argVCSProject, string argProject);
    }
}
