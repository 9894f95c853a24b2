using System.IO;
using DXP;
using RT_IntegratedLibrary;

namespace IntegratedLibrary
{
    /// <summary>
    /// Integrated Library Global Variables.
    /// </summary>
    public static class GlobalVars
    {
        /// <summary>
        /// Gets the supported local library type (.IntLib, .DbLib, .SVNDbLib).
        /// </summary>
        public static readonly TLibraryType[] SupportedLocalLibTypes = new[]
            { TLibraryType.ltLocalLib, TLibraryType.ltLocalDbLib, TLibraryType.ltLocalSVNDbLib };

        /// <summary>
        /// Computed once and shared by every path check.
        /// </summary>
        private static readonly char[] InvalidPathChars = Path.GetInvalidPathChars();

        /// <summary>
        /// Cached after the first non-null lookup; a null result is not cached, so the lookup is
        /// retried on the next access.
        /// </summary>
        private static ILibraryServer integratedLibraryServer;

        public static ILibraryServer IntegratedLibraryServer
        {
            get { return integratedLibraryServer ?? (integratedLibraryServer = GetIntegratedLibraryServer()); }
        }

        public static ILibraryDataReader LibraryDataReader
        {
            get
            {
                var libraryServer = IntegratedLibraryServer;
 
                return libraryServer == null ? null : libraryServer.GetDataReader();
            }
        }

        /// <summary>
        /// The integrated library server's factory of place objects; null without that server.
        /// </summary>
        public static ILibraryDocumentFactory DocumentFactory
        {
            get { return IntegratedLibraryServer as ILibraryDocumentFactory; }
        }

        private static ILibraryServer GetIntegratedLibraryServer()
        {
            if (DXP.GlobalVars.Client == null)
            {
                return null;
            }

            return DXP.GlobalVars.Client.GetServerModuleByName("IntegratedLibrary") as ILibraryServer;
        }

        /// <summary>
        /// Null, empty and whitespace-only paths count as having no invalid characters and so reach
        /// the later checks.
        /// </summary>
        private static bool ContainsInvalidPathCharacters(string filePath)
        {
            return !string.IsNullOrWhiteSpace(filePath) && !(filePath.IndexOfAny(InvalidPathChars) < 0);
        }

        /// <summary>
        /// Determines a library is a database library or not.
        /// </summary>
        /// <param name="libraryPath">The full path to the library file.</param>
        /// <returns>True when the library is a database library.</returns>
        public static bool IsDbLibrary(string libraryPath)
        {
            // Any exception, including one from a null client, makes the answer false.
            try
            {
                if (ContainsInvalidPathCharacters(libraryPath))
                {
                    return false;
                }

                var extension = Path.GetExtension(libraryPath);
                // Path.GetExtension returns the leading dot, so an extension such as ".SVNDbLib"
                // never equals this text; the document-kind check below is what decides.
                if (string.Equals("SVNDbLib", extension, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Asks the client for the document kind; both plain and SVN database kinds count,
                // compared ignoring case.
                var documentKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(libraryPath);

                return string.Equals(documentKind, "DATABASELIB", System.StringComparison.OrdinalIgnoreCase) ||
                       string.Equals(documentKind, "SVNDATABASELIB", System.StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines a library is a integrated library or not.
        /// </summary>
        /// <param name="libraryPath">The full path to the library file.</param>
        /// <returns>True when the library is a integrated library.</returns>
        public static bool IsIntLibrary(string libraryPath)
        {
            // Any exception is turned into false.
            try
            {
                if (ContainsInvalidPathCharacters(libraryPath))
                {
                    return false;
                }

                var extension = Path.GetExtension(libraryPath);

                // Only the file extension is checked, ignoring case; the file itself is not
                // opened.
                return string.Equals(extension, ".IntLib", System.StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
    }
}
