using System;

namespace Melnotro.Vcs.Git.Contracts
{
    /// <summary>
    /// Bit flags: a file may carry several at once, e.g. Modified | Conflicting = 16 | 4 = 20.
    /// </summary>
    [Flags]
    public enum NGitFileStatus
    {
        None = 0,

        /// <summary>
        /// One for each new path staged to the index.
        /// </summary>
        Added = 1 << 0,

        OutOfDate = 1 << 1,

        /// <summary>
        /// Files modified between stage 1 and stage 3 (that is changed by us and them in different ways)
        /// </summary>
        Conflicting = 1 << 2,

        Missing = 1 << 3,

        /// <summary>
        /// Items that have been modified but not added to the index.
        /// </summary>
        Modified = 1 << 4,

        /// <summary>
        /// One for each path formerly present in <c>HEAD</c> removed from the index.
        /// </summary>
        Removed = 1 << 5,

        /// <summary>
        /// Files in the working directory not in the index.
        /// </summary>
        Untracked = 1 << 6,

        /// <summary>
        /// Files in the working directory that were filtered out by <c>.gitignore</c>.
        /// </summary>
        Ignored = 1 << 7,

        Unaltered = 1 << 8,

        Updated = 1 << 9,
        Renamed = 1 << 10,
        Unmerged = 1 << 11,
        LfsAdded = 1 << 12,
        LfsModified = 1 << 13,
        // Names the callers use for these members.
        UnknownState = None,
        ModifiedInIndex = OutOfDate,
        Staged = Modified,
        NewInWorkdir = Untracked,
        Deleted = Removed,
    }
}
