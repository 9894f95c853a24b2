/*
 * Builds a label for a component, or for its mate, from a designator and an optional comment in
 * parentheses. A null component gives empty text, or "No Mated Part" in the mated form.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;

#pragma warning disable 1591, 1587 
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    public class PartDescriptionConverter
    {
        /// <summary>
        /// Converts to.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns></returns>
        public static string ConvertTo(Component component)
        {
            if (component == null)
            {
                return string.Empty;
            }

            // When the component's first entry is a ConnectionEntry, that entry's designator
            // replaces the component's, while the comment still comes from the component. The
            // entries are read once into an array, so GetEntries is not enumerated again.
            var firstEntry = component.GetEntries().ToArray();
            if (firstEntry.Length != 0 && firstEntry.First() is ConnectionEntry)
            {
                if (!string.IsNullOrEmpty(component.Comment))
                {
                    return firstEntry.First().Designator + " (" + component.Comment + ")";
                }

                return firstEntry.First().Designator;
            }

            if (!string.IsNullOrEmpty(component.Comment))
            {
                return component.Designator + " (" + component.Comment + ")";
            }

            return component.Designator;
        }

        /// <summary>
        /// Converts to mated.
        /// </summary>
        /// <param name="component">The mated.</param>
        /// <returns></returns>
        public static string ConvertToMated(Component component)
        {
            // Example: a component "U1" with comment "MCU" gives "U1 (MCU)"; without a comment it
            // gives just "U1".
            if (component != null)
            {
                return ConvertTo(component);
            }

            return "No Mated Part";
        }
    }
}
