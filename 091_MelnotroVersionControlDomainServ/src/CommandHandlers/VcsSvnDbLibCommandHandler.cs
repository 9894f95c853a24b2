/*
 * Handles commands for SVN database library documents: checking out missing working folders for a
 * document's library search places, deciding whether that command is shown, and supplying the
 * working-folder project for library paths. Whether a place already has a working folder is
 * decided by IsSvnDbLibWorkingDirectoryExists. That method builds the folder path from the
 * configured working folder root and the place's repository path.
 */
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using Path = System.IO.Path;

// ReSharper disable CheckNamespace
namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    public class VcsSvnDbLibCommandHandler : VcsCommandHandlerBase, IVcsSvnDbLibCommandHandler
    {
        private readonly IVcsPreferences vcsPreferences;
        private readonly IDXPWorkSpace workSpace;
        private readonly ISvnDbLibService vcsSvnDblibService;

        public VcsSvnDbLibCommandHandler(IDXPWorkSpace workSpace, IVcsPreferences vcsPreferences, IVcsBackgroundService backgroundService, IClient client,
                                         IFileSystemService fileSystemService, IUIService uiService, INotificationService notificationService, ISvnDbLibService vcsSvnDblibService)
            : base(backgroundService, notificationService, client, uiService, fileSystemService)
        {
            this.vcsPreferences = vcsPreferences;
            this.workSpace = workSpace;
            this.vcsSvnDblibService = vcsSvnDblibService;
        }

        /// <summary>
        /// Returns false if the user declines or no SVN provider is configured; otherwise returns
        /// true, even when no place needed a checkout.
        /// </summary>
        public bool CheckoutSVNDBLIBWorkingFolders(IDXPSVNDatabaseLibDocument svnDbLibDoc)
        {
            if (!UIService.GetUserYesNoConfirmation(Resource.SvnDbLib_ConfirmCheckoutMessage))
            {
                return false;
            }

            var vcsProvider = vcsPreferences.GetSvnProvider();
            if (vcsProvider == null)
            {
                return false;
            }

            var tempProject = vcsProvider.CreateProject();
            var path = svnDbLibDoc.GetRepositoryURL();

            var searchPlaces = vcsSvnDblibService.GetLibrarySearchPath(svnDbLibDoc).ToList();
            foreach (var searchPlace in searchPlaces.ToList())
            {
                string workDirPath;
                // Places that already have a working folder are skipped, as are places with no
                // path because no working folder root is set. The rest are checked out one after
                // another through the same temporary project.
                if (IsSvnDbLibWorkingDirectoryExists(searchPlace, path, out workDirPath) || string.IsNullOrEmpty(workDirPath))
                {
                    continue;
                }

                tempProject.SetAuxProj(searchPlace);
                // The combined path is passed through Uri, and its LocalPath is used as the local
                // project folder.
                tempProject.SetLocalProj(new System.Uri(workDirPath).LocalPath);
                tempProject.CheckoutProjectSilently();
            }

            return true;
        }

        public void SetCheckoutSVNDBLIBWorkingFoldersState(IDXPSVNDatabaseLibDocument svnDbLibDoc, Contracts.Interfaces.ICommandState state)
        {
            state.Visible = false;
            state.Enabled = false;

            string repositoryUrl = svnDbLibDoc.GetRepositoryURL();
            string workDirPath;

            var searchPlaces = vcsSvnDblibService.GetLibrarySearchPath(svnDbLibDoc);
            // Counts the places whose working folder exists; the command is shown and enabled when
            // at least one place lacks one. With three places and two existing folders, 2 < 3
            // shows it; with no places it stays hidden. With no working folder root, every place
            // counts as missing.
            var missingDirsCount = searchPlaces.Count(s => IsSvnDbLibWorkingDirectoryExists(s, repositoryUrl, out workDirPath));

            if (missingDirsCount < searchPlaces.Count())
            {
                state.Visible = true;
                state.Enabled = true;
            }
        }

        /// <summary>
        /// For library paths, returns the working-folder project, attaching the workspace's free
        /// documents project when it has none; any other path returns null.
        /// </summary>
        public IVcsProject SVNDblibDoc_GetSVNDbLibVCSProject(string fullPath)
        {
            if (vcsSvnDblibService.IsSvnDblibPath(fullPath))
            {
                var svnDbLibVCSProject = vcsSvnDblibService.GetWorkingFolderVCSProject();
                if (svnDbLibVCSProject != null && (svnDbLibVCSProject as IVcsProject).GetProject() == null)
                {
                    (svnDbLibVCSProject as IVcsProject).SetProject(workSpace.DM_FreeDocumentsProject());
                }

                return svnDbLibVCSProject as IVcsProject;
            }

            return null;
        }

        /// <summary>
        /// Returns false with an empty path while no working folder is configured; the checkout
        /// then skips every place.
        /// </summary>
        private bool IsSvnDbLibWorkingDirectoryExists(string searchPlace, string repositoryUrl, out string workDirPath)
        {
            workDirPath = string.Empty;

            if
                (string.IsNullOrEmpty(vcsPreferences.SvnDbLibRepositoryWorkingFolder)) //if working folder is not selected yet skip checking of working folder on disk
            {
                return false;
            }

            var workDirName = vcsSvnDblibService.SVNDblibDoc_GetWorkingDirectoryNameFromRepositoryPath(searchPlace, repositoryUrl);
            workDirPath = Path.Combine(vcsPreferences.SvnDbLibRepositoryWorkingFolder, workDirName);

            // A place counts as present when the folder itself, a .svn folder inside it, or a
            // sibling named with an _svn suffix exists.
            return FileSystemService.IsDirectoryExists(workDirPath) || FileSystemService.IsDirectoryExists(Path.Combine(workDirPath, ".svn")) || FileSystemService.IsDirectoryExists(Path.Combine(workDirPath + "_svn"));
        }
    }
}
