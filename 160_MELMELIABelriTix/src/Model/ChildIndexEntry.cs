/*
 * Index sub-entry displayed after six leading spaces; Combine keeps this text and merges both
 * target sets.
 */
namespace MELMELIA.BelriTix.Model
{
    class ChildIndexEntry : IndexEntry
    {
        public ChildIndexEntry(string text, in IndexTargets targets) :
            base(text, "      " + text, in targets)
        {
        }

        public ChildIndexEntry Combine(ChildIndexEntry other) => new ChildIndexEntry(Text, Targets.Combine(other.Targets));
    }
}
