/*
 * Converts file paths between plain strings and the IVcsFileNames container. Both builders start
 * from a fresh VcsFileNames returned by GetEmptyList and add names in the order given, and
 * ConvertToStringList reads a container back by index.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using DXP;

namespace Melnotro.Vcs.Git.Implementation
{
    public class GitVcsFileNamesFactory : IGitVcsFileNamesFactory
    {
        public IVcsFileNames CreateFromSingleFileName(string fileName)
        {
            var fileNames = GetEmptyList();
            fileNames.Add(fileName);
            return fileNames;
        }

        public IVcsFileNames CreateFromFileNames(IEnumerable<string> fileNames)
        {
            var vcsFileNames = GetEmptyList();
            foreach (var name in fileNames)
            {
                vcsFileNames.Add(name);
            }
            return vcsFileNames;
        }

        public IList<string> ConvertToStringList(IVcsFileNames fileNames)
        {
            // Reads items by index from 0 to GetCount()-1, so a count of 3 calls GetItems(0),
            // GetItems(1) and GetItems(2), and a count of 0 yields an empty list.
            return Enumerable.Range(0, fileNames.GetCount()).Select(fileNames.GetItems).ToList();
        }

        public IVcsFileNames GetEmptyList()
        {
            return new VcsFileNames();
        }
    }
}
