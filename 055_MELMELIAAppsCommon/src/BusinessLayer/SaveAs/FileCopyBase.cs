/*
 * Shared run and undo logic for single-item copiers. TryCopy calls the subclass's GetResult once
 * and passes the result to ProcessResult, which registers the copier itself as the undo step. Undo
 * runs the subclass's Delete.
 */
using System.IO;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal abstract class FileCopyBase : IUndoable
	{
		private readonly MelmeliaFile m_file;
		protected readonly CopyResultsCompiler m_resultsCompiler;

		protected FileCopyBase(MelmeliaFile file, CopyResultsCompiler resultsCompiler)
		{
			m_file = file;
			m_resultsCompiler = resultsCompiler;
		}

		protected void TryCopy()
		{
			ProcessResult(GetResult());
		}

		protected abstract CopyFileResult GetResult();

		/// <summary>
		/// An IOException from Delete is swallowed, so Undo never reports a copy it could not
		/// remove.
		/// </summary>
		public void Undo()
		{
			try
			{
				IoHelpers.WrapIoExceptions(Delete);
			}
			catch (IOException)
			{
			}
		}

		protected abstract void Delete();

		/// <summary>
		/// Virtual, so subclasses can record extra data after the base registration.
		/// </summary>
		protected virtual void ProcessResult(CopyFileResult result)
		{
			m_resultsCompiler.Add(m_file, result, this);
		}
	}
}
