/*
 * Conflict file list, replaced through SetFiles and read back through GetFiles.
 */
using System.Collections.Generic;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface IMergeViewModel
    {
        IEnumerable<ConflictFile> GetFiles();

        void SetFiles(IEnumerable<ConflictFile> files);
    }
}
