/*
 * Adapts the host's count-and-index file name collection to LINQ by reading indices 0 through
 * GetCount()-1 with GetItems. ToEnumerable reads lazily, while ToList takes a snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace Melnotro.Vcs.Git.Extensions
{
    public static class VcsFileNamesExtensions
    {
        public static IList<string> ToList(this IVcsFileNames fileNames) => fileNames.ToEnumerable().ToList();

        public static IEnumerable<string> ToEnumerable(this IVcsFileNames fileNames)
            => Enumerable.Range(0, fileNames.GetCount()).Select(fileNames.GetItems);
    }
}
