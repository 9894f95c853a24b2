using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Service that provides status conversion for Version Control statuses.
    /// </summary>
    public interface IVcsStatusService
    {
        /// <summary>
        /// Gets a textual representation of the specified status.
        /// </summary>
        /// <param name="status">The status of a Version Control file.</param>
        /// <returns> A string that describes the status given as input.</returns>
        string GetStatusString(TVCSStatusSet status);
    }
}
