/*
 * Adds or removes a batch of items on one page as a single undoable step. The page, array and
 * operation are fixed at construction. Execute performs the operation and Rollback performs its
 * opposite, and both hand the whole array to the page in one call rather than item by item.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class AddOrRemoveDocumentItemsCommand : CommandBase
    {
        private readonly DrawingDocumentPage page;
        /// <summary>
        /// The array is held by reference, so changing the caller's array after construction
        /// changes what Execute and Rollback act on.
        /// </summary>
        private readonly DrawingDocumentItem[] items;
        private readonly AddOrRemoveOperation operation;

        public AddOrRemoveDocumentItemsCommand(DrawingDocumentPage page, DrawingDocumentItem[] items, AddOrRemoveOperation operation)
        {
            this.page = page;
            this.items = items;
            this.operation = operation;
        }

        public DrawingDocumentPage Page
        {
            get
            {
                return page;
            }
        }

        public DrawingDocument Document
        {
            get { return Page.Document; }
        }
        
        protected void DoAdd()
        {
            Page.Add(items);
        }

        protected void DoRemove()
        {
            Page.Remove(items);
        }

        public override void Execute()
        {
            // An operation value other than Add or Remove matches no case, so Execute does nothing
            // for it.
            switch (operation)
            {
                case AddOrRemoveOperation.Add:
                    DoAdd();
                    break;
                case AddOrRemoveOperation.Remove:
                    DoRemove();
                    break;
            }
        }

        public override void Rollback()
        {
            // This mirrors Execute: an Add is undone by removing the same items, and a Remove by
            // adding them back.
            switch (operation)
            {
                case AddOrRemoveOperation.Add:
                    DoRemove();
                    break;
                case AddOrRemoveOperation.Remove:
                    DoAdd();
                    break;
            }
        }
    }
}
