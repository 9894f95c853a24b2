using MELMELIA.AppsCommon.BusinessLayer.SaveAs;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// A very small API that the BusinessLayer can use to present a modal form that allows the user to
	/// select a new project path, as one would in the "Save As..." functionality provided in many applications.
	/// </summary>
	public interface ISaveAsPresenter
	{
		/// <summary>
		/// Presents the user with a [Save As] dialog, and returns the path selected by the user, or an empty
		/// string if the user cancels. 
		/// </summary>
		/// <param name="title">The title to use on the dialog (2019.4+ - previously hard-coded to [Save As])</param>
		/// <param name="initialDirectory">The initial directory to use on the dialog</param>
		/// <param name="initialFilename">As the wrapped FileDialog class has a somewhat dysfunctional [filename]
		/// property, which can't be reliably set, we have to use this to specify an initial filename (avoids
		/// relying on a default name).</param>
		/// <returns>Path where the user wants to Save the project, or an empty string if the user cancels.</returns>
		SaveProjectDestination GetPath(string title, string initialDirectory, string initialFilename = null,
			bool showAdditionalFiles = true);
	}
}
