/*
 * Decides whether to copy a file: never when null, when it is shareable code and copyXjease is
 * false, or when it already sits at destinationPath.
 */
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	static class MelmeliaFileExtensions
	{
		public static bool ShouldCopy(this MelmeliaFile file, string destinationPath, bool copyXjease)
		{
			if(file == null)
			{
				return false;
			}

			if(!copyXjease && file.Type.IsShareableXjeaseCodeFile())
			{
				return false;
			}

			return !PathUtils.PathsEqual(file.GetAbsolutePath(), destinationPath);
		}
	}
}
