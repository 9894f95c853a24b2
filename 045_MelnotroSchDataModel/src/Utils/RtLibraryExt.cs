/*
 * Converts between a library identifier string and its identifier kind.
 * GetLibIdentifierKindFromIdentifier classifies a stored identifier. CalculateLibraryIdentifier
 * builds one from a library path for a chosen kind, appending /table for database libraries. The
 * classifier strips that suffix before looking at the rest, and both ask ClientUtils for the
 * document kind of a path.
 */
using System;
using System.IO;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.DataModel.Utils
{
    public static class RtLibraryExt
    {
        public static RT_Library.TLibIdentifierKind GetLibIdentifierKindFromIdentifier(this string libIdentifier)
        {
            if (string.IsNullOrEmpty(libIdentifier))
            {
                return RT_Library.TLibIdentifierKind.NotSet;
            }
            else if (IsVaultIdentifier(libIdentifier))
            {
                return RT_Library.TLibIdentifierKind.Vault;
            }

            // Everything from the first slash on is treated as a table suffix and ignored, so
            // Parts.SvnDbLib/Caps is classified as Parts.SvnDbLib; an identifier starting with a
            // slash leaves nothing and counts as NotSet.
            var identifier = libIdentifier;
            var slashIndex = identifier.IndexOf('/');
            if (slashIndex != -1)
            {
                identifier = identifier.Substring(0, slashIndex);
            }

            if (string.IsNullOrEmpty(identifier))
            {
                return RT_Library.TLibIdentifierKind.NotSet;
            }

            // Any rooted form such as C:\Libs\Parts.SvnDbLib is a Path; otherwise a name the
            // client recognizes as a document kind is a Filename and anything else a RootName.
            if (!string.IsNullOrEmpty(Path.GetPathRoot(identifier)))
            {
                return RT_Library.TLibIdentifierKind.Path;
            }

            var type = ClientUtils.Instance.GetDocumentKindFromDocumentPath(identifier);
            if (string.IsNullOrEmpty(type) || type.StartsWith("UNKNOWN", StringComparison.OrdinalIgnoreCase))
            {
                return RT_Library.TLibIdentifierKind.RootName;
            }

            return RT_Library.TLibIdentifierKind.Filename;
        }

        public static string CalculateLibraryIdentifier(this RT_Library.TLibIdentifierKind kind, string libraryPath, string adbTableName)
        {
            var libraryIdentifier = string.Empty;

            // NotSet, Vault and any other kind fall through with an empty identifier, which also
            // prevents the table suffix below from being added.
            switch (kind)
            {
                case RT_Library.TLibIdentifierKind.RootName:
                    libraryIdentifier = Path.GetFileNameWithoutExtension(libraryPath);
                    break;
                case RT_Library.TLibIdentifierKind.Filename:
                    libraryIdentifier = Path.GetFileName(libraryPath);
                    break;
                case RT_Library.TLibIdentifierKind.Path:
                    libraryIdentifier = libraryPath;
                    break;
            }

            // Example: Filename kind, path C:\Libs\Parts.SvnDbLib and table Caps give
            // Parts.SvnDbLib/Caps, while RootName gives Parts/Caps.
            if (!string.IsNullOrEmpty(libraryIdentifier) && !string.IsNullOrEmpty(adbTableName) && IsDBLibrary(libraryPath))
            {
                libraryIdentifier += $"/{adbTableName}";
            }

            return libraryIdentifier;
        }

        private static bool IsDBLibrary(string libraryPath)
        {
            if (".SVNDbLib".Equals(Path.GetExtension(libraryPath), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var documentKind = ClientUtils.Instance.GetDocumentKindFromDocumentPath(libraryPath);
            return "DATABASELIB".Equals(documentKind, StringComparison.OrdinalIgnoreCase) ||
                   "SVNDATABASELIB".Equals(documentKind, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsVaultIdentifier(string libraryIdentifier)
        {
            return string.Equals(libraryIdentifier, "<Company> Vault", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(libraryIdentifier, "<Company> Server", StringComparison.OrdinalIgnoreCase);
        }
    }
}
