/*
 * Carries one version control command request: the command, the VCS project, the file names, the
 * document view, and two mode flags.
 */
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsCommandData
    {
        RT_VcsInterfaces.TVcsCommand Command { get; set; }
        RT_VcsInterfaces.IVcsProject VcsProject { get; set; }
        RT_VCSFileNames.IVcsFileNames FileNames { get; set; }
        RT_ClientServerInterface.IServerDocumentView View { get; set; }
        bool IsCheckoutSVNDBLIBWorkingFolders { get; set; }
        bool IsCopperCompareMode { get; set; }
    }
}
