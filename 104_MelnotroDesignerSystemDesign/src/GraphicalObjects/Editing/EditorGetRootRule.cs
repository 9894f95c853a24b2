/*
 * Declares the rule that finds the root item for a given item within a set of items being deleted.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System.Collections.Generic;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

    public abstract class EditorGetRootRule
    {
        public abstract DrawingDocumentItem GetRoot(DrawingDocumentItem item, IEnumerable<DrawingDocumentItem> deletingItems);
    }
}
