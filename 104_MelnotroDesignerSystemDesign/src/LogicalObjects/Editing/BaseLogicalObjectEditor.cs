/*
 * Extends the shared command-collecting editor with generic container edits: AddItem and
 * RemoveItem each build an AddOrRemoveLogicalObjectCommand for the given container, item and
 * property name, and pass it to the inherited AddCommand.
 */
using System;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal abstract class BaseLogicalObjectEditor : BaseEditor
    {
        internal BaseLogicalObjectEditor(IPropertyCommandService propertyCommandService,
            Action<ICommand> commandOutputer) : base(propertyCommandService, commandOutputer)
        {
        }

        /// <summary>
        /// containerPropertyName is the name of the container's collection property, as in the
        /// "Entries" and "Parameters" values passed by the other editors here.
        /// </summary>
        internal void AddItem<TItem>(IContainer<TItem> container, TItem item,
            string containerPropertyName) where TItem : BaseLogicalObject
        {
            AddCommand(new AddOrRemoveLogicalObjectCommand<TItem>(container, item, AddOrRemoveOperation.Add,
                containerPropertyName));
        }

        internal void RemoveItem<TItem>(IContainer<TItem> container, TItem item,
            string containerPropertyName) where TItem : BaseLogicalObject
        {
            AddCommand(new AddOrRemoveLogicalObjectCommand<TItem>(container, item, AddOrRemoveOperation.Remove,
                containerPropertyName));
        }
    }
}
