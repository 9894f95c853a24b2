/*
 * Generic command that adds a typed logical object to an IContainer<TItem>, or removes it, and
 * names the container property it changes. Subclasses such as the entries-connection command
 * override DoAdd and DoRemove to do extra work first and then call these base versions, which only
 * forward to AddItem and RemoveItem.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class AddOrRemoveLogicalObjectCommand<TItem> : AddOrRemoveCommand<IContainer<TItem>, TItem>
        where TItem : BaseLogicalObject
    {
        /// <summary>
        /// The property name goes to the base as its sixth argument; EcoObjectCreator passes
        /// "Entries" here.
        /// </summary>
        public AddOrRemoveLogicalObjectCommand(IContainer<TItem> container, 
                                               TItem item, 
                                               AddOrRemoveOperation operation, 
                                               string propertyName) 
            : base(container, item, operation, null, null, propertyName)
        {
        }

        protected override void DoAdd()
        {
            Container.AddItem(Item);
        }

        protected override void DoRemove()
        {
            Container.RemoveItem(Item);
        }
    }
}
