/*
 * Internal map linking pins to entries. It returns a single entry per pin, the pins of an entry or
 * of a component, or all pins, and it sets and removes links by pin or by entry. A holder
 * interface exposes the map.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries
{
    internal interface IEntryPinMap
    {
        BaseEntry GetPinEntry ( Pin pin );
        IEnumerable<Pin> GetEntryPins ( BaseEntry entry );
        IEnumerable<Pin> GetComponentPins ( Component component );
        IEnumerable<Pin> GetPins();

        void SetLink ( Pin pin, BaseEntry entry );

        void RemovePinLink ( Pin pin );
        void RemoveEntryLinks ( BaseEntry entry );
    }

    internal interface IEntryPinMapHolder
    {
        IEntryPinMap EntryPinMap { get; }
    }
}
