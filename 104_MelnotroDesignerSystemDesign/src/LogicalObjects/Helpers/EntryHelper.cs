/*
 * Extension methods on entries that read and change which pins belong to an entry through the pin
 * map held by the entry's owner, and derive from those pins the entry's parts, ownership tests and
 * designator or comment text. Pin reads go through GetEntryPinMap, so an entry without an owner
 * reads as having no pins.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class EntryHelper
    {
        private static IEntryPinMap GetEntryPinMap(this BaseEntry entry)
        {
            // A direct cast: an owner that does not implement IEntryPinMapHolder throws
            // InvalidCastException, while a null owner gives null and the method returns null.
            var entryPinMapHolder = (IEntryPinMapHolder) entry.Owner;
            return entryPinMapHolder?.EntryPinMap;
        }

        internal static IEnumerable<Pin> GetPins(this BaseEntry entry)
        {
            // Yields an empty sequence rather than null when the entry has no pin map.
            return entry.GetEntryPinMap()?.GetEntryPins(entry) ?? Enumerable.Empty<Pin>();
        }

        internal static void AddPin(this BaseEntry entry, Pin pin)
        {
            // Does nothing when the entry has no pin map.
            entry.GetEntryPinMap()?.SetLink(pin, entry);
        }

        internal static void RemovePin(this BaseEntry entry, Pin pin)
        {
            entry.GetEntryPinMap().RemovePinLink(pin);
        }

        internal static IEnumerable<Component> GetParts(this BaseEntry entry)
        {
            // Each component appears once, even when several of its pins belong to this entry.
            return entry.GetPins()?.Select(pin => pin.Component).Distinct()
                   ?? Enumerable.Empty<Component>();
        }

        internal static bool IsComponentBelongsToEntryEntirely(this Component component, BaseEntry entry)
        {
            var entryPinMap = entry.GetEntryPinMap();
            // A component with no pin in this entry is not part of it at all.
            if (!entryPinMap.GetEntryPins(entry).Any(pin => pin.Component == component)) return false;
            foreach (Pin compPin in component.Pins)
            {
                BaseEntry pinEntry = entryPinMap.GetPinEntry(compPin);
                // Pins mapped to no entry are allowed, but a pin on another entry fails the test:
                // pins A and C on this entry with B unmapped gives true, while C on a second entry
                // gives false.
                if (pinEntry != null && pinEntry != entry) return false;
            }
            return true;
        }

        internal static bool IsConnected(this BaseEntry entry)
        {
            return entry.GetConnection() != null;
        }

        private static string GetOwnerDesignator(ParametrizedObject obj)
        {
            // Adds a "-" separator after a non-empty designator, so a module designated M1 gives
            // "M1-" and an empty designator gives an empty string; owners that are neither Module
            // nor LogicalConnection throw.
            var module = obj.Owner as Module;
            if (module != null)
            {
                if (!string.IsNullOrEmpty(module.Designator)) return module.Designator + "-";
                return string.Empty;
            }
            var conn = obj.Owner as LogicalConnection;
            if (conn != null)
            {
                if (!string.IsNullOrEmpty(conn.Designator)) return conn.Designator + "-";
                return string.Empty;
            }
            throw new System.InvalidCastException();
        }

        internal static string GetOwnerDesignator(this BaseEntry entry)
        {
            return GetOwnerDesignator((ParametrizedObject) entry);
        }

        internal static string GetPartsDesignators(this BaseEntry entry, bool withOwner = false)
        {
            // The method group binds to the private ParametrizedObject overload, so each part gets
            // the designator of its own owner rather than the entry's owner; without withOwner,
            // null is passed instead.
            return ComponentHelper.GetComponentsDesignators(entry.GetParts(), withOwner ? GetOwnerDesignator : (System.Func<Component, string>) null);
        }

        internal static string GetPartsComments(this BaseEntry entry, bool withOwner)
        {
            return ComponentHelper.GetComponentsComments(entry.GetParts(), withOwner ? GetOwnerDesignator : (System.Func<Component, string>) null);
        }
    }
}
