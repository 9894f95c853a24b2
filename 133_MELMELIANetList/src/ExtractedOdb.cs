/*
 * Turns a path to an ODB++ job, given either as a directory or as a .zip, .tgz/.gz or .tar
 * archive, into a directory the job can be loaded from. Create runs the extraction at once and
 * returns an instance whose DestDirectory points at that directory. Archives are unpacked into a
 * TempDir owned by the instance and released by Dispose, so the instance must stay alive while
 * DestDirectory is read. Directories are read in place with no temporary copy. Failures while
 * extracting or locating the job are reported as ParseException.
 */
using System;
using System.IO;
using Ionic;
using Ionic.Zip;
using MELMELIA.Common;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Represents an extracted ODB++ project.
	/// </summary>
	public class ExtractedOdb : IDisposable
	{
		/// <summary>
		/// Holds the unpacked archive. It stays null when FullPath is a directory, so Dispose then
		/// has nothing to release.
		/// </summary>
		private TempDir m_tempDir;
		private bool m_isDisposed;

		/// <summary>
		/// Gets the full path to the project.
		/// </summary>
		public string FullPath { get; private set; }

		/// <summary>
		/// Gets the path of the destination directory into which we have extracted the ODB++ project.
		/// </summary>
		public string DestDirectory { get; private set; }


		/// <summary>
		/// Private so that instances come only from Create, which runs ExtractFile before
		/// returning.
		/// </summary>
		private ExtractedOdb()
		{
		}

		/// <summary>
		/// Creates a new instance from the ODB++ project at the supplied path.
		/// </summary>
		/// <param name="fullPath"></param>
		/// <returns></returns>
		public static ExtractedOdb Create(string fullPath)
		{
			Guard.AgainstNullOrEmptyString(fullPath, "fullPath");

			var odb = new ExtractedOdb { FullPath = fullPath };

			// ok becomes true only after extraction succeeds. If ExtractFile throws, the finally
			// block disposes the half-built instance and its TempDir while the exception keeps
			// propagating to the caller.
			bool ok = false;
			try
			{
				// Extract the project if it is an archive.
				odb.ExtractFile();
				ok = true;
				return odb;
			}
			finally
			{
				if (!ok)
				{
					odb.Dispose();
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Releases the TempDir only on the first call with disposing true. m_isDisposed is set
		/// either way, so later calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					if (m_tempDir != null)
					{
						m_tempDir.Dispose();
					}
				}
			}

			m_isDisposed = true;
		}

		private void ExtractFile()
		{
		    // Set before each extraction so the catch blocks can name the kind of archive. It
		    // stays empty for paths that are not archives.
		    var archiveType = "";
            try
			{
				if (Directory.Exists(FullPath))
				{
					DestDirectory = TraverseSubDirectories(new DirectoryInfo(FullPath));
				}
				else if (File.Exists(FullPath))
				{
					m_tempDir = new TempDir();

					// The match is on the upper-cased extension, so 'job.Tgz' takes the gzipped
					// tar branch. A plain '.gz' file is also read as a gzipped tar stream.
					string extension = Path.GetExtension(FullPath).ToUpperInvariant();
				    switch (extension)
				    {
				        case ".ZIP":
				            archiveType = "zip";
				            Utils.WrapIoExceptions(() => ExtractZipFile(FullPath));
				            break;
				        case ".TGZ":
				        case ".GZ":
				            archiveType = "gzipped tar";
				            Utils.WrapIoExceptions(() => ExtractGzipTarFile(FullPath));
				            break;
				        case ".TAR":
				            archiveType = "tar";
				            Utils.WrapIoExceptions(() => ExtractTarFile(FullPath));
				            break;
				        default:
				            throw new ParseException(string.Format("Unrecognised extension for ODB++ job: {0}", extension));
				    }

				    // The job root is searched for inside the temp folder, stepping through any
				    // single wrapper folders the archive holds.
				    DestDirectory = TraverseSubDirectories(m_tempDir.Info);
				}
				else
				{
					throw new FileNotFoundException(string.Format("ODB++ job '{0}' not found", FullPath));
				}
			}
			catch (ZipException exc)
			{
				// An IOException wrapped by the zip library keeps its own message. Other zip
				// failures become 'The zip file appears to be invalid', including the
				// outside-folder check in ExtractZipFile, which sets no inner exception.
				if (exc.InnerException is IOException)
				{
					throw new ParseException(exc.InnerException.Message, exc);
				}
				throw new ParseException(string.Format("The {0} file appears to be invalid", archiveType), exc);
			}
		    catch (TarException exc)
		    {
		        throw new ParseException(string.Format("The {0} file appears to be invalid", archiveType), exc);
		    }
		    catch (InvalidDataException exc)
			{
				throw new ParseException(string.Format("The {0} file appears to be invalid", archiveType), exc);
			}
			catch (IOException exc)
			{
				// This also catches the FileNotFoundException from the missing-path branch above,
				// so its message reaches the caller unchanged inside a ParseException.
				throw new ParseException(exc.Message, exc);
			}
		}

		/// <summary>
		/// Walks down while a folder has exactly one subfolder and returns the first folder that
		/// has two or more. For example, temp\wrapper\job, where job holds several subfolders,
		/// returns the path of job. Files are ignored throughout, and reaching a folder with no
		/// subfolders throws.
		/// </summary>
		private string TraverseSubDirectories(DirectoryInfo dir)
		{
			while (true)
			{
				DirectoryInfo[] subDirs = dir.GetDirectories();
				if (subDirs.Length > 1)
				{
					break;
				}
				if (subDirs.Length == 1)
				{
					dir = subDirs[0];
					continue;
				}
				
				// No subdirectories. We have gone too far.
				throw new ParseException("No ODB++ project found in the zip file/directory");
			}

			return dir.FullName;
		}

		private void ExtractZipFile(string fullPath)
		{
            using (ZipFile zip = ZipFile.Read(fullPath))
			{
				// The base path is normalised without a trailing separator. basePrefix adds one so
				// that a sibling such as temp2 does not pass the StartsWith test for temp.
				string baseDir = Path.GetFullPath(m_tempDir.Path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				string basePrefix = baseDir + Path.DirectorySeparatorChar;
				// Every entry is checked before anything is extracted, so one entry resolving
				// outside baseDir (for example '../x') aborts with nothing written. An entry that
				// resolves to baseDir itself is allowed.
				foreach (ZipEntry entry in zip)
				{
					string target = Path.GetFullPath(Path.Combine(baseDir, entry.FileName))
						.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					if (!target.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase) &&
						!string.Equals(target, baseDir, StringComparison.OrdinalIgnoreCase))
					{
						throw new ZipException(string.Format("Entry '{0}' lies outside the extraction folder", entry.FileName));
					}
				}
				zip.ExtractAll(m_tempDir.Path);
			}
		}

		private void ExtractGzipTarFile(string fullPath)
		{
			using (var current = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
			{
				using (var gzip = new System.IO.Compression.GZipStream(current, System.IO.Compression.CompressionMode.Decompress))
				{
					ExtractTarStream(gzip);
				}
			}
		}

		private void ExtractTarFile(string fullPath)
		{
			using (var current = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
			{
				ExtractTarStream(current);
			}
		}

		/// <summary>
		/// The current directory is pointed at the temp folder for the extraction call and restored
		/// in finally, even when extraction throws. The change applies to the whole process.
		/// </summary>
		private void ExtractTarStream(Stream stream)
		{
			string origDir = Environment.CurrentDirectory;
			try
			{
				Environment.CurrentDirectory = m_tempDir.Path;
				Ionic.Tar.Extract(stream, null);
			}
			finally
			{
				Environment.CurrentDirectory = origDir;
			}
		}
	}
}
