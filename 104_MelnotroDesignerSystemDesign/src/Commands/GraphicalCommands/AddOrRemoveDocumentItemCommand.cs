/*
 * Wraps adding or removing a single item on a drawing page as an undoable command. The base
 * collection command is given the page, the property name "Items", the page's current items and
 * the operation. It calls back into DoAdd or DoRemove, which change the page itself.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class AddOrRemoveDocumentItemCommand : PropertyChangeCollectionCommand<DrawingDocumentPage, IEnumerable<DrawingDocumentItem>, DrawingDocumentItem>
    {
        /// <summary>
        /// The operation defaults to Add, so leaving it out builds an insert command; pass Remove
        /// to build a deletion.
        /// </summary>
        public AddOrRemoveDocumentItemCommand(DrawingDocumentPage page, DrawingDocumentItem item, AddOrRemoveOperation operation = AddOrRemoveOperation.Add)
            : base(page, "Items", page.Items, item, operation)
        {
        }

        public DrawingDocument Document
        {
            get { return Page.Document; }
        }

        public DrawingDocumentItem DocumentItem
        {
            get { return Item; }
        }

        public DrawingDocumentPage Page
        {
            get { return TypedObj; }
        }

        protected override void DoAdd()
        {
            Page.Add(DocumentItem);
        }

        protected override void DoRemove()
        {
            Page.Remove(DocumentItem);
        }
    }
}
