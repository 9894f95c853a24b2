using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// IVcsPanel interface.
    /// This interface provides the method to get selected elements.
    /// </summary>
    public interface IVcsPanel
    {
        /// <summary>
        /// Returns currently focused VCS project.
        /// </summary>
        IVcsProject GetFocusedVcsProject();

        /// <summary>
        /// Returns IVcsFileNames of selected items
        /// </summary>
        /// <returns>IVcsFileNames</returns>
        IVcsFileNames GetSelectedObjects();

        /// <summary>
        /// Returns list of selected folders (contained in a IVcsFileNames object)
        /// </summary>
        /// <returns>IVcsFileNames</returns>
        IVcsFileNames GetSelectedFolders();
    }
}
