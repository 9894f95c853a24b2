/*
 * Null-object library. Every search and hierarchy call returns an empty sequence, names and paths
 * are empty strings, the build number is -1 and compatibility checks fail. GetFile hands back the
 * shared NullLibraryFile instead of null, so callers need no null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Library
{
  public class NullXJEaseLibrary : IXJEaseLibrary
  {
    public int BuildNumber => -1;

    /// <summary>
    /// The setter is internal, so only code in this assembly can change which library id this
    /// placeholder claims.
    /// </summary>
    public Guid Id { get; internal set; }
    public string Description => "";
    public string Name => "";
    public IEnumerable<Category> TopLevelCategories => Enumerable.Empty<Category>();

    /// <summary>
    /// Without an argument, the id is Guid.Empty.
    /// </summary>
    public NullXJEaseLibrary() : this(Guid.Empty) { }
    public NullXJEaseLibrary(Guid id)
    {
      Id = id;
    }

    public bool CheckCompatibility(Version version) => false;

    public void Dispose()
    {
    }

    /// <summary>
    /// Returns the same placeholder file for every name.
    /// </summary>
    public LibraryFile GetFile(string fileName) => NullLibraryFile.Instance;

    public string GetFullFilename(LibraryFile file) => "";

    public IEnumerable<Category> MakeCategoryHierarchy(IEnumerable<LibraryFile> files) => Enumerable.Empty<Category>();

    public IEnumerable<LibraryFile> SearchByPartNumber(string partNumber) => Enumerable.Empty<LibraryFile>();

    public IEnumerable<LibraryFile> SearchFiles(string text, params FileType[] typesToFind) => Enumerable.Empty<LibraryFile>();

    public IEnumerable<LibraryFile> SearchFiles(string text, LibraryFileProperty searchType, params FileType[] typesToFind) => Enumerable.Empty<LibraryFile>();
  }
}
