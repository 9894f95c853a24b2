/*
 * Finds the entries that a component's pins are linked to, through the entry-pin map held by the
 * component's owner, and joins component designators or comments into one display string. A
 * component with no owner or no map yields no entries rather than failing.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class ComponentHelper
    {
        internal static IEntryPinMap GetEntryPinMap(this Component component)
        {
            // A null owner gives null, but an owner that does not implement IEntryPinMapHolder
            // makes the cast throw InvalidCastException.
            return ((IEntryPinMapHolder) component.Owner)?.EntryPinMap;
        }

        internal static IEnumerable<BaseEntry> GetEntries(this Component component)
        {
            IEntryPinMap entryPinMap = component.GetEntryPinMap();
            IEnumerable<BaseEntry> entries = entryPinMap?.GetComponentEntries(component);
            return entries ?? Enumerable.Empty<BaseEntry>();
        }

        internal static IEnumerable<BaseEntry> GetComponentEntries(this IEntryPinMap entryPinMap,
            Component component)
        {
            // Pins with no entry are dropped, and Distinct keeps an entry once even when several
            // pins lead to it, in the order of its first pin.
            return component.Pins.Select(pin => entryPinMap.GetPinEntry(pin))
                            .Where(entry => entry != null).Distinct();
        }

        private static string GetComponentsProperties(
            IEnumerable<Component> components,
            System.Func<Component, string> getPropertyValue,
            System.Func<Component, string> getPrefix,
            string delimiter)
        {
            // With no components the result is an empty string.
            string propertyValues = string.Empty;
            foreach (Component component in components)
            {
                string propertyValue = getPropertyValue(component);
                if (getPrefix != null)
                {
                    string prefix = getPrefix(component);
                    propertyValue = prefix + propertyValue;
                }
                // Values are joined with the delimiter and a space, so designators R1 and R2 with
                // prefix "A:" give "A:R1, A:R2". An empty or null first value leaves the
                // accumulator empty, so the next value follows without a delimiter.
                propertyValues = string.IsNullOrEmpty(propertyValues)
                    ? propertyValue
                    : propertyValues + delimiter + " " + propertyValue;
            }

            return propertyValues;
        }

        internal static string GetComponentsDesignators(
            System.Collections.Generic.IEnumerable<Component> components,
            System.Func<Component, string> getPrefix = null)
        {
            return GetComponentsProperties(components, component => component.Designator, getPrefix, ",");
        }

        internal static string GetComponentsComments(
            IEnumerable<Component> components,
            System.Func<Component, string> getPrefix = null)
        {
            return GetComponentsProperties(components, component => component.Comment, getPrefix, ";");
        }
    }
}
