/*
 * Treats two library files as equal when both their file name and their library id match, ignoring
 * version and contents; the hash code uses the same two fields.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Library
{
	public class LibraryFileEqualityComparer : IEqualityComparer<LibraryFile>
	{
		public static LibraryFileEqualityComparer Instance = new LibraryFileEqualityComparer();

		public bool Equals(LibraryFile x, LibraryFile y)
		{
			return x.FileName == y.FileName && x.LibraryId == y.LibraryId;
		}

		public int GetHashCode(LibraryFile obj)
		{
			return HashCode.Combine(obj.FileName, obj.LibraryId);
		}
	}
}
