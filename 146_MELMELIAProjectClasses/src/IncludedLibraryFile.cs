/*
 * Identifies one library file a project includes by file name, version, checksum and library id.
 * The constructor rejects nulls and supplies a default library id. Equality and hashing use the
 * same comparers, so files that compare equal also hash equal.
 */
using System;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses.Loading;

namespace MELMELIA.ProjectClasses
{
	public class IncludedLibraryFile : IHasKey, IEquatable<IncludedLibraryFile>
	{
		public IncludedLibraryFile(string filename, Version version, string checksum, Guid? libraryId = null)
		{
			FileName = filename ?? throw new ArgumentNullException(nameof(filename));
			Version = version ?? throw new ArgumentNullException(nameof(version));
			Checksum = checksum ?? throw new ArgumentNullException(nameof(checksum));
			// An omitted library id becomes LibraryIds.Melmelia, so LibraryId is never null.
			LibraryId = libraryId ?? LibraryIds.Melmelia;
		}

		public string FileName { get; }
		public Version Version { get; }
		public string Checksum { get; }
		public Guid LibraryId { get; }

		public string Key => FileName;

		public bool Equals(IncludedLibraryFile other)
		{
			if (other is null)
				return false;

			// File names compare with the path rules in PathUtils and checksums ignore case, so
			// "ABC" and "abc" checksums match.
			return PathUtils.PathsEqual(this.FileName, other.FileName)
				&& this.Version.Equals(other.Version)
				&& string.Equals(this.Checksum, other.Checksum, StringComparison.OrdinalIgnoreCase)
				&& this.LibraryId == other.LibraryId;
		}

		public override bool Equals(object obj)
			=> this.Equals(obj as IncludedLibraryFile);
		public override int GetHashCode()
		{
			var hash = new HashCode();

			// Each field is hashed with the comparer Equals uses for it, keeping Equals and
			// GetHashCode consistent.
			hash.Add(FileName, PathUtils.PathComparer);
			hash.Add(Version);
			hash.Add(Checksum, StringComparer.OrdinalIgnoreCase);
			hash.Add(LibraryId);

			return hash.ToHashCode();
		}

		public override string ToString()
			=> $"{FileName} v{Version} #{Checksum}";
	}
}
