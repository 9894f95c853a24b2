/*
 * Merge conflict model: ConflictType says how a path conflicts, with Description texts following
 * Git status wording, and ConflictState names the side kept. ConflictFile pairs an untyped
 * conflict object with its path and type; State is nullable, and the constructor leaves it null
 * until a side is set.
 */
using System.ComponentModel;

namespace Melnotro.Vcs.Git.Contracts.Models
{
    public enum ConflictType
    {
        [Description("none")] None,
        [Description("both modified")] BothModified,
        [Description("added by them")] AddedByThem,
        [Description("added by us")] AddedByUs,
        [Description("both deleted")] BothDeleted,
        /// <summary>
        /// Mine and Theirs map to Git's us and them, as these descriptions show.
        /// </summary>
        [Description("deleted by us")] RemovedMine,
        [Description("deleted by them")] RemovedTheirs,
        // Names the callers use for these members.
        Unknown = None,
        Changed = BothModified,
        RemovedBoth = BothDeleted
    }

    public enum ConflictState
    {
        Theirs,
        Ours,
        // Names the callers use for these members.
        TheirsFile = Theirs,
        PreferRepository = Theirs,
        MyFile = Ours,
        KeepLocal = Ours
    }

    public class ConflictFile
    {
        public ConflictFile(object conflict, string filePath, ConflictType conflictType)
        {
            Conflict = conflict;
            FilePath = filePath;
            ConflictType = conflictType;
        }

        public object Conflict { get; }

        public string FilePath { get; }

        public ConflictType ConflictType { get; }

        public ConflictState? State { get; set; }
    }
}
