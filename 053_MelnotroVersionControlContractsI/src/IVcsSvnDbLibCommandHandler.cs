/*
 * Declares SVN database library commands. One finds the VCS project for a library document path,
 * and the others check out the library's working folders or set that command's state.
 */
using RT_ClientServerInterface;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsSvnDbLibCommandHandler
    {
        // SVN DbLib
        IVcsProject SVNDblibDoc_GetSVNDbLibVCSProject(string fullPath);

        void SetCheckoutSVNDBLIBWorkingFoldersState(IDXPSVNDatabaseLibDocument svnDbLibDoc, ICommandState state);
        bool CheckoutSVNDBLIBWorkingFolders(IDXPSVNDatabaseLibDocument svnDbLibDoc);
    }
}
