/*
 * Read-only, fixed list of file paths to leave uncopied, with a shared empty instance.
 */
using MELMELIA.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	public class DontCopyFiles : IReadOnlyCollection<string>
	{
		private readonly IReadOnlyCollection<string> m_dontCopyFilePaths;

		/// <summary>
		/// Shared empty instance, so callers with nothing to exclude need not allocate.
		/// </summary>
		public static DontCopyFiles None { get; } = new DontCopyFiles(Enumerable.Empty<string>());

		public int Count => m_dontCopyFilePaths.Count;

		public DontCopyFiles(params string[] dontCopyFilePaths) : this(Enumerable.AsEnumerable(dontCopyFilePaths))
		{
		}

		public DontCopyFiles(IEnumerable<string> dontCopyFilePaths)
		{
			// ToList takes a snapshot, so later changes to the caller's sequence do not show here;
			// a null sequence throws.
			m_dontCopyFilePaths = dontCopyFilePaths.ToList();
		}

		public IEnumerator<string> GetEnumerator()
		{
			return m_dontCopyFilePaths.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)m_dontCopyFilePaths).GetEnumerator();
		}
	}
}
