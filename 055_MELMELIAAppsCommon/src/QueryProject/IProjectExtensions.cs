using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// Lookups go through the board and device indexers by name; their behaviour for an unknown
    /// name follows those indexers.
    /// </summary>
    public static class IProjectExtensions
    {
        /// <summary>
        /// Extension method which finds the Device in a Project corresponding to a given Device descriptor
        /// </summary>
        /// <param name="project">Project to search</param>
        /// <param name="descriptor">Device descriptor to find</param>
        /// <returns>Device corresponding to Device descriptor, or null if there isn't one</returns>
        public static Device? FindDevice(this IProject project, DeviceDescriptor descriptor)
        {
            Board? board = project.Boards[descriptor.BoardName];
            // A missing board returns null rather than reaching the device lookup.
            if (board == null)
            {
                return null;
            }

            return board.Devices[descriptor.Reference];
        }
    }
}
