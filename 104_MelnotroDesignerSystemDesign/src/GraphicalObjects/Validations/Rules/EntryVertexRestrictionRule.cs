/*
 * Validation rule that fails when a module entry's dock point lies at a corner of its parent's
 * bounds. The corner tolerance is half the document grid size; for example, a grid of 10 gives 5.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Validations.Rules
{
    public class EntryVertexRestrictionRule : Rule<DrawingDocumentItem>
    {
        private const string ErrorMessage = "Item is located in the vertex";

        public EntryVertexRestrictionRule(string propertyName)
            : base(propertyName, ErrorMessage)
        {
        }

        public override bool Apply(DrawingDocumentItem item)
        {
            // Only module entries whose parent is a drawing item are checked; all other items
            // pass.
            if (item.Parent is DrawingDocumentItem parent && item is ModuleEntryDocumentItem moduleEntryItem)
            {
                // When the parent has no document, the grid size is 0, so only an exact corner hit
                // fails.
                var gridSize = parent.Document?.DocumentOptions.GridSize ?? 0;
                return !parent.GetBounds().IsVertex(moduleEntryItem.DockParentPoint, gridSize / 2);
            }

            return true;
        }
    }
}
