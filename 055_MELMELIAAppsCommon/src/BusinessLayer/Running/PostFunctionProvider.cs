/*
 * Reads the post-function and post-testing settings from a project's runner configuration and
 * turns them into function objects to run.
 */
using MELMELIA.Collections;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class PostFunctionProvider : IPostFunctionProvider
	{
		protected readonly Project m_preamble;

		/// <summary>
		/// Read from the preamble on each access rather than stored.
		/// </summary>
		protected PostFunctionsConfig Config => m_preamble.RunnerConfig.PostFunctions;

		public PostFunctionProvider(Project preamble)
		{
			m_preamble = preamble;
		}

		public virtual bool ShouldRunPostFunction => !string.IsNullOrEmpty(Config.PostFunction);
		public virtual bool ShouldRunPostTestingFunction => !string.IsNullOrEmpty(Config.PostTesting);

		public virtual PostFunctionFunction PostFunction => GetPostFunction(Config.PostFunctionProfile);
		public virtual PostTestingFunction PostTestingFunction => GetPostTestingFunction(Config.PostTestingProfile);
		public bool RunPostTestingAfterLogFileIsWritten => Config.RunPostTestingAfterLogFileIsWritten;

		/// <summary>
		/// Returns null when no post function name is configured; a null profile is replaced by an
		/// empty string.
		/// </summary>
		protected PostFunctionFunction GetPostFunction(string profile)
		{
			if (!ShouldRunPostFunction)
				return null;

			return new PostFunctionFunction(Config.PostFunction, profile ?? "");
		}

		/// <summary>
		/// Same rule for the post-testing function: null when none is configured, and an empty
		/// string for a null profile.
		/// </summary>
		protected PostTestingFunction GetPostTestingFunction(string profile)
		{
			if (!ShouldRunPostTestingFunction)
				return null;

			return new PostTestingFunction(Config.PostTesting, profile ?? "");
		}
	}
}
