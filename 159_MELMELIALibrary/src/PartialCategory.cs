using System.Collections.Generic;
using System;

namespace MELMELIA.Library
{
  /// <summary>
  /// Hides the remote bits of libraries so that it can be used in search results
  /// </summary>
  class PartialCategory : Category, IEnumerable<LibraryFile>
  {
    /// <summary>
    /// Holds only the files added to it, not the whole remote category.
    /// </summary>
    public override IEnumerable<LibraryFile> Files => m_files;
    public override Guid LibraryId { get; }

    public PartialCategory(string name, Guid id) : base(name)
    {
      LibraryId = id;
    }

    public void Add(LibraryFile file)
    {
      m_files.Add(file);
    }

    /// <summary>
    /// Declared with new because the base class also exposes a GetEnumerator; this one enumerates
    /// the files, which also lets collection initialisers call Add.
    /// </summary>
    public new IEnumerator<LibraryFile> GetEnumerator()
    {
      return Files.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private readonly List<LibraryFile> m_files = new List<LibraryFile>();
  }
}
