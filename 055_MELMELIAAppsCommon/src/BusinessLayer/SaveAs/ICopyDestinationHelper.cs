using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	/// <summary>
	/// Maps a source file or directory to where it will be copied under the new project.
	/// </summary>
	internal interface ICopyDestinationHelper
	{
		/// <summary>
		/// Given a project destination directory and file path, work out the absolute destination
		/// path the file should be copied to
		/// </summary>
		string GetCopyDestination(MelmeliaFile fileOrDirectory);
	}
}
