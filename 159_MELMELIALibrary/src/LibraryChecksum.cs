/*
 * Computes the checksum string for a library file. Normally it is the MD5 of the file's bytes. A
 * module package can instead carry its checksum as the name of an inner entry ending in
 * ".checksum".
 */
using System.IO;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.Library
{
	public static class LibraryChecksum
	{
		private const string m_moduleChecksumExtension = ".checksum";

		public static string Calculate(string filename)
		{
			return IoHelpers.WrapIoExceptions(() => PathUtils.HasExtension(filename, ".xjmodule") ? ExtractModuleChecksum(filename) : Checksum.Md5.CalculateFromFile(filename));
		}

		public static string Calculate(byte[] contents)
		{
			return Checksum.Md5.Calculate(contents);
		}

		private static string ExtractModuleChecksum(string filename)
		{
			using var reader = new PackFileReader(filename);
			var checksumFile = reader.Files.FirstOrDefault(f => PathUtils.HasExtension(f, m_moduleChecksumExtension));

			if (checksumFile == null)
			{
				// calculate the checksum outside of the module file
				return Checksum.Md5.CalculateFromFile(filename);
			}

			// The entry's name without its extension is the checksum, e.g. "abc.checksum" gives
			// "abc".
			return Path.GetFileNameWithoutExtension(checksumFile);
		}
	}
}
