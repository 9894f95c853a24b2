/*
 * Copies one project directory to a destination as an undoable step. GetResult skips a copy onto
 * itself, reports a missing source, picks a free or content-identical destination name, reuses a
 * non-empty folder there, or else copies the tree. Only a destination this copier actually wrote
 * is kept for Delete. The outcome flows through FileCopyBase into the shared results compiler.
 */
using MELMELIA.IO;
using MELMELIA.Errors;
using System.Runtime.CompilerServices;
using System.Linq;
using System.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class DirectoryCopy : FileCopyBase
	{
		private readonly MelmeliaFile m_directory;
		private readonly string m_copyPath;

		private string m_copyDestination;

		/// <summary>
		/// The copier is created, run once, and handed to the results compiler as its own undo
		/// step.
		/// </summary>
		public static void TryCopy(MelmeliaFile directory, string copyPath, CopyResultsCompiler resultsCompiler)
		{
			var copier = new DirectoryCopy(directory, copyPath, resultsCompiler);
			copier.TryCopy();
		}

		private DirectoryCopy(MelmeliaFile directory, string copyPath, CopyResultsCompiler resultsCompiler) : base(directory, resultsCompiler)
		{
			m_directory = directory;
			m_copyPath = copyPath;
		}

		protected override CopyFileResult GetResult()
		{
			// When the destination equals the source, no copy is made and the source path is
			// reported, so the item maps to itself.
			if ((m_directory == null) || (PathUtils.PathsEqual(m_directory.GetAbsolutePath(), m_copyPath)))
			{
				return CopyFileResult.NoCopyAttempted(m_directory.GetAbsolutePath());
			}

			if (!DoesSourceDirExist())
			{
				return CopyFileResult.SourceDirectoryDoesNotExist(m_directory);
			}

			// A path holding a folder whose contents differ from the source is rejected, and
			// UniqueDirectoryName moves on to another candidate.
			var copyDestinationPathUnique = new UniqueDirectoryNameForCopyDirectory(m_directory, m_copyPath);
			var uniqueCopyPath = copyDestinationPathUnique.GetUniquePath();
			m_copyDestination = uniqueCopyPath;

			// A reused identical folder is reported as copied but clears m_copyDestination, so
			// Undo leaves it in place.
			if (DirectoryExistsAndIsNonEmpty(uniqueCopyPath))
			{
				m_copyDestination = null;
				return CopyFileResult.Success(uniqueCopyPath);
			}

			try
			{
				// Only IOException is caught, so any other exception from the copy propagates to
				// the caller.
				IoHelpers.WrapIoExceptions(() =>
				{
					DoCopyDirectory(m_directory, uniqueCopyPath);
				});

				return CopyFileResult.Success(uniqueCopyPath);
			}
			catch (IOException ex)
			{
				// Clearing the destination on failure means Undo will not try to delete the
				// target.
				m_copyDestination = null;
				var error = new Error($"Could not copy directory: {ex.Message}");
				return CopyFileResult.Failed(error);
			}

			// A folder with no files anywhere beneath it, even if it has subfolders, counts as
			// empty, so it is copied into, not reused.
			bool DirectoryExistsAndIsNonEmpty(string path)
			{
				return Directory.Exists(path) && Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories).Any();
			}
		}

		/// <summary>
		/// Recursive delete of the whole destination tree, reached only when this copier wrote it.
		/// </summary>
		protected override void Delete()
		{
			if (m_copyDestination != null)
			{
				Directory.Delete(m_copyDestination, true);
			}
		}

		private bool DoesSourceDirExist()
		{
			return Directory.Exists(m_directory.GetAbsolutePath());
		}

		private static void DoCopyDirectory(MelmeliaFile existingDir, string dirCopyPath)
		{
			DirectoryUtils.CopyDirectory(existingDir.GetAbsolutePath(), dirCopyPath);
		}

		/// <summary>
		/// Widens "available" so an occupied preferred path is accepted when its folder already
		/// matches the source.
		/// </summary>
		private class UniqueDirectoryNameForCopyDirectory : UniqueDirectoryName
		{
			private readonly MelmeliaFile m_sourceDir;

			public UniqueDirectoryNameForCopyDirectory(MelmeliaFile sourceDir, string fullPreferredPath) : base(fullPreferredPath)
			{
				m_sourceDir = sourceDir;
			}

			protected override bool IsCurrentPathAvailable()
			{
				if (base.IsCurrentPathAvailable())
				{
					return true;
				}

				// Only an explicit true counts as identical; any other result keeps the path
				// unavailable.
				return DirectoryComparer.AreDirectoryContentsIdentical(m_sourceDir.GetAbsolutePath(), FullPath) == true;
			}
		}
  }
}
