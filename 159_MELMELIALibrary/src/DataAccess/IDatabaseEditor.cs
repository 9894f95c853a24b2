using System;
using System.Collections.Generic;

namespace MELMELIA.Library.DataAccess
{
    /// <summary>
    /// Provides functionality for editing a database.
    /// </summary>
    /// <remarks>
    /// This new version is intended to replace the use of ADO.Net datasets, which do not perform very
    /// well in this type of situation (as demonstrated by load testing with large databases).
    /// </remarks>
    public interface IDatabaseEditor : IDisposable
    {
        /// <summary>
        /// Gets or sets the Build number of the library.
        /// </summary>
        int BuildNumber { get; set; }

        /// <summary>
        /// Gets or sets the release date of the library.
        /// </summary>
        DateTime ReleaseDate { get; set; }

        /// <summary>
        /// Adds a new category to the database.
        /// </summary>
        /// <param name="category">Category to add.</param>
        void AddCategory(FlattenedCategory category);

        /// <summary>
        /// Adds a new list of changelog entries to the database.
        /// </summary>
        /// <remarks>
        /// Adding number of log items at a time is more efficient than adding multiple records one
        /// by one using <see cref="AddFile(LibraryFile)"/>.
        /// </remarks>
        /// <param name="entries">List of changelog entries, which must all relate to the same file.</param>
        void AddChangeLogEntries(IEnumerable<ChangeLogEntry> entries);

        /// <summary>
        /// Adds a new file to the database.
        /// </summary>
        /// <remarks>This method will be slow if more than one file needs to be added in a sequence;
        /// use <see cref="IDbConnection"/> instead.</remarks>
        /// <param name="file">File to add.</param>
        /// <returns>Id of the new file inserted.</returns>
        long AddFile(LibraryFile file);

        /// <summary>
        /// Add a new file -> include file mapping to the database.
        /// </summary>
        void AddIncludeFile(IncludeFileMapping mapping);

        /// <summary>
        /// Adds a parn number.
        /// </summary>
        void AddPartNumber(PartNumber part);

        /// <summary>
        /// Begin a new transaction.
        /// </summary>
        IEditorTransaction BeginTransaction();
    }

    /// <summary>
    /// Disposing a transaction without calling Commit rolls it back.
    /// </summary>
    public interface IEditorTransaction : IDisposable
    {
        /// <summary>
        /// Commit the active transaction.
        /// </summary>
        void Commit();
    }
}
