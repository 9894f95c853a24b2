/*
 * Shows conflicted files in a dialog and returns a ConflictFile sequence from it.
 */
using System.Collections.Generic;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface IMergeDialog
    {
        IEnumerable<ConflictFile> ShowDialog(IEnumerable<ConflictFile> conflictedFiles);
    }
}
