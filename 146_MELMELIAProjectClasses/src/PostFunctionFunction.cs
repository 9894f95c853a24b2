namespace MELMELIA.ProjectClasses {
	/// <summary>
	/// A post-function function: run after each test function.
	/// </summary>
	public class PostFunctionFunction : PrePostFunction {
		/// <summary>
		/// See base class.
		/// </summary>
		public PostFunctionFunction(string function, string profile) : base(function, profile) { }

		/// <inheritdoc />
		public override RunnerTestFunction Modify(RunnerTestFunctionProperties props) {
			return this;
		}

		/// <inheritdoc />
		public override RunnerTestFunction CopyWithNewID() => this;
	}
}
