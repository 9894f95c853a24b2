/*
 * Returns an item editor for the given editing data.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public interface IDrawingItemEditorFactory
    {
        IDrawingItemEditor TryGetItemEditor(DrawingDocumentEditingData data);
    } 
}
