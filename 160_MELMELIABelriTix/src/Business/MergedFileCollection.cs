/*
 * Keeps files in discovery order, each with the file that merged it; the root comes first with a
 * null parent. Indexing and enumeration expose only the file names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.BelriTix.Business
{
  internal class MergedFileCollection : IReadOnlyList<string>
  {
    public int Count => m_files.Count;

    public string this[int index] => m_files[index].Child;

    private readonly List<(string Parent, string Child)> m_files = new List<(string Parent, string Child)>();

    public MergedFileCollection(string root)
    {
      m_files.Add((Parent: null, Child: root));
    }

    public void Add(string parent, string child)
    {
      m_files.Add((Parent: parent, Child: child));
    }

    public string GetParentOf(string child)
    {
      // Matching uses path equality. For an unknown child, Find returns the default tuple, so the
      // result is null, the same as for the root.
      return m_files.Find(x => PathUtils.PathsEqual(x.Child, child)).Parent;
    }

    public IEnumerator<string> GetEnumerator()
    {
      return m_files.Select(f => f.Child).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
