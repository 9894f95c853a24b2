/*
 * Obtains the library interface, starting its server on demand, and lets the user browse for a
 * schematic symbol identified by path.
 */
using Melnotro.Designer.SystemDesign.External.Dxp;
using RT_Library;
using RT_LibraryInterface;

namespace Melnotro.Designer.SystemDesign.External.LibraryInterface
{
	internal static class LibraryInterfaceHelper
	{
		internal static ILibraryInterface GetLibraryInterface()
		{
			var libraryInterface = EDP.Utils.GetLibraryInterface();

			// On a null result the server is started and the lookup retried once; the result can
			// still be null.
			if (libraryInterface == null)
			{
				DxpHelper.StartServer("LibraryInterface");
				libraryInterface = EDP.Utils.GetLibraryInterface();
			}
			return libraryInterface;
		}

		internal static bool BrowseSymbol(this ILibraryInterface libraryInterface, ref string libraryIdentifier, ref string designItemId)
		{
			//Start SCH server before BrowseSymbol call to have SCH library symbols available
			Melnotro.Designer.SystemDesign.External.Sch.SchHelper.StartServer();
			string libraryPath;
			string libraryName;
			// The chosen library and item come back through the ref arguments; the path and name
			// outputs are discarded.
			return libraryInterface.BrowseSymbol(TLibIdentifierKind.eLibIdentifierKindPath, ref libraryIdentifier, ref designItemId,
				out libraryPath, out libraryName);
		}
	}
}
