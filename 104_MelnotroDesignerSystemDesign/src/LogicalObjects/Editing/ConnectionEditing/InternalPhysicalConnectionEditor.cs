/*
 * Builds undoable edits of the physical connections inside an EntriesConnection, where each
 * physical connection holds a net of pins. The static entry points create a fresh editor, queue
 * steps through its private helpers and return them as one multi-command, or null when nothing
 * changes. Pin changes go through a lazily created NetEditor that feeds its commands into this
 * editor's list, so pin edits and connection adds or removes end up in the same command.
 */
using Melnotro.Infrastructure.Commands.Commands;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    internal class InternalPhysicalConnectionEditor : BaseLogicalObjectEditor
    {
        internal InternalPhysicalConnectionEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        {
        }

        private NetEditor netEditor;
        /// <summary>
        /// Created on first use; passing AddCommand as its outputer makes its commands part of this
        /// editor's multi-command.
        /// </summary>
        private NetEditor NetEditor
        {
            get
            {
                if (netEditor == null)
                    netEditor = new NetEditor(this.PropertyCommandService, this.AddCommand);
                return netEditor;
            }
        }

        /// <summary>
        /// Only EntriesConnection owners are supported; any other owner throws
        /// NotImplementedException.
        /// </summary>
        private static string GetPhysicalConnectionsPropertyName(BaseLogicalObject container)
        {
            if (container is EntriesConnection)
                return nameof(EntriesConnection.PhysicalConnections);
            throw new NotImplementedException();
        }

        private void RemoveConnection(PhysicalConnection connection)
        {
            var container = (IContainer<PhysicalConnection>)connection.Owner;
            this.RemoveItem(container, connection, GetPhysicalConnectionsPropertyName(connection.Owner));
        }

        private void AddPin(Pin pin, PhysicalConnection connection)
        {
            NetEditor.AddPin(pin, connection.Net);
        }

        /// <summary>
        /// With two or more pins only this pin leaves the net; when it is the sole pin the whole
        /// physical connection is removed from its owner instead of being left empty.
        /// </summary>
        private void RemovePin(Pin pin, PhysicalConnection connection)
        {
            if (connection.Pins.Count() > 1)
                NetEditor.RemovePin(pin, connection.Net);
            else
                RemoveConnection(connection);
        }

        internal void RemovePinFromAllConnections(Pin pin)
        {
            var parentConnection = PinHelper.TryToGetParentConnection(pin);
            if (parentConnection == null)
                return;

            // ToArray fixes the list of matching connections before any removal is queued.
            var connections = parentConnection.ConnectionEntriesConnections
                .SelectMany(ec => ec.PhysicalConnections).Where(pc => pc.Net.Contains(pin)).ToArray();

            foreach (var connection in connections)
                RemovePin(pin, connection);
        }

        private void CreateInternalConnection(EntriesConnection entriesConnection, params Pin[] pins)
        {
            var connection = entriesConnection.Connection;
            var document = connection.Document;

            // The id generator is passed as a delegate, and pins are put on the new net before the
            // connection is added to PhysicalConnections.
            var pc = PhysicalConnectionFactory.CreateInternalConnection(connection.ConnectionType, () => document.GenObjectId());
            pc.Net.AddPins(pins);
            this.AddItem(entriesConnection, pc, GetPhysicalConnectionsPropertyName(entriesConnection));
        }

        /// <summary>
        /// Moves pin1's mate to pin2. Example: pin1 mated with A and pin2 with B; A leaves pin1's
        /// net, pin2 leaves B's net and joins pin1's, and with tryToMateOldMatedPins A joins B's
        /// net, giving pin1 with pin2 and A with B. A null pin2 only unmates pin1.
        /// </summary>
        internal static ICommand GetMatePinsCommand(IPropertyCommandService propertyCommandService, Pin pin1, Pin pin2, EntriesConnection entriesConnection, bool tryToMateOldMatedPins)
        {
            var connection = pin1.GetPhysicalConnection(entriesConnection);
            var oldMatePin = connection != null ? connection.GetMatedPin(pin1) : null;

            // Already mated to pin2, so null is returned instead of an empty command.
            if (oldMatePin == pin2)
                return null;

            var editor = new InternalPhysicalConnectionEditor(propertyCommandService);

            if (oldMatePin != null)
                editor.RemovePin(oldMatePin, connection);

            if (pin2 != null)
            {
                var otherConnection = pin2.GetPhysicalConnection(entriesConnection);
                var oldMatePin2 = otherConnection != null ? otherConnection.GetMatedPin(pin2) : null;
                // pin2 is taken out of its old net first so it ends up in only one connection; if
                // it was alone there, that connection is deleted.
                if (otherConnection != null)
                    editor.RemovePin(pin2, otherConnection);
                if (connection == null)
                    editor.CreateInternalConnection(entriesConnection, pin1, pin2);
                else
                    editor.AddPin(pin2, connection);
                if (tryToMateOldMatedPins && oldMatePin2 != null && oldMatePin != null)
                {
                    if (otherConnection == null)
                        editor.CreateInternalConnection(entriesConnection, oldMatePin2, oldMatePin);
                    else
                        editor.AddPin(oldMatePin, otherConnection);
                }
            }

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// Expects pin to have a physical connection in entriesConnection, since the result is used
        /// without a null check.
        /// </summary>
        internal static ICommand GetRemovePinFromConnectionCommand(IPropertyCommandService propertyCommandService, Pin pin, EntriesConnection entriesConnection)
        {
            var connection = pin.GetPhysicalConnection(entriesConnection);

            var editor = new InternalPhysicalConnectionEditor(propertyCommandService);
            editor.RemovePin(pin, connection);

            return editor.GetMultiCommand();
        }
    }
}
