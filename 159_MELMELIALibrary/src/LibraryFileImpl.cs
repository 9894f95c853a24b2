/*
 * Represents one file row of a library: part numbers, include files and history come from the
 * owning library by the stored id, and file bytes load lazily. Loaded contents, decrypted unless
 * the file is a module, are held through a weak reference, so they may be reloaded after garbage
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	internal class LibraryFileImpl : LibraryFile
	{
		/// <summary>
		/// Starts empty; GetContents fills it, and the collector may clear it at any time.
		/// </summary>
		private readonly WeakReference<FileContents> m_contents = new WeakReference<FileContents>(null);
		private readonly XJEaseLibrary m_library;
		private readonly long m_id;
		private readonly string m_checksum;
		

		public LibraryFileImpl(XJEaseLibrary library, FileEntity row)
			: base(row)
		{
			m_library = library;
			m_id = row.Id;
			m_checksum = row.Checksum;
			LibraryId = library.Id;
		}

		public override IEnumerable<string> PartNumbers
		{
			get { return m_library.GetPartNumbers(m_id); }
		}

		public override IEnumerable<LibraryFile> IncludeFilesInSameLibrary
		{
			get
			{
				if (Type != FileType.Device)  // Include files aren't allowed for modules
				{
					return Enumerable.Empty<LibraryFile>();
				}
				else
				{
					return m_library.GetIncludeFiles(m_id);
				}
			}
		}

		public override byte[] Contents
		{
			get
			{
				return GetContents().Data;
			}
		}

		public override string CheckSum
		{
			get { return m_checksum; }
		}

		private FileContents GetContents()
		{
			FileContents contents;

			// Reached on first access or after the cached contents were collected; reads from the
			// library, which must not be disposed.
			if (!m_contents.TryGetTarget(out contents))
			{
				Trace.Assert(!m_library.IsDisposed);

				var data = m_library.GetFileContents(m_id);
				contents = new FileContents(data, CheckSum);

				// Try to decrypt the contents
				if (Type != FileType.Module) // Module test files aren't encrypted
				{
					try
					{
						contents = new FileContents(IO.PackEncryption.Decrypt(contents.Data), contents.CheckSum);
					}
					catch (IO.PackEncryptionException exception)
					{
						// Decryption failures surface as library exceptions, keeping the original
						// as inner exception.
						throw new XJEaseLibraryException("The database appears to be corrupt: " + exception.Message, exception);
					}
				}

				m_contents.SetTarget(contents);
			}

			return contents;
		}

		public override IEnumerable<ChangeLogEntry> History
		{
			get { return m_library.GetHistory(m_id); }
		}
	}

}
