using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses {
	/// <summary>
	/// A post-testing function.
	/// </summary>
	public class PostTestingFunction : PrePostFunction {
		/// <summary>
		/// See base class.
		/// </summary>
		public PostTestingFunction(string function, string profile) : base(function, profile) { }

		/// <inheritdoc />
		public override RunnerTestFunction Modify(RunnerTestFunctionProperties props) {
			// Post-testing functions don't require modification, so it's simple to just return
			// itself.
			return this;
		}

		/// <inheritdoc />
		public override RunnerTestFunction CopyWithNewID() => this;
	}
}
