/*
 * Adds an entries connection to a container, or removes it, as a command. Before the connection
 * enters the container, its two entries are paired. Before it leaves, they are unpaired. Both
 * steps go through EntriesConnectionHelper and then defer to the generic base, which makes the
 * container call.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class AddOrRemoveEntriesConnectionCommand : AddOrRemoveLogicalObjectCommand<EntriesConnection>
    {
        public AddOrRemoveEntriesConnectionCommand(IContainer<EntriesConnection> container, 
                                                   EntriesConnection entriesConnection, 
                                                   AddOrRemoveOperation operation, 
                                                   string propertyName) 
            : base(container, entriesConnection, operation, propertyName)
        {
        }

        private EntriesConnection EntriesConnection => Item;
        private BaseEntry Entry1 => EntriesConnection.Entry1;
        private BaseEntry Entry2 => EntriesConnection.Entry2;

        protected override void DoAdd()
        {
            // Mating runs before the base add, so the entries are already paired when the
            // container receives the connection.
            EntriesConnectionHelper.MateEntries(EntriesConnection);
            base.DoAdd();
        }

        protected override void DoRemove()
        {
            // Entries are unmated first, and only then does the base remove the connection from
            // its container.
            EntriesConnectionHelper.UnmateEntries(EntriesConnection);
            base.DoRemove();
        }


    }
}
