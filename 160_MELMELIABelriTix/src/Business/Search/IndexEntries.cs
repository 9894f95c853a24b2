/*
 * Keeps index entries sorted case-insensitively under the current culture and returns the run of
 * entries that begin with a given prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.BelriTix.Business.Search
{
  internal class IndexEntries
  {
    private readonly List<string> m_entries;

    public IndexEntries(IEnumerable<string> indexEntries)
    {
      m_entries = indexEntries.OrderBy(x => x, StringComparer.CurrentCultureIgnoreCase).ToList();
    }

    /// <summary>
    /// Gets the portion of this index entry collection where all the items start with the supplied prefix
    /// </summary>
    public IEnumerable<string> FindByPrefix(string prefix)
    {
      // Both searches scan linearly. Because the list is sorted, the matches form one contiguous
      // run from the first match to the first non-match. Example: apple, Apricot, banana with
      // prefix "ap" give start 0 and end 2, so apple and Apricot are yielded.
      var indexStart = FindStartIndex(prefix);
      if (indexStart < 0)
      {
        // No entries found - don't return all of m_entries
        return Enumerable.Empty<string>();
      }

      // An empty prefix matches from the first entry to the end.
      var indexEnd = FindEndIndex(indexStart, prefix);
      return EnumerateChunk(indexStart, indexEnd);
    }

    private IEnumerable<string> EnumerateChunk(int start, int end)
    {
      for (var i = start; i < end; i++)
      {
        yield return m_entries[i];
      }
    }

    private int FindStartIndex(string prefix)
    {
      for (var i = 0; i < m_entries.Count; i++)
      {
        if (m_entries[i].StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
        {
          return i;
        }
      }

      return -1;
    }

    private int FindEndIndex(int start, string prefix)
    {
      for (var i = start + 1; i < m_entries.Count; i++)
      {
        if (!m_entries[i].StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
        {
          return i;
        }
      }

      return m_entries.Count;
    }
  }
}
