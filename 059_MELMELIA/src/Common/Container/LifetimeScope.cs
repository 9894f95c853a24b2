namespace MELMELIA.Common.Container
{
	/// <summary>
	/// Identifies where a singleton resolved instance is created, either in its own lifetime scope under the root, or in the child scope at which it is requested.
	/// </summary>
	public enum LifetimeScope 
	{
		/// <summary>
		/// No scope is named for the instance.
		/// </summary>
		None,
		/// <summary>
		/// The first lifetime.
		/// </summary>
		MainForm,
		/// <summary>
		/// A user with a specific runner settings setup/panel layout that is shared by all projects they run.
		/// </summary>
		RunnerUser,
		/// <summary>
		/// Project level services (_Stuff.zip or Test Suite slice) e.g. part of IProject
		/// </summary>
		Project,
		/// <summary>
		/// GUI Screen level services (that may be shared by containers)
		/// </summary>
		Screen
	}
}
