/*
 * Declares folder-level commands: refreshing a directory tree and cleaning up documents in a VCS
 * project.
 */
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsDirectoryCommandHandler
    {
        void RefreshDirectoryTree(string folderPath);
        void CleanUp(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
    }
}
