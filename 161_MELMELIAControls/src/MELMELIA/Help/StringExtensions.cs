using MELMELIA.Common;

namespace MELMELIA.Help
{
	static class StringExtensions
	{
		/// <summary>
		/// Rewrites a .chm name to the same name with .belritix, e.g. "manual.chm" becomes
		/// "manual.belritix"; other names are returned as given.
		/// </summary>
		public static string FixupHelpFilename(this string filename)
		{
			if (filename.Length > 0 && PathUtils.HasExtension(filename, ".chm"))
				return System.IO.Path.ChangeExtension(filename, ".belritix");

			return filename;
		}
	}
}
