/*
 * Looks up libraries by id or name and searches them for files by text and file type. It also
 * finds the stack of categories that holds a file, gives default test group names, and calculates,
 * fetches or compares file checksums.
 */
using System;
using System.Collections.Generic;
using MELMELIA.IO;
using MELMELIA.Library;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface ILibraryQueryService
    {
        XJEaseLibraryMetadata GetLibraryMetadataById(Guid id);
        IXJEaseLibrary GetLibraryById(Guid id);
        IXJEaseLibrary GetMelmeliaLibrary();
        Guid GetLibraryIdByName(string name);
        IEnumerable<LibraryFile> FindFilesMatchingSearchCriteria(string searchText, params FileType[] typesToFind);
        Stack<Category> FindCategoriesContainingFile(LibraryFile file);
        string GetDefaultTestGroupName(string fileName);
        /// <summary>
        /// The result is nullable, so a caller can get a third answer besides match and mismatch.
        /// </summary>
        bool? DoesChecksumMatch(MelmeliaFile file, string libraryFileChecksum = null, string storedChecksum = null);
        bool TryCalculateFileChecksum(MelmeliaFile file, out string checksum);
        bool TryGetChecksumFromLibrary(MelmeliaFile file, out string checksum);
    }
}
