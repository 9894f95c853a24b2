/*
 * An IO context backed by a pack archive. A name that exists as an entry in the pack is served
 * from the pack. Other names fall back to the file system, resolved relative to the folder
 * containing the pack. BaseDir comes from the pack's project directory entry, or from the pack's
 * folder when that entry is absent or empty. The context owns its PackFile and disposes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
	[DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
	public class PackFileIoContext : RootIoContext, IDisposable
	{
		public override string BaseDir { get; }
		public PackFile PackFile { get; }

		public string Filename { get => PackFile.Filename; }
		public bool IsDisposed { get; private set; }

		public PackFileIoContext(string packFilePath, bool isReadOnly = true)
		{
			try
			{
				PackFile = new PackFile(packFilePath, isReadOnly);
				BaseDir = PackFile.GetProjectDirectory();
				if (BaseDir.Length == 0)
				{
					// Example: a pack at "/data/p.pack" with no project dir gives a BaseDir of
					// "/data".
					BaseDir = Path.GetDirectoryName(Path.GetFullPath(packFilePath));
				}
			}
			catch
			{
				// Releases the PackFile if the failure came after it was created; PackFile may
				// still be null here.
				Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				PackFile?.Dispose();
				IsDisposed = true;
			}
		}

		public override bool Access(string filename, AccessMode mode, bool isSystemFile)
		{
			if (!PathUtils.IsPathValid(filename))
			{
				return false;
			}

			string pathRelativeToProject = GetPathRelativeToProject(filename);
			if (PackFile.Contains(pathRelativeToProject))
			{
				// Packed entries report only Exist and Read as available, even when the pack was
				// opened writable.
				return mode == AccessMode.Exist || mode == AccessMode.Read;
			}

			if (isSystemFile)
			{
				// System files are looked up only inside the pack, never outside it.
				return false;
			}

			string fullpath = ResolveExternalFilename(pathRelativeToProject, filename, out _);

			return AccessCore(fullpath, mode);
		}

		public override Stream Open(string filename, FileMode mode, FileAccess access,
			IO.OpenOptions options)
		{
			PathUtils.ValidatePath(filename);

			string pathRelativeToProject = GetPathRelativeToProject(filename);

			// The SystemFile option sends the request to the pack even when the entry is absent,
			// so a writable pack can gain a new entry on commit.
			if ((options & IO.OpenOptions.SystemFile) != 0 || PackFile.Contains(pathRelativeToProject))
			{
				if (mode != FileMode.Open && mode != FileMode.OpenOrCreate)
				{
					throw new IOException($"Invalid mode to open a file inside an XJPack file: {mode}.");
				}

				return PackFile.Open(pathRelativeToProject, access, options);
			}

			string fullpath = ResolveExternalFilename(pathRelativeToProject, filename, out _);

			return OpenCore(fullpath, filename, mode, access);
		}

		public override IPrimitiveFile OpenPrimitive(string filename, FileMode mode, FileAccessMode access,
			IO.OpenOptions options)
		{
			string pathRelativeToProject = GetPathRelativeToProject(filename);
			if (PackFile.Contains(pathRelativeToProject))
			{
				return OpenPackedFile(pathRelativeToProject, mode, access, options);
			}
			else if ((options & IO.OpenOptions.SystemFile) != 0)
			{
				// A system file missing from the pack is not looked for on disk.
				throw new FileNotFoundException($"{filename}: File not found.", filename);
			}
			else
			{
				return base.OpenPrimitive(filename, mode, access, options);
			}
		}

		private IPrimitiveFile OpenPackedFile(string filename, FileMode mode, FileAccessMode accessMode, IO.OpenOptions options)
		{
			FileAccess ConvertFileAccess()
			{
				switch (accessMode)
				{
					case FileAccessMode.Read:
						return FileAccess.Read;
					case FileAccessMode.Write:
						return FileAccess.Write;
					// Append keeps the entry's content, so it opens a copy seeded with it.
					case FileAccessMode.Append:
					case FileAccessMode.ReadWrite:
						return FileAccess.ReadWrite;
					default:
						return 0;
				}
			}
			var fileAccess = ConvertFileAccess();

			// Access to packed file needs to be read-only or both read-write.
			// SystemFiles are allowed to be written.
			if (PackFile.IsReadOnly || (options & IO.OpenOptions.SystemFile) == 0)
			{
				// Write access or CreateNew is refused unless the pack is writable and the file is
				// a system file.
				if ((fileAccess & FileAccess.Write) != 0 || mode == FileMode.CreateNew) throw new IOException("Cannot write to XJPack file.");
			}
			else
			{
				if (mode == FileMode.CreateNew) throw new IOException("Cannot create new files inside XJPack files.");
			}

			// FileMode.Open always passes Open's mode check, and the entry is known to exist
			// because OpenPrimitive checked for it.
			Stream stream = Open(filename, FileMode.Open, ConvertFileAccess(), options);
			return new PackedPrimitiveFile(stream, filename, accessMode);
		}

		public override string GetFullPathOutsidePackFile(string filename)
		{
			if (PathUtils.IsAbsolute(filename))
			{
				return filename;
			}
			else
			{
				// A relative name becomes the pack's folder joined with that name, then
				// canonicalised.
				return ResolveExternalFilename(filename, filename, out _);
			}
		}

		/// <summary>
		/// An absolute projectFilename is used as is. Otherwise an absolute originalFilename is
		/// used, or else originalFilename is taken relative to the pack's folder. Example: "b.txt"
		/// with the pack at "/data/p.pack" gives "/data/b.txt".
		/// </summary>
		private string ResolveExternalFilename(string projectFilename, string originalFilename, out string filenameUsed)
		{
			string externalFilename;
			if (!PathUtils.IsAbsolute(projectFilename))
			{
				if (PathUtils.IsAbsolute(originalFilename))
				{
					externalFilename = originalFilename;
				}
				else
				{
					externalFilename = PathUtils.Canonicalise(Path.Combine(Path.GetDirectoryName(PackFile.Filename),
						originalFilename));
				}

				filenameUsed = originalFilename;
			}
			else
			{
				externalFilename = projectFilename;
				filenameUsed = projectFilename;
			}

			return externalFilename;
		}

		private string DebuggerDisplay
		{
			get
			{
				// Shows up in the debugger as "<BaseDir> [PackFile <path>]".
				return BaseDir + " [PackFile " + PackFile.Filename + "]";
			}
		}
	}
}
