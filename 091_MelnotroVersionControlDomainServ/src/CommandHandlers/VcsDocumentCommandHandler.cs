/*
 * Carries out document-level version control commands by calling the matching IVcsProject
 * operation. For commands that change files, it then calls Refresh from the base class and sends
 * notifications with the project's GUID. Dialogs and confirmations go through UIService, and a
 * null or declining answer ends the command before the project is touched. Revisions are read
 * through the background service, so they come from the shared cache when present.
 */
using System;
using System.IO;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;

// ReSharper disable CheckNamespace
namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    public class VcsDocumentCommandHandler : VcsCommandHandlerBase, IVcsDocumentCommandHandler
    {
        private readonly ISvnDbLibService svnDblibService;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IVcsFileService vcsFileService;

        private IHistoryComparerService historyComparerService;
        private IRevisionsHistoryService revisionService;

        public VcsDocumentCommandHandler(ISvnDbLibService svnDblibService, IUIService uiService, IFileSystemService fileSystemService,
                                        IClient client, INotificationService notificationService, IVcsBackgroundService backgroundService,
                                        IVcsProjectService vcsProjectService, IVcsFileService vcsFileService, IHistoryComparerService historyComparerService)
            : base(backgroundService, notificationService, client, uiService, fileSystemService)
        {
            this.svnDblibService = svnDblibService;
            this.vcsProjectService = vcsProjectService;
            this.vcsFileService = vcsFileService;
            this.historyComparerService = historyComparerService;
        }

        public void Add(IVcsProject project, IVcsFileNames documents, string comment, bool keep = false)
        {
            if (project == null)
            {
                return;
            }

            // For a user-defined provider, the project is first loaded from the first document
            // when that path belongs to an SVN database library; an empty list skips this.
            if (project.ProviderType() == TProviderType.PT_USER)
            {
                // do this check because SVNDBLIB project provider doesn't support AtFile method
                if (documents.GetCount() > 0)
                {
                    string firstDocument = documents.GetItems(0);
                    if (svnDblibService.IsSvnDblibPath(firstDocument))
                    {
                        project.LoadFromFile(firstDocument);
                    }
                }
            }

            // Adds with an empty comment, a callback built from two zero pointers and default
            // flags, then refreshes the same documents.
            project.Add(documents, string.Empty, new TAddedFileCallBackMethod(IntPtr.Zero, IntPtr.Zero), default(TVcsAddFlags));
            Refresh(project, documents);
        }

        public IVcsRevisions BackgroundGetRevisions(IVcsProject project, string document)
        {
            return BackgroundService.BackgroundGetRevisions(project, document);
        }

        public void CheckIn(IVcsProject project, IVcsFileNames documents, string comment, bool keep = true)
        {
            if (project == null)
            {
                return;
            }

            // The check-in comment comes from this dialog; a null result ends the command before
            // anything is sent.
            var commitData = UIService.GetCommitDocumentData(string.Empty, true);

            if (commitData == null)
            {
                return;
            }

            // keep selects CheckInKeep over CheckIn; both are followed by the same refresh and
            // Refresh notification.
            if (keep)
            {
                project.CheckInKeep(documents, commitData.Comment);
            }
            else
            {
                project.CheckIn(documents, commitData.Comment);
            }

            Refresh(project, documents);
            SendNotification(NotificationType.Refresh, documents, project.GetProject()?.DM_ManagedProjectGUID());
        }

        public void Commit(IVcsProject project, IVcsFileNames documents)
        {
            if (project == null)
            {
                return;
            }

            // Three gates run in order: editor license, write access to the project, then the
            // commit dialog. The first one that fails ends the command.
            if (!CheckUsingEditorLicense())
            {
                return;
            }

            if (!CheckWriteAccessRights(project))
            {
                return;
            }

            VcsCommitDocumentData commitData = UIService.GetCommitDocumentData(string.Empty, false);
            if (commitData == null)
            {
                return;
            }

            project.Commit(documents, commitData.Comment);
            Refresh(project, documents);
            SendNotification(NotificationType.Refresh, documents, project.GetProject()?.DM_ManagedProjectGUID());
        }

        public void CompareWithHead(IVcsProject project, string fullPath, bool usePCBCopperDifference)
        {
            // Revisions are read synchronously through the background service, and nothing happens
            // when there are none. Otherwise historyComparerService turns the first item's
            // revision into a file path, which is compared against fullPath, passed as both of the
            // first two arguments.
            IVcsRevisions revisions = GetRevisions(project, fullPath);

            if (revisions != null && revisions.GetCount() > 0)
            {
                IVcsRevisionInfo vcsRevisionInfo = revisions.GetItems(0);
                string path = historyComparerService.GetRevisionFileName(project, vcsRevisionInfo.GetRevision(), fullPath);

                HistoryComparerService.CompareDocument(fullPath, fullPath, path, false, false, usePCBCopperDifference);
            }
        }

        public void Delete(IVcsProject vcsProject, IVcsFileNames fileNames)
        {
            // DeleteFiles returns the names to report. The Delete notice, sent with an empty
            // project GUID, goes out before the refresh, and the returned names, not the ones
            // passed in, are refreshed.
            IVcsFileNames filesNames = vcsFileService.DeleteFiles(fileNames);
            SendNotification(NotificationType.Delete, filesNames, "");
            Refresh(vcsProject, filesNames);
        }

        public void Differences(IVcsProject vcsProject, string document)
        {
            if (vcsProject != null)
            {
                vcsProject.Diff(document);
            }
        }

        public IVcsRevisions GetRevisions(IVcsProject project, string document)
        {
            return BackgroundService.GetRevisions(project, document);
        }

        public void History(IVcsProject vcsProject, IVcsFileNames documents)
        {
            if (vcsProject != null)
            {
                vcsProject.History(documents);
            }
        }

        public void Move(string fullPath, string newFullPath)
        {
            vcsProjectService.MoveFile(fullPath, newFullPath);
        }

        public void Properties(IVcsProject vcsProject, string document)
        {
            if (vcsProject != null)
            {
                vcsProject.Properties(document);
            }
        }

        public void Remove(IVcsProject project, IVcsFileNames documents)
        {
            if (project == null)
            {
                return;
            }

            // Refresh runs even when CanExecuteCommand refuses the removal.
            if (CanExecuteCommand(project, TVcsCommand.VCS_CMD_REMOVE))
            {
                project.Remove(documents, string.Empty);
            }

            Refresh(project, documents);
        }

        public void Resolve(IVcsProject vcsProject, IVcsFileNames fileNames)
        {
            if (vcsProject == null)
            {
                return;
            }

            // Nothing is resolved or refreshed unless the user confirms.
            if (UIService.GetUserConfirmation(Resource.ResolveConflictConfirmationMessage))
            {
                vcsProject.Resolve(fileNames);
                Refresh(vcsProject, fileNames);
            }
        }

        public void Revert(IVcsProject project, IVcsFileNames fileNames, bool silentMode = false)
        {
            int documentCount = fileNames.GetCount();
            // An empty list returns before any prompt.
            if (documentCount == 0)
            {
                return;
            }

            // A single file gets a message naming that file, e.g. Board.PcbDoc; two or more files
            // get the generic message.
            string confirmationMessage = documentCount > 1
                ? Resource.RevertMultipleFilesConfirmationMessage
                : string.Format(Resource.RevertSingleFileConfirmationMessageMask, Path.GetFileName(fileNames.GetItems(0)));

            // silentMode skips the prompt. RevertEx reports extra file names through its out
            // parameter, and both lists are merged for the refresh. The Revert notice carries both
            // lists, and the out list alone is sent as FilesDeleted before the storage manager
            // panel is refreshed.
            if (silentMode || UIService.GetUserConfirmation(confirmationMessage))
            {
                IVcsFileNames vcsFileNames;
                project.RevertEx(fileNames, out vcsFileNames);

                var result = new VcsFileNames();
                result.AddRange(vcsFileNames);
                result.AddRange(fileNames);

                Refresh(project, result);

                string projectGuid = project.GetProject()?.DM_ManagedProjectGUID();
                SendNotification(NotificationType.Revert, fileNames, vcsFileNames, projectGuid);
                SendNotification(NotificationType.FilesDeleted, vcsFileNames, projectGuid);

                UIService.RefreshStorageManagerPanel();
            }
        }

        private IRevisionsHistoryService RevisionService => revisionService ?? (revisionService = Container.Resolve<IRevisionsHistoryService>());

        /// <summary>
        /// Resolves from the container and keeps the result only when the constructor received
        /// null.
        /// </summary>
        private IHistoryComparerService HistoryComparerService => historyComparerService ?? (historyComparerService = Container.Resolve<IHistoryComparerService>());
    }
}
