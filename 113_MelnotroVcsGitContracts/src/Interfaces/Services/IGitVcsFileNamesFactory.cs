/*
 * Builds IVcsFileNames lists from one name, many names or none, and converts such a list back to
 * strings.
 */
using System.Collections.Generic;
using DXP;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public interface IGitVcsFileNamesFactory
    {
        IVcsFileNames CreateFromSingleFileName(string fileName);
        IVcsFileNames CreateFromFileNames(IEnumerable<string> fileNames);
        IVcsFileNames GetEmptyList();
        IList<string> ConvertToStringList(IVcsFileNames fileNames);
    }
}
