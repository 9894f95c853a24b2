using MELMELIA.AppsCommon;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	/// <summary>
	/// The developer applications' project opener: a new project gets the library's globals file (and the
	/// user's custom globals, where enabled) as include files.
	/// </summary>
	public interface IDeveloperProjectOpener : IProjectOpener
	{
		void CreateGlobalsFiles(Project project);
	}
}
