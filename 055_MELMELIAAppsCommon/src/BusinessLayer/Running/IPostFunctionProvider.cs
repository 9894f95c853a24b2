using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>
    /// Tells whether the post and post-testing functions should run, and supplies them.
    /// </summary>
    public interface IPostFunctionProvider
    {
        /// <summary>
		/// the runner metadata to check if post function should run or not
		/// </summary>
        bool ShouldRunPostFunction { get; }

		/// <summary>
		/// the runner metadata to check if post testing function should run or not
		/// </summary>
		bool ShouldRunPostTestingFunction { get; }

		/// <summary>
		/// Returns the Post function
		/// </summary>
		PostFunctionFunction PostFunction { get; }

		/// <summary>
		/// Returns the Post testing function
		/// </summary>
		PostTestingFunction PostTestingFunction { get; }

        /// <summary>
        /// When true, the post-testing function runs only after the log file has been written, so
        /// it can read the finished log.
        /// </summary>
        bool RunPostTestingAfterLogFileIsWritten { get; }
    }
}
