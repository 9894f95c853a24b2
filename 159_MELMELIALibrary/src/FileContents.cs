/*
 * Pairs a file's raw bytes with their checksum string, both fixed at construction.
 */
namespace MELMELIA.Library
{
	internal class FileContents
	{
		public readonly byte[] Data;
		public readonly string CheckSum;

		public FileContents(byte[] contents, string checksum)
		{
			Data = contents;
			CheckSum = checksum;
		}
	}
}
