/*
 * Builds the sorted list of project files that a copy would leave shared instead of copying. It
 * enumerates the project's files and asks a save path calculator for the root directory the copy
 * would use, honouring DontCopyFiles. It wraps the config with that root and lets a newly created
 * visitor walk every file, collecting those it would not copy.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	[Lifetime(Lifetime.InstancePerDependency)]
	class SharedFilesCompiler : ISharedFilesCompiler
	{
		private readonly ISharedFilesVisitorFactory m_sharedFilesVisitorFactory;
		private readonly SavePathCalculator.Factory m_savePathCalculatorFactory;

		public SharedFilesCompiler(ISharedFilesVisitorFactory sharedFilesVisitorFactory,
			SavePathCalculator.Factory savePathCalculatorFactory)
		{
			m_sharedFilesVisitorFactory = sharedFilesVisitorFactory;
			m_savePathCalculatorFactory = savePathCalculatorFactory;
		}

		public IEnumerable<string> GetSharedFiles(IProjectState projectState, CopyProjectConfig config)
		{
			var projectFileEnumerator = new ProjectFileEnumerator(projectState);

			var rootPath = GetRootDir(projectState, projectFileEnumerator, config.DontCopyFiles);

			var copyDestinationConfig = new CopyDestinationConfig(config, rootPath);
			
			var visitor = m_sharedFilesVisitorFactory.Create(projectState, copyDestinationConfig);

			visitor.VisitAll(projectFileEnumerator);

			var sharedFiles = visitor.SharedItems;

			return SortPathsAndRemoveDuplicates(sharedFiles);
		}

		private string GetRootDir(IProjectState state,
			IProjectFileEnumerator projectFilesEnum,
			DontCopyFiles dontCopyFiles)
		{
			var savePathCalculator = m_savePathCalculatorFactory(state, projectFilesEnum);

			return savePathCalculator.GetRootDirectory(dontCopyFiles);
		}

		private static IEnumerable<string> SortPathsAndRemoveDuplicates(IEnumerable<MelmeliaFile> sharedFiles)
		{
			// Distinct runs on the file objects before they become ProjectFileName strings.
			// OrderBy on a bool puts false first, so paths whose first segment is not ".." come
			// before those that climb out of the project directory. Each group is then ordered by
			// PathUtils.PathComparer.
			return sharedFiles
				.Distinct()
				.Select(x => x.ProjectFileName)
				.OrderBy(IsNotInProjectDir)
				.ThenBy(filename => filename, PathUtils.PathComparer);

			bool IsNotInProjectDir(string path) => PathUtils.Split(path)[0] == "..";
		}
	}
}
