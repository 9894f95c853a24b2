/*
 * Adds a pin to an entry, or removes it, as a command whose container is the entry and whose
 * property name is fixed as "Pins". The change itself is delegated to EntryHelper.AddPin and
 * EntryHelper.RemovePin rather than a plain container call.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class AddOrRemovePinToOrFromEntryCommand : AddOrRemoveCommand<BaseEntry, Pin>
    {
        public AddOrRemovePinToOrFromEntryCommand(BaseEntry entry, 
                                                  Pin pin, 
                                                  AddOrRemoveOperation operation) 
            : base(entry, pin, operation, null, null, "Pins")
        {
        }

        /// <summary>
        /// Entry and Pin alias the base Container and Item, so the helper calls read in domain
        /// terms.
        /// </summary>
        private BaseEntry Entry => Container;
        private Pin Pin => Item;

        protected override void DoAdd()
        {
            EntryHelper.AddPin(Entry, Pin);
        }

        protected override void DoRemove()
        {
            EntryHelper.RemovePin(Entry, Pin);
        }
    }
}
