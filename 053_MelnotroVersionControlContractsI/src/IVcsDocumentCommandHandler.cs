/*
 * Declares version control actions on single documents or file-name sets. Almost every method
 * takes the VCS project first, followed by either one document path or an IVcsFileNames set. Move
 * is the exception and works only on two paths. Comment-taking methods accept a keep flag with its
 * own default.
 */
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsDocumentCommandHandler
    {
        void Properties(RT_VcsInterfaces.IVcsProject project, string document);
        void Differences(RT_VcsInterfaces.IVcsProject project, string document);
        RT_VcsInterfaces.IVcsRevisions GetRevisions(RT_VcsInterfaces.IVcsProject project, string document);
        /// <summary>
        /// Background counterpart of GetRevisions, mirroring the
        /// GetRevisions/BackgroundGetRevisions pair on IVcsBackgroundService.
        /// </summary>
        RT_VcsInterfaces.IVcsRevisions BackgroundGetRevisions(RT_VcsInterfaces.IVcsProject project, string document);
        /// <summary>
        /// keep defaults to true here but to false on Add, so a caller that omits it gets a
        /// different choice for each of the two methods.
        /// </summary>
        void CheckIn(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents, string comment, bool keep = true);
        void Add(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents, string comment, bool keep = false);
        void Delete(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames fileNames);
        void Resolve(RT_VcsInterfaces.IVcsProject vcsProject, RT_VCSFileNames.IVcsFileNames fileNames);
        void Revert(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames fileNames, bool silentMode = false);
        /// <summary>
        /// Takes no project; both arguments are full paths.
        /// </summary>
        void Move(string fullPath, string newFullPath);
        void Remove(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        void History(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        void Refresh(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        void Commit(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        /// <summary>
        /// usePCBCopperDifference has no default and must always be given.
        /// </summary>
        void CompareWithHead(RT_VcsInterfaces.IVcsProject project, string fullPath, bool usePCBCopperDifference);
    }
}
