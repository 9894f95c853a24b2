/*
 * Labels a mated entry as "designator (comment)" for harness views, with fallbacks when the entry
 * has no part data.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    public class HarnessPartConverter
    {
        public static string ConvertToMated(BaseEntry matedEntry)
        {
            if (matedEntry == null)
            {
                return "No Mated Entry";
            }

            var designator = matedEntry.GetPartsDesignators(true);
            var comment = matedEntry.GetPartsComments(false);
            if (string.IsNullOrEmpty(designator))
            {
                // Without part designators, the owner's designator and the entry's designator are
                // joined with no separator, e.g. "C1" and "A" give "C1A (No Part)".
                designator = matedEntry.GetOwnerDesignator() + matedEntry.Designator;
            }

            if (string.IsNullOrEmpty(comment))
            {
                comment = "No Part";
            }

            return designator + " (" + comment + ")";
        }
    }
}
