/*
 * Kinds of drawing tool action: adding, editing or removing.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public enum DrawingToolActionType
    {
        Add,
        Edit,
        Remove,
    }
}
