/*
 * Entry point for copying individual project items to destinations from an ICopyDestinationHelper.
 * Each TryCopy method runs the matching copier, and all feed one CopyResultsCompiler read through
 * Results. The WouldCopy methods predict the skip decision without copying.
 */
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class ProjectFileCopier : IProjectFileCopier
	{
		private readonly ICopyDestinationHelper m_copyDestinationHelper;
		private readonly bool m_copyXjease;

		private readonly CopyResultsCompiler m_resultsCompiler = new CopyResultsCompiler();

		/// <summary>
		/// Each read builds a new CopyResults from the compiler's current state.
		/// </summary>
		public CopyResults Results => m_resultsCompiler.Results;

		public ProjectFileCopier(ICopyDestinationHelper copyDestinationHelper, bool copyXjease)
		{
			m_copyDestinationHelper = copyDestinationHelper;
			m_copyXjease = copyXjease;
		}

		public void TryCopyIoRoot(MelmeliaFile file, IIoRoot ioRoot)
		{
			// A null item is ignored and records nothing, neither a mapping nor an undo step.
			if (file == null)
			{
				return;
			}

			var copyPath = m_copyDestinationHelper.GetCopyDestination(file);
			// Besides the file mapping, the root's destination is recorded for later IO context
			// updates.
			IoRootCopy.TryCopy(file, ioRoot, copyPath, m_resultsCompiler, m_copyXjease);
		}

		public void TryCopyFile(MelmeliaFile file)
		{
			if (file == null)
			{
				return;
			}

			var copyPath = m_copyDestinationHelper.GetCopyDestination(file);
			FileCopy.TryCopy(file, copyPath, m_resultsCompiler, m_copyXjease);
		}

		public void TryCopyDirectory(MelmeliaFile directory)
		{
			if (directory == null)
			{
				return;
			}

			var copyPath = m_copyDestinationHelper.GetCopyDestination(directory);
			DirectoryCopy.TryCopy(directory, copyPath, m_resultsCompiler);
		}

		/// <summary>
		/// Uses the same ShouldCopy test as FileCopy; it does not check that the source exists.
		/// </summary>
		public bool WouldCopyFile(MelmeliaFile file)
		{
			var copyPath = m_copyDestinationHelper.GetCopyDestination(file);
			return file.ShouldCopy(copyPath, m_copyXjease);
		}

		/// <summary>
		/// Mirrors DirectoryCopy's same-path skip; source existence is not checked.
		/// </summary>
		public bool WouldCopyDirectory(MelmeliaFile directory)
		{
			var copyPath = m_copyDestinationHelper.GetCopyDestination(directory);
			return !PathUtils.PathsEqual(directory.GetAbsolutePath(), copyPath);
		}
	}
}
