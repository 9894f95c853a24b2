using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.DomainServices
{
    public partial class VcsCommandService
    {
        public VcsCommandService(
            IVcsProjectCommandHandler projectCommandHandler,
            IVcsDocumentCommandHandler documentCommandHandler,
            IVcsDirectoryCommandHandler directoryCommandHandler,
            IVcsSvnDbLibCommandHandler svnDbLibCommandHandler,
            IFileSystemService fileSystemService,
            IUIService uiService,
            IVcsBackgroundService backgroundService,
            IVcsFolderService vcsFolderService,
            IPreferencesRepositoryService repositoryService,
            IClient client,
            IVcsProjectService vcsProjectService,
            IDXPWorkSpace workSpace)
        {
            this.projectCommandHandler = projectCommandHandler;
            this.documentCommandHandler = documentCommandHandler;
            this.directoryCommandHandler = directoryCommandHandler;
            this.svnDbLibCommandHandler = svnDbLibCommandHandler;
            this.fileSystemService = fileSystemService;
            this.uiService = uiService;
            this.backgroundService = backgroundService;
            this.vcsFolderService = vcsFolderService;
            this.repositoryService = repositoryService;
            this.client = client;
            this.vcsProjectService = vcsProjectService;
            this.workSpace = workSpace;

            // Statuses of a file that is in the repository (so it cannot be added again).
            this.canAddStatuses = new[] { TVCSStatus.VCS_OK, TVCSStatus.VCS_ScheduleAdd };
            // Statuses that tell whether a file can be locked: only the plain in-repository one allows it.
            this.canLockStatuses = new[] { TVCSStatus.VCS_OK, TVCSStatus.VCS_Locked, TVCSStatus.VCS_LockedByMe };
            // Statuses of a local change waiting to be committed.
            this.modifiedStatuses = new[] { TVCSStatus.VCS_Modified, TVCSStatus.VCS_ScheduleAdd, TVCSStatus.VCS_ScheduleDelete, TVCSStatus.VCS_Renamed };
        }
    }
}
