/*
 * Holds the outcome of one copy pass: the errors, a map from each source path to the path it now
 * stands for, and each IO root's destination. Undo is forwarded to the undoable given at
 * construction.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class CopyResults : IUndoable
	{
		private readonly IUndoable m_undoable;

		public IReadOnlyCollection<Error> Errors { get; }
		public IReadOnlyDictionary<string, string> CopiedItems { get; }
		public IReadOnlyDictionary<IIoRoot, string> CopiedIoRoots { get; }

		public CopyResults(IReadOnlyCollection<Error> errors, IReadOnlyDictionary<string, string> copiedItems,
			IReadOnlyDictionary<IIoRoot, string> copiedIoRoots, IUndoable undoable)
		{
			Errors = errors;
			CopiedItems = copiedItems;
			CopiedIoRoots = copiedIoRoots;
			m_undoable = undoable;
		}

		/// <summary>
		/// Explicit implementation, so Undo is reached only through an IUndoable reference.
		/// </summary>
		void IUndoable.Undo()
		{
			m_undoable.Undo();
		}
	}
}
