/*
 * Keeps the two entries of an EntriesConnection and that connection pointing at each other, and
 * answers which side an entry is on.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class EntriesConnectionHelper
    {
        internal static bool Contains(this EntriesConnection entriesConnection, BaseEntry entry) => 
            entry == entriesConnection.Entry1 || entry == entriesConnection.Entry2;

        /// <summary>
        /// Returns Entry1 whenever the given entry differs from it, so only Entry1 itself yields
        /// Entry2.
        /// </summary>
        internal static BaseEntry GetOtherEntry(this EntriesConnection entriesConnection, BaseEntry entry) => 
            entriesConnection.Entry1 != entry ? entriesConnection.Entry1 : entriesConnection.Entry2;

        internal static void MateEntries(this EntriesConnection entriesConnection)
        {
            // Both sides are set, or both cleared in UnmateEntries, so neither entry is left
            // referring to the connection alone.
            entriesConnection.Entry1.SetEntriesConnection(entriesConnection);
            entriesConnection.Entry2.SetEntriesConnection(entriesConnection);
        }

        internal static void UnmateEntries(this EntriesConnection entriesConnection)
        {
            entriesConnection.Entry1.SetEntriesConnection(null);
            entriesConnection.Entry2.SetEntriesConnection(null);
        }
    }
}
