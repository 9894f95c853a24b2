/*
 * Chooses which item an edit acts on: the outermost ancestor of the item that is also in the given
 * collection. If no ancestor is in the collection, the item itself is used.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Rules
{
    public sealed class EditGetRootAsParentRule : EditorGetRootRule
    {
        public override DrawingDocumentItem GetRoot(DrawingDocumentItem item, IEnumerable<DrawingDocumentItem> items)
        {
            return GetTopParentIfExists(item, items) ?? item;
        }

        private DrawingDocumentItem GetTopParentIfExists(DrawingDocumentItem item, IEnumerable<DrawingDocumentItem> items)
        {
            var current = item.Parent;
            DrawingDocumentItem topParent = null;
            // The whole parent chain is walked and later matches overwrite earlier ones, so the
            // highest listed ancestor wins. Example: for a chain item→B→C where items holds B and
            // C, the result is C.
            while (current != null)
            {
                if (items.Contains(current))
                {
                    topParent = current;
                }
                current = current.Parent;
            }
            return topParent;
        }
    }
}
