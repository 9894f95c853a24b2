/*
 * Declares the Save As helpers. A factory makes an ISaveAsPresenter from a project path, or from a
 * project state plus any number of extra path validations. A calculator derives the full project
 * path, the root directory and the base copy directory. A compiler lists the shared files, and an
 * internal visitor, built by its own factory, walks the project files and collects the shared
 * items.
 */
using System.Collections.Generic;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	public interface ISaveAsPresenterFactory
	{
		Controllers.ISaveAsPresenter Create(string projectPath);

		Controllers.ISaveAsPresenter Create(IProjectState projectState, params PathValidation[] additionalPathValidation);
	}

	public interface ISavePathCalculator
	{
		string GetFullProjectPath(string destinationDir, string destinationProjectName,
			bool keepDirectoryStructure, DontCopyFiles dontCopyFiles);

		string GetRootDirectory(DontCopyFiles dontCopyFiles);

		string GetBaseCopyDir(string destinationDir, DontCopyFiles dontCopyFiles);
	}

	public interface ISharedFilesCompiler
	{
		IEnumerable<string> GetSharedFiles(IProjectState projectState, CopyProjectConfig config);
	}

	internal interface ISharedFilesVisitor
	{
		IReadOnlyCollection<MelmeliaFile> SharedItems { get; }

		void VisitAll(IEnumerable<IProjectFile> projectFiles);
	}

	internal interface ISharedFilesVisitorFactory
	{
		ISharedFilesVisitor Create(IProjectState projectState, CopyDestinationConfig config);
	}
}
