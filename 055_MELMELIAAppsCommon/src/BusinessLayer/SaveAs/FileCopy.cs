/*
 * Copies one project file as an undoable step. GetResult asks the file whether to copy, reports a
 * missing source, picks a free or content-matching destination name, reuses an existing file
 * there, or else copies it, creating the folder when needed. Delete removes only what this copier
 * created. Results go through FileCopyBase to the shared compiler.
 */
using MELMELIA.IO;
using MELMELIA.Errors;
using System.Runtime.CompilerServices;
using System.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class FileCopy : FileCopyBase
	{
		private readonly MelmeliaFile m_file;
		private readonly string m_copyPath;
		private readonly bool m_copyXjease;

		/// <summary>
		/// Set only when DoCopyFile created the destination's folder, telling Delete to remove that
		/// folder as well.
		/// </summary>
		private bool m_createdDirectory;
		private string m_copyDestination;

		public static void TryCopy(MelmeliaFile file, string copyPath, CopyResultsCompiler resultsCompiler, bool copyXjease)
		{
			var copier = new FileCopy(file, copyPath, resultsCompiler, copyXjease);
			copier.TryCopy();
		}

		protected FileCopy(MelmeliaFile file, string copyPath, CopyResultsCompiler resultsCompiler, bool copyXjease) : base(file, resultsCompiler)
		{
			m_file = file;
			m_copyPath = copyPath;
			m_copyXjease = copyXjease;
		}

		protected override CopyFileResult GetResult()
		{
			// ShouldCopy decides from the destination and the flag whether to copy at all; a skip
			// maps the item to itself.
			if (!m_file.ShouldCopy(m_copyPath, m_copyXjease))
			{
				return CopyFileResult.NoCopyAttempted(m_file.GetAbsolutePath());
			}

			if (!DoesSourceFileExist(m_file))
			{
				return CopyFileResult.SourceFileDoesNotExist(m_file);
			}

			var copyDestinationPathUnique = new UniqueFilenameForCopyFile(m_file, m_copyPath);
			var uniqueCopyPath = copyDestinationPathUnique.GetUniquePath();
			m_copyDestination = uniqueCopyPath;

			// A file already at the chosen path is reported as the copy and never overwritten.
			if (File.Exists(uniqueCopyPath))
			{
				m_copyDestination = null;
				return CopyFileResult.Success(uniqueCopyPath);
			}

			try
			{
				IoHelpers.WrapIoExceptions(() =>
				{
					DoCopyFile(uniqueCopyPath);
				});

				return CopyFileResult.Success(uniqueCopyPath);
			}
			catch (IOException ex)
			{
				// Clearing the destination on failure stops Undo from deleting a file this copier
				// did not write.
				m_copyDestination = null;
				var error = new Error($"Could not copy file: {ex.Message}");
				return CopyFileResult.Failed(error);
			}
		}

		/// <summary>
		/// A reused identical file is left in place, because m_copyDestination is cleared for
		/// it.
		/// </summary>
		protected override void Delete()
		{
			if (m_copyDestination == null)
			{
				return;
			}

			File.Delete(m_copyDestination);

			if (!m_createdDirectory)
			{
				return;
			}

			var copyDirectory = Path.GetDirectoryName(m_copyDestination);
			// Directory.Delete without recursion throws if the folder holds other files; Undo
			// swallows that IOException, so the folder stays.
			Directory.Delete(copyDirectory);
		}

		private void DoCopyFile(string copyPath)
		{
			var existingPath = m_file.GetAbsolutePath();

			if (PathUtils.PathsEqual(existingPath, copyPath))
			{
				return;
			}

			var directoryPath = Path.GetDirectoryName(copyPath);

			if (!Directory.Exists(directoryPath))
			{
				Directory.CreateDirectory(directoryPath);
				m_createdDirectory = true;
			}

			// File.Copy without overwrite throws IOException if a file appears here first, which
			// GetResult turns into a failed result.
			File.Copy(existingPath, copyPath);
		}

		private static bool DoesSourceFileExist(MelmeliaFile file)
		{
			return File.Exists(file.GetAbsolutePath());
		}

		private class UniqueFilenameForCopyFile : UniqueFilename
		{
			private readonly string m_sourceFilePath;

			public UniqueFilenameForCopyFile(MelmeliaFile sourceFile, string fullPreferredPath) : base(fullPreferredPath)
			{
				m_sourceFilePath = sourceFile.GetAbsolutePath();
			}

			/// <summary>
			/// An occupied path still counts as available when its file matches the source, so a
			/// repeat copy reuses the earlier one.
			/// </summary>
			protected override bool IsCurrentPathAvailable()
			{
				return base.IsCurrentPathAvailable() || DoesExistingFileMatch();
			}

			private bool DoesExistingFileMatch()
			{
				// Only an explicit true counts as a match.
				return FileComparer.DoFilesMatch(m_sourceFilePath, FullPath) == true;
			}
		}
	}
}
