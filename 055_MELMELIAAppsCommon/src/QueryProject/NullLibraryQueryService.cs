using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Autofac;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    [Lifetime(Lifetime.Singleton)]
    public class NullLibraryQueryService : ILibraryQueryService
    {
        /// <summary>
        /// Gets a null library standing in for the built-in MELMELIA library.
        /// </summary>
        public IXJEaseLibrary GetMelmeliaLibrary()
        {
            // Uses the same path as any other id, so the built-in library is also a null library.
            return GetLibraryById(LibraryIds.Melmelia);
        }

        /// <summary>
        /// 	Returns a null library with the given library Guid.
        /// </summary>
        /// <param name="id">Guid of library to return</param>
        public IXJEaseLibrary GetLibraryById(Guid id)
        {
            // A new instance on every call; two calls with the same id do not return the same
            // object.
            return new NullXJEaseLibrary(id);
        }

        /// <summary>
        /// 	Returns an invalid metadata instance for the given library Guid.
        /// </summary>
        /// <param name="id">Guid of library to return metadata for</param>
        public XJEaseLibraryMetadata GetLibraryMetadataById(Guid id)
        {

            // IsValid false and BuildNumber -1 mark the metadata as not describing a real library,
            // so callers can tell it from loaded metadata.
            return new XJEaseLibraryMetadata() { Id = id, BuildNumber = -1, Description = "", Path = "", ShortName = "", IsValid = false };
        }

        /// <summary>
        /// 	Returns an empty Guid, as no library can be found by name.
        /// </summary>
        /// <param name="name">Name of library to find Guid for.</param>
        public Guid GetLibraryIdByName(string name)
        {
            // Every name maps to Guid.Empty, so no name can be told apart from an unknown name.
            return Guid.Empty;
        }

        /// <summary>
        /// 	Find files that match certain search criteria. Always finds none.
        /// </summary>
        /// <param name="searchText">Text to seach for in library files.</param>
        /// <param name="typesToFind">The file type(s) to find.  If this is left blank, all file types are searched.</param>
        /// <returns>An empty list of library files.</returns>
        public IEnumerable<LibraryFile> FindFilesMatchingSearchCriteria(string searchText, params FileType[] typesToFind)
        {
            return Enumerable.Empty<LibraryFile>();
        }

        /// <summary>
        /// Returns a stack of categories that contain the library file specified. Always empty.
        /// </summary>
        /// <param name="file">File that the categories are being searched for.</param>
        /// <returns>Empty stack of category objects.</returns>
        public Stack<Category> FindCategoriesContainingFile(LibraryFile file)
        {
            return new Stack<Category>();
        }

        /// <summary>
        /// Retrieve the default test group name for a given file name in the library. Always null.
        /// </summary>
        /// <param name="fileName">The name of the library file whose default test group is to be retrieved.</param>
        public string? GetDefaultTestGroupName(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Does the library file on disk (or checksum of this file) match the one stored in the library.
        /// </summary>
        /// <param name="file">The file to check if it matches the library file.</param>
        /// <param name="libraryFileChecksum">The checksum of the file stored in the library of this file. Specify this to avoid having to look up the checksum in the library.</param>
        /// <param name="storedChecksum">The checksum of the file provided. Specify this to avoid having to calculate checksum of file.</param>
        /// <returns>Always null, as it is not known if there's a match.</returns>
        public bool? DoesChecksumMatch(MelmeliaFile file, string? libraryFileChecksum = null, string? storedChecksum = null)
        {
            // Null means unknown, which differs from false; a caller treating null as a mismatch
            // would reject every file.
            return null;
        }

        /// <summary>
        ///     Computes the checksum of a given file in a library.
        /// </summary>
        /// <param name="file">File whose checksum is to be calculated.</param>
        /// <param name="checksum">Calculated checksum</param>
        /// <returns>Always false.</returns>
        public bool TryCalculateFileChecksum(MelmeliaFile file, out string? checksum)
        {
            // The out value must be assigned before returning; it is always null alongside the
            // false result.
            checksum = null;
            return false;
        }

        /// <summary>
        /// Returns the checksum of a given file in the library. Works for templates and presets.
        /// </summary>
        /// <param name="file">File whose checksum is to be returned.</param>
        /// <param name="checksum">Checksum of the file in the library</param>
        /// <returns>Always false.</returns>
        public bool TryGetChecksumFromLibrary(MelmeliaFile file, out string? checksum)
        {
            // Like the calculation above, no checksum is ever available from this service.
            checksum = null;
            return false;
        }

    }

}
