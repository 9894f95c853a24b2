/*
 * Applies conflict resolutions through editors that produce commands and share this resolver's
 * property service and AddCommand. Resolve marks a conflict resolved through SetProperty.
 * SetExternalNetName sets a pin's external name and can also name the pin's internal net when that
 * net has no defined name. The two swap methods hand off to a lazily created
 * PhysicalConnectionEditor. Internal net renames are remembered per net for the resolver's
 * lifetime, so asking for the same name again on the same net issues no second command.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Eco.ConflictManage
{
    internal class ConflictResolver : BaseLogicalObjectEditor
    {
        private PinEditor pinEditor;
        /// <summary>
        /// Maps each net to the last name this resolver gave it.
        /// </summary>
        private readonly Dictionary<BaseNet, string> newInternalNetNames = new Dictionary<BaseNet, string>();
        private PhysicalConnectionEditor physicalConnectionEditor;

        internal ConflictResolver(IPropertyCommandService propertyCommandService,
                                  Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        {
        }

        private PinEditor PinEditor =>
            pinEditor ?? (pinEditor = new PinEditor(PropertyCommandService, AddCommand));

        private PhysicalConnectionEditor PhysicalConnectionEditor =>
            physicalConnectionEditor ?? (physicalConnectionEditor =
                                             new PhysicalConnectionEditor(PropertyCommandService, AddCommand));

        internal void Resolve(ConflictBase conflict)
        {
            // Uses SetProperty, the same route as net renaming, rather than assigning IsResolved
            // directly.
            SetProperty(conflict, c => c.IsResolved, true);
        }

        private void SetInternalNetName(BaseNet net, string newName)
        {
            string oldNewName;
            // Skips the rename only when this resolver already set exactly this name on the net; a
            // different name overwrites the entry and issues another command. Example: X then X
            // gives one command, X then Y gives two.
            if (newInternalNetNames.TryGetValue(net, out oldNewName) && string.Equals(oldNewName, newName)) return;

            SetProperty(net, n => n.DefinedName, newName);
            newInternalNetNames[net] = newName;
        }

        internal void SetExternalNetName(Pin pin, string newName, bool updateInternalNetNameIfNeeded = false)
        {
            // Runs only when the caller asks for it. The internal net takes the pin's new name
            // only if the pin has a net and that net's DefinedName is null or empty, so a name
            // already defined is kept.
            if (updateInternalNetNameIfNeeded)
            {
                var net = PinHelper.GetNet(pin);
                if (net != null && string.IsNullOrEmpty(net.DefinedName)) SetInternalNetName(net, newName);
            }

            // The external name is set regardless of whether the internal-net step ran.
            PinEditor.SetExternalNetName(pin, newName);

        }

        internal void SwapMatedPins(Pin pin1, Pin pin2)
        {
            PhysicalConnectionEditor.SwapMatedPins(pin1, pin2);
        }

        internal void SwapPins(Pin pin1, Pin pin2)
        {
            PhysicalConnectionEditor.SwapPins(pin1, pin2);
        }
    }
}
