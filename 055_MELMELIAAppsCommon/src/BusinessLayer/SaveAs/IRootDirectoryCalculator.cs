using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	/// <summary>
	/// Because we enumerate through all project files before deciding whether to copy a given file,
	/// and because we don't want to necessarily copy the entire directory structure, we need to
	/// calculate what the common root directory is between MELMELIA.IO.MelmeliaFiles. For example,
	/// if I start up and try to "Save As", and my MELMELIA.IO.MelmeliaFiles reference C:/projects/my_new_project/a and
	/// C:/projects/my_new_project/b, then unless I have Keep Directory Structure checked, I want
	/// C:/projects/my_new_project to be my "new" root directory, and for only those two dirs to be copied. If
	/// instead one is in C:/projects/my_new_project/design/project and the other in
	/// C:/projects/my_new_project/libs/watermarks, and again Keep Directory Structure is unchecked, I again
	/// want the _new_ RootDirectory to be C:\projects\my_new_project. Finally, in most cases at
	/// least one MELMELIA.IO.MelmeliaFile will be the project file, so we'll want to go back down a directory
	/// from :/projects/my_new_project and set RootDirectory to be C:\projects. In part, this simply
	/// allows us to keep both the new project file and the source code in the same directory by default.
	/// (Providing "Keep directory structure" option).
	/// </summary>
	internal interface IRootDirectoryCalculator
	{
		/// <summary>
		/// Current answer to the question: What is the root directory of all these project files?
		/// </summary>
		string RootDirectory { get; }

		/// <summary>
		/// Given a model, which may be a project file, location, library or BSDL, update the
		/// current root directory.
		/// </summary>
		/// <remarks>
		/// This method would ideally be an unnecessary evil, but ProjectFile needs to track whether
		/// it has a root library, and therefore this is the easiest way of (re-)evaluating the root
		/// directory.
		/// </remarks>
		void ReEvaluateRootDirFromFile(MelmeliaFile file);

		/// <summary>
		/// Given a directory, update the current root directory.
		/// </summary>
		/// <remarks>
		/// This method would ideally be an unnecessary evil, but ProjectFile needs to track whether
		/// it has a root library, and therefore this is the easiest way of (re-)evaluating the root
		/// directory.
		/// </remarks>
		void ReEvaluateRootDirFromDirectory(MelmeliaFile directory);
	}
}
