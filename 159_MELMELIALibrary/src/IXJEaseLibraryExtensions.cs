using MELMELIA.ProjectClasses;

namespace MELMELIA.Library
{
	public static class IXJEaseLibraryExtensions
	{
		public static bool IsMelmeliaLibrary(this IXJEaseLibrary library)
		{
			// True only for the library with the fixed Melmelia id.
			return library.Id == LibraryIds.Melmelia;
		}
	}
}
