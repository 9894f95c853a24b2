/*
 * Null-object library file. One lazily created shared instance has empty name, description,
 * contents and checksum, version 0.0, a file type cast from int.MaxValue, and no part numbers,
 * include files or history, so callers can use it where a file is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Library
{
  public class NullLibraryFile : LibraryFile
  {
    public static NullLibraryFile Instance => m_instance.Value;

    public override IEnumerable<string> PartNumbers => Enumerable.Empty<string>();

    public override IEnumerable<LibraryFile> IncludeFilesInSameLibrary => Enumerable.Empty<LibraryFile>();

    /// <summary>
    /// Returns a new empty array on each access.
    /// </summary>
    public override byte[] Contents => new byte[0];

    public override string CheckSum => "";

    public override IEnumerable<ChangeLogEntry> History => Enumerable.Empty<ChangeLogEntry>();

    private NullLibraryFile() :
      base("", "", "", NoVersion, (FileType)int.MaxValue, -1, NoVersion)
    {
    }

    /// <summary>
    /// Creates a new Version(0, 0) on each call.
    /// </summary>
    private static Version NoVersion => new Version(0, 0);

    private static readonly Lazy<NullLibraryFile> m_instance =
      new Lazy<NullLibraryFile>(() => new NullLibraryFile());
  }
}
