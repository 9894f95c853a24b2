/*
 * Handles VCS commands at directory level. Clean-up is delegated to the project and then followed
 * by a refresh through the base class. A directory-tree refresh is passed straight to the
 * background service, with an empty string as the second argument.
 */
using RT_VCSFileNames;
using RT_VcsInterfaces;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    public class VcsDirectoryCommandHandler : VcsCommandHandlerBase, IVcsDirectoryCommandHandler
    {
        private readonly IVcsPreferences vcsPreferences;
        private readonly IDXPWorkSpace dxpWorkSpace;

        public VcsDirectoryCommandHandler(IVcsPreferences vcsPreferences, IDXPWorkSpace dxpWorkSpace, IUIService uiService, IFileSystemService fileSystemService, IClient client, INotificationService notificationService, IVcsBackgroundService backgroundService)
            :base(backgroundService,notificationService, client, uiService, fileSystemService)
        {
            this.dxpWorkSpace = dxpWorkSpace;
            this.vcsPreferences = vcsPreferences;
        }

        public void CleanUp(IVcsProject project, IVcsFileNames documents)
        {
            // A null project stops both the clean-up and the refresh.
            if (project == null) return;
            project.CleanUp(documents);

            // The refresh runs after the clean-up, so the background state is recomputed from the
            // cleaned-up files.
            Refresh(project, documents);
        }

        public void RefreshDirectoryTree(string folderPath)
        {
            BackgroundService.InvalidateDirectoryTree(folderPath, string.Empty);
        }
    }
}
