/*
 * Gives access to the entries of a pack archive. Reads go straight to a PackFileReader. A writable
 * open instead hands out a temp-file stream; disposing that stream writes the temp file back into
 * the archive through a PackFileWriter, replacing any entry of the same name. The PackFile and
 * each open writable stream hold one reference each. When the last reference is released, the
 * archive is compacted if anything was committed, and the reader and temp dir are closed. Also
 * escapes board names into ODB++ directory names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.IO
{
	public class PackFile : IDisposable
	{
		public const string ManifestFileName = ".manifest";
		public const string ProjectDirectoryFileName = ".projectDir";
		public const string VersionFileName = ".version";
		public const string SignatureFileName = ".sign";
		public const string OdbPlusPlusDir = ".odb++";

		public const int HeaderLength = 4;
		public const int EntryHeaderLength = 4;

		internal const uint MagicNumber = 0x4b504a58;
		internal const int MaxFilenameLength = 260;
		readonly PackFileReader m_reader;
		public string Filename { get; }
		public bool IsReadOnly { get; }
		public IEnumerable<string> Files { get => m_reader.Files; }

		/// <summary>
		/// Counts the PackFile itself (from the constructor) plus each live UnpackedFileStream.
		/// Disposing the PackFile while a write stream is still open delays closing until that
		/// stream is disposed.
		/// </summary>
		int m_refCount;

		/// <summary>
		/// Holds the temp files behind writable streams; it is only created the first time a
		/// writable stream is opened.
		/// </summary>
		private readonly LazyDisposable<TempDir> m_tempDir = new LazyDisposable<TempDir>(() => new TempDir());
		bool m_isModified;
		bool m_disposed;

		public PackFile(string filename, bool isReadOnly = true)
		{
			// A relative name is resolved against the current working directory.
			Filename = PathUtils.IsAbsolute(filename) ? filename : Path.GetFullPath(filename);
			IsReadOnly = isReadOnly;
			m_reader = new PackFileReader(filename, !isReadOnly);
			AddRef();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The m_disposed guard makes repeated Dispose calls release only the one reference the
			// constructor took.
			if (disposing && !m_disposed)
			{
				m_disposed = true;
				RemoveRef();
			}
		}

		private void AddRef()
		{
			m_refCount++;
		}

		private void RemoveRef()
		{
			// Decrements first, so a count of 1 reaches 0 here and closes the archive.
			switch (--m_refCount)
			{
				case 0:
					CloseStream();
					break;

				case < 0:
					throw new InvalidOperationException("Reference count is below zero");
			}
		}

		private void CloseStream()
		{
			// Compaction must run before the reader is disposed, because the writer is built over
			// that reader.
			if (m_isModified) Compact();
			m_reader.Dispose();
			m_tempDir.Dispose();

		}

		private void Compact()
		{
			PackFileWriter writer = new PackFileWriter(m_reader);
			writer.CompactOnClose = CompactMode.Default;
			// The writer is created and disposed with nothing added; only its CompactOnClose
			// setting is applied.
			using (writer) { }
		}

		public bool Contains(string filename)
		{
			return m_reader.Contains(filename);
		}

		public void Extract(string filename, string destination)
		{
			m_reader.Extract(filename, destination);
		}

		public Stream Open(string filename)
		{
			return Open(filename, FileAccess.Read);
		}

		public Stream Open(string filename, FileAccess access, MELMELIA.IO.OpenOptions options = IO.OpenOptions.None)
		{
			switch (access)
			{
				case FileAccess.Read:
					return m_reader.Open(filename, options);

				// Any non-read access to a read-only pack throws before a temp file is made.
				case FileAccess _ when IsReadOnly:
					throw new IOException("XJPack file is not writeable.");

				default:
					return CreateWriteableStream(filename, access);
			}
		}

		private Stream CreateWriteableStream(string filename, FileAccess access)
		{
			// Read is handled in Open, so this only rejects values outside Write and ReadWrite.
			if (access != FileAccess.Write && access != FileAccess.ReadWrite)
			{
				throw new ArgumentException($"Invalid {nameof(FileAccess)}: {access}");
			}

			UniqueFilename uniqueTempFilename = new UniqueFilename(m_tempDir.Value.GetPath(Path.GetFileName(filename)));

			if (access == FileAccess.ReadWrite)
			{
				// ReadWrite seeds the temp file with the entry's current content and rewinds, so
				// the caller starts at byte 0 of the existing data.
				using (Stream inputStream = Open(filename, FileAccess.Read))
				{
					UnpackedFileStream outputStream = new UnpackedFileStream(this, filename, uniqueTempFilename, FileAccess.ReadWrite);
					try
					{
						inputStream.CopyTo(outputStream);
						outputStream.Seek(0, SeekOrigin.Begin);
					}
					catch
					{
						// Discard makes Dispose skip the commit, leaving the archive unchanged,
						// while still releasing the reference the stream took.
						outputStream.Discard = true;
						outputStream.Dispose();
						throw;
					}
					return outputStream;
				}
			}
			// Write starts from an empty temp file; the stream is still opened ReadWrite so the
			// commit can seek and read it back.
			return new UnpackedFileStream(this, filename, uniqueTempFilename, FileAccess.ReadWrite);
		}

		private void CommitChangedFile(UnpackedFileStream fileStream)
		{
			// Runs from the stream's Dispose before the temp file is closed: it removes the old
			// entry, then adds the whole temp file from position 0. m_isModified then triggers
			// compaction at close.
			using (PackFileWriter writer = new PackFileWriter(m_reader))
			{
				if (Contains(fileStream.StoredName)) writer.Remove(fileStream.StoredName);
				fileStream.Seek(0, SeekOrigin.Begin);
				writer.Add(fileStream, fileStream.StoredName);
				m_isModified = true;
			}
		}

		public int GetCompressedFileLength(string filename)
		{
			PackFileHeader entryHeader = m_reader.FindEntry(filename);
			return (int)entryHeader.ContentLength;
		}

		public string GetProjectDirectory()
		{
			// A missing entry yields "", which PackFileIoContext takes to mean "use the pack
			// file's folder".
			if (!Contains(ProjectDirectoryFileName))
			{
				return "";
			}

			// The whole entry is read as UTF-8 and returned as is, with no trimming.
			using (StreamReader reader = new StreamReader(Open(ProjectDirectoryFileName), System.Text.Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// A FileStream over a temp file, opened with CreateNew so it fails if that path already
		/// exists; it holds one reference on its PackFile.
		/// </summary>
		private class UnpackedFileStream : FileStream
		{
			private readonly PackFile m_packFile;
			public string StoredName { get; }
			public bool Discard { get; set; }
			bool m_disposed;

			public UnpackedFileStream(PackFile packFile, string storedName, string tempFilename, FileAccess access)
				: base(tempFilename, FileMode.CreateNew, access)
			{
				m_packFile = packFile;
				StoredName = storedName;
				packFile.AddRef();
			}

			protected override void Dispose(bool disposing)
			{
				if (m_disposed)
				{
					return;
				}

				if (disposing)
				{
					try
					{
						// Commit happens before base.Dispose while the file is still open. The
						// finally block releases the reference even if the commit throws.
						if (!Discard) m_packFile.CommitChangedFile(this);
						base.Dispose(true);
					}
					finally
					{
						m_disposed = true;
						m_packFile.RemoveRef();
					}
				}
				else
				{
					// The finalizer path neither commits nor releases the reference.
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Built once, on first use, and shared by every call.
		/// </summary>
		private static readonly Lazy<char[]> m_escapedBoardNameChars = new Lazy<char[]>(GetEscapedBoardNameChars);

		/// <summary>
		/// Get ODB++ dir inside a PackFile. Escape any invalid chars in board name.
		/// </summary>
		public static string GetBoardOdbDir(string boardName)
		{
			// The builder is only created at the first escaped char, so a clean name comes back
			// unchanged. Example: "a/b" becomes "a%2fb".
			string EscapeBoardName(string e)
			{
				char[] escapedChars = m_escapedBoardNameChars.Value;
				System.Text.StringBuilder sb = null;
				for (int i = 0; i < e.Length; i++)
				{
					if (Array.IndexOf(escapedChars, e[i]) >= 0)
					{
						if (sb == null) sb = new System.Text.StringBuilder(e.Substring(0, i));
						sb.AppendFormat("%{0:x2}", (int)e[i]);
					}
					else
					{
						if (sb != null) sb.Append(e[i]);
					}
				}
				return sb != null ? sb.ToString() : e;
			}

			string escapedBoardName = EscapeBoardName(boardName);
			// Example: board "a/b" gives ".odb++" joined with "a%2fb" using the platform
			// separator.
			return Path.Combine(OdbPlusPlusDir, escapedBoardName);
		}

		private static char[] GetEscapedBoardNameChars()
		{
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			char[] escapedChars = new char[invalidFileNameChars.Length + 1];
			Array.Copy(invalidFileNameChars, escapedChars, invalidFileNameChars.Length);
			// '%' is escaped too, so a literal "%" becomes "%25" and cannot be confused with an
			// escape.
			escapedChars[invalidFileNameChars.Length] = '%';
			return escapedChars;
		}
	}

	/// <summary>
	/// An IOException subtype with no members of its own.
	/// </summary>
	[Serializable]
	public class PackFileException : System.IO.IOException
	{
		public PackFileException()
		{
		}

		public PackFileException(string message)
			: base(message)
		{
		}

		public PackFileException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
