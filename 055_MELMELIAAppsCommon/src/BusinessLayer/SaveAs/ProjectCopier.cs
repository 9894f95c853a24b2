/*
 * Runs a Save As copy of a project and returns one undoable for it. Files are copied first; when
 * updating is enabled, IO contexts are repointed at the copies, then every file model's stored
 * paths are rewritten from the copied-items map. The undo steps are collected in that order.
 */
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class ProjectCopier
	{
		private readonly IProjectFileEnumerator m_projectFileEnumerator;
		private readonly CopyFileVisitor m_copyFileVisitor;
		private readonly UpdatePathsVisitorFactory m_updateVisitorFactory;
		private readonly bool m_updateFiles;

		public IEnumerable<Error> Errors => m_errors;
		/// <summary>
		/// Holds only errors from the copy stage; the update stages add none here.
		/// </summary>
		protected readonly List<Error> m_errors = new List<Error>();

		public ProjectCopier(IProjectFileEnumerator projectFileEnumerator, CopyFileVisitor copyFileVisitor, UpdatePathsVisitorFactory updateVisitorFactory, bool updateFiles)
		{
			m_projectFileEnumerator = projectFileEnumerator;
			m_copyFileVisitor = copyFileVisitor;
			m_updateVisitorFactory = updateVisitorFactory;
			m_updateFiles = updateFiles;
		}

		public virtual IUndoable SaveProject()
		{
			var copyResults = CopyFiles();

			// The copy results form the first undo step, reversing the copies themselves.
			var undoable = new CompositeUndoable(copyResults);
			if (m_updateFiles)
			{
				// IO contexts must change before paths, because UpdatePaths reads
				// filesModel.IoRoot.Io, which must already point at the new destination.
				undoable.Add(UpdateIoContexts(copyResults));
				undoable.Add(UpdatePaths(copyResults));
			}

			return undoable;
		}

		private CopyResults CopyFiles()
		{
			var copyResults = m_copyFileVisitor.CopyFiles(m_projectFileEnumerator);
			m_errors.AddRange(copyResults.Errors);
      return copyResults;
		}

		private IUndoable UpdateIoContexts(CopyResults copyResults)
		{
			var filesModel = m_projectFileEnumerator.GetModel();
			var undoable = IoRootUpdate.Update(filesModel, copyResults.CopiedIoRoots);
			return undoable;
		}

		private IUndoable UpdatePaths(CopyResults copyResults)
		{
			return UpdatePaths(m_projectFileEnumerator.GetModel(), copyResults);
		}

		/// <summary>
		/// Recurses through submodels; each builds its own visitor from its own Io but shares one
		/// CopiedItems map.
		/// </summary>
		private IUndoable UpdatePaths(ProjectFileModel filesModel, CopyResults copyResults)
		{
			var io = filesModel.IoRoot.Io;

			var updateVisitor = m_updateVisitorFactory.Create(io, copyResults.CopiedItems);
			updateVisitor.VisitAll(filesModel.Files);

			var undoable = new CompositeUndoable();
			// Only the updates recorded by the visitor are undoable; files it left unchanged add
			// nothing.
			undoable.AddRange(updateVisitor.Updates);
			undoable.AddRange(filesModel.SubModels.Select(submodel => UpdatePaths(submodel, copyResults)));

			return undoable;
		}
	}
}
