/*
 * Builds display labels for entries: a designator followed by the comment of its part in
 * parentheses, or "(No Part)" when no comment exists.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;

#pragma warning disable 1591
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    /// <summary>
    /// Converter for entry name
    /// </summary>
    public static class EntryNameDescriptionConverter
    {
        /// <summary>
        /// Converts to.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public static string ConvertTo(BaseEntry entry)
        {
            // An entry with more than one part shows only its designator, since no single part
            // comment applies. With one or zero parts the comment, if any, is added, e.g. "J1
            // (Plug)".
            var numberOfEntriesOnTheConnector = entry.GetParts().Count();
            if (numberOfEntriesOnTheConnector > 1)
            {
                return entry.Designator;
            }

            string numberOfEntriesOnTheConnectorPart = entry.GetPartsComments(false);
            if (!string.IsNullOrEmpty(numberOfEntriesOnTheConnectorPart))
            {
                return entry.Designator + " (" + numberOfEntriesOnTheConnectorPart + ")";
            }

            return entry.Designator + " (No Part)";
        }

        /// <summary>
        /// Converts to mated.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public static string ConvertToMated(BaseEntry entry)
        {
            // A null entry yields "No Mated Entry". A ConnectionEntry is labelled with its own
            // designator instead of its parts' designators. When it has neither a comment nor part
            // designators, the label is prefixed by its owner, which the cast requires to be a
            // CompoundConnection, e.g. "W1-A (No Part)", or "Connection-A (No Part)" when the
            // owner has no designator.
            var connectionEntry = entry as ConnectionEntry;
            if (entry == null)
            {
                return "No Mated Entry";
            }

            string mateComment = entry.GetPartsComments(false);

            string mateDesignator = entry.GetPartsDesignators(true);
            if (string.IsNullOrEmpty(mateComment) && string.IsNullOrEmpty(mateDesignator) && connectionEntry != null)
            {
                return (((CompoundConnection)entry.Owner).Designator ?? "Connection") + "-" + entry.Designator + " (No Part)";
            }

            if (connectionEntry != null)
            {
                mateDesignator = connectionEntry.Designator;
            }

            if (!string.IsNullOrEmpty(mateComment))
            {
                return (mateDesignator ?? string.Empty) + " (" + mateComment + ")";
            }

            return (mateDesignator ?? string.Empty) + " (No Part)";
        }
    }
}
