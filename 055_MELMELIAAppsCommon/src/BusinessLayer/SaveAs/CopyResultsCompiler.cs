/*
 * Gathers per-item copy outcomes while copiers run and packages them as CopyResults. File and
 * directory copiers add path mappings, errors and their own undo steps. IO root copiers also add
 * root destinations. One shared CompositeUndoable collects every registered copier, so undoing the
 * results reverses them together.
 */
using MELMELIA.IO;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class CopyResultsCompiler
	{
		private readonly List<Error> m_errors = new List<Error>();
		/// <summary>
		/// Keys use PathUtils.PathComparer, so a later lookup by source path follows that
		/// comparer's idea of equal paths, not ordinal string equality.
		/// </summary>
		private readonly Dictionary<string, string> m_copiedItems = new Dictionary<string, string>(PathUtils.PathComparer);
		private readonly Dictionary<IIoRoot, string> m_copiedIoRoots = new Dictionary<IIoRoot, string>();
		private readonly CompositeUndoable m_undoable = new CompositeUndoable();

		/// <summary>
		/// Each read wraps the live dictionaries in new read-only views without copying them, so
		/// Add calls made after reading still show through.
		/// </summary>
		public CopyResults Results => new CopyResults(m_errors, GetCopiedItems(), GetCopiedIoRoots(), m_undoable);

		private IReadOnlyDictionary<string, string> GetCopiedItems()
		{
			return new ReadOnlyDictionary<string, string>(m_copiedItems);
		}

		private IReadOnlyDictionary<IIoRoot, string> GetCopiedIoRoots()
		{
			return new ReadOnlyDictionary<IIoRoot, string>(m_copiedIoRoots);
		}


		public void Add(IIoRoot ioRoot, CopyFileResult result)
		{
			m_copiedIoRoots[ioRoot] = result.Destination;
		}

		public void Add(MelmeliaFile file, CopyFileResult result, IUndoable undoable)
		{
			// When result.Copied is false, the item maps to its own absolute path, so later path
			// updates leave references to it unchanged.
			var copyPath = result.Copied ? result.Destination : file.GetAbsolutePath();
			m_copiedItems[file.GetAbsolutePath()] = copyPath;

			if (result.Error != null)
			{
				m_errors.Add(result.Error);
			}

			// The undoable is added even for failed or skipped copies; the copier's own cleared
			// destination decides whether Undo deletes anything.
			m_undoable.Add(undoable);
		}


	}
}
