using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.Serialization;

namespace MELMELIA.XJEase.Compilation {
	[PublicAPI]
	public class XJModuleReader : IDisposable {
		private readonly TempDir m_tempDir;
		private readonly PackFile m_packFile;
		private readonly Lazy<XJModuleManifest> m_manifest;
		private bool m_isDisposed;

		#region Constructors

		/// <summary>
		/// The temp dir is null when the module is read in place, and the reader owns it and the
		/// pack file from here on.
		/// </summary>
		private XJModuleReader(TempDir tempDir, PackFile packFile, string filename) {
			m_tempDir = tempDir;
			m_packFile = Guard.AgainstNull(packFile, nameof(packFile));
			Filename = Guard.AgainstNull(filename, nameof(filename));
			m_manifest = new Lazy<XJModuleManifest>(ReadManifest);
		}

		#endregion

		#region Public methods
		
		/// <summary>
		/// Open an XJM and return a new XJModuleReader to enumerate its files and read them.
		/// 
		/// The returned reader must be disposed of after use.
		/// </summary>
		/// <param name="ioContext">
		/// The I/O context for the XJP file doing the XJM'ing.
		/// </param>
		/// <param name="moduleFilename">
		/// The project-relative filename of the XJM to open.
		/// </param>
		/// <returns>
		/// An XJModuleReader for the specified XJM file.
		/// </returns>
		/// <exception cref="FileNotFoundException">
		/// The file could not be found.
		/// </exception>
		/// <exception cref="IOException">
		/// Any other error occurred accessing the file, or its content was not valid.
		/// </exception>
		public static XJModuleReader Open(IIoContext ioContext, string moduleFilename) {
			XJModuleReader reader = null;
			TempDir tempDir = null;
			PackFile packFile = null;
			bool succeeded = false;
			try {
				PathUtils.ValidatePath(moduleFilename);

				string modulePath;
				// If we're within an XJP, just copy the file to a temp directory;
				// this is much quicker than extracting individual files.
				if (ioContext.Root is PackFileIoContext packIoContext) {
					string xjpFilename = packIoContext.Filename;
					string xjpRelativeFilename = ioContext.GetPathRelativeToProject(moduleFilename);
					using PackFileReader pfr = new PackFileReader(xjpFilename);
					tempDir = new TempDir();
					string tempFile = tempDir.GetPath(Path.GetFileName(moduleFilename));
					pfr.Extract(xjpRelativeFilename, tempFile);
					modulePath = tempFile;
				} else {
					// Running projects directly from their unpacked directory.
					modulePath = ioContext.GetFullPath(moduleFilename);
				}

				packFile = new PackFile(modulePath, true);
				// Enumerate the files now to import the whole file list. We'll need this
				// when the compiler comes to extract them to a temp directory.
				_ = packFile.Files.Last();

				reader = new XJModuleReader(tempDir, packFile, moduleFilename);
				// A missing manifest is rebuilt with version 0, so only a version above 1 is
				// refused. Reading the version loads the manifest now, so bad XML fails the open.
				if (reader.CompatVersion > 1)
					throw new IOException($"XJModule \"{moduleFilename}\" is not compatible with this version of MELMELIA");

				succeeded = true;
			} catch (FileNotFoundException fnfe) {
				// Wraps the error again so that the message names the module, while the exception
				// type stays the same for callers that test for a missing file.
				throw new FileNotFoundException($"{moduleFilename}: File not found.", fnfe);
			} catch (Exception ex) when (ex.IsIOException()) {
				// Format errors get one generic message, and any other I/O error keeps its own
				// text. Each message is prefixed with the module filename.
				string message = ex switch {
					InvalidFilenameException => "The file format is incorrect.",
					PackFileFormatException => "The file format is incorrect.",
					_ => ex.Message
				};
				throw new IOException($"{moduleFilename}: {message}", ex);
			} finally {
				// Only a failed open reaches here. Disposing the reader disposes the pack file and
				// temp dir too, and the second dispose calls on them run again afterwards.
				if (!succeeded) {
					reader?.Dispose();
					packFile?.Dispose();
					tempDir?.Dispose();
				}
			}

			return reader;
		}

		#endregion
		#region Disposable support

		public void Dispose() {
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing) {
			if (!m_isDisposed && disposing) {
				m_packFile.Dispose();
				m_tempDir?.Dispose();
			}
			// This is set even when disposing is false, so a later Dispose(true) will not release
			// the pack file or temp dir.
			m_isDisposed = true;
		}

		#endregion

		#region Public properties

		public string Filename { get; }

		public int CompatVersion => m_manifest.Value.CompatVersion;

		/// <summary>
		/// Each entry name is checked lazily as the caller enumerates, so a bad path only throws
		/// when that entry is reached.
		/// </summary>
		public IEnumerable<string> Files => m_packFile.Files.Select(f => {
			if (!PathUtils.IsPathValid(f))
				throw new PackFileFormatException($"{Filename}: The file is corrupt.");
			return f;
		});

		/// <summary>
		/// Each code file is opened and read in full on every enumeration, and the stream is closed
		/// before the next file.
		/// </summary>
		public IEnumerable<string> CodeFiles => Files.Where(f => PathUtils.HasExtension(f, ".xje")).Select(f => {
			using var stream = m_packFile.Open(f);
			return stream.ReadToEndAsString();
		});

		public string Summary => m_manifest.Value.Documentation;

		public IEnumerable<string> ApiAssemblies => Files.Where(f => PathUtils.HasExtension(f, ".dll"));

		#endregion
		#region Private methods

		public BuildPlatform Platform => m_manifest.Value.Platform;

		public void Extract(string filename, string destPath) {
			m_packFile.Extract(filename, destPath);
		}

		private XJModuleManifest ReadManifest() {
			try {
				// Modules without a manifest fall back to reading the separate doc and platform
				// entries.
				if (m_packFile.Contains(".manifest")) {
					using var stream = m_packFile.Open(".manifest");
					return Serialize.ReadXml<XJModuleManifest>(new StreamReader(stream));
				}
				return ReconstructManifest();
			} catch (XmlException e) {
				throw new IOException(e.Message, e);
			}
		}

		private XJModuleManifest ReconstructManifest() {
			return new XJModuleManifest {
				CompatVersion = 0,
				Documentation = ReadDocsFile(),
				Platform = ReadPlatform()
			};
		}

		#endregion

		#region Manifest values

		private string ReadDocsFile() {
			if (m_packFile.Contains(".doc"))
				return ReadCodeFile(".doc");
			// A missing doc entry gives an empty summary, not null.
			return "";
		}

		private BuildPlatform ReadPlatform() {
			if (m_packFile.Contains(".platform")) {
				using var stream = m_packFile.Open(".platform");
				string token = stream.ReadToEndAsString().Trim();
				// Anything other than a BuildPlatform name, after trimming whitespace, makes the
				// module count as corrupt.
				if (!Enum.TryParse<BuildPlatform>(token, out var platform))
					throw new PackFileFormatException($"{Filename}: The file is corrupt");
				return platform;
			}
			// A module with no platform entry is treated as Universal.
			return BuildPlatform.Universal;
		}

		private string ReadCodeFile(string filename) {
			using var stream = m_packFile.Open(filename);
			return stream.ReadToEndAsString();
		}

		#endregion
	}
}
