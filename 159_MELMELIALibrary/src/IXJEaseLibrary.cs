using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Library
{
    /// <summary>
    /// The "live" XJEaseLibrary object. Supports opening connections to the library and allows access to
    /// files and categories and so on.
    /// </summary>
    public interface IXJEaseLibrary : IDisposable
    {
        /// <summary>
        /// Get the build number of this library.
        /// </summary>
        int BuildNumber { get; }

        /// <summary>
        /// Gets the Id of this library.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Get the description of this library.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The name of this library, as configured in XJFlash.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Get all the top-level categories in this database (i.e. the categories that have no parent category).
        /// nb. this doesn't spawn a new database connection (though it may if new categories or files
        /// are available and need to be lazy-loaded), so this connection should NOT be disposed, unlike the
        /// categories returned by GetFilesByType.
        /// </summary>
        IEnumerable<Category> TopLevelCategories { get; }

        /// <summary>
        /// Get a specific <see cref="LibraryFile"/> from the database.
        /// </summary>
        LibraryFile GetFile(string fileName);

        /// <summary>
        /// Search for library files that match the given search parameter.
        /// </summary>
        /// <param name="text">The text to search for.</param>
        /// <param name="typesToFind">The type(s) of files to return.</param>
        /// <returns>A set of files matching the search text.</returns>
        IEnumerable<LibraryFile> SearchFiles(string text, params FileType[] typesToFind);

        /// <summary>
        /// Search for library files that match the given search parameter.
        /// </summary>
        /// <param name="text">The text to search for.</param>
        /// <param name="searchType">The type of search to perform.</param>
        /// <param name="typesToFind">The type(s)of files to find.</param>
        /// <returns>A set of files matching the search text.</returns>
        IEnumerable<LibraryFile> SearchFiles(string text, LibraryFileProperty searchType, params FileType[] typesToFind);

        /// <summary>
        /// Take a list of files and create Categories with the required sub-categories to hold all of the files in 
        /// the list. <see cref="Category"/> objects contain all their sub-categories so only the top-level categories will
        /// be returned from this function.
        /// </summary>
        IEnumerable<Category> MakeCategoryHierarchy(IEnumerable<LibraryFile> files);

        /// <summary>
        /// Search the database for files contains any parts that match the provided
        /// part number.
        /// </summary>
        IEnumerable<LibraryFile> SearchByPartNumber(string partNumber);

        /// <summary>
        /// Checks the library file against the current client version.
        /// The library file should be able to compare it's Compatibility version against the supplied version.
        /// </summary>
        /// <returns> True if the file is compatible </returns>
        bool CheckCompatibility(Version version);

        /// <summary>
        /// Takes a LibaryFile and returns the dynamically generated path to the file.
        /// </summary>
        string GetFullFilename(LibraryFile file);
    }
}
