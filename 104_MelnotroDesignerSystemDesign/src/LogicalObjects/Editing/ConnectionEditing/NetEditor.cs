/*
 * Turns pin edits on nets into command objects queued through the base editor's AddCommand, rather
 * than changing nets directly. Adding and removing a pin share one helper, and setting a pin at an
 * index in a pin pair uses its own command.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Delegation.ConnectionDelegation;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.Commands.UICommands;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    internal class NetEditor : BaseLogicalObjectEditor
    {
        internal NetEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        {
        }
        
        /// <summary>
        /// The operation value is the only difference between the AddPin and RemovePin paths; the
        /// net, pin and delegates passed on are the same for both.
        /// </summary>
        private void AddOrRemovePin(Pin pin, BaseNet net, AddOrRemoveOperation operation)
        {
            // Both delegates are supplied whatever the operation, and they call the net's own
            // AddPin and RemovePin methods.
            AddCommand(new AddOrRemoveCommand<BaseNet, Pin>(net, pin, operation,
                (n, p) => n.AddPin(p),
                (n, p) => n.RemovePin(p),
                "Pins",
                null));
        }

        internal void AddPin(Pin pin, BaseNet net)
        {
            AddOrRemovePin(pin, net, AddOrRemoveOperation.Add);
        }

        internal void RemovePin(Pin pin, BaseNet net)
        {
            AddOrRemovePin(pin, net, AddOrRemoveOperation.Remove);
        }

        /// <summary>
        /// The index is forwarded to SetNetPinCommand as given; this method does not check its
        /// range.
        /// </summary>
        internal void SetNetPin(PinPair net, Pin pin, int index)
        {
            AddCommand(new SetNetPinCommand(net, pin, index));
        }
    }
}
