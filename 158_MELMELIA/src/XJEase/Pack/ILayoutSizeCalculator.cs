using System.Threading;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Pack
{
    /// <summary>
    /// Calculates the size required for the packed video layout. The size of the video layout is an estimation based
    /// on all of the different viewmodels within the project and how much space they require.  
    /// </summary>
    public interface ILayoutSizeCalculator
    {
        /// <summary>
        /// Calculates the paced layout size.
        /// </summary>
        /// <param name="project">The project we are calculating the packed layout size for.</param>
        /// <param name="cancelToken">A token allowing us to cancel the calculation if it's taking too long.</param>
        /// <remarks>
        /// This takes into account the minimum sizes (height and width) for all the visible view models within the
        /// project and calculates how much space they require.
        /// </remarks>
        int CalculatePackedLayoutSize(Project project, CancellationToken cancelToken);
    }
}
