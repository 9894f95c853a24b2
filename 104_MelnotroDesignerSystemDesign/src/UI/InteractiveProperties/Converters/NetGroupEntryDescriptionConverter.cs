/*
 * Labels an entry in a net group by its owner designator followed by its entry designator.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    /// <summary>
    /// Converter for net group entry
    /// </summary>
    public static class NetGroupEntryDescriptionConverter
    {
        public static string ConvertTo(BaseEntry entry)
        {
            BaseEntry mateEntry = entry.MatedEntry;
            if (mateEntry != null)
            {
                // A mated entry puts its mate first, separated by a slash: "<mate owner><mate
                // designator>/<owner><designator>".
                return mateEntry.GetOwnerDesignator() + mateEntry.Designator + "/" + entry.GetOwnerDesignator() + entry.Designator;
            }

            return entry.GetOwnerDesignator() + entry.Designator;
        }
    }
}
