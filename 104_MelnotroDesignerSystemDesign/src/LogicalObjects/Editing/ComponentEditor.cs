/*
 * Edits a component's pin list and keeps entry membership and physical connections in step with
 * it. AddPin adds the pin and assigns it to one of the component's entries. It prefers an entry
 * whose mated entry still has a free pin, so the new pin can be mated to that pin at once.
 * RemovePin unplugs and unlinks the pin before taking it off the component. The three helper
 * editors are created on first use and share this editor's AddCommand, so their commands reach the
 * same output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Comparers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Infrastructure.Commands.Interfaces;
using PhysicalConnectionEditor =
    Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing.PhysicalConnectionEditor;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class ComponentEditor : BaseLogicalObjectEditor
    {
        internal ComponentEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        /// <summary>
        /// Passing AddCommand routes the child editor's commands through this editor's outputer and
        /// its null filter.
        /// </summary>
        private EntryEditor EntryEditor => entryEditor ?? (entryEditor = new EntryEditor(PropertyCommandService, AddCommand));
        private PhysicalConnectionEditor PhysicalConnectionEditor => physicalConnectionEditor ?? (physicalConnectionEditor = new PhysicalConnectionEditor(PropertyCommandService, AddCommand));

        private InternalPhysicalConnectionEditor InternalPhysicalConnectionEditor => internalPhysicalConnectionEditor ?? (internalPhysicalConnectionEditor = new InternalPhysicalConnectionEditor(PropertyCommandService, AddCommand));

        internal void AddPin(Pin pin, Component component)
        {
            AddItem(component, pin, nameof(Component.Pins));

            var matedEntries = component.GetEntries().ToArray();
            // With no entries, the pin is only added to the component and is not placed in any
            // entry.
            if (matedEntries.IsNullOrEmpty())
            {
                return;
            }

            foreach (var entry in matedEntries)
            {
                var comparer = PinComparer.Default;
                // The name says entry, but this picks a pin. It is the first pin of the mated
                // entry in PinComparer order that has no mated pin and is not yet in
                // pinsForMaiting. A null MatedEntry yields null, and that entry is skipped.
                var entryToConnect = entry.MatedEntry?.GetPins().OrderBy(p => p, comparer).Where(p => pinsForMaiting.Contains(p) == false && p.GetMatedPin() == null).FirstOrDefault();
                if (entryToConnect != null)
                {
                    EntryEditor.AddPinToEntry(pin, entry);
                    PhysicalConnectionEditor.MatePinsTryToUseExistingConnections(entryToConnect, pin);
                    pinsForMaiting.Add(entryToConnect);
                    // Returning here means each call mates at most one pin and places the new pin
                    // in only one entry.
                    return;
                }
            }

            // When no mated entry offers a free pin, the pin joins the first entry without being
            // mated. For example, with two entries whose mated entries are fully mated, the pin
            // goes to the first entry.
            EntryEditor.AddPinToEntry(pin, matedEntries.First());
        }

        internal void RemovePin(Pin pin)
        {
            // Connections are undone first, then entry membership, and the pin is removed from the
            // component last.
            var entriesConnection = pin.GetEntriesConnection();
            if (entriesConnection != null)
            {
                PhysicalConnectionEditor.UnplugPinIfConnected(pin, entriesConnection);
            }

            InternalPhysicalConnectionEditor.RemovePinFromAllConnections(pin);
            EntryEditor.SetPinEntry(pin, null);
            RemoveItem(pin.Component, pin, nameof(Component.Pins));
        }

        private EntryEditor entryEditor;
        private PhysicalConnectionEditor physicalConnectionEditor;
        private InternalPhysicalConnectionEditor internalPhysicalConnectionEditor;

        /// <summary>
        /// The set lives as long as the editor, so a pin chosen by an earlier AddPin call on the
        /// same editor is not chosen again.
        /// </summary>
        private HashSet<Pin> pinsForMaiting = new HashSet<Pin>();
    }
}
