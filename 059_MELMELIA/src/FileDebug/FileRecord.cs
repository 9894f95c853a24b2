using System;

namespace MELMELIA.FileDebug
{
	/// <summary>
	/// An in-memory representation of a set of bytes in a file.
	/// </summary>
	unsafe readonly struct FileRecord
	{
		/// <summary>
		/// The struct keeps only the pointer and length; the buffer's lifetime is managed elsewhere
		/// and must outlast this record.
		/// </summary>
		public FileRecord(void* buffer, long length)
		{
			this.Buffer = buffer;
			this.Length = length;
		}

		/// <summary>
		/// A pointer to a buffer that contains the file's contents.
		/// </summary>
		public void* Buffer { get; }

		/// <summary>
		/// Length in bytes of the file.
		/// </summary>
		public long Length { get; }
	}
}
