using System;
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    // Committing a project and adding a project to version control.
    public partial class VcsProjectCommandHandler
    {
        /// <summary>
        /// Licence, then write access, then the dialog, as for a document commit. The chosen files
        /// that have no VCS status yet are added first; with Push chosen the commit is pushed.
        /// </summary>
        public void CommitProject(IVcsProject project, string stringProject, IVcsFileNames fileNames, bool checkProjectModified = false)
        {
            if (project == null)
            {
                return;
            }

            if (!CheckUsingEditorLicense())
            {
                return;
            }

            if (!CheckWriteAccessRights(project))
            {
                return;
            }

            if (checkProjectModified)
            {
                CheckProjectModified(stringProject);
            }

            var data = UIService.GetCommitProjectData(project.ProviderType(), stringProject);
            if (data == null)
            {
                return;
            }

            var filesToCommit = Enumerable.Range(0, data.FileNames.GetCount()).Select(data.FileNames.GetItems).ToList();
            var filesToAdd = GetFilesToAdd(project, stringProject, filesToCommit);
            if (filesToAdd.GetCount() > 0)
            {
                project.Add(filesToAdd, data.Comment, new TAddedFileCallBackMethod(IntPtr.Zero, IntPtr.Zero), default(TVcsAddFlags));
            }

            project.Commit(data.FileNames, data.Comment);
            Refresh(project, data.FileNames);
            SendNotification(VcsNotification.CheckIn, data.FileNames, project.GetProject()?.DM_ManagedProjectGUID());

            if (data.Push)
            {
                Push(project, stringProject);
            }
        }

        /// <summary>
        /// The vault and the path in it come from the import dialog (or are given, without UI),
        /// the files from the project files dialog; the project is then imported into the vault.
        /// </summary>
        private void DoAddProjectToVCS(IVcsProject vcsProject, IVcsDesignVault designVault, string projectPath, string vcsPath, string comment, bool showUI)
        {
            var project = dxpWorkSpace.DM_GetProjectFromPath(projectPath);
            if (project == null)
            {
                return;
            }

            VcsImportData data;
            if (!showUI)
            {
                data = new VcsImportData(designVault, vcsPath);
            }
            else
            {
                data = designVault == null ? UIService.GetImportData(Path.GetFileName(projectPath)) : UIService.GetImportData(designVault, projectPath);
            }

            if (data?.Vault == null)
            {
                return;
            }

            var files = UIService.CollectProjectFiles(projectPath, false, DialogType.AddProject, data.Vault.GetProviderType(), false, comment, showUI);
            if (files == null)
            {
                return;
            }

            vcsProject = CreateVcsProject(data.Vault, project, projectPath);
            if (vcsProject == null)
            {
                return;
            }

            CreateProjectOnVcs(data, files, project, vcsProject, projectPath);
        }

        /// <summary>
        /// Imports the project's files into the vault; the vault's error text, if any, is shown and
        /// nothing else changes.
        /// </summary>
        private bool CreateProjectOnVcs(VcsImportData data, VcsAddFilesData file, IDXPProject project, IVcsProject vcsProject, string localProjectPath)
        {
            var error = data.Vault.Import(vcsProject, data.Path, FileSystemService.GetParentFolder(localProjectPath), file.FileNames, file.Comment);
            if (!string.IsNullOrEmpty(error))
            {
                UIService.ShowError(error, data.Vault.GetName());
                return false;
            }

            vcsProject.SaveToFile(localProjectPath);
            Refresh(vcsProject, file.FileNames);
            SendNotification(VcsNotification.CheckIn, file.FileNames, project.DM_ManagedProjectGUID());
            return true;
        }
    }
}
