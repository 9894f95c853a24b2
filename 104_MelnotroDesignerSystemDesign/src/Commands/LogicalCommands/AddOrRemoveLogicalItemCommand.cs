/*
 * Adds a logical object to a non-generic IContainer, or removes it, as a command. The operation
 * defaults to Add. DoAdd and DoRemove call the container's AddItem and RemoveItem directly.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class AddOrRemoveLogicalItemCommand : AddOrRemoveCommand<IContainer, BaseLogicalObject>
    {
        /// <summary>
        /// Unlike the generic AddOrRemoveLogicalObjectCommand, this command passes no property
        /// name: all three trailing base arguments are null.
        /// </summary>
        public AddOrRemoveLogicalItemCommand(IContainer container, 
                                             BaseLogicalObject item, 
                                             AddOrRemoveOperation operation = AddOrRemoveOperation.Add) 
            : base(container, item, operation, null, null, null)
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
