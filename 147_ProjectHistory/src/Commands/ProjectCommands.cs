/*
 * Downloads a project revision or release from the projects service as a zip archive, unpacks it
 * into a fresh temporary directory and opens the single .PrjPcb file found there in the host
 * workspace. Both public entry points follow the same order: create the directory, show the
 * loading dialog, download and extract, hide the dialog in a finally block, adjust the files, then
 * open the project. A revision is made read-only before opening, while a copy may instead be
 * renamed with a suffix. A new projects client is built for each download from the URL reported by
 * the discovery service.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer;
using DXP;
using EDP = DXP;
using Melnotro.Controls.Wpf.Dialogs;

namespace ProjectHistory.Commands
{
    internal static class ProjectCommands
    {
        /// <summary>
        /// Opens a past revision for viewing, so every extracted entry is marked read-only before
        /// the project is handed to the workspace.
        /// </summary>
        public static async Task OpenProjectRevisionAsync(string sessionId, string managedProjectGuid, string projectRevisionGuid)
        {
            string projectDirectory = CreateTemporaryDirectory();

            DialogService.ShowLoadingProgressDialog("Downloading project...", "", 0);
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so hiding the dialog and
                // opening the project run where the call started.
                await DownloadProjectAsync(sessionId, managedProjectGuid, projectRevisionGuid, projectDirectory)
                    .ConfigureAwait(true);
            }
            finally
            {
                // hide loading dialog
                DialogService.HideLoadingProgressDialog();
            }

            // This runs only after extraction has finished, so all extracted entries get the
            // read-only flag.
            MakeProjectReadonly(projectDirectory);

            OpenProject(LocateProjectFile(projectDirectory));
        }

        /// <summary>
        /// Unlike the revision path, the extracted files stay writable.
        /// </summary>
        public static async Task OpenProjectCopyAsync(string sessionId, string revisionGuids, string revName)
        {
            string projectDirectory = CreateTemporaryDirectory();

            DialogService.ShowLoadingProgressDialog("Downloading project...", "", 0);
            try
            {
                await DownloadProjectCopyAsync(sessionId, revisionGuids, projectDirectory)
                    .ConfigureAwait(true);
            }
            finally
            {
                // hide loading dialog
                DialogService.HideLoadingProgressDialog();
            }

            string projectFile = LocateProjectFile(projectDirectory);
            if (!String.IsNullOrEmpty(revName))
            {
                // For example, "Board.PrjPcb" with revName "r3" becomes "Board-r3.PrjPcb".
                projectFile = RenameProject(projectFile, name => $"{name}-{revName}");
            }

            OpenProject(projectFile);
        }

        private static async Task DownloadProjectAsync(string sessionId, string projectGuid, string vcsRevision, string destinationDirectory)
        {
            ProjectsClient projectsClient = GetProjectsClient();
            // The session ID is set before the download call so that the request is made with the
            // caller's session.
            projectsClient.SessionID = sessionId;
            
            // The target directory is freshly created and empty; ExtractToDirectory without an
            // overwrite flag would throw if an entry's file already existed.
            using (Stream projectZip = await projectsClient.DownloadWorkingFilesForRevisionAsync(projectGuid, vcsRevision).ConfigureAwait(false))
            using (ZipArchive archive = new ZipArchive(projectZip, ZipArchiveMode.Read))
            {
                archive.ExtractToDirectory(destinationDirectory);
            }
        }

        private static async Task DownloadProjectCopyAsync(string sessionId, string revisionGuid, string destinationDirectory)
        {
            ProjectsClient projectsClient = GetProjectsClient();
            projectsClient.SessionID = sessionId;
            
            using (Stream projectZip = await projectsClient.DownloadProjectReleaseAsync(revisionGuid).ConfigureAwait(false))
            using (ZipArchive archive = new ZipArchive(projectZip, ZipArchiveMode.Read))
            {
                archive.ExtractToDirectory(destinationDirectory);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when either the server manager or its discovery service
        /// is unavailable.
        /// </summary>
        private static ProjectsClientSM GetProjectsClient()
        {
            IEDMS_DXPServerManager serverManager = EDP.Utils.GetDXPServerManager();
            IEDMS_DiscoveryServiceManager discoveryService = serverManager == null
                ? null
                : IEDMS_DXPServerManagerHelper.GetDiscoveryService(serverManager);
            if (discoveryService == null)
            {
                throw new InvalidOperationException("Could not obtain DXPServerManager Discovery Service");
            }
            return new ProjectsClientSM(discoveryService.ProjectsServiceUrl());
        }

        // creates random temp directory in system's temporary directory
        private static string CreateTemporaryDirectory()
        {
            // Random names are drawn until one matches neither an existing directory nor an
            // existing file.
            string tempDirectory;
            do
            {
                string tempPath = Path.GetTempPath();
                string randomName = Path.GetRandomFileName();
                tempDirectory = Path.Combine(tempPath, randomName);
            }
            while (Directory.Exists(tempDirectory) || File.Exists(tempDirectory));

            Directory.CreateDirectory(tempDirectory);

            return tempDirectory;
        }

        private static string LocateProjectFile(string directoryPath)
        {
            // Only the top level is searched, so a project file inside a subfolder of the archive
            // is not found; zero or several matches both throw.
            string[] projectFiles = Directory.GetFiles(directoryPath, "*.PrjPcb");
            if (projectFiles.Length == 0)
            {
                throw new Exception("No *.PrjPcb files found.");
            }
            if (projectFiles.Length > 1)
            {
                throw new Exception("More than one *.PrjPcb files found.");
            }
            return projectFiles[0];
        }

        private static void OpenProject(string prjPcbFilePath)
        {
            IWorkspace workspace = (IWorkspace)IClientHelper.GetDXPWorkspace(GlobalVars.Client);
            workspace.Internal_DM_OpenProject(prjPcbFilePath, true);
        }

        private static string RenameProject(string prjFilePath, Func<string, string> oldNameToNewName)
        {
            // GetDirectoryName can return null for a root path, so an empty string is used instead
            // to keep Path.Combine working.
            string dirPath = Path.GetDirectoryName(prjFilePath) ?? String.Empty;
            string prjFileName = Path.GetFileName(prjFilePath);
            string ext = Path.GetExtension(prjFileName);
            string orgPrjName = Path.GetFileNameWithoutExtension(prjFileName);
            string prjName = oldNameToNewName(orgPrjName);
            // Characters from the suffix that are invalid in file names are replaced, e.g.
            // "Board-v1/2" becomes "Board-v1_2".
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                prjName = prjName.Replace(invalidChar, '_');
            }
            string newPrjPcbFilePath = Path.Combine(dirPath, prjName + ext);
            File.Move(prjFilePath, newPrjPcbFilePath);

            return newPrjPcbFilePath;
        }

        private static void MakeProjectReadonly(string directoryPath)
        {
            // AllDirectories with "*" returns subdirectories as well as files, so both receive the
            // read-only attribute while their other attributes are kept.
            foreach (string filePath in Directory.GetFileSystemEntries(directoryPath, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(filePath, File.GetAttributes(filePath) | FileAttributes.ReadOnly);
            }
        }
    }
}
